using System;
using System.Windows.Forms;

namespace brameTec
{
	/// <summary>
	/// "View Available Wireless Networks": scans the wireless routers that are switched on into the
	/// station's table of networks and lists them. Joining is done on the station's Connect page.
	/// </summary>
	public class WirelessWSViewNetworks : DeviceSettings
	{
		private WirelessWS wirelessWS;
		private System.Windows.Forms.TabPage tabNetworks;
		private System.Windows.Forms.ListView lvwNetworks;

		/// <param name="pWirelessWS">The wireless workstation that scans</param>
		/// <param name="pPage">The page shown first; there is one page, 0</param>
		public WirelessWSViewNetworks(WirelessWS pWirelessWS, int pPage) : base("View Available Wireless Networks")
		{
			wirelessWS = pWirelessWS;

			this.tabNetworks = AddPage("Available Wireless Networks");
			this.lvwNetworks = AddList(tabNetworks, 272, "SSID", "Encryption", "Status");
			lvwNetworks.Name = "lvwNetworks";
			ScanNetworks();
			ShowNetworks(lvwNetworks, wirelessWS);

			ShowPage(pPage);
		}

		/// <summary>
		/// Every switched-on router with an SSID is entered with its security mode, its connection
		/// status and its index in Global.oWirelessRouter; the router the station has joined keeps
		/// the status "Connected".
		/// </summary>
		private void ScanNetworks()
		{
			int connected = wirelessWS.WirelessRouterConnected();
			wirelessWS.ResetAvailableRouterTable();
			for (int i = 0; i < Global.MAX_WIRELESSROUTER; i++)
				if (Global.oWirelessRouter[i] != null && Global.oWirelessRouter[i].DeviceOn && Global.oWirelessRouter[i].SSID != "")
					wirelessWS.AddAvailableRouterTable(Global.oWirelessRouter[i].SSID, Global.oWirelessRouter[i].SecurityMode,
						i == connected ? "Connected" : Global.oWirelessRouter[i].ConnectionStatus, i.ToString());
		}

		/// <summary>
		/// Lists the station's table of networks; the Connect page of WirelessWSSettings shows it too.
		/// </summary>
		internal static void ShowNetworks(ListView pList, WirelessWS pWirelessWS)
		{
			pList.Items.Clear();
			for (int i = 0; i < Global.MAX_WIRELESS_ROUTER_ENTRIES; i++)
				if (pWirelessWS.GetAvailableRouterTableSSID(i) != "")
					AddRow(pList, i, pWirelessWS.GetAvailableRouterTableSSID(i), pWirelessWS.GetAvailableRouterTableEncryption(i), pWirelessWS.GetAvailableRouterTableStatus(i));
		}
	}
}
