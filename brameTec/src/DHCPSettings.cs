/*
 * Extends the shared computer settings with three DHCP pages and edits a DHCPServer through them.
 * The base constructor adds pages 0 to 2 and this one adds 3 to 5, so ShowPage is called last,
 * once every page exists. The reservation and lease buttons change the server's tables at once and
 * redraw their lists by scanning every slot. The service and pool fields are written only by
 * SaveSettings, after the shared pages have been checked and written.
 */
using System;
using System.Windows.Forms;

namespace brameTec
{
	/// <summary>
	/// The settings dialog of a DHCP server: the pages every computer shares, the DHCP service and
	/// its address pool, the reservations and the lease table.
	/// </summary>
	public class DHCPSettings : ComputerSettings
	{
		/// <summary>
		/// This is the same object the base class holds as device, kept under its own type so the
		/// DHCP table and pool members can be reached.
		/// </summary>
		private DHCPServer dhcpServer;
		private System.Windows.Forms.TabPage tabDHCP;
		private System.Windows.Forms.TabPage tabReservation;
		private System.Windows.Forms.TabPage tabLease;
		private System.Windows.Forms.CheckBox chkDHCPService;
		private CustomControls.IPTextBox ipStartIP;
		private CustomControls.IPTextBox ipEndIP;
		private CustomControls.IPTextBox ipSubnet;
		/// <summary>
		/// These are separate controls from the like-named gateway, DNS and domain fields on the
		/// shared pages, which are private to ComputerSettings. These edit the server's DHCP
		/// properties, while those edit the computer's own settings.
		/// </summary>
		private CustomControls.IPTextBox ipGateway;
		private CustomControls.IPTextBox ipPrimaryDNS;
		private CustomControls.IPTextBox ipSecondaryDNS;
		private System.Windows.Forms.TextBox txtDomainName;
		private System.Windows.Forms.ListView lvwReservation;
		private System.Windows.Forms.TextBox txtReserveName;
		private CustomControls.IPTextBox ipReserveIP;
		private System.Windows.Forms.TextBox txtReserveMAC;
		private System.Windows.Forms.ListView lvwLease;

		/// <param name="pDHCPServer">The DHCP server whose settings are shown and written</param>
		/// <param name="pPage">The page shown first: 0 server, 1 IP, 2 routing, 3 DHCP, 4 reservations, 5 leases</param>
		public DHCPSettings(DHCPServer pDHCPServer, int pPage) : base(pDHCPServer, "Server", false)
		{
			// Passing false to the base leaves the DHCP lease labels off the IP page.
			dhcpServer = pDHCPServer;

			// Configure DHCP
			this.tabDHCP = AddPage("Configure DHCP");
			this.chkDHCPService = (CheckBox)AddField(tabDHCP, "", new CheckBox());
			chkDHCPService.Name = "chkDHCPService";
			chkDHCPService.Text = "Enable the DHCP service";
			this.ipStartIP = (CustomControls.IPTextBox)AddField(tabDHCP, "Start IP address:", new CustomControls.IPTextBox());
			ipStartIP.Name = "ipStartIP";
			this.ipEndIP = (CustomControls.IPTextBox)AddField(tabDHCP, "End IP address:", new CustomControls.IPTextBox());
			ipEndIP.Name = "ipEndIP";
			this.ipSubnet = (CustomControls.IPTextBox)AddField(tabDHCP, "Subnet mask:", new CustomControls.IPTextBox());
			ipSubnet.Name = "ipSubnet";
			ipSubnet.SubnetIP = true;
			this.ipGateway = (CustomControls.IPTextBox)AddField(tabDHCP, "Default gateway:", new CustomControls.IPTextBox());
			this.ipPrimaryDNS = (CustomControls.IPTextBox)AddField(tabDHCP, "Primary DNS:", new CustomControls.IPTextBox());
			this.ipSecondaryDNS = (CustomControls.IPTextBox)AddField(tabDHCP, "Secondary DNS:", new CustomControls.IPTextBox());
			this.txtDomainName = (TextBox)AddField(tabDHCP, "Domain name:", new TextBox());
			chkDHCPService.Checked = dhcpServer.EnableDHCPService;
			ipStartIP.Text = dhcpServer.DHCPStartIP;
			ipEndIP.Text = dhcpServer.DHCPEndIP;
			ipSubnet.Text = dhcpServer.DHCPSubnet;
			ipGateway.Text = dhcpServer.DHCPGateway;
			ipPrimaryDNS.Text = dhcpServer.DHCPPrimaryDNS;
			ipSecondaryDNS.Text = dhcpServer.DHCPSecondaryDNS;
			txtDomainName.Text = dhcpServer.DHCPDomainName;

			// Configure Reservation
			this.tabReservation = AddPage("Configure Reservation");
			this.lvwReservation = AddList(tabReservation, 120, "Name", "IP Address", "MAC Address");
			lvwReservation.Name = "lvwReservation";
			this.txtReserveName = (TextBox)AddField(tabReservation, "Name:", new TextBox());
			txtReserveName.Name = "txtReserveName";
			this.ipReserveIP = (CustomControls.IPTextBox)AddField(tabReservation, "IP address:", new CustomControls.IPTextBox());
			ipReserveIP.Name = "ipReserveIP";
			this.txtReserveMAC = (TextBox)AddField(tabReservation, "MAC address:", new TextBox());
			txtReserveMAC.Name = "txtReserveMAC";
			// All three handlers are given, and a selection in the list fills the fields below for
			// editing.
			AddRowButtons(tabReservation, new EventHandler(btnAddReserve_Click), new EventHandler(btnModifyReserve_Click), new EventHandler(btnRemoveReserve_Click));
			lvwReservation.SelectedIndexChanged += new EventHandler(lvwReservation_SelectedIndexChanged);
			ShowReserveTable();

			// Configure Lease Table
			this.tabLease = AddPage("Configure Lease Table");
			this.lvwLease = AddList(tabLease, 200, "IP Address", "MAC Address", "Leased", "Expires");
			lvwLease.Name = "lvwLease";
			// Only a remove handler is given, so leases are listed and freed here but not entered.
			AddRowButtons(tabLease, null, null, new EventHandler(btnRemoveLease_Click));
			ShowLeaseTable();

			// Called after the last AddPage, so any of the six indexes listed for pPage is
			// present.
			ShowPage(pPage);
		}

		#region Reservations
		private void ShowReserveTable()
		{
			// Rebuilds the list from scratch over every slot up to
			// Global.MAX_DHCP_RESERVE_ENTRIES, treating a slot with an empty name as free. AddRow
			// gets the slot number i, and the handlers pass SelectedRow's result straight to the
			// table methods as a slot number. For example, with slots 0 and 2 filled and slot 1
			// empty, the scan adds two rows and passes 0 and 2 as their slot numbers.
			lvwReservation.Items.Clear();
			// A removed reservation leaves its slot empty (no packing), so the rows keep their slots.
			for (int i = 0; i < Global.MAX_DHCP_RESERVE_ENTRIES; i++)
				if (dhcpServer.GetReserveTableName(i) != "")
					AddRow(lvwReservation, i, dhcpServer.GetReserveTableName(i), dhcpServer.GetReserveTableIP(i), dhcpServer.GetReserveTableMAC(i));
		}

		private void lvwReservation_SelectedIndexChanged(object sender, EventArgs e)
		{
			int entry = SelectedRow(lvwReservation);
			// When the selection is cleared (-1) nothing is filled in, so the fields keep their
			// last text.
			if (entry != -1)
			{
				txtReserveName.Text = dhcpServer.GetReserveTableName(entry);
				ipReserveIP.Text = dhcpServer.GetReserveTableIP(entry);
				txtReserveMAC.Text = dhcpServer.GetReserveTableMAC(entry);
			}
		}

		private bool IsValidReserveEntry()
		{
			// Checks the name, then the address, then the MAC, and stops at the first failure by
			// returning Refuse's result. Nothing here compares the entry with the pool or with
			// other reservations.
			if (!CustomFunction.IsValidComputerName(txtReserveName.Text))
				return Refuse("Please enter a valid name (letters and digits only).");
			if (!CustomFunction.IsValidIP(ipReserveIP.Text))
				return Refuse("Please enter a valid IP address.");
			if (!CustomFunction.isValidMAC(txtReserveMAC.Text))
				return Refuse("Please enter a valid MAC address (such as 00-0A-1B-2C-3D-4E).");
			return true;
		}

		private void btnAddReserve_Click(object sender, EventArgs e)
		{
			if (IsValidReserveEntry())
			{
				dhcpServer.AddReserveTableEntry(txtReserveName.Text, ipReserveIP.Text, txtReserveMAC.Text);
				ShowReserveTable();
			}
		}

		private void btnModifyReserve_Click(object sender, EventArgs e)
		{
			int entry = SelectedRow(lvwReservation);
			// The && stops at -1, so with no row selected the fields are not validated and no
			// message appears.
			if (entry != -1 && IsValidReserveEntry())
			{
				dhcpServer.ModifyReserveTableEntry(entry, txtReserveName.Text, ipReserveIP.Text, txtReserveMAC.Text);
				ShowReserveTable();
			}
		}

		private void btnRemoveReserve_Click(object sender, EventArgs e)
		{
			int entry = SelectedRow(lvwReservation);
			if (entry != -1)
			{
				dhcpServer.DeleteReserveTableEntry(entry);
				ShowReserveTable();
			}
		}
		#endregion

		#region Leases
		private void ShowLeaseTable()
		{
			// Uses the same scan as the reservations, over Global.MAX_DHCP_LEASE_ENTRIES slots,
			// with an empty IP marking a free slot.
			lvwLease.Items.Clear();
			for (int i = 0; i < Global.MAX_DHCP_LEASE_ENTRIES; i++)
				if (dhcpServer.GetLeaseTableIP(i) != "")
					AddRow(lvwLease, i, dhcpServer.GetLeaseTableIP(i), dhcpServer.GetLeaseTableMAC(i), dhcpServer.GetLeaseTableDate(i), dhcpServer.GetLeaseTableExpiry(i));
		}

		/// <summary>
		/// Frees the selected lease, so that its address may be offered again.
		/// </summary>
		private void btnRemoveLease_Click(object sender, EventArgs e)
		{
			int entry = SelectedRow(lvwLease);
			if (entry != -1)
			{
				dhcpServer.DeleteLeaseTableEntry(entry);
				ShowLeaseTable();
			}
		}
		#endregion

		/// <summary>
		/// Checks and writes the shared pages, then the DHCP service and its pool.
		/// </summary>
		protected override bool SaveSettings()
		{
			// If the shared pages are refused, nothing on the DHCP page is checked or written.
			if (!base.SaveSettings())
				return false;
			// The pool is read from the last octet of the start and end addresses, so both must be
			// dotted addresses while the service runs.
			if (chkDHCPService.Checked && (!CustomFunction.IsValidIP(ipStartIP.Text) || !CustomFunction.IsValidIP(ipEndIP.Text) || !CustomFunction.IsValidIP(ipSubnet.Text)))
				return Refuse("Please enter a valid start address, end address and subnet mask.");
			// This second check lets any field be blank, so with the service off an empty pool
			// passes. With the service on, a blank start, end or mask was already refused above.
			// Gateway and DNS stay optional either way.
			if (!IsBlankOrValidIP(ipStartIP.Text, ipEndIP.Text, ipSubnet.Text, ipGateway.Text, ipPrimaryDNS.Text, ipSecondaryDNS.Text))
				return Refuse("Please enter valid addresses.");
			if (txtDomainName.Text != "" && !CustomFunction.IsValidDomainName(txtDomainName.Text))
				return Refuse("Please enter a valid domain name.");

			// All pool fields are written whether or not the service is enabled.
			dhcpServer.EnableDHCPService = chkDHCPService.Checked;
			dhcpServer.DHCPStartIP = ipStartIP.Text;
			dhcpServer.DHCPEndIP = ipEndIP.Text;
			dhcpServer.DHCPSubnet = ipSubnet.Text;
			dhcpServer.DHCPGateway = ipGateway.Text;
			dhcpServer.DHCPPrimaryDNS = ipPrimaryDNS.Text;
			dhcpServer.DHCPSecondaryDNS = ipSecondaryDNS.Text;
			dhcpServer.DHCPDomainName = txtDomainName.Text;
			// The lease list is read again after the new settings are written, so it shows the
			// table as the server now holds it.
			ShowLeaseTable();
			return true;
		}
	}
}
