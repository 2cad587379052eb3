/*
 * Implements the arp command of the simulated prompt. Each method reads or changes the ArpTable of
 * the Computer passed in and appends its output to the TextBox given at construction. An empty
 * IPAddress marks an unused slot in the fixed-size table, and both the listing and the emptiness
 * check rely on that. Adding and deleting are validated with CustomFunction before the table is
 * touched.
 */
using System;
using System.Windows.Forms;

namespace brameTec
{
	public class CmdARP
	{
		/// <summary>
		/// All output is appended to this box; nothing here ever clears it.
		/// </summary>
		private	TextBox tbxDOS;
		
		public CmdARP(System.Windows.Forms.TextBox tbx)
		{
			tbxDOS			  = tbx;
		}

		public void DisplayTable(Computer pComputer)
		{
			// Checking first lets an empty table print a one-line message instead of a header with
			// no rows.
			if(this.CheckARPEntries(pComputer)==true)
			{
				tbxDOS.AppendText(System.Environment.NewLine+System.Environment.NewLine+"Interface: "+pComputer.IPAddress+System.Environment.NewLine);
			
				tbxDOS.AppendText("  Internet Address      Physical Address      Type"+System.Environment.NewLine);
			
				// All MAX_ARP_ENTRIES slots are scanned and empty ones are skipped, so rows appear
				// in slot order with gaps removed.
				for(int i=0;i<Global.MAX_ARP_ENTRIES;i++)
				{
					// Check if the arp entry is not empty
					if(pComputer.ArpTable[i].IPAddress!="")
					{
						string lStr = " ";
						for(int j=pComputer.ArpTable[i].IPAddress.Length;j<21;j++)
						{
							lStr = lStr + " ";
						}
						tbxDOS.AppendText("  "+pComputer.ArpTable[i].IPAddress+lStr+pComputer.ArpTable[i].MACAddress+"     "+pComputer.ArpTable[i].Type+System.Environment.NewLine);
					}					
				}
			}
			else
			{
				tbxDOS.AppendText(System.Environment.NewLine+"No ARP Entries Found"+System.Environment.NewLine);
			}
		}

		public void AddHost(Computer pComputer,string pIP,string pMAC)
		{
			// The IP is checked before the MAC, so when both are bad only the IP error is shown.
			if(CustomFunction.IsValidIP(pIP)==true)
			{
				if(CustomFunction.isValidMAC(pMAC)==true)
				{
					// Add in IP Address and MAC Address in the ARP table
					pComputer.AddToARPTable(pIP,pMAC,"static");
					tbxDOS.AppendText(System.Environment.NewLine);
				}
				else
					tbxDOS.AppendText(System.Environment.NewLine+"ARP: bad argument: "+pMAC+System.Environment.NewLine);
			}
			else
				tbxDOS.AppendText(System.Environment.NewLine+"ARP: bad IP address: "+pIP+".");
		}

		public void DeleteAll(Computer pComputer)
		{
			// The whole table is cleared without confirmation. The only output is a blank line, as
			// on success in the other commands.
			pComputer.ResetARPTable();
			tbxDOS.AppendText(System.Environment.NewLine);
		}

		public void DeleteHost(Computer pComputer,string pIP)
		{
			if(CustomFunction.IsValidIP(pIP)==true)
			{
				// A false return means no entry matched the given IP.
				if(pComputer.RemoveFromARPTable(pIP)==false)
					tbxDOS.AppendText(System.Environment.NewLine+"The specified entry was not found"+System.Environment.NewLine);
				else
					tbxDOS.AppendText(System.Environment.NewLine);

			}
			else
				tbxDOS.AppendText(System.Environment.NewLine+"ARP: bad IP address: "+pIP+".");
		}

		/// <summary>
		/// Returns true at the first non-empty slot. Returns false when every slot is empty.
		/// </summary>
		private bool CheckARPEntries(Computer pComputer)
		{
			for(int i=0;i<Global.MAX_ARP_ENTRIES;i++)
			{
				if(pComputer.ArpTable[i].IPAddress!="")
					return true;
			}
			return false;
		}

		/// <summary>
		/// Printed as the usage help for the arp command.
		/// </summary>
		public void DisplayError()
		{
			tbxDOS.AppendText(System.Environment.NewLine+System.Environment.NewLine);
			tbxDOS.AppendText("Displays and modifies the IP-to-Physical address translation tables used by"+System.Environment.NewLine);
			tbxDOS.AppendText("address resolution protocol (ARP)."+System.Environment.NewLine+System.Environment.NewLine);
			tbxDOS.AppendText("arp -a"+System.Environment.NewLine);
			tbxDOS.AppendText("arp -d [inet_addr]"+System.Environment.NewLine);
			tbxDOS.AppendText("arp -s inet_addr eth_addr"+System.Environment.NewLine);
			tbxDOS.AppendText("  -a            Displays current ARP entries by interrogating the current"+System.Environment.NewLine);
			tbxDOS.AppendText("                protocol data."+System.Environment.NewLine);
			tbxDOS.AppendText("  inet_addr     Specifies an internet address."+System.Environment.NewLine);
			tbxDOS.AppendText("  -d            Deletes the host specified by inet_addr."+System.Environment.NewLine);
			tbxDOS.AppendText("  -s            Adds the host and associates the Internet address inet_addr"+System.Environment.NewLine);
			tbxDOS.AppendText("                with the Physical address eth_addr.  The Physical address is"+System.Environment.NewLine);
			tbxDOS.AppendText("                given as 6 hexadecimal bytes separated by hyphens. The entry"+System.Environment.NewLine);
			tbxDOS.AppendText("                is permanent."+System.Environment.NewLine);
			tbxDOS.AppendText("  eth_addr      Specifies a physical address."+System.Environment.NewLine);
			tbxDOS.AppendText("Example:"+System.Environment.NewLine);
			tbxDOS.AppendText("  > arp -s 157.55.85.212   00-aa-00-62-c6-09  .... Adds a static entry."+System.Environment.NewLine);
			tbxDOS.AppendText("  > arp -a                                    .... Displays the arp table."+System.Environment.NewLine);
		}
	}
}
