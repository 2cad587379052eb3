/*
 * Opens the settings forms of a host, a mail client and the DNS and DHCP servers on devices
 * readied by Simulator.Prepare. Each test fills the controls, presses OK, Apply or Add, and then
 * checks the device. The host's address fields are private to the ComputerSettings base, so
 * SharedField fetches them by reflection. The last test checks the IPTextBox control alone on a
 * bare form.
 */
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using brameTec;

using static Tests.Simulator;

namespace Tests
{
	/// <summary>
	/// The settings dialogs of the host PC, the mail client and the DNS and DHCP servers, driven
	/// through their own controls. Devices are made as the main window makes them, with a valid
	/// address so that the shared pages are accepted without a message.
	/// </summary>
	public class SettingsDialogTests
	{
		/// <summary>
		/// A field of the shared pages, which ComputerSettings keeps private.
		/// </summary>
		private static CustomControls.IPTextBox SharedField(Form pForm, string pField)
		{
			// GetField is called on ComputerSettings because private fields of a base class aren't
			// returned for the derived type. An unknown name makes GetField return null, and
			// GetValue then throws.
			return (CustomControls.IPTextBox)typeof(ComputerSettings).GetField(pField, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(pForm);
		}

		[Fact]
		public void HostAddressAndGatewaySetOnTheIPPageWriteTheDefaultRoute()
		{
			Global.oHostPC[0] = new HostPC(0);
			Prepare(Global.oHostPC[0], "HostPC");
			HostSettings form = new HostSettings(Global.oHostPC[0], 1);
			form.Show();
			SharedField(form, "ipAddress").Text = "192.168.1.5";
			SharedField(form, "ipSubnetMask").Text = "255.255.255.0";
			SharedField(form, "ipGateway").Text = "192.168.1.1";
			Find<Button>(form, "btnOK").PerformClick();
			Assert.Equal("192.168.1.5", Global.oHostPC[0].IPAddress);
			// The gateway becomes the default route in the last slot, MAX_ROUTE_ENTRIES - 1, with
			// the host's own address as its interface.
			Assert.Equal("192.168.1.1", Global.oHostPC[0].RouteTable[Global.MAX_ROUTE_ENTRIES - 1].Gateway);
			Assert.Equal("192.168.1.5", Global.oHostPC[0].RouteTable[Global.MAX_ROUTE_ENTRIES - 1].Interface);
			Global.oHostPC[0] = null;
		}

		[Fact]
		public void EmailAddressIsWrittenToTheMailboxByApply()
		{
			Global.oSMTPClient[0] = new SMTPClient(0);
			Prepare(Global.oSMTPClient[0], "SMTPClient");
			SMTPClientSettings form = new SMTPClientSettings(Global.oSMTPClient[0], 3);
			form.Show();
			Find<TextBox>(form, "txtEmailAddress").Text = "bob@normeren.com";
			Find<Button>(form, "btnApply").PerformClick();
			Assert.Equal("bob@normeren.com", Global.oSMTPClient[0].Mailbox.EmailAddress);
			form.Close();
			Global.oSMTPClient[0] = null;
		}

		[Fact]
		public void HostRecordAddedOnTheTablePageGoesIntoTheServersTable()
		{
			Global.oDNSServer[0] = new DNSServer(0, 2);
			Prepare(Global.oDNSServer[0], "DNSServer");
			DNSSettings form = new DNSSettings(Global.oDNSServer[0], 4);
			form.Show();
			Find<TextBox>(form, "txtDNSName").Text = "www";
			Find<TextBox>(form, "txtDNSData").Text = "192.168.0.20";
			Find<TextBox>(form, "txtDNSZone").Text = "normeren.com";
			// This is the same search as Simulator.ClickRowButton, written out: it finds the Add
			// button on the page holding txtDNSName.
			foreach (Control control in Find<TextBox>(form, "txtDNSName").Parent.Controls)
				if (control is Button && control.Text == "Add")
					((Button)control).PerformClick();
			// No type was entered, yet the row is expected to have the type Host.
			Assert.Equal("Host", Global.oDNSServer[0].GetDNSTableType(0));
			Assert.Equal("192.168.0.20", Global.oDNSServer[0].GetDNSTableData(0));
			Assert.Single(Find<ListView>(form, "lvwDNSTable").Items);
			form.Close();
			Global.oDNSServer[0] = null;
		}

		[Fact]
		public void PoolSetOnTheDHCPPageIsWrittenByOK()
		{
			Global.oDHCPServer[0] = new DHCPServer(0, 1);
			Prepare(Global.oDHCPServer[0], "DHCPServer");
			DHCPSettings form = new DHCPSettings(Global.oDHCPServer[0], 3);
			form.Show();
			Find<CheckBox>(form, "chkDHCPService").Checked = true;
			Find<CustomControls.IPTextBox>(form, "ipStartIP").Text = "192.168.0.100";
			Find<CustomControls.IPTextBox>(form, "ipEndIP").Text = "192.168.0.150";
			// The mask is filled in, but only the service flag and the ends of the pool are
			// checked.
			Find<CustomControls.IPTextBox>(form, "ipSubnet").Text = "255.255.255.0";
			Find<Button>(form, "btnOK").PerformClick();
			Assert.True(Global.oDHCPServer[0].EnableDHCPService);
			Assert.Equal("192.168.0.100", Global.oDHCPServer[0].DHCPStartIP);
			Assert.Equal("192.168.0.150", Global.oDHCPServer[0].DHCPEndIP);
			Global.oDHCPServer[0] = null;
		}

		[Fact]
		public void AddressBoxWithEditingDisabledIsGreyedButItsPartsCanStillBeFocused()
		{
			using (Form form = new Form())
			{
				CustomControls.IPTextBox box = new CustomControls.IPTextBox();
				form.Controls.Add(box);
				form.Show();
				box.Text = "192.168.1.5";
				// Editing is disabled after the address is set, and the parts are expected to turn
				// grey yet stay focusable.
				box.DisableEditing = true;
				// txtIP1 is one of the box's part text boxes, found by a recursive search of its
				// children.
				TextBox part = (TextBox)box.Controls.Find("txtIP1", true)[0];
				Assert.Equal(System.Drawing.Color.LightGray, part.BackColor);
				Assert.True(part.CanFocus);
			}
		}
	}
}
