/*
 * Builds a router, switch or firewall straight into slot 0 of its Global array, opens one of its
 * forms, drives named controls through Find and ClickRowButton, and checks the device afterwards.
 * Control names and displayed ports count from one, while the device's arrays and returned indexes
 * count from zero. Each test sets its Global slot back to null so the next test starts without a
 * device there.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;
using brameTec;

using static Tests.Simulator;

namespace Tests
{
	/// <summary>
	/// The router's settings and port dialogs, the switch's MAC table and the firewall's settings,
	/// driven through their own controls. Devices are made as the main window makes them.
	/// </summary>
	public class RouterSwitchFirewallDialogTests
	{
		/// <summary>
		/// Every port gets its own MAC address, for ports 0 to MAX_ROUTER_PORTS - 1.
		/// </summary>
		private static void CreateRouter(int pID)
		{
			Global.oRouter[pID] = new Router(pID);
			for (int j = 0; j < Global.MAX_ROUTER_PORTS; j++)
				Global.oRouter[pID].Port[j].MACAddress = CustomFunction.GetUniqueMACAddress("Router");
		}

		[Fact]
		public void InterfaceAddressAppliedOnItsPageSetsThePortAndItsConnectedRoute()
		{
			CreateRouter(0);
			RouterSettings form = new RouterSettings(Global.oRouter[0], 2);
			form.Show();
			Find<CustomControls.IPTextBox>(form, "ipPortAddress2").Text = "192.168.2.1";
			Find<CustomControls.IPTextBox>(form, "ipPortSubnetMask2").Text = "255.255.255.0";
			Find<Button>(form, "btnApply").PerformClick();
			Assert.Equal("192.168.2.1", Global.oRouter[0].Port[1].IPAddress);
			// Port 1's connected route is slot 2, with the port's address as gateway and interface.
			Assert.Equal("192.168.2.0", Global.oRouter[0].RouteTable[2].Destination);
			Assert.Equal("192.168.2.1", Global.oRouter[0].RouteTable[2].Interface);
			form.Close();
			Global.oRouter[0] = null;
		}

		[Fact]
		public void PortDialogOffersOnlyFreePortsAndReturnsTheChosenOneWithoutCablingIt()
		{
			CreateRouter(0);
			// A cable ID on port 0 marks it as taken; -1, checked below, is the uncabled value.
			Global.oRouter[0].Port[0].CableID = 7;
			RouterInterface form = new RouterInterface(Global.oRouter[0]);
			form.Show();
			Assert.False(Find<RadioButton>(form, "RouterPortRadioButton1").Enabled);
			// RouterPortRadioButton3 stands for port 2, which OK returns as RouterPort.
			Find<RadioButton>(form, "RouterPortRadioButton3").Checked = true;
			Find<Button>(form, "OKButton").PerformClick();
			Assert.Equal(2, form.RouterPort);
			// The chosen port stays uncabled, because the dialog only reports the choice.
			Assert.Equal(-1, Global.oRouter[0].Port[2].CableID);
			Global.oRouter[0] = null;
		}

		[Fact]
		public void MACTableListsLearntRowsWithPortsCountedFromOne()
		{
			Global.oSwitch[0] = new Switch(0);
			// Port 2 here is zero-based, and the table shows it as 3.
			Global.oSwitch[0].AddToMemoryTable(2, "00-0A-1B-2C-3D-4E");
			MACMemoryTable form = new MACMemoryTable(Global.oSwitch[0]);
			form.Show();
			ListViewItem row = Find<ListView>(form, "lvwMemoryTable").Items.Cast<ListViewItem>().Single();
			Assert.Equal("3", row.SubItems[0].Text);
			Assert.Equal("00-0A-1B-2C-3D-4E", row.SubItems[1].Text);
			form.Close();
			Global.oSwitch[0] = null;
		}

		[Fact]
		public void DenyICMPRuleAddedOnTheRulesPageDeniesPingsUntilRemoved()
		{
			Global.oFirewall[0] = new Firewall(0);
			Firewall firewall = Global.oFirewall[0];
			FirewallSettingsForm form = new FirewallSettingsForm(firewall);
			form.Show();
			form.Controls.OfType<TabControl>().Single().SelectedIndex = 1;
			Find<ComboBox>(form, "cboAction").SelectedItem = "Deny";
			Find<ComboBox>(form, "cboProtocol").SelectedItem = "ICMP";
			ClickRowButton(form, "cboAction", "Add");
			Packet ping = new Packet();
			ping.PacketType = (int)Global.PacketType.PING;
			ping.SourceIP = "10.0.0.2";
			ping.DestinationIP = "192.168.1.2";
			Assert.Equal(1, firewall.RuleSet.CountRules());
			// Only the action and the protocol were set, yet the rule denies this ping.
			// Assert.Same expects the shared Deny and Permit instances rather than fresh objects.
			Assert.Same(FirewallAction.Deny, firewall.RuleSet.GetAction(ping));

			// Remove acts on the selected row, so row 0 is selected first. With no rules left, the
			// same ping is permitted.
			Find<ListView>(form, "lvwRules").Items[0].Selected = true;
			ClickRowButton(form, "cboAction", "Remove");
			Assert.Equal(0, firewall.RuleSet.CountRules());
			Assert.Same(FirewallAction.Permit, firewall.RuleSet.GetAction(ping));
			form.Close();
			Global.oFirewall[0] = null;
		}
	}
}
