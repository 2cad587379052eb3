/*
 * These tests check a firewall and a wireless router. Some build a network in the simulator's main
 * window, set the firewall up through its settings form, send packets from the Firewall Simulation
 * window and read the activity log. Others call CompositeFirewallRule, the address, port and
 * protocol rule factories and the router's key checks directly. AnswerMessageBoxes lets a click
 * that shows a modal message box return, and it counts the boxes. AddRule and Send drive forms
 * through it, while MakePacket and MakeRule build objects without any form. Tests that put devices
 * into Global slots set those slots back to null in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using brameTec;

using static Tests.Simulator;

namespace Tests
{
	/// <summary>
	/// A firewall between two networks and a wireless client joining a wireless router, built in
	/// the main window; then the rules the firewall matches packets by and the network key rules of
	/// the router.
	/// </summary>
	public class FirewallWirelessTests
	{
		/// <summary>
		/// Runs pAction and closes each message box it shows, as its OK button does (Mono shows a
		/// message box as a modal form). Returns how many came.
		/// </summary>
		private static int AnswerMessageBoxes(Action pAction)
		{
			// Holds the boxes already closed. The Contains check stops one box from being closed
			// or counted twice, and the list's size is the method's result.
			List<Form> lAnswered = new List<Form>();
			EventHandler lIdle = (sender, e) =>
			{
				// On each Idle event the handler looks for a modal form whose type is nested in
				// MessageBox. It closes the first one not yet answered and returns, so each Idle
				// pass answers at most one box.
				foreach (Form lForm in Application.OpenForms)
					if (lForm.Modal && lForm.GetType().DeclaringType == typeof(MessageBox) && !lAnswered.Contains(lForm))
					{
						lAnswered.Add(lForm);
						lForm.Close();
						return;
					}
			};
			// The handler is attached only while pAction runs. The finally block detaches it even
			// when pAction throws, so it never closes boxes shown by later code.
			Application.Idle += lIdle;
			try
			{
				// pAction runs on this thread, and a box it shows blocks it until the Idle handler
				// closes that box.
				pAction();
			}
			finally
			{
				Application.Idle -= lIdle;
			}
			// Callers assert this count, so a box that never appears, or an extra one, fails the
			// test.
			return lAnswered.Count;
		}

		/// <summary>
		/// Fills the rule fields of the firewall's Configure Rules page and clicks its Add button.
		/// </summary>
		private static void AddRule(FirewallSettingsForm pForm, string pAction, string pProtocol, string pSource, string pSourcePort, string pDestination, string pDestinationPort)
		{
			// Selects the second tab, the Configure Rules page, before its fields are filled.
			pForm.Controls.OfType<TabControl>().Single().SelectedIndex = 1;
			Find<ComboBox>(pForm, "cboAction").SelectedItem = pAction;
			Find<ComboBox>(pForm, "cboProtocol").SelectedItem = pProtocol;
			Find<TextBox>(pForm, "txtSourceAddress").Text = pSource;
			Find<TextBox>(pForm, "txtSourcePort").Text = pSourcePort;
			Find<TextBox>(pForm, "txtDestinationAddress").Text = pDestination;
			Find<TextBox>(pForm, "txtDestinationPort").Text = pDestinationPort;
			// The Add button is found among the controls that share cboAction's parent, and every
			// button there with the text "Add" is clicked.
			foreach (Control lControl in Find<ComboBox>(pForm, "cboAction").Parent.Controls)
				if (lControl is Button && lControl.Text == "Add")
					((Button)lControl).PerformClick();
		}

		/// <summary>
		/// Sends one packet from the Firewall Simulation window, answering its "Packet sent" box.
		/// </summary>
		private static void Send(FirewallSimulationForm pForm, FirewallSimulationForm.InternalPacketType pProtocol, string pDestination, string pDestinationPort)
		{
			((ComboBox)Simulator.Field(pForm, "ProtocolComboBox")).SelectedItem = pProtocol;
			((TextBox)Simulator.Field(pForm, "SourcePortTextBox")).Text = "4000";
			((CustomControls.IPTextBox)Simulator.Field(pForm, "DestinationIPAddressTextBox")).Text = pDestination;
			((TextBox)Simulator.Field(pForm, "DestinationPortTextBox")).Text = pDestinationPort;
			// Sending shows exactly one box, so any other count fails the send.
			Assert.Equal(1, AnswerMessageBoxes(() => ((Button)Simulator.Field(pForm, "SendPacketButton")).PerformClick()));
		}

		/// <summary>
		/// PacketType is stored as the int value of the Global.PacketType member.
		/// </summary>
		private static Packet MakePacket(Global.PacketType pType, string pSource, ushort pSourcePort, string pDestination, ushort pDestinationPort)
		{
			Packet lPacket = new Packet();
			lPacket.PacketType = (int)pType;
			lPacket.SourceIP = pSource;
			lPacket.SourcePort = pSourcePort;
			lPacket.DestinationIP = pDestination;
			lPacket.DestinationPort = pDestinationPort;
			return lPacket;
		}

		private static SingleFirewallRule MakeRule(string pAction, string pProtocol, string pSource, string pDestinationPort)
		{
			SingleFirewallRule lRule = new SingleFirewallRule();
			lRule.Action = FirewallActionFactory.Create(pAction);
			// The type name is built from pProtocol, so "TCP" gives
			// "brameTec.TCPProtocolFirewallRule".
			lRule.Protocol = ProtocolFirewallRuleFactory.Create("brameTec." + pProtocol + "ProtocolFirewallRule");
			lRule.SourceIPAddress = (BaseSourceIPAddressFirewallRule)IPAddressFirewallRuleFactory.Create(pSource == "Any" ? "brameTec.AnySourceIPAddressFirewallRule" : "brameTec.SingleSourceIPAddressFirewallRule", pSource);
			lRule.SourcePort = new AnySourcePortFirewallRule();
			lRule.DestinationIPAddress = new AnyDestinationIPAddressFirewallRule();
			lRule.DestinationPort = (BaseDestinationPortFirewallRule)PortFirewallRuleFactory.Create(pDestinationPort == "Any" ? "brameTec.AnyDestinationPortFirewallRule" : "brameTec.SingleDestinationPortFirewallRule", pDestinationPort);
			return lRule;
		}

		[Fact]
		public void FirewallSimulationWindowAndPingFollowTheRuleList()
		{
			using (Simulator lSimulator = new Simulator())
			{
				HostPC lInside = lSimulator.Add("HostPC", Global.oHostPC);
				Switch lSwitch = lSimulator.Add("Switch", Global.oSwitch);
				Firewall lFirewall = lSimulator.Add("Firewall", Global.oFirewall);
				HostPC lOutside = lSimulator.Add("HostPC", Global.oHostPC);
				lSimulator.Connect(lSwitch, lFirewall, 0);
				lSimulator.Connect(lOutside, lFirewall, 1);
				lSimulator.Connect(lInside, lSwitch);
				lInside.SetIPAddress("10.0.0.2", "255.255.255.0");
				lOutside.SetIPAddress("10.0.0.3", "255.255.255.0");

				FirewallSettingsForm lSettings = new FirewallSettingsForm(lFirewall);
				lSettings.Show();
				Find<CustomControls.IPTextBox>(lSettings, "ipAddress").Text = "10.0.0.1";
				Find<CustomControls.IPTextBox>(lSettings, "ipSubnetMask").Text = "255.255.255.0";
				AddRule(lSettings, "Deny", "ICMP", "Any", "Any", "10.0.0.2", "Any");
				AddRule(lSettings, "Drop", "UDP", "Any", "Any", "Any", "1000-2000");
				AddRule(lSettings, "Deny", "TCP", "Any", "Any", "Any", "Any");
				Find<Button>(lSettings, "btnOK").PerformClick();

				FirewallSimulationForm lSimulation = new FirewallSimulationForm(lOutside);
				lSimulation.Show();
				// Port 1500 lies within 1000-2000, so rule 1 drops the packet and the inside host
				// gets nothing.
				Send(lSimulation, FirewallSimulationForm.InternalPacketType.UDP, "10.0.0.2", "1500");
				Assert.Contains("[Firewall 0] Applying rule 1. Inbound packet is dropped.", ActivityWindow());
				Assert.DoesNotContain("Received UDP packet", ActivityWindow());
				// Port 53 matches none of the three rules, so the packet passes and reaches the
				// inside host.
				Send(lSimulation, FirewallSimulationForm.InternalPacketType.UDP, "10.0.0.2", "53");
				Assert.Contains("[Firewall 0] No matching rules. Inbound packet is permitted.", ActivityWindow());
				Assert.Contains("[" + lInside.ComputerName + "] Received UDP packet from 10.0.0.3.", ActivityWindow());
				Send(lSimulation, FirewallSimulationForm.InternalPacketType.TCP, "10.0.0.2", "80");
				Assert.Contains("[Firewall 0] Applying rule 2. Inbound packet is denied.", ActivityWindow());
				Assert.Contains("[" + lOutside.ComputerName + "] Received ICMP (Destination Unreachable) packet from 10.0.0.1.", ActivityWindow());

				CommandPrompt lPrompt = new CommandPrompt(lOutside);
				lPrompt.Show();
				Assert.DoesNotContain("Reply from", Simulator.Type(lPrompt, "ping 10.0.0.2"));
				Assert.Contains("[Firewall 0] Applying rule 0. Inbound packet is denied.", ActivityWindow());
			}
		}

		[Fact]
		public void ClientFindsTheRouterJoinsWithItsKeyAndPingsAHostWiredToTheRoutersSwitch()
		{
			using (Simulator lSimulator = new Simulator())
			{
				WirelessRouter lRouter = lSimulator.Add("WirelessRouter", Global.oWirelessRouter);
				Switch lSwitch = lSimulator.Add("Switch", Global.oSwitch);
				HostPC lHost = lSimulator.Add("HostPC", Global.oHostPC);
				WirelessWS lClient = lSimulator.Add("WirelessWS", Global.oWirelessWS);
				// Drawn from the switch, so the router is the cable's "to" end.
				lSimulator.Connect(lSwitch, lRouter);
				lSimulator.Connect(lHost, lSwitch);
				lHost.SetIPAddress("192.168.5.2", "255.255.255.0");
				lRouter.SetIPAddress("192.168.5.1", "255.255.255.0");
				lRouter.EnableDHCPService = true;
				lRouter.DHCPStartIP = "192.168.5.100";
				lRouter.DHCPEndIP = "192.168.5.110";
				lRouter.DHCPSubnet = "255.255.255.0";
				lRouter.DHCPGateway = "192.168.5.1";
				lRouter.SSID = "office";
				lRouter.SecurityMode = "WEP";
				lRouter.WEPKey = "1A2B3C4D5E";
				lClient.EnableIPDHCP = true;

				// The client's adapter 0 should list exactly one network, shown as SSID, security
				// mode and status.
				WirelessWSViewNetworks lView = new WirelessWSViewNetworks(lClient, 0);
				lView.Show();
				ListViewItem lFound = Find<ListView>(lView, "lvwNetworks").Items.Cast<ListViewItem>().Single();
				Assert.Equal(new[] { "office", "WEP", "Available" }, lFound.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(lCell => lCell.Text));
				lView.Close();

				WirelessWSSettings lSettings = new WirelessWSSettings(lClient, (int)WirelessWSSettings.DataIndex.Connect);
				lSettings.Show();
				Find<ListView>(lSettings, "lvwNetworks").Items[0].Selected = true;
				// A wrong key gives one box and leaves the client joined to no router, which
				// WirelessRouterConnected reports as -1.
				Find<TextBox>(lSettings, "txtNetworkKey").Text = "0000000000";
				// "Unable to connect to office".
				Assert.Equal(1, AnswerMessageBoxes(() => Find<Button>(lSettings, "btnConnect").PerformClick()));
				Assert.Equal(-1, lClient.WirelessRouterConnected());
				Find<ListView>(lSettings, "lvwNetworks").Items[0].Selected = true;
				// The second try uses the router's own WEP key.
				Find<TextBox>(lSettings, "txtNetworkKey").Text = "1A2B3C4D5E";
				// The router's "Network key is correct".
				Assert.Equal(1, AnswerMessageBoxes(() => Find<Button>(lSettings, "btnConnect").PerformClick()));
				Assert.Equal("Connected", Find<ListView>(lSettings, "lvwNetworks").Items[0].SubItems[2].Text);
				// Joining starts DHCP on the client, which takes the first address in the pool.
				Assert.Equal("192.168.5.100", lClient.IPAddress);
				lSettings.Close();

				CommandPrompt lPrompt = new CommandPrompt(lClient);
				lPrompt.Show();
				// The ping goes from the wireless client through the router and its switch to the
				// wired host.
				Assert.Contains("Reply from 192.168.5.2", Simulator.Type(lPrompt, "ping 192.168.5.2"));

				ActivityLog lWindow = new ActivityLog();
				lWindow.Show();
				List<string> lRows = new List<string>();
				// Reads the log's rows from the controls tbxNode0, tbxNode1 and so on until no
				// such control is found. Each row is joined as "node: description".
				for (int i = 0; lWindow.Controls.Find("tbxNode" + i, true).Length > 0; i++)
					lRows.Add(lWindow.Controls.Find("tbxNode" + i, true)[0].Text + ": " + lWindow.Controls.Find("tbxDescription" + i, true)[0].Text);
				lWindow.Close();
				Assert.Contains("wirelessWS0: Unable to join office, the network key was refused", lRows);
				Assert.Contains("wirelessWS0: Joined wireless network office", lRows);
				Assert.Contains(lHost.ComputerName + ": Received ICMP (Ping) packet from 192.168.5.100", lRows);
			}
		}

		[Fact]
		public void FirstMatchingRuleDecidesAndAPacketNoRuleMatchesIsPermitted()
		{
			CompositeFirewallRule lRules = new CompositeFirewallRule();
			lRules.AddRule(MakeRule("Permit", "TCP", "10.0.0.3", "80"));
			lRules.AddRule(MakeRule("Deny", "TCP", "Any", "Any"));
			Packet lFromThree = MakePacket(Global.PacketType.TCP, "10.0.0.3", 4000, "10.0.0.2", 80);
			Packet lFromFour = MakePacket(Global.PacketType.TCP, "10.0.0.4", 4000, "10.0.0.2", 80);
			Packet lPing = MakePacket(Global.PacketType.PING, "10.0.0.4", 0, "10.0.0.2", 0);

			// lFromThree matches rule 0 first. lFromFour fails rule 0 on its source and matches
			// rule 1. The ping is not TCP, so no rule matches: the index is -1 and GetAction falls
			// back to Permit.
			Assert.Equal(0, lRules.GetFirstMatchingRule(lFromThree));
			Assert.Same(FirewallAction.Permit, lRules.GetAction(lFromThree));
			Assert.Equal(1, lRules.GetFirstMatchingRule(lFromFour));
			Assert.Same(FirewallAction.Deny, lRules.GetAction(lFromFour));
			Assert.Equal(-1, lRules.GetFirstMatchingRule(lPing));
			Assert.Same(FirewallAction.Permit, lRules.GetAction(lPing));
			// A rule inserted ahead wins over the rules after it.
			lRules.InsertRule(MakeRule("Drop", "Any", "Any", "Any"), 0);
			Assert.Same(FirewallAction.Drop, lRules.GetAction(lFromThree));
			Assert.Same(FirewallAction.Drop, lRules.GetAction(lPing));
		}

		[Fact]
		public void AddressRulesMatchAnyOneAddressOrAnInclusiveRange()
		{
			Packet lPacket = MakePacket(Global.PacketType.TCP, "10.0.0.5", 0, "192.168.1.20", 0);
			Assert.True(IPAddressFirewallRuleFactory.Create("brameTec.AnySourceIPAddressFirewallRule", "Any").IsMatch(lPacket));
			Assert.True(IPAddressFirewallRuleFactory.Create("brameTec.SingleSourceIPAddressFirewallRule", "10.0.0.5").IsMatch(lPacket));
			// A source rule ignores the destination, so the destination's address does not match
			// it.
			Assert.False(IPAddressFirewallRuleFactory.Create("brameTec.SingleSourceIPAddressFirewallRule", "192.168.1.20").IsMatch(lPacket));
			Assert.True(IPAddressFirewallRuleFactory.Create("brameTec.SingleDestinationIPAddressFirewallRule", "192.168.1.20").IsMatch(lPacket));
			Assert.True(IPAddressFirewallRuleFactory.Create("brameTec.RangedSourceIPAddressFirewallRule", "10.0.0.1-10.0.0.5").IsMatch(lPacket));
			Assert.True(IPAddressFirewallRuleFactory.Create("brameTec.RangedDestinationIPAddressFirewallRule", "192.168.1.20-192.168.1.30").IsMatch(lPacket));
			Assert.False(IPAddressFirewallRuleFactory.Create("brameTec.RangedDestinationIPAddressFirewallRule", "192.168.1.21-192.168.1.30").IsMatch(lPacket));
			// A packet without an address matches no address rule but Any.
			Assert.False(IPAddressFirewallRuleFactory.Create("brameTec.RangedSourceIPAddressFirewallRule", "0.0.0.0-255.255.255.255").IsMatch(new Packet()));
			// Text that is no address or range gives no rule; a range must run upwards.
			Assert.Null(IPAddressFirewallRuleFactory.Create("brameTec.SingleSourceIPAddressFirewallRule", "10.0.0"));
			// Three addresses joined by dashes are not a range, so the factory returns null.
			Assert.Null(IPAddressFirewallRuleFactory.Create("brameTec.RangedSourceIPAddressFirewallRule", "10.0.0.1-10.0.0.2-10.0.0.3"));
			// A reversed range throws an ArgumentException instead of returning null.
			Assert.Throws<ArgumentException>(() => IPAddressFirewallRuleFactory.Create("brameTec.RangedDestinationIPAddressFirewallRule", "10.0.0.9-10.0.0.1"));
		}

		[Fact]
		public void PortRulesMatchAnyOnePortOrAnInclusiveRangeOnTheirOwnSide()
		{
			// The source port is 1000 and the destination port is 2000.
			Packet lPacket = MakePacket(Global.PacketType.UDP, "10.0.0.5", 1000, "10.0.0.6", 2000);
			Assert.True(PortFirewallRuleFactory.Create("brameTec.AnyDestinationPortFirewallRule", "Any").IsMatch(lPacket));
			Assert.True(PortFirewallRuleFactory.Create("brameTec.SingleSourcePortFirewallRule", "1000").IsMatch(lPacket));
			Assert.False(PortFirewallRuleFactory.Create("brameTec.SingleSourcePortFirewallRule", "2000").IsMatch(lPacket));
			Assert.True(PortFirewallRuleFactory.Create("brameTec.SingleDestinationPortFirewallRule", "2000").IsMatch(lPacket));
			// 1000-1999 matches at its lower end, and 1001-2000 misses the source port 1000 by
			// one.
			Assert.True(PortFirewallRuleFactory.Create("brameTec.RangedSourcePortFirewallRule", "1000-1999").IsMatch(lPacket));
			Assert.False(PortFirewallRuleFactory.Create("brameTec.RangedSourcePortFirewallRule", "1001-2000").IsMatch(lPacket));
			// Destination ranges are inclusive too: 1000-2000 matches 2000 at its top, and
			// 2001-3000 misses.
			Assert.True(PortFirewallRuleFactory.Create("brameTec.RangedDestinationPortFirewallRule", "1000-2000").IsMatch(lPacket));
			Assert.False(PortFirewallRuleFactory.Create("brameTec.RangedDestinationPortFirewallRule", "2001-3000").IsMatch(lPacket));
			// 65536 is one above the largest port, so no rule is made. The text "-5-10" gives no
			// rule either.
			Assert.Null(PortFirewallRuleFactory.Create("brameTec.SingleDestinationPortFirewallRule", "65536"));
			Assert.Null(PortFirewallRuleFactory.Create("brameTec.RangedDestinationPortFirewallRule", "-5-10"));
			// A range whose ends are equal throws, so a range's start must lie below its end.
			Assert.Throws<ArgumentException>(() => PortFirewallRuleFactory.Create("brameTec.RangedSourcePortFirewallRule", "80-80"));
		}

		[Fact]
		public void ProtocolRulesSortThePacketKindsIntoICMPTCPAndUDP()
		{
			// Only the packet kind varies, so each match below depends on the kind alone.
			Func<Global.PacketType, Packet> lKind = pType => MakePacket(pType, "10.0.0.5", 0, "10.0.0.6", 0);
			BaseProtocolFirewallRule lICMP = ProtocolFirewallRuleFactory.Create("brameTec.ICMPProtocolFirewallRule");
			BaseProtocolFirewallRule lTCP = ProtocolFirewallRuleFactory.Create("brameTec.TCPProtocolFirewallRule");
			BaseProtocolFirewallRule lUDP = ProtocolFirewallRuleFactory.Create("brameTec.UDPProtocolFirewallRule");
			// Each kind must match exactly one of the three rules. lType's name is the failure
			// message.
			foreach (Global.PacketType lType in new[] { Global.PacketType.PING, Global.PacketType.TRACERT, Global.PacketType.ICMP_UNREACHABLE })
				Assert.True(lICMP.IsMatch(lKind(lType)) && !lTCP.IsMatch(lKind(lType)) && !lUDP.IsMatch(lKind(lType)), lType.ToString());
			foreach (Global.PacketType lType in new[] { Global.PacketType.TCP, Global.PacketType.TCP_CONNECTION })
				Assert.True(lTCP.IsMatch(lKind(lType)) && !lICMP.IsMatch(lKind(lType)) && !lUDP.IsMatch(lKind(lType)), lType.ToString());
			// DNS queries, DHCP and RIP count as UDP.
			foreach (Global.PacketType lType in new[] { Global.PacketType.UDP, Global.PacketType.DNS_QUERY, Global.PacketType.DHCP, Global.PacketType.RIP })
				Assert.True(lUDP.IsMatch(lKind(lType)) && !lICMP.IsMatch(lKind(lType)) && !lTCP.IsMatch(lKind(lType)), lType.ToString());
			// ARP matches none of the three, but the Any rule matches it.
			Assert.False(lICMP.IsMatch(lKind(Global.PacketType.ARP)) || lTCP.IsMatch(lKind(Global.PacketType.ARP)) || lUDP.IsMatch(lKind(Global.PacketType.ARP)));
			Assert.True(ProtocolFirewallRuleFactory.Create("brameTec.AnyProtocolFirewallRule").IsMatch(lKind(Global.PacketType.ARP)));
			// The factory returns null for a name it does not make.
			Assert.Null(ProtocolFirewallRuleFactory.Create("brameTec.IPProtocolFirewallRule"));
		}

		[Fact]
		public void RuleWithABadAddressOrPortIsRefusedOnTheRulesPageAndNotAdded()
		{
			// The form works on the firewall in slot 0, which is cleared again in the finally
			// block.
			Global.oFirewall[0] = new Firewall(0);
			try
			{
				FirewallSettingsForm lForm = new FirewallSettingsForm(Global.oFirewall[0]);
				lForm.Show();
				// A reversed source range, a three-part destination address and a non-numeric
				// source port each give one box.
				Assert.Equal(1, AnswerMessageBoxes(() => AddRule(lForm, "Deny", "TCP", "10.0.0.9-10.0.0.1", "Any", "Any", "Any")));
				Assert.Equal(1, AnswerMessageBoxes(() => AddRule(lForm, "Deny", "TCP", "Any", "Any", "10.0.0", "Any")));
				Assert.Equal(1, AnswerMessageBoxes(() => AddRule(lForm, "Deny", "TCP", "Any", "http", "Any", "Any")));
				// A refused rule reaches neither the firewall's RuleSet nor the list on the page.
				Assert.Equal(0, Global.oFirewall[0].RuleSet.CountRules());
				Assert.Empty(Find<ListView>(lForm, "lvwRules").Items);
				lForm.Close();
			}
			finally
			{
				Global.oFirewall[0] = null;
			}
		}

		[Fact]
		public void RouterAcceptsOnlyItsKeyForItsOwnSSIDAndNothingWhileOff()
		{
			// Clears the activity log, so the router's log line checked at the end comes from this
			// test.
			new ActivityLog().ResetActivityLog();
			try
			{
				Global.oWirelessRouter[0] = new WirelessRouter(0);
				WirelessRouter lRouter = Global.oWirelessRouter[0];
				lRouter.SSID = "office";
				// The router holds both a WEP key and a WPA shared key while in WPA mode.
				lRouter.SecurityMode = "WPA";
				lRouter.WEPKey = "1A2B3C4D5E";
				lRouter.WPASharedKey = "sharedsecret";
				Global.oWirelessWS[0] = new WirelessWS(0);
				WirelessWS lClient = Global.oWirelessWS[0];
				lClient.ComputerName = "wirelessWS0";
				lClient.MACAddress = CustomFunction.GetUniqueMACAddress("WirelessWS");
				lClient.SetIPAddress("192.168.5.50", "255.255.255.0");
				lClient.AddAvailableRouterTable("office", "WPA", "Available", "0");

				// A key that is neither of the router's keys, and one of them for another SSID.
				Assert.False(lClient.ConnectToWirelessRouter(0, "1A2B3C4D5F"));
				lRouter.SSID = "lab";
				// The right key is refused while the router's SSID differs from "office", the name
				// in the client's table.
				Assert.False(lClient.ConnectToWirelessRouter(0, "sharedsecret"));
				lRouter.SSID = "office";
				lRouter.DeviceOn = false;
				// A router that is off accepts no key, and it records no client in slot 0 of its
				// wireless MAC table.
				Assert.False(lClient.ConnectToWirelessRouter(0, "sharedsecret"));
				Assert.Equal("", lRouter.GetWirelessMACTableDeviceID(0));
				lRouter.DeviceOn = true;
				bool lJoined = false;
				// The assignment inside the lambda keeps the result of the call that shows the
				// join box.
				Assert.Equal(1, AnswerMessageBoxes(() => lJoined = lClient.ConnectToWirelessRouter(0, "sharedsecret")));
				Assert.True(lJoined);
				// Once joined, the router keeps the client's address in slot 0 of its wireless MAC
				// table.
				Assert.Equal("192.168.5.50", lRouter.GetWirelessMACTableIP(0));
				// The refused keys earlier in this test were logged by the router.
				Assert.Contains("[WirelessRouter0] Network key authentication failed", ActivityWindow());
			}
			finally
			{
				Global.oWirelessRouter[0] = null;
				Global.oWirelessWS[0] = null;
			}
		}
	}
}
