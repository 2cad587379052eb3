using System;
using System.Windows.Forms;

namespace brameTec
{
	/// <summary>
	/// The settings dialog of a wireless workstation: its name and the wireless network it joins,
	/// its IP settings and its routing table.
	/// </summary>
	public class WirelessWSSettings : ComputerSettings
	{
		/// <summary>
		/// The dialog's pages, in the order of its tabs.
		/// </summary>
		public enum DataIndex { Connect, IPAddress, Routing }

		private WirelessWS wirelessWS;
		private System.Windows.Forms.ListView lvwNetworks;
		private System.Windows.Forms.TextBox txtNetworkKey;
		private System.Windows.Forms.Button btnConnect;

		/// <param name="pWirelessWS">The wireless workstation whose settings are shown and written</param>
		/// <param name="pPage">The page shown first, a DataIndex</param>
		public WirelessWSSettings(WirelessWS pWirelessWS, int pPage) : base(pWirelessWS, "Wireless Client", true)
		{
			wirelessWS = pWirelessWS;

			// Connect: below the name, the networks that View Available Wireless Networks found
			this.lvwNetworks = AddList(tabGeneral, 104, "SSID", "Encryption", "Status");
			lvwNetworks.Name = "lvwNetworks";
			this.txtNetworkKey = (TextBox)AddField(tabGeneral, "Network key:", new TextBox());
			txtNetworkKey.Name = "txtNetworkKey";
			txtNetworkKey.PasswordChar = '*';
			this.btnConnect = (Button)AddField(tabGeneral, "", new Button());
			btnConnect.Name = "btnConnect";
			btnConnect.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			btnConnect.Location = new System.Drawing.Point(144, btnConnect.Top);
			btnConnect.Size = new System.Drawing.Size(88, 24);
			btnConnect.Text = "Connect";
			btnConnect.Click += new EventHandler(btnConnect_Click);
			WirelessWSViewNetworks.ShowNetworks(lvwNetworks, wirelessWS);

			ShowPage(pPage);
		}

		/// <summary>
		/// Joins the selected network. A WEP or WPA network is sent the key entered; any other is
		/// open and is sent no key.
		/// </summary>
		private void btnConnect_Click(object sender, EventArgs e)
		{
			int network = SelectedRow(lvwNetworks);
			if (network == -1)
			{
				Refuse("Please select a wireless network.");
				return;
			}
			string encryption = wirelessWS.GetAvailableRouterTableEncryption(network);
			bool secured = encryption == "WEP" || encryption == "WPA";
			if (secured && txtNetworkKey.Text == "")
			{
				Refuse("Please enter the network key.");
				return;
			}
			if (!wirelessWS.ConnectToWirelessRouter(network, secured ? txtNetworkKey.Text : ""))
				MessageBox.Show("Unable to connect to " + wirelessWS.GetAvailableRouterTableSSID(network) + ", see the activity log.", "Connect", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			WirelessWSViewNetworks.ShowNetworks(lvwNetworks, wirelessWS);
		}
	}
}
