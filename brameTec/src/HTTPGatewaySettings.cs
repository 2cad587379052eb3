using System;
using System.Drawing;
using System.Windows.Forms;

namespace brameTec
{
	/// <summary>
	/// The HTTP gateway's settings: the shared gateway, routing and IP pages (in that order), the
	/// origin server that requests are forwarded to, and the cache page.
	/// </summary>
	public class HTTPGatewaySettings : HTTPIntermediarySettings
	{
		private HTTPIntermediaryGateway oHTTPGateway;
		private System.Windows.Forms.TabPage tabOriginServer;
		private CustomControls.IPTextBox ipOriginServer;

		/// <param name="pGateway">The gateway whose settings are shown and written</param>
		/// <param name="pPage">The page shown first: 0 gateway, 1 routing, 2 IP, 3 origin server, 4 cache</param>
		public HTTPGatewaySettings(HTTPIntermediaryGateway pGateway, int pPage) : base(pGateway, "Gateway")
		{
			oHTTPGateway = pGateway;

			// The menus open the routing page as 1 and the IP page as 2.
			tabSettings.TabPages.Remove(tabRouting);
			tabSettings.TabPages.Insert(1, tabRouting);

			// Configure Origin Server
			this.tabOriginServer = AddPage("Configure Origin Server");
			this.ipOriginServer = (CustomControls.IPTextBox)AddField(tabOriginServer, "Origin server IP:", new CustomControls.IPTextBox());
			this.ipOriginServer.Name = "ipOriginServer";
			ipOriginServer.Text = oHTTPGateway.OriginServerIP;

			AddCachePage();

			ShowPage(pPage);
		}

		/// <summary>
		/// Writes the origin server after the shared pages; requests go only to the HTTP server with
		/// this address.
		/// </summary>
		protected override bool SaveSettings()
		{
			if (!base.SaveSettings())
				return false;
			if (!IsBlankOrValidIP(ipOriginServer.Text))
				return Refuse("Please enter a valid origin server IP address.");
			oHTTPGateway.OriginServerIP = ipOriginServer.Text;
			return true;
		}
	}
}
