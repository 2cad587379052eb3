/*
 * Each test makes a server or HTTP intermediary in slot 0 of its Global array and readies it with
 * Simulator.Prepare. It then opens the settings form, fills named controls, presses Add, Apply or
 * OK, and reads the value back from the device rather than the form. The slot is cleared at the
 * end.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;
using brameTec;

using static Tests.Simulator;

namespace Tests
{
	/// <summary>
	/// The settings dialogs of the HTTP and SMTP servers and the HTTP proxy and gateway, driven
	/// through their own controls. Devices are made as the main window makes them.
	/// </summary>
	public class ServerDialogTests
	{
		[Fact]
		public void WebsiteAddedOnItsPageGoesIntoTheServersTable()
		{
			Global.oHTTPServer[0] = new HTTPServer(0, 3);
			Prepare(Global.oHTTPServer[0], "HTTPServer");
			HTTPSettings form = new HTTPSettings(Global.oHTTPServer[0], 3);
			form.Show();
			Find<TextBox>(form, "txtWebsiteName").Text = "Example";
			Find<TextBox>(form, "txtWebsiteType").Text = "html";
			Find<TextBox>(form, "txtWebsiteData").Text = "www.example.com";
			// ClickRowButton presses the Add button beside txtWebsiteName. The row lands at index
			// 0, and the table keeps the text of txtWebsiteData.
			ClickRowButton(form, "txtWebsiteName", "Add");
			Assert.Equal("www.example.com", Global.oHTTPServer[0].GetWebsitesTableData(0));
			Assert.Single(Find<ListView>(form, "lvwWebsites").Items);
			form.Close();
			Global.oHTTPServer[0] = null;
		}

		[Fact]
		public void MailboxAddedOnItsPageGoesIntoTheServersTable()
		{
			Global.oSMTPServer[0] = new SMTPServer(0, 4);
			Prepare(Global.oSMTPServer[0], "SMTPServer");
			SMTPSettings form = new SMTPSettings(Global.oSMTPServer[0], 3);
			form.Show();
			Find<TextBox>(form, "txtMailboxName").Text = "Bob";
			Find<TextBox>(form, "txtMailboxAddress").Text = "bob@normeren.com";
			ClickRowButton(form, "txtMailboxName", "Add");
			Assert.Equal("bob@normeren.com", Global.oSMTPServer[0].GetMailboxTableAddress(0));
			form.Close();
			Global.oSMTPServer[0] = null;
		}

		[Fact]
		public void ProxyCacheIsSwitchedOnByApply()
		{
			Global.oHTTPIntermediaryProxy[0] = new HTTPIntermediaryProxy(0, 1);
			Prepare(Global.oHTTPIntermediaryProxy[0], "Proxy");
			HTTPProxySettings form = new HTTPProxySettings(Global.oHTTPIntermediaryProxy[0], 3);
			form.Show();
			Find<CheckBox>(form, "chkEnableCache").Checked = true;
			// EnableCache is read only after Apply, the step the test expects to write it.
			Find<Button>(form, "btnApply").PerformClick();
			Assert.True(Global.oHTTPIntermediaryProxy[0].EnableCache);
			form.Close();
			Global.oHTTPIntermediaryProxy[0] = null;
		}

		[Fact]
		public void GatewayDialogOrdersRoutingBeforeIPAndWritesTheOriginServer()
		{
			Global.oHTTPIntermediaryGateway[0] = new HTTPIntermediaryGateway(0, 2);
			Prepare(Global.oHTTPIntermediaryGateway[0], "Gateway");
			HTTPGatewaySettings form = new HTTPGatewaySettings(Global.oHTTPIntermediaryGateway[0], 3);
			form.Show();
			TabControl tabs = form.Controls.OfType<TabControl>().Single();
			// The routing page is expected at index 1, while the form opens with the origin-server
			// page selected.
			Assert.Equal("Configure Routing", tabs.TabPages[1].Text);
			Assert.Equal("Configure Origin Server", tabs.SelectedTab.Text);
			Find<CustomControls.IPTextBox>(form, "ipOriginServer").Text = "192.168.0.20";
			// OK writes the origin server's address to the device.
			Find<Button>(form, "btnOK").PerformClick();
			Assert.Equal("192.168.0.20", Global.oHTTPIntermediaryGateway[0].OriginServerIP);
			Global.oHTTPIntermediaryGateway[0] = null;
		}
	}
}
