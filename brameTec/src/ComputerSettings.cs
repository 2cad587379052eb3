/*
 * Builds the three settings pages that every computer dialog begins with, and writes them back to
 * a Computer. The constructor adds the pages in a fixed order (general, IP, routing), so they sit
 * at page indexes 0, 1 and 2, and a subclass's own pages follow them. Each field is filled from
 * the device once, when the dialog opens. The route buttons change the device's routing table at
 * once, while the other pages are written only when SaveSettings succeeds. Subclasses call
 * SaveSettings first and stop if it fails.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace brameTec
{
	/// <summary>
	/// The settings pages that the dialogs of every computer share: "Configure Client/Server" (name,
	/// domain and MAC), "Configure IP" (addresses, DHCP and DNS) and "Configure Routing" (the routing
	/// table). Each dialog adds its own pages after these.
	/// </summary>
	public class ComputerSettings : DeviceSettings
	{
		/// <summary>
		/// The handlers and SaveSettings read and write the same computer the fields were filled
		/// from; it is protected so that subclasses share it.
		/// </summary>
		protected Computer device;
		protected System.Windows.Forms.TabPage tabGeneral;
		protected System.Windows.Forms.TabPage tabIP;
		private System.Windows.Forms.TextBox txtComputerName;
		private System.Windows.Forms.TextBox txtDomainName;
		private System.Windows.Forms.TextBox txtMACAddress;
		private System.Windows.Forms.CheckBox chkIPDHCP;
		private CustomControls.IPTextBox ipAddress;
		private CustomControls.IPTextBox ipSubnetMask;
		private CustomControls.IPTextBox ipGateway;
		private System.Windows.Forms.CheckBox chkDNSDHCP;
		private CustomControls.IPTextBox ipPrimaryDNS;
		private CustomControls.IPTextBox ipSecondaryDNS;

		/// <param name="pDevice">The computer whose settings are shown and written</param>
		/// <param name="pKind">"Client", "Server", "Proxy" or "Gateway": the first page's title</param>
		/// <param name="pClient">Whether the lease that a DHCP server gave is shown</param>
		protected ComputerSettings(Computer pDevice, string pKind, bool pClient) : base(pDevice.ComputerName + " Settings")
		{
			device = pDevice;

			// Configure Client/Server
			this.tabGeneral = AddPage("Configure " + pKind);
			this.txtComputerName = (TextBox)AddField(tabGeneral, "Computer name:", new TextBox());
			this.txtDomainName = (TextBox)AddField(tabGeneral, "Domain name:", new TextBox());
			this.txtMACAddress = (TextBox)AddField(tabGeneral, "MAC address:", new TextBox());
			txtComputerName.Text = device.ComputerName;
			txtDomainName.Text = device.DomainName;
			txtMACAddress.Text = device.MACAddress;

			// Configure IP
			this.tabIP = AddPage("Configure IP");
			this.chkIPDHCP = (CheckBox)AddField(tabIP, "", new CheckBox());
			chkIPDHCP.Text = "Obtain an IP address automatically (DHCP)";
			this.ipAddress = (CustomControls.IPTextBox)AddField(tabIP, "IP address:", new CustomControls.IPTextBox());
			this.ipSubnetMask = (CustomControls.IPTextBox)AddField(tabIP, "Subnet mask:", new CustomControls.IPTextBox());
			ipSubnetMask.SubnetIP = true;
			this.ipGateway = (CustomControls.IPTextBox)AddField(tabIP, "Default gateway:", new CustomControls.IPTextBox());
			this.chkDNSDHCP = (CheckBox)AddField(tabIP, "", new CheckBox());
			chkDNSDHCP.Text = "Obtain DNS server addresses automatically (DHCP)";
			this.ipPrimaryDNS = (CustomControls.IPTextBox)AddField(tabIP, "Primary DNS:", new CustomControls.IPTextBox());
			this.ipSecondaryDNS = (CustomControls.IPTextBox)AddField(tabIP, "Secondary DNS:", new CustomControls.IPTextBox());
			chkIPDHCP.Checked = device.EnableIPDHCP;
			ipAddress.Text = device.IPAddress;
			ipSubnetMask.Text = device.SubnetMask;
			ipGateway.Text = device.GatewayAddress;
			chkDNSDHCP.Checked = device.EnableDNSDHCP;
			ipPrimaryDNS.Text = device.PrimaryDNS;
			ipSecondaryDNS.Text = device.SecondaryDNS;
			chkIPDHCP.CheckedChanged += new EventHandler(chkDHCP_CheckedChanged);
			chkDNSDHCP.CheckedChanged += new EventHandler(chkDHCP_CheckedChanged);
			// The handlers are attached only after the boxes are filled, so setting Checked above
			// raised no event. This direct call sets the enabled state once to match, and null
			// arguments are fine because the handler ignores them.
			chkDHCP_CheckedChanged(null, null);
			if (pClient)
			{
				// With pClient false these three labels are never added. They show the lease
				// values as they were read when the dialog opened and are not refreshed.
				AddField(tabIP, "DHCP server:", new Label()).Text = device.DHCPServerIP;
				AddField(tabIP, "Lease obtained:", new Label()).Text = device.DHCPLeaseDate;
				AddField(tabIP, "Lease expires:", new Label()).Text = device.DHCPExpiryDate;
			}

			// Configure Routing
			AddRoutingPage(device.RouteTable, false, 120, new EventHandler(btnAddRoute_Click), new EventHandler(btnRemoveRoute_Click));
		}

		private void chkDHCP_CheckedChanged(object sender, EventArgs e)
		{
			// A checked DHCP box greys out the fields that DHCP would fill: the address, mask and
			// gateway for the IP box, and both DNS servers for the DNS box.
			ipAddress.Enabled = ipSubnetMask.Enabled = ipGateway.Enabled = !chkIPDHCP.Checked;
			ipPrimaryDNS.Enabled = ipSecondaryDNS.Enabled = !chkDNSDHCP.Checked;
		}

		private void btnAddRoute_Click(object sender, EventArgs e)
		{
			// IsValidRoute gates the change. The route goes into the device's table immediately,
			// not on save, and ShowRoutes redraws the list from that table.
			if (IsValidRoute())
			{
				device.AddToRoutingTable(ipRouteDestination.Text, ipRouteNetmask.Text, ipRouteGateway.Text, ipRouteInterface.Text);
				ShowRoutes();
			}
		}

		private void btnRemoveRoute_Click(object sender, EventArgs e)
		{
			// SelectedRow gives -1 when no row is selected, and then nothing is removed.
			int route = SelectedRow(lvwRoutes);
			if (route != -1)
			{
				device.RemoveFromRoutingTable(route);
				ShowRoutes();
			}
		}

		/// <summary>
		/// Checks and writes the shared pages; a dialog's own pages override this and call it first.
		/// </summary>
		protected override bool SaveSettings()
		{
			// Every check runs before any field is written, so a refused save leaves the device
			// unchanged. Each failure returns Refuse's result along with its message.
			if (!CustomFunction.IsValidComputerName(txtComputerName.Text))
				return Refuse("Please enter a valid computer name (letters and digits only).");
			if (!CustomFunction.IsValidDomainName(txtDomainName.Text))
				return Refuse("Please enter a valid domain name.");
			if (!CustomFunction.isValidMAC(txtMACAddress.Text))
				return Refuse("Please enter a valid MAC address (such as 00-0A-1B-2C-3D-4E).");
			// With IP DHCP on, the address, mask and gateway are neither checked nor written, so
			// the device keeps whatever it already held. Of these three, only the gateway may be
			// left blank.
			if (!chkIPDHCP.Checked)
			{
				if (!CustomFunction.IsValidIP(ipAddress.Text) || !CustomFunction.IsValidIP(ipSubnetMask.Text))
					return Refuse("Please enter a valid IP address and subnet mask.");
				if (!IsBlankOrValidIP(ipGateway.Text))
					return Refuse("Please enter a valid default gateway.");
			}
			// The DNS servers are likewise checked only when they are typed in by hand, and either
			// one may be blank.
			if (!chkDNSDHCP.Checked && !IsBlankOrValidIP(ipPrimaryDNS.Text, ipSecondaryDNS.Text))
				return Refuse("Please enter valid DNS server addresses.");

			device.ComputerName = txtComputerName.Text;
			device.DomainName = txtDomainName.Text;
			device.MACAddress = txtMACAddress.Text;
			device.EnableIPDHCP = chkIPDHCP.Checked;
			if (!chkIPDHCP.Checked)
			{
				// The address first: the gateway's setter writes the default route through it.
				device.SetIPAddress(ipAddress.Text, ipSubnetMask.Text);
				device.GatewayAddress = ipGateway.Text;
			}
			device.EnableDNSDHCP = chkDNSDHCP.Checked;
			if (!chkDNSDHCP.Checked)
			{
				device.PrimaryDNS = ipPrimaryDNS.Text;
				device.SecondaryDNS = ipSecondaryDNS.Text;
			}
			// Redraws the routing page, which may now hold a default route set through the new
			// gateway.
			ShowRoutes();
			return true;
		}
	}
}
