/*
 * Extends the shared computer settings with three DNS pages and edits a DNSServer through them:
 * the service and zone, the name records and the MX records. Pages 3 to 5 follow the base's pages
 * 0 to 2, and ShowPage runs last so that pPage can name any of them. The record buttons change the
 * server's tables at once and redraw each list by scanning its fixed slots. The service, zone and
 * master fields wait for SaveSettings, which first runs the shared checks and writes.
 */
using System;
using System.Windows.Forms;

namespace brameTec
{
	/// <summary>
	/// The settings dialog of a DNS server: the pages every computer shares, the DNS service and
	/// zone, the name table and the mail exchanger (MX) table.
	/// </summary>
	public class DNSSettings : ComputerSettings
	{
		/// <summary>
		/// This is the same object as the base's device, held as a DNSServer to reach the DNS
		/// tables and zone members.
		/// </summary>
		private DNSServer dnsServer;
		private System.Windows.Forms.TabPage tabDNS;
		private System.Windows.Forms.TabPage tabDNSTable;
		private System.Windows.Forms.TabPage tabMXTable;
		private System.Windows.Forms.CheckBox chkDNSService;
		private System.Windows.Forms.TextBox txtZoneName;
		private System.Windows.Forms.CheckBox chkMasterRole;
		private CustomControls.IPTextBox ipMasterServer;
		private System.Windows.Forms.ListView lvwDNSTable;
		private System.Windows.Forms.TextBox txtDNSName;
		private System.Windows.Forms.ComboBox cboDNSType;
		private System.Windows.Forms.TextBox txtDNSData;
		private System.Windows.Forms.TextBox txtDNSZone;
		private System.Windows.Forms.ListView lvwMXTable;
		private System.Windows.Forms.TextBox txtMXDomain;
		private System.Windows.Forms.ComboBox cboMXType;
		private System.Windows.Forms.NumericUpDown numMXPriority;
		private System.Windows.Forms.TextBox txtMXHost;

		/// <param name="pDNSServer">The DNS server whose settings are shown and written</param>
		/// <param name="pPage">The page shown first: 0 server, 1 IP, 2 routing, 3 DNS, 4 DNS table, 5 MX table</param>
		public DNSSettings(DNSServer pDNSServer, int pPage) : base(pDNSServer, "Server", false)
		{
			dnsServer = pDNSServer;

			// Configure DNS
			this.tabDNS = AddPage("Configure DNS");
			this.chkDNSService = (CheckBox)AddField(tabDNS, "", new CheckBox());
			chkDNSService.Name = "chkDNSService";
			chkDNSService.Text = "Enable the DNS service";
			this.txtZoneName = (TextBox)AddField(tabDNS, "Zone name:", new TextBox());
			txtZoneName.Name = "txtZoneName";
			this.chkMasterRole = (CheckBox)AddField(tabDNS, "", new CheckBox());
			chkMasterRole.Text = "This server is the zone's master";
			this.ipMasterServer = (CustomControls.IPTextBox)AddField(tabDNS, "Master server:", new CustomControls.IPTextBox());
			chkDNSService.Checked = dnsServer.EnableDNSService;
			txtZoneName.Text = dnsServer.ZoneName;
			chkMasterRole.Checked = dnsServer.MasterRole;
			ipMasterServer.Text = dnsServer.MasterServer;
			chkMasterRole.CheckedChanged += new EventHandler(chkMasterRole_CheckedChanged);
			// The handler is attached after Checked is set, so this call sets the master server
			// box's enabled state once to match.
			chkMasterRole_CheckedChanged(null, null);

			// Configure DNS Table
			this.tabDNSTable = AddPage("Configure DNS Table");
			this.lvwDNSTable = AddList(tabDNSTable, 120, "Name", "Type", "Data", "Zone");
			lvwDNSTable.Name = "lvwDNSTable";
			this.txtDNSName = (TextBox)AddField(tabDNSTable, "Name:", new TextBox());
			txtDNSName.Name = "txtDNSName";
			this.cboDNSType = (ComboBox)AddField(tabDNSTable, "Type:", new ComboBox());
			cboDNSType.Name = "cboDNSType";
			// Only "Host" records resolve: their data is the host's IP address.
			cboDNSType.Items.Add("Host");
			// The combo box keeps its default editable style, so other type text can be typed in.
			// For such a type, IsValidDNSEntry only requires the data to be non-empty.
			cboDNSType.SelectedIndex = 0;
			this.txtDNSData = (TextBox)AddField(tabDNSTable, "Data:", new TextBox());
			txtDNSData.Name = "txtDNSData";
			this.txtDNSZone = (TextBox)AddField(tabDNSTable, "Zone:", new TextBox());
			txtDNSZone.Name = "txtDNSZone";
			// Prefills the zone for new records with the zone name as it was when the dialog
			// opened. Selecting a row overwrites it.
			txtDNSZone.Text = dnsServer.ZoneName;
			AddRowButtons(tabDNSTable, new EventHandler(btnAddDNS_Click), new EventHandler(btnModifyDNS_Click), new EventHandler(btnRemoveDNS_Click));
			lvwDNSTable.SelectedIndexChanged += new EventHandler(lvwDNSTable_SelectedIndexChanged);
			ShowDNSTable();

			// Configure MX RR Table
			this.tabMXTable = AddPage("Configure MX RR Table");
			this.lvwMXTable = AddList(tabMXTable, 120, "Domain", "Type", "Priority", "Host");
			lvwMXTable.Name = "lvwMXTable";
			this.txtMXDomain = (TextBox)AddField(tabMXTable, "Domain:", new TextBox());
			txtMXDomain.Name = "txtMXDomain";
			this.cboMXType = (ComboBox)AddField(tabMXTable, "Type:", new ComboBox());
			cboMXType.Items.Add("MX");
			cboMXType.SelectedIndex = 0;
			this.numMXPriority = (NumericUpDown)AddField(tabMXTable, "Priority:", new NumericUpDown());
			// NumericUpDown's default maximum is 100, so it is raised to 65535. The minimum stays
			// at its default of 0, and new entries start at 10.
			numMXPriority.Maximum = 65535;
			numMXPriority.Value = 10;
			this.txtMXHost = (TextBox)AddField(tabMXTable, "Mail host:", new TextBox());
			txtMXHost.Name = "txtMXHost";
			// With null for the modify handler, MX records are only added and removed here.
			AddRowButtons(tabMXTable, new EventHandler(btnAddMX_Click), null, new EventHandler(btnRemoveMX_Click));
			ShowMXTable();

			ShowPage(pPage);
		}

		private void chkMasterRole_CheckedChanged(object sender, EventArgs e)
		{
			ipMasterServer.Enabled = !chkMasterRole.Checked;
		}

		#region DNS table
		private void ShowDNSTable()
		{
			// Rebuilds the list over every slot up to Global.MAX_DNS_ENTRIES, skipping slots with
			// an empty name and passing each slot number i to AddRow. The select, modify and
			// remove handlers pass SelectedRow's result to the table methods as that slot number.
			lvwDNSTable.Items.Clear();
			for (int i = 0; i < Global.MAX_DNS_ENTRIES; i++)
				if (dnsServer.GetDNSTableName(i) != "")
					AddRow(lvwDNSTable, i, dnsServer.GetDNSTableName(i), dnsServer.GetDNSTableType(i), dnsServer.GetDNSTableData(i), dnsServer.GetDNSTableZone(i));
		}

		private void lvwDNSTable_SelectedIndexChanged(object sender, EventArgs e)
		{
			int entry = SelectedRow(lvwDNSTable);
			if (entry != -1)
			{
				txtDNSName.Text = dnsServer.GetDNSTableName(entry);
				// Setting Text shows a stored type even when it is not in the item list, because
				// the box is editable.
				cboDNSType.Text = dnsServer.GetDNSTableType(entry);
				txtDNSData.Text = dnsServer.GetDNSTableData(entry);
				txtDNSZone.Text = dnsServer.GetDNSTableZone(entry);
			}
		}

		/// <summary>
		/// Checks the record fields: a name the lookup can match to a query's first label, a zone,
		/// and for a "Host" record an IP address as its data.
		/// </summary>
		private bool IsValidDNSEntry()
		{
			// The checks stop at the first failure and return Refuse's result. For a Host record
			// the data must pass IsValidIP; for any other type it only has to be non-empty.
			if (!CustomFunction.IsValidComputerName(txtDNSName.Text))
				return Refuse("Please enter a valid name (letters and digits only).");
			if (cboDNSType.Text == "")
				return Refuse("Please enter a record type.");
			if (cboDNSType.Text == "Host" ? !CustomFunction.IsValidIP(txtDNSData.Text) : txtDNSData.Text == "")
				return Refuse("Please enter valid data: a Host record's data is its IP address.");
			if (!CustomFunction.IsValidDomainName(txtDNSZone.Text))
				return Refuse("Please enter a valid zone.");
			return true;
		}

		private void btnAddDNS_Click(object sender, EventArgs e)
		{
			if (IsValidDNSEntry())
			{
				dnsServer.AddDNSTableEntry(txtDNSName.Text, cboDNSType.Text, txtDNSData.Text, txtDNSZone.Text);
				ShowDNSTable();
			}
		}

		private void btnModifyDNS_Click(object sender, EventArgs e)
		{
			int entry = SelectedRow(lvwDNSTable);
			// The && stops at -1, so nothing is checked or refused when no row is selected.
			if (entry != -1 && IsValidDNSEntry())
			{
				dnsServer.ModifyDNSTableEntry(entry, txtDNSName.Text, cboDNSType.Text, txtDNSData.Text, txtDNSZone.Text);
				ShowDNSTable();
			}
		}

		private void btnRemoveDNS_Click(object sender, EventArgs e)
		{
			int entry = SelectedRow(lvwDNSTable);
			if (entry != -1)
			{
				dnsServer.DeleteDNSTableEntry(entry);
				ShowDNSTable();
			}
		}
		#endregion

		#region MX table
		private void ShowMXTable()
		{
			lvwMXTable.Items.Clear();
			// Uses the same slot scan as the DNS table, over Global.MAX_MX_ENTRIES, with an empty
			// domain marking a free slot.
			for (int i = 0; i < Global.MAX_MX_ENTRIES; i++)
				if (dnsServer.GetMXTableDomain(i) != "")
					AddRow(lvwMXTable, i, dnsServer.GetMXTableDomain(i), dnsServer.GetMXTableType(i), dnsServer.GetMXTablePriority(i), dnsServer.GetMXTableHost(i));
		}

		private void btnAddMX_Click(object sender, EventArgs e)
		{
			// The domain is matched against the part of an email address after '@', and the mail
			// host is then looked up in the DNS table, so it must be a full host name.
			if (!CustomFunction.IsValidDomainName(txtMXDomain.Text))
				Refuse("Please enter a valid mail domain.");
			else if (cboMXType.Text == "")
				Refuse("Please enter a record type.");
			else if (!CustomFunction.IsValidFQDN(txtMXHost.Text))
				Refuse("Please enter the mail host's full name (such as mail.normeren.com).");
			else
			{
				// The priority is passed as the text of its decimal value, such as "10" for the
				// default.
				dnsServer.AddMXTableEntry(txtMXDomain.Text, cboMXType.Text, numMXPriority.Value.ToString(), txtMXHost.Text);
				ShowMXTable();
			}
		}

		private void btnRemoveMX_Click(object sender, EventArgs e)
		{
			int entry = SelectedRow(lvwMXTable);
			if (entry != -1)
			{
				dnsServer.DeleteMXTableEntry(entry);
				ShowMXTable();
			}
		}
		#endregion

		/// <summary>
		/// Checks and writes the shared pages, then the DNS service, zone and master.
		/// </summary>
		protected override bool SaveSettings()
		{
			// If the shared pages are refused, nothing on the DNS page is checked or written.
			if (!base.SaveSettings())
				return false;
			// A blank zone name is accepted, even when the service is enabled.
			if (txtZoneName.Text != "" && !CustomFunction.IsValidDomainName(txtZoneName.Text))
				return Refuse("Please enter a valid zone name.");
			// The master server is checked only when this server is not the master, and it may be
			// blank.
			if (!chkMasterRole.Checked && !IsBlankOrValidIP(ipMasterServer.Text))
				return Refuse("Please enter a valid master server address.");

			dnsServer.EnableDNSService = chkDNSService.Checked;
			dnsServer.ZoneName = txtZoneName.Text;
			dnsServer.MasterRole = chkMasterRole.Checked;
			// With the master role on, the stored master server address is left as it was, not
			// cleared.
			if (!chkMasterRole.Checked)
				dnsServer.MasterServer = ipMasterServer.Text;
			return true;
		}
	}
}
