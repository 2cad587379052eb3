/*
 * Adds the "Configure Website Table" page to the server's settings dialog, after the pages the
 * base dialog builds, then opens the page asked for. The list shows one row per used slot of the
 * server's website table. Selecting a row copies its slot into the three fields. Add, Modify and
 * Remove write to the server at once and then redraw the list, so OK, Apply and Cancel do not
 * affect website rows.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace brameTec
{
	/// <summary>
	/// The HTTP server's settings: the shared server, IP and routing pages, and the website table
	/// that a browser's request is matched against.
	/// </summary>
	public class HTTPSettings : ComputerSettings
	{
		private HTTPServer oHTTPServer;
		private System.Windows.Forms.TabPage tabWebsites;
		private System.Windows.Forms.ListView lvwWebsites;
		private System.Windows.Forms.TextBox txtWebsiteName;
		private System.Windows.Forms.TextBox txtWebsiteType;
		private System.Windows.Forms.TextBox txtWebsiteData;

		/// <param name="pHTTPServer">The server whose settings are shown and written</param>
		/// <param name="pPage">The page shown first: 0 server, 1 IP, 2 routing, 3 website table</param>
		public HTTPSettings(HTTPServer pHTTPServer, int pPage) : base(pHTTPServer, "Server", false)
		{
			oHTTPServer = pHTTPServer;

			// Configure Website Table
			this.tabWebsites = AddPage("Configure Website Table");
			// The three columns share 412 pixels evenly, 137 each.
			this.lvwWebsites = AddList(tabWebsites, 120, "Name", "Type", "Data");
			this.lvwWebsites.Name = "lvwWebsites";
			this.lvwWebsites.SelectedIndexChanged += new EventHandler(lvwWebsites_SelectedIndexChanged);
			this.txtWebsiteName = (TextBox)AddField(tabWebsites, "Name:", new TextBox());
			this.txtWebsiteName.Name = "txtWebsiteName";
			this.txtWebsiteType = (TextBox)AddField(tabWebsites, "Type:", new TextBox());
			this.txtWebsiteType.Name = "txtWebsiteType";
			this.txtWebsiteData = (TextBox)AddField(tabWebsites, "Data (address):", new TextBox());
			this.txtWebsiteData.Name = "txtWebsiteData";
			AddRowButtons(tabWebsites, new EventHandler(btnAddWebsite_Click), new EventHandler(btnModifyWebsite_Click), new EventHandler(btnRemoveWebsite_Click));
			ShowWebsites();

			ShowPage(pPage);
		}

		private void ShowWebsites()
		{
			lvwWebsites.Items.Clear();
			// A slot with an empty name is free and gets no row. Each row is tagged with its slot,
			// so gaps survive: with slots 0 and 2 used, the rows carry tags 0 and 2.
			for (int i = 0; i < Global.MAX_WEBSITES_ENTRIES; i++)
				if (oHTTPServer.GetWebsitesTableName(i) != "")
					AddRow(lvwWebsites, i, oHTTPServer.GetWebsitesTableName(i), oHTTPServer.GetWebsitesTableType(i), oHTTPServer.GetWebsitesTableData(i));
		}

		private void lvwWebsites_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Gets the selected row's slot tag, or -1 when the selection is cleared; in that case
			// the fields keep their text.
			int website = SelectedRow(lvwWebsites);
			if (website != -1)
			{
				txtWebsiteName.Text = oHTTPServer.GetWebsitesTableName(website);
				txtWebsiteType.Text = oHTTPServer.GetWebsitesTableType(website);
				txtWebsiteData.Text = oHTTPServer.GetWebsitesTableData(website);
			}
		}

		/// <summary>
		/// An empty name would mark the row free.
		/// </summary>
		private bool IsValidWebsite()
		{
			// The type may be left empty; only the name and data are required.
			if (txtWebsiteName.Text == "" || txtWebsiteData.Text == "")
				return Refuse("Please enter the website's name and data.");
			return true;
		}

		private void btnAddWebsite_Click(object sender, EventArgs e)
		{
			if (IsValidWebsite())
			{
				oHTTPServer.AddWebsitesTableEntry(txtWebsiteName.Text, txtWebsiteType.Text, txtWebsiteData.Text);
				ShowWebsites();
			}
		}

		private void btnModifyWebsite_Click(object sender, EventArgs e)
		{
			int website = SelectedRow(lvwWebsites);
			// Without a selected row, Modify does nothing and shows no message.
			if (website != -1 && IsValidWebsite())
			{
				oHTTPServer.ModifyWebsiteTableEntry(website, txtWebsiteName.Text, txtWebsiteType.Text, txtWebsiteData.Text);
				ShowWebsites();
			}
		}

		private void btnRemoveWebsite_Click(object sender, EventArgs e)
		{
			int website = SelectedRow(lvwWebsites);
			if (website != -1)
			{
				// The row is deleted on the server immediately, so Cancel cannot bring it back.
				oHTTPServer.DeleteWebsiteTableEntry(website);
				ShowWebsites();
			}
		}
	}
}
