/*
 * Renders ipconfig and ipconfig /all output for a Computer into the TextBox given at construction.
 * Both methods only read Computer properties, so values written by a client's DHCP exchange show
 * up here directly. Display prints the basic address block. DisplayAll adds host, MAC, DHCP and
 * DNS details, and leaves out optional lines whose values are empty.
 */
using System;
using System.Windows.Forms;

namespace brameTec
{
	public class CmdIPConfig
	{
		private	TextBox tbxDOS;
		
		public CmdIPConfig(System.Windows.Forms.TextBox tbx)
		{
			tbxDOS			  = tbx;
		}

		/// <summary>
		/// Values are printed as they stand, so an unconfigured machine shows labels followed by
		/// nothing.
		/// </summary>
		public void Display(Computer pComputer)
		{
			tbxDOS.AppendText(System.Environment.NewLine+System.Environment.NewLine+"Windows IP Configuration"+System.Environment.NewLine+System.Environment.NewLine+System.Environment.NewLine);
			tbxDOS.AppendText("Ethernet adapter Local Area Connection:"+System.Environment.NewLine+System.Environment.NewLine);
			tbxDOS.AppendText("        Connection-specific DNS Suffix  . : "+pComputer.DomainName+System.Environment.NewLine);
			tbxDOS.AppendText("        IP Address. . . . . . . . . . . . : "+pComputer.IPAddress+System.Environment.NewLine);
			tbxDOS.AppendText("        Subnet Mask . . . . . . . . . . . : "+pComputer.SubnetMask+System.Environment.NewLine);
			tbxDOS.AppendText("        Default Gateway . . . . . . . . . : "+pComputer.GatewayAddress+System.Environment.NewLine);
		}

		public void DisplayAll(Computer pComputer)
		{
			tbxDOS.AppendText(System.Environment.NewLine+System.Environment.NewLine+"Windows IP Configuration"+System.Environment.NewLine+System.Environment.NewLine);
			tbxDOS.AppendText("        Host Name . . . . . . . . . . . . : "+pComputer.ComputerName+System.Environment.NewLine);
			// DomainName serves as both the primary and the connection-specific suffix.
			tbxDOS.AppendText("        Primary Dns Suffix  . . . . . . . : "+pComputer.DomainName+System.Environment.NewLine);
			// Node type, routing and WINS lines are fixed text and are the same for every
			// computer.
			tbxDOS.AppendText("        Node Type . . . . . . . . . . . . : Hybrid"+System.Environment.NewLine);
			tbxDOS.AppendText("        IP Routing Enabled. . . . . . . . : No"+System.Environment.NewLine);
			tbxDOS.AppendText("        WINS Proxy Enabled. . . . . . . . : No"+System.Environment.NewLine);
			tbxDOS.AppendText(System.Environment.NewLine+"Ethernet adapter Local Area Connection:"+System.Environment.NewLine+System.Environment.NewLine);
			tbxDOS.AppendText("        Connection-specific DNS Suffix  . : "+pComputer.DomainName+System.Environment.NewLine);
			// The adapter description is fixed text; only the physical address comes from the
			// computer.
			tbxDOS.AppendText("        Description . . . . . . . . . . . : D-Link DFE-530TX PCI Fast Ethernet Adapter"+System.Environment.NewLine);
			tbxDOS.AppendText("        Physical Address. . . . . . . . . : "+pComputer.MACAddress+System.Environment.NewLine);
			// The "Dhcp Enabled" line reflects EnableIPDHCP only, not EnableDNSDHCP.
			if(pComputer.EnableIPDHCP==true)
				tbxDOS.AppendText("        Dhcp Enabled. . . . . . . . . . . : Yes"+System.Environment.NewLine);
			else
				tbxDOS.AppendText("        Dhcp Enabled. . . . . . . . . . . : No"+System.Environment.NewLine);
			tbxDOS.AppendText("        IP Address. . . . . . . . . . . . : "+pComputer.IPAddress+System.Environment.NewLine);
			tbxDOS.AppendText("        Subnet Mask . . . . . . . . . . . : "+pComputer.SubnetMask+System.Environment.NewLine);
			tbxDOS.AppendText("        Default Gateway . . . . . . . . . : "+pComputer.GatewayAddress+System.Environment.NewLine);
			
			// DHCP server, primary DNS and secondary DNS lines are each skipped when empty.
			if(pComputer.DHCPServerIP!="") 
				tbxDOS.AppendText("        DHCP Server . . . . . . . . . . . : "+pComputer.DHCPServerIP+System.Environment.NewLine);

			if(pComputer.PrimaryDNS!="")
				tbxDOS.AppendText("        DNS Servers . . . . . . . . . . . : "+pComputer.PrimaryDNS+System.Environment.NewLine);
			
			// The secondary DNS server goes on an unlabelled continuation line under the primary.
			// If only the secondary is set, it appears with no label line above it.
			if(pComputer.SecondaryDNS!="")
				tbxDOS.AppendText("                                            "+pComputer.SecondaryDNS+System.Environment.NewLine);

			
			// Lease dates are printed when the IP address comes from DHCP (EnableIPDHCP), whatever
			// EnableDNSDHCP says.
			if(pComputer.EnableIPDHCP==true)
			{
				tbxDOS.AppendText("        Lease Obtained. . . . . . . . . . : "+pComputer.DHCPLeaseDate+System.Environment.NewLine);
				tbxDOS.AppendText("        Lease Expires . . . . . . . . . . : "+pComputer.DHCPExpiryDate+System.Environment.NewLine);
			}
		}

		/// <summary>
		/// Shown when ipconfig gets an argument it does not accept.
		/// </summary>
		public void DisplayError()
		{
			tbxDOS.AppendText(System.Environment.NewLine+System.Environment.NewLine+"Usage: ipconfig [/all]"+System.Environment.NewLine);
		}
	}
}
