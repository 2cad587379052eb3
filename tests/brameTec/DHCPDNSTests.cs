using System;
using System.Text;
using System.Windows.Forms;
using brameTec;
using Xunit;

using static Tests.Simulator;

namespace Tests
{
	/// <summary>
	/// DHCP and DNS on a small network built in the main window: hosts and servers cabled to one
	/// switch, a host turned on through its menu to ask for its settings, and names pinged from a
	/// host's command prompt.
	/// </summary>
	public class DHCPDNSTests
	{
		/// <summary>
		/// A switch with a DHCP server (192.168.1.1) on it whose pool runs from .100 to pLastOctet.
		/// </summary>
		private static DHCPServer AddDHCPServer(Simulator pSimulator, Switch pSwitch, int pLastOctet)
		{
			DHCPServer lServer = pSimulator.Add("DHCPServer", Global.oDHCPServer);
			pSimulator.Connect(lServer, pSwitch);
			lServer.SetIPAddress("192.168.1.1", "255.255.255.0");
			lServer.EnableDHCPService = true;
			lServer.DHCPStartIP = "192.168.1.100";
			lServer.DHCPEndIP = "192.168.1." + pLastOctet;
			lServer.DHCPSubnet = "255.255.255.0";
			lServer.DHCPGateway = "192.168.1.254";
			lServer.DHCPPrimaryDNS = "192.168.1.2";
			return lServer;
		}

		/// <summary>
		/// A DNS server for the zone normeren.com, with the given address.
		/// </summary>
		private static DNSServer AddDNSServer(Simulator pSimulator, Switch pSwitch, string pIP)
		{
			DNSServer lServer = pSimulator.Add("DNSServer", Global.oDNSServer);
			pSimulator.Connect(lServer, pSwitch);
			lServer.SetIPAddress(pIP, "255.255.255.0");
			lServer.EnableDNSService = true;
			lServer.ZoneName = "normeren.com";
			return lServer;
		}

		/// <summary>
		/// A host set to DHCP for its address and DNS servers.
		/// </summary>
		private static HostPC AddDHCPHost(Simulator pSimulator, Switch pSwitch)
		{
			HostPC lHost = pSimulator.Add("HostPC", Global.oHostPC);
			pSimulator.Connect(lHost, pSwitch);
			lHost.EnableIPDHCP = true;
			lHost.EnableDNSDHCP = true;
			return lHost;
		}

		/// <summary>
		/// Turns a device off and on again through its menu, as the user does.
		/// </summary>
		private static void TurnOffAndOn(Simulator pSimulator, NetworkDevice pDevice)
		{
			Simulator.Set(pSimulator.Window, "selectedDevice", pDevice);
			Simulator.Call(pSimulator.Window, "mnuTurnOffDevice_Click", null, EventArgs.Empty);
			Simulator.Call(pSimulator.Window, "mnuTurnOnDevice_Click", null, EventArgs.Empty);
		}

		/// <summary>
		/// The rows of the lease table page (page 5) of a DHCP server's settings dialog.
		/// </summary>
		private static ListView.ListViewItemCollection Leases(DHCPSettings pDialog)
		{
			return ((ListView)pDialog.Controls.Find("lvwLease", true)[0]).Items;
		}

		[Fact]
		public void HostTurnedOnGetsItsSettingsFromTheDHCPServerAndItsLeaseIsListed()
		{
			using (Simulator lSimulator = new Simulator())
			{
				Switch lSwitch = lSimulator.Add("Switch", Global.oSwitch);
				DHCPServer lServer = AddDHCPServer(lSimulator, lSwitch, 150);
				HostPC lHost = lSimulator.Add("HostPC", Global.oHostPC);
				lSimulator.Connect(lHost, lSwitch);
				// "Obtain an IP address / DNS server addresses automatically" on the IP page.
				HostSettings lSettings = new HostSettings(lHost, 1);
				lSettings.Show();
				((CheckBox)Simulator.Field(lSettings, "chkIPDHCP")).Checked = true;
				((CheckBox)Simulator.Field(lSettings, "chkDNSDHCP")).Checked = true;
				Simulator.Call(lSettings, "btnOK_Click", null, EventArgs.Empty);

				TurnOffAndOn(lSimulator, lHost);

				CommandPrompt lPrompt = new CommandPrompt(lHost);
				lPrompt.Show();
				string lAll = Simulator.Type(lPrompt, "ipconfig /all");
				Assert.Contains("IP Address. . . . . . . . . . . . : 192.168.1.100", lAll);
				Assert.Contains("Subnet Mask . . . . . . . . . . . : 255.255.255.0", lAll);
				Assert.Contains("Default Gateway . . . . . . . . . : 192.168.1.254", lAll);
				Assert.Contains("DHCP Server . . . . . . . . . . . : 192.168.1.1", lAll);
				Assert.Contains("DNS Servers . . . . . . . . . . . : 192.168.1.2", lAll);

				DHCPSettings lLeases = new DHCPSettings(lServer, 5);
				lLeases.Show();
				Assert.Single(Leases(lLeases));
				Assert.Equal("192.168.1.100", Leases(lLeases)[0].SubItems[0].Text);
				Assert.Equal(lHost.MACAddress, Leases(lLeases)[0].SubItems[1].Text);

				string lLog = ActivityWindow();
				Assert.Contains("[DHCPServer0] Sending DHCP Offer packet", lLog);
				Assert.Contains("Option -> Router: 192.168.1.254", lLog);
				Assert.Contains("[work0] Received DHCP Ack packet from 192.168.1.1", lLog);
			}
		}

		[Fact]
		public void PingByNameIsResolvedByThePrimaryDNSServerAndAnUnknownNameIsReported()
		{
			using (Simulator lSimulator = new Simulator())
			{
				Switch lSwitch = lSimulator.Add("Switch", Global.oSwitch);
				DNSServer lServer = AddDNSServer(lSimulator, lSwitch, "192.168.1.2");
				lServer.AddDNSTableEntry("www", "Host", "192.168.1.3", "normeren.com");
				HostPC lHost = lSimulator.Add("HostPC", Global.oHostPC);
				HostPC lWebHost = lSimulator.Add("HostPC", Global.oHostPC);
				lSimulator.Connect(lHost, lSwitch);
				lSimulator.Connect(lWebHost, lSwitch);
				lHost.SetIPAddress("192.168.1.10", "255.255.255.0");
				lHost.PrimaryDNS = "192.168.1.2";
				lWebHost.SetIPAddress("192.168.1.3", "255.255.255.0");

				CommandPrompt lPrompt = new CommandPrompt(lHost);
				lPrompt.Show();
				string lReply = Simulator.Type(lPrompt, "ping www.normeren.com");
				Assert.Contains("Pinging www.normeren.com [192.168.1.3]", lReply);
				Assert.Contains("Reply from 192.168.1.3", lReply);
				Assert.Contains("Ping request could not find host ftp.normeren.com.", Simulator.Type(lPrompt, "ping ftp.normeren.com"));

				string lLog = ActivityWindow();
				Assert.Contains("[DNSServer0] DNS Server successfully resolved hostname", lLog);
				Assert.Contains("[DNSServer0] DNS Server unable to resolve ftp.normeren.com", lLog);
				Assert.Contains("[work0] Successfully resolved www.normeren.com", lLog);
			}
		}

		/// <summary>
		/// A pool of one address: a second host is refused it, a returning host gets its own lease
		/// again, and a lease removed on the lease page frees the address for the next host.
		/// </summary>
		[Fact]
		public void PoolThatRunsOutOffersNoAddressUntilALeaseIsRemoved()
		{
			using (Simulator lSimulator = new Simulator())
			{
				Switch lSwitch = lSimulator.Add("Switch", Global.oSwitch);
				DHCPServer lServer = AddDHCPServer(lSimulator, lSwitch, 100);
				HostPC lFirst = AddDHCPHost(lSimulator, lSwitch);
				HostPC lSecond = AddDHCPHost(lSimulator, lSwitch);

				TurnOffAndOn(lSimulator, lFirst);
				TurnOffAndOn(lSimulator, lSecond);
				Assert.Equal("192.168.1.100", lFirst.IPAddress);
				Assert.Equal("0.0.0.0", lSecond.IPAddress);
				Assert.Contains("No more IP addresses are free for leasing", ActivityWindow());

				TurnOffAndOn(lSimulator, lFirst);
				Assert.Equal("192.168.1.100", lFirst.IPAddress);

				DHCPSettings lLeases = new DHCPSettings(lServer, 5);
				lLeases.Show();
				foreach (ListViewItem lRow in Leases(lLeases))
					if (lRow.Text == "192.168.1.100")
						lRow.Selected = true;
				Simulator.Call(lLeases, "btnRemoveLease_Click", null, EventArgs.Empty);
				TurnOffAndOn(lSimulator, lSecond);
				Assert.Equal("192.168.1.100", lSecond.IPAddress);
			}
		}

		[Fact]
		public void ReservationForTheHostsMACWinsOverThePool()
		{
			using (Simulator lSimulator = new Simulator())
			{
				Switch lSwitch = lSimulator.Add("Switch", Global.oSwitch);
				DHCPServer lServer = AddDHCPServer(lSimulator, lSwitch, 150);
				HostPC lHost = AddDHCPHost(lSimulator, lSwitch);
				lServer.AddReserveTableEntry("printer", "192.168.1.20", lHost.MACAddress.ToLower());

				TurnOffAndOn(lSimulator, lHost);
				Assert.Equal("192.168.1.20", lHost.IPAddress);
				Assert.Equal("192.168.1.20", lServer.GetLeaseTableIP(0));
			}
		}

		/// <summary>
		/// A short name takes the host's domain; the primary server, whose zone has no such name,
		/// answers "no such name", so the secondary is asked. A name in another zone matches a
		/// record filed under that zone.
		/// </summary>
		[Fact]
		public void SecondaryDNSServerAndRecordsOfAnotherZoneResolve()
		{
			using (Simulator lSimulator = new Simulator())
			{
				Switch lSwitch = lSimulator.Add("Switch", Global.oSwitch);
				DNSServer lPrimary = AddDNSServer(lSimulator, lSwitch, "192.168.1.2");
				lPrimary.AddDNSTableEntry("mail", "Host", "192.168.1.3", "other.org");
				DNSServer lSecondary = AddDNSServer(lSimulator, lSwitch, "192.168.1.4");
				lSecondary.AddDNSTableEntry("www", "Host", "192.168.1.3", "normeren.com");
				HostPC lHost = lSimulator.Add("HostPC", Global.oHostPC);
				HostPC lTarget = lSimulator.Add("HostPC", Global.oHostPC);
				lSimulator.Connect(lHost, lSwitch);
				lSimulator.Connect(lTarget, lSwitch);
				lHost.SetIPAddress("192.168.1.10", "255.255.255.0");
				lHost.DomainName = "normeren.com";
				lHost.PrimaryDNS = "192.168.1.2";
				lHost.SecondaryDNS = "192.168.1.4";
				lTarget.SetIPAddress("192.168.1.3", "255.255.255.0");

				CommandPrompt lPrompt = new CommandPrompt(lHost);
				lPrompt.Show();
				Assert.Contains("Reply from 192.168.1.3", Simulator.Type(lPrompt, "ping www"));
				Assert.Contains("using Secondary DNS Server", ActivityWindow());
				Assert.Contains("Pinging mail.other.org [192.168.1.3]", Simulator.Type(lPrompt, "ping mail.other.org"));
			}
		}

		/// <summary>
		/// The DHCP exchange is logged under the DHCP kind and name resolution under the DNS kind,
		/// so the Options switch of each kind keeps its steps out of the Activity window.
		/// </summary>
		[Fact]
		public void DHCPAndDNSStepsAreLoggedUnderTheirOwnKinds()
		{
			using (Simulator lSimulator = new Simulator())
			{
				Switch lSwitch = lSimulator.Add("Switch", Global.oSwitch);
				AddDHCPServer(lSimulator, lSwitch, 150);
				AddDNSServer(lSimulator, lSwitch, "192.168.1.2");
				HostPC lHost = AddDHCPHost(lSimulator, lSwitch);
				CommandPrompt lPrompt = new CommandPrompt(lHost);
				lPrompt.Show();
				try
				{
					Global.LogDHCP = false;
					TurnOffAndOn(lSimulator, lHost);
					Global.LogDHCP = true;
					Global.LogDNS = false;
					Simulator.Type(lPrompt, "ping ftp.normeren.com");
					Global.LogDNS = true;
					Simulator.Type(lPrompt, "ping ftp.normeren.com");
				}
				finally
				{
					Global.LogDHCP = true;
					Global.LogDNS = true;
				}
				Assert.Equal("192.168.1.100", lHost.IPAddress);
				string lLog = ActivityWindow();
				Assert.DoesNotContain("DHCP", lLog);
				Assert.Contains("[Switch 0] Broadcast detected", lLog);
				Assert.Equal(1, lLog.Split(new string[] { "Attempt to resolve: ftp.normeren.com" }, StringSplitOptions.None).Length - 1);
			}
		}
	}
}
