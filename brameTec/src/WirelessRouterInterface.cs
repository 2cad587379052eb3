/*
 * Builds a tabbed settings dialog for a wireless router on top of DeviceSettings, filling every
 * field from the router when it is constructed. The routing, lease and wireless client tables are
 * changed on the router at once, as rows are added or removed, and each list is then redrawn from
 * the router. The field pages are written together only by SaveSettings. It checks all of them
 * first and stops with a Refuse message at the first bad one, so a refused save leaves the router
 * unchanged. The security mode decides which key fields are enabled and which keys are kept.
 */
using System;
using System.Windows.Forms;

namespace brameTec
{
	/// <summary>
	/// The settings dialog of a wireless router: its name, IP address, routing table, DHCP server
	/// and lease table, wireless network (SSID and key) and the table of wireless clients joined to
	/// it.
	/// </summary>
	public class WirelessRouterInterface : DeviceSettings
	{
		/// <summary>
		/// The dialog's pages, in the order of the wireless router's menu. It hides Control.TabIndex.
		/// </summary>
		public new enum TabIndex { General, IPConfig, Routing, DHCPServer, LeaseTable, SSIDConfig, ClientMACTable }

		/// <summary>
		/// The router every page reads from and writes to. It is set once in the constructor,
		/// before any page is built, since each page's fields are filled from it.
		/// </summary>
		private WirelessRouter device;
		private System.Windows.Forms.TabPage tabGeneral;
		private System.Windows.Forms.TabPage tabIP;
		private System.Windows.Forms.TabPage tabDHCP;
		private System.Windows.Forms.TabPage tabLeaseTable;
		private System.Windows.Forms.TabPage tabSSID;
		private System.Windows.Forms.TabPage tabClientMACTable;
		private System.Windows.Forms.TextBox txtRouterName;
		private System.Windows.Forms.TextBox txtDomainName;
		private System.Windows.Forms.TextBox txtMACAddress;
		private CustomControls.IPTextBox ipAddress;
		private CustomControls.IPTextBox ipSubnetMask;
		private System.Windows.Forms.CheckBox chkDHCPService;
		private CustomControls.IPTextBox ipDHCPStart;
		private CustomControls.IPTextBox ipDHCPEnd;
		private CustomControls.IPTextBox ipDHCPSubnet;
		private CustomControls.IPTextBox ipDHCPGateway;
		private CustomControls.IPTextBox ipDHCPPrimaryDNS;
		private CustomControls.IPTextBox ipDHCPSecondaryDNS;
		private System.Windows.Forms.TextBox txtDHCPDomainName;
		private System.Windows.Forms.ListView lvwLeases;
		private System.Windows.Forms.TextBox txtSSID;
		private System.Windows.Forms.ComboBox cboSecurityMode;
		private System.Windows.Forms.ComboBox cboWEPEncryption;
		private System.Windows.Forms.TextBox txtWEPPassphrase;
		private System.Windows.Forms.TextBox txtWEPKey;
		private System.Windows.Forms.ComboBox cboWPAAlgorithm;
		private System.Windows.Forms.TextBox txtWPASharedKey;
		private System.Windows.Forms.ListView lvwClients;

		/// <param name="pWirelessRouter">The wireless router whose settings are shown and written</param>
		/// <param name="pPage">The page shown first, a TabIndex</param>
		public WirelessRouterInterface(WirelessRouter pWirelessRouter, int pPage) : base(pWirelessRouter.Name + " Settings")
		{
			device = pWirelessRouter;

			// Configure Wireless Router
			this.tabGeneral = AddPage("Configure Wireless Router");
			this.txtRouterName = (TextBox)AddField(tabGeneral, "Router name:", new TextBox());
			this.txtDomainName = (TextBox)AddField(tabGeneral, "Domain name:", new TextBox());
			// The MAC address is an editable text box here. SaveSettings checks it with isValidMAC
			// before writing it back.
			this.txtMACAddress = (TextBox)AddField(tabGeneral, "MAC address:", new TextBox());
			txtRouterName.Text = device.Name;
			txtDomainName.Text = device.DomainName;
			txtMACAddress.Text = device.MACAddress;

			// Configure IP
			this.tabIP = AddPage("Configure IP");
			this.ipAddress = (CustomControls.IPTextBox)AddField(tabIP, "IP address:", new CustomControls.IPTextBox());
			this.ipSubnetMask = (CustomControls.IPTextBox)AddField(tabIP, "Subnet mask:", new CustomControls.IPTextBox());
			ipSubnetMask.SubnetIP = true;
			ipAddress.Text = device.IPAddress;
			ipSubnetMask.Text = device.SubnetMask;

			// Configure Routing
			AddRoutingPage(device.RouteTable, true, 80, new EventHandler(btnAddRoute_Click), new EventHandler(btnRemoveRoute_Click));

			// Configure DHCP Server
			this.tabDHCP = AddPage("Configure DHCP Server");
			// The check box gets an empty field label, so its own Text carries the caption.
			this.chkDHCPService = (CheckBox)AddField(tabDHCP, "", new CheckBox());
			chkDHCPService.Name = "chkDHCPService";
			chkDHCPService.Text = "Enable the DHCP service";
			this.ipDHCPStart = (CustomControls.IPTextBox)AddField(tabDHCP, "Start IP address:", new CustomControls.IPTextBox());
			this.ipDHCPEnd = (CustomControls.IPTextBox)AddField(tabDHCP, "End IP address:", new CustomControls.IPTextBox());
			this.ipDHCPSubnet = (CustomControls.IPTextBox)AddField(tabDHCP, "Subnet mask:", new CustomControls.IPTextBox());
			ipDHCPSubnet.SubnetIP = true;
			this.ipDHCPGateway = (CustomControls.IPTextBox)AddField(tabDHCP, "Default gateway:", new CustomControls.IPTextBox());
			this.ipDHCPPrimaryDNS = (CustomControls.IPTextBox)AddField(tabDHCP, "Primary DNS:", new CustomControls.IPTextBox());
			this.ipDHCPSecondaryDNS = (CustomControls.IPTextBox)AddField(tabDHCP, "Secondary DNS:", new CustomControls.IPTextBox());
			this.txtDHCPDomainName = (TextBox)AddField(tabDHCP, "Domain name:", new TextBox());
			// The DHCP fields are filled even when the service is off, so turning it on shows the
			// values last saved.
			chkDHCPService.Checked = device.EnableDHCPService;
			ipDHCPStart.Text = device.DHCPStartIP;
			ipDHCPEnd.Text = device.DHCPEndIP;
			ipDHCPSubnet.Text = device.DHCPSubnet;
			ipDHCPGateway.Text = device.DHCPGateway;
			ipDHCPPrimaryDNS.Text = device.DHCPPrimaryDNS;
			ipDHCPSecondaryDNS.Text = device.DHCPSecondaryDNS;
			txtDHCPDomainName.Text = device.DHCPDomainName;

			// Configure Lease Table
			this.tabLeaseTable = AddPage("Configure Lease Table");
			this.lvwLeases = AddList(tabLeaseTable, 240, "IP address", "MAC address", "Lease obtained", "Lease expires");
			lvwLeases.Name = "lvwLeases";
			AddRowButtons(tabLeaseTable, null, null, new EventHandler(btnRemoveLease_Click));
			// Called once lvwLeases exists, since it clears and refills that list.
			ShowLeases();

			// Configure SSID
			this.tabSSID = AddPage("Configure SSID");
			this.txtSSID = (TextBox)AddField(tabSSID, "SSID:", new TextBox());
			txtSSID.Name = "txtSSID";
			this.cboSecurityMode = (ComboBox)AddField(tabSSID, "Security mode:", new ComboBox());
			cboSecurityMode.Name = "cboSecurityMode";
			cboSecurityMode.DropDownStyle = ComboBoxStyle.DropDownList;
			cboSecurityMode.Items.AddRange(new object[] {"Disabled", "WEP", "WPA"});
			this.cboWEPEncryption = (ComboBox)AddField(tabSSID, "WEP encryption:", new ComboBox());
			cboWEPEncryption.DropDownStyle = ComboBoxStyle.DropDownList;
			cboWEPEncryption.Items.AddRange(new object[] {"64 bit", "128 bit"});
			this.txtWEPPassphrase = (TextBox)AddField(tabSSID, "WEP passphrase:", new TextBox());
			this.txtWEPKey = (TextBox)AddField(tabSSID, "WEP key:", new TextBox());
			txtWEPKey.Name = "txtWEPKey";
			this.cboWPAAlgorithm = (ComboBox)AddField(tabSSID, "WPA algorithm:", new ComboBox());
			cboWPAAlgorithm.DropDownStyle = ComboBoxStyle.DropDownList;
			cboWPAAlgorithm.Items.AddRange(new object[] {"TKIP", "AES"});
			this.txtWPASharedKey = (TextBox)AddField(tabSSID, "WPA shared key:", new TextBox());
			txtWPASharedKey.Name = "txtWPASharedKey";
			txtSSID.Text = device.SSID;
			// A router that was never set has the mode "", which is shown as "Disabled".
			cboSecurityMode.SelectedIndex = Math.Max(0, cboSecurityMode.Items.IndexOf(device.SecurityMode));
			// IndexOf gives -1 for a value not in the list, and Math.Max turns that into 0. So a
			// stored "" shows as "64 bit" here, and as "TKIP" for the WPA algorithm below.
			cboWEPEncryption.SelectedIndex = Math.Max(0, cboWEPEncryption.Items.IndexOf(device.WEPEncryption));
			txtWEPPassphrase.Text = device.WEPPassphrase;
			txtWEPKey.Text = device.WEPKey;
			cboWPAAlgorithm.SelectedIndex = Math.Max(0, cboWPAAlgorithm.Items.IndexOf(device.WPAAlgorithm));
			txtWPASharedKey.Text = device.WPASharedKey;
			// The handler is attached only after the mode has been selected. It is then run once
			// by hand so the enabled key fields match the loaded mode. It reads neither argument,
			// so nulls are fine.
			cboSecurityMode.SelectedIndexChanged += new EventHandler(cboSecurityMode_SelectedIndexChanged);
			cboSecurityMode_SelectedIndexChanged(null, null);

			// Configure Wireless Client MAC Table
			this.tabClientMACTable = AddPage("Configure Wireless Client MAC Table");
			this.lvwClients = AddList(tabClientMACTable, 240, "Device", "IP address", "MAC address", "ID");
			lvwClients.Name = "lvwClients";
			AddRowButtons(tabClientMACTable, null, null, new EventHandler(btnRemoveClient_Click));
			ShowClients();

			// Called last, once every page exists. pPage counts pages in the order they were
			// added, which matches TabIndex: (int)TabIndex.SSIDConfig is 5, the sixth page,
			// "Configure SSID".
			ShowPage(pPage);
		}

		private void cboSecurityMode_SelectedIndexChanged(object sender, EventArgs e)
		{
			// With "Disabled" both comparisons are false, so every WEP and WPA field is greyed
			// out.
			cboWEPEncryption.Enabled = txtWEPPassphrase.Enabled = txtWEPKey.Enabled = (string)cboSecurityMode.SelectedItem == "WEP";
			cboWPAAlgorithm.Enabled = txtWPASharedKey.Enabled = (string)cboSecurityMode.SelectedItem == "WPA";
		}

		private void btnAddRoute_Click(object sender, EventArgs e)
		{
			// IsValidRoute checks the route fields. When the route is added, ShowRoutes redraws
			// the list from device.RouteTable.
			if (IsValidRoute())
			{
				device.AddToRoutingTable(ipRouteDestination.Text, ipRouteNetmask.Text, ipRouteGateway.Text, ipRouteInterface.Text, (int)numRouteMetric.Value);
				ShowRoutes();
			}
		}

		private void btnRemoveRoute_Click(object sender, EventArgs e)
		{
			int route = SelectedRow(lvwRoutes);
			if (route != -1)
			{
				// The entry is removed by matching its destination, netmask, gateway and
				// interface, all read from the entry at the selected index.
				device.RemoveFromRoutingTable(device.RouteTable[route].Destination, device.RouteTable[route].Netmask, device.RouteTable[route].Gateway, device.RouteTable[route].Interface);
				ShowRoutes();
			}
		}

		private void ShowLeases()
		{
			lvwLeases.Items.Clear();
			// A lease with an empty IP marks a free slot and is skipped. Each row is added with
			// its table index i. For example, with slots 0 and 3 in use the list shows two rows,
			// tagged 0 and 3.
			for (int i = 0; i < Global.MAX_DHCP_LEASE_ENTRIES; i++)
				if (device.GetLeaseTableIP(i) != "")
					AddRow(lvwLeases, i, device.GetLeaseTableIP(i), device.GetLeaseTableMAC(i), device.GetLeaseTableDate(i), device.GetLeaseTableExpiry(i));
		}

		private void btnRemoveLease_Click(object sender, EventArgs e)
		{
			int lease = SelectedRow(lvwLeases);
			if (lease != -1)
			{
				// The index from SelectedRow is passed straight to the router, and the list is
				// rebuilt so the deleted slot drops out.
				device.DeleteLeaseTableEntry(lease);
				ShowLeases();
			}
		}

		private void ShowClients()
		{
			lvwClients.Items.Clear();
			// An empty device ID marks a free slot in the wireless client table.
			for (int i = 0; i < Global.MAX_WIRELESS_ROUTER_ENTRIES; i++)
				if (device.GetWirelessMACTableDeviceID(i) != "")
					AddRow(lvwClients, i, device.GetWirelessMACTableDeviceID(i), device.GetWirelessMACTableIP(i), device.GetWirelessMACTableMAC(i), device.GetWirelessMACTableID(i));
		}

		/// <summary>
		/// The station is told to disconnect before its row goes, since the router finds it by the
		/// row's MAC.
		/// </summary>
		private void btnRemoveClient_Click(object sender, EventArgs e)
		{
			int client = SelectedRow(lvwClients);
			if (client != -1)
			{
				device.DisconnectFromWirelessRouter(client);
				device.DeleteWirelessClientTableEntry(client);
				ShowClients();
			}
		}

		/// <summary>
		/// Checks and writes the name, IP, DHCP and SSID pages. The tables are written as their rows
		/// are added or removed.
		/// </summary>
		protected override bool SaveSettings()
		{
			// The router name, domain name and MAC address are always required. The address pair
			// below may be left blank.
			if (!CustomFunction.IsValidComputerName(txtRouterName.Text))
				return Refuse("Please enter a valid router name (letters and digits only).");
			if (!CustomFunction.IsValidDomainName(txtDomainName.Text))
				return Refuse("Please enter a valid domain name.");
			if (!CustomFunction.isValidMAC(txtMACAddress.Text))
				return Refuse("Please enter a valid MAC address (such as 00-0A-1B-2C-3D-4E).");
			// A router that was never given an address may be left without one.
			if ((ipAddress.Text != "" || ipSubnetMask.Text != "") &&
				(!CustomFunction.IsValidIP(ipAddress.Text) || !CustomFunction.IsValidIP(ipSubnetMask.Text)))
				return Refuse("Please enter a valid IP address and subnet mask.");
			if (chkDHCPService.Checked)
			{
				// The DHCP range and subnet are checked only while the service is enabled. The
				// gateway and DNS servers may stay blank, and the domain name is optional.
				if (!CustomFunction.IsValidIP(ipDHCPStart.Text) || !CustomFunction.IsValidIP(ipDHCPEnd.Text) || !CustomFunction.IsValidIP(ipDHCPSubnet.Text))
					return Refuse("Please enter a valid start and end IP address and subnet mask for the DHCP service.");
				if (!IsBlankOrValidIP(ipDHCPGateway.Text, ipDHCPPrimaryDNS.Text, ipDHCPSecondaryDNS.Text))
					return Refuse("Please enter a valid gateway and DNS server addresses for the DHCP service.");
				if (txtDHCPDomainName.Text != "" && !CustomFunction.IsValidDomainName(txtDHCPDomainName.Text))
					return Refuse("Please enter a valid domain name for the DHCP service.");
			}
			// The mode is read once, and every key below is kept or cleared by comparing against
			// it.
			string securityMode = (string)cboSecurityMode.SelectedItem;

			// Writing starts only here, after every check has passed.
			device.Name = txtRouterName.Text;
			device.DomainName = txtDomainName.Text;
			device.MACAddress = txtMACAddress.Text;
			// The address and mask are passed together, so a blank pair clears both.
			device.SetIPAddress(ipAddress.Text, ipSubnetMask.Text);
			device.EnableDHCPService = chkDHCPService.Checked;
			// The DHCP fields are written whether the service is on or off. With it off they are
			// stored as typed, without the checks above.
			device.DHCPStartIP = ipDHCPStart.Text;
			device.DHCPEndIP = ipDHCPEnd.Text;
			device.DHCPSubnet = ipDHCPSubnet.Text;
			device.DHCPGateway = ipDHCPGateway.Text;
			device.DHCPPrimaryDNS = ipDHCPPrimaryDNS.Text;
			device.DHCPSecondaryDNS = ipDHCPSecondaryDNS.Text;
			device.DHCPDomainName = txtDHCPDomainName.Text;
			device.SSID = txtSSID.Text;
			device.SecurityMode = securityMode;
			// Probes are checked against both keys, so only the chosen mode's key is kept.
			device.WEPEncryption = securityMode == "WEP" ? (string)cboWEPEncryption.SelectedItem : "";
			device.WEPPassphrase = securityMode == "WEP" ? txtWEPPassphrase.Text : "";
			device.WEPKey = securityMode == "WEP" ? txtWEPKey.Text : "";
			device.WPAAlgorithm = securityMode == "WPA" ? (string)cboWPAAlgorithm.SelectedItem : "";
			device.WPASharedKey = securityMode == "WPA" ? txtWPASharedKey.Text : "";
			// The routing list is redrawn after SetIPAddress, so the routing page shows the table
			// as it stands after the address change.
			ShowRoutes();
			return true;
		}
	}
}
