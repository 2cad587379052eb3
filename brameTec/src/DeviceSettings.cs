using System;
using System.Drawing;
using System.Windows.Forms;

namespace brameTec
{
	/// <summary>
	/// A device's settings dialog: tab pages of labelled fields and lists, and OK, Apply and Cancel.
	/// It is opened modeless on the page asked for; OK and Apply write the values straight to the
	/// device, refusing bad input with a message.
	/// </summary>
	public class DeviceSettings : System.Windows.Forms.Form
	{
		protected System.Windows.Forms.TabControl tabSettings;
		protected System.Windows.Forms.TabPage tabRouting;
		protected System.Windows.Forms.ListView lvwRoutes;
		protected CustomControls.IPTextBox ipRouteDestination;
		protected CustomControls.IPTextBox ipRouteNetmask;
		protected CustomControls.IPTextBox ipRouteGateway;
		protected CustomControls.IPTextBox ipRouteInterface;
		protected System.Windows.Forms.NumericUpDown numRouteMetric;
		private RoutingTable[] routes;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnApply;
		private System.Windows.Forms.Button btnCancel;

		protected DeviceSettings(string pTitle)
		{
			this.ClientSize = new System.Drawing.Size(472, 424);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = pTitle;

			this.tabSettings = new System.Windows.Forms.TabControl();
			this.tabSettings.Location = new System.Drawing.Point(8, 8);
			this.tabSettings.Size = new System.Drawing.Size(456, 368);
			this.Controls.Add(this.tabSettings);

			this.btnOK = AddButton("&OK", "btnOK", 224, new EventHandler(btnOK_Click));
			this.btnApply = AddButton("&Apply", "btnApply", 304, new EventHandler(btnApply_Click));
			this.btnCancel = AddButton("&Cancel", "btnCancel", 384, new EventHandler(btnCancel_Click));
			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
		}

		#region Page building
		private Button AddButton(string pText, string pName, int pLeft, EventHandler pClick)
		{
			Button button = new Button();
			button.Name = pName;
			button.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			button.Location = new System.Drawing.Point(pLeft, 388);
			button.Size = new System.Drawing.Size(75, 24);
			button.Text = pText;
			button.Click += pClick;
			this.Controls.Add(button);
			return button;
		}

		/// <summary>
		/// Adds a tab page after those already there.
		/// </summary>
		protected TabPage AddPage(string pTitle)
		{
			TabPage page = new TabPage(pTitle);
			page.AutoScroll = true;
			tabSettings.TabPages.Add(page);
			return page;
		}

		/// <summary>
		/// Adds a labelled field on the row below the page's last control.
		/// </summary>
		protected Control AddField(TabPage pPage, string pLabel, Control pField)
		{
			int top = NextRow(pPage);
			if (pLabel != "")
			{
				Label label = new Label();
				label.Location = new System.Drawing.Point(16, top + 3);
				label.Size = new System.Drawing.Size(120, 20);
				label.Text = pLabel;
				pPage.Controls.Add(label);
			}
			pField.Location = new System.Drawing.Point(pLabel == "" ? 16 : 144, top);
			// An address field keeps the size of its own design.
			if (!(pField is CustomControls.IPTextBox))
				pField.Size = new System.Drawing.Size(pLabel == "" ? 400 : 272, 20);
			pPage.Controls.Add(pField);
			return pField;
		}

		/// <summary>
		/// Adds a list of rows with the given columns below the page's last control.
		/// </summary>
		protected ListView AddList(TabPage pPage, int pHeight, params string[] pColumns)
		{
			ListView list = new ListView();
			list.View = View.Details;
			list.FullRowSelect = true;
			list.HideSelection = false;
			list.MultiSelect = false;
			list.Location = new System.Drawing.Point(16, NextRow(pPage));
			list.Size = new System.Drawing.Size(416, pHeight);
			foreach (string column in pColumns)
				list.Columns.Add(column, 412 / pColumns.Length, HorizontalAlignment.Left);
			pPage.Controls.Add(list);
			return list;
		}

		/// <summary>
		/// Adds the Add, Modify and Remove buttons of a list's rows; a null handler leaves its button out.
		/// </summary>
		protected void AddRowButtons(TabPage pPage, EventHandler pAdd, EventHandler pModify, EventHandler pRemove)
		{
			int top = NextRow(pPage);
			string[] texts = {"Add", "Modify", "Remove"};
			EventHandler[] handlers = {pAdd, pModify, pRemove};
			for (int i = 0; i < 3; i++)
				if (handlers[i] != null)
				{
					Button button = new Button();
					button.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
					button.Location = new System.Drawing.Point(144 + i * 96, top);
					button.Size = new System.Drawing.Size(88, 24);
					button.Text = texts[i];
					button.Click += handlers[i];
					pPage.Controls.Add(button);
				}
		}

		private static int NextRow(TabPage pPage)
		{
			int top = 16;
			foreach (Control control in pPage.Controls)
				top = Math.Max(top, control.Bottom + 8);
			return top;
		}

		/// <summary>
		/// Shows the page the dialog was opened on.
		/// </summary>
		protected void ShowPage(int pPage)
		{
			if (pPage >= 0 && pPage < tabSettings.TabPages.Count)
				tabSettings.SelectedIndex = pPage;
		}

		/// <summary>
		/// Shows a refusal and returns false, so that a check reads "return Refuse(...)".
		/// </summary>
		protected static bool Refuse(string pMessage)
		{
			MessageBox.Show(pMessage, "Invalid Setting", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			return false;
		}

		/// <summary>
		/// The table index of the selected row, or -1 when no row is selected.
		/// </summary>
		protected static int SelectedRow(ListView pList)
		{
			return pList.SelectedItems.Count == 0 ? -1 : (int)pList.SelectedItems[0].Tag;
		}

		/// <summary>
		/// Adds a row to a list, tagged with the index of the table entry it shows.
		/// </summary>
		protected static void AddRow(ListView pList, int pIndex, params string[] pCells)
		{
			ListViewItem item = new ListViewItem(pCells);
			item.Tag = pIndex;
			pList.Items.Add(item);
		}

		/// <summary>
		/// Adds the "Configure Routing" page of a device's routing table: its rows, and the fields
		/// and the Add and Remove buttons of a route. A router's routes keep a metric, which gets a
		/// column and a field.
		/// </summary>
		protected void AddRoutingPage(RoutingTable[] pRoutes, bool pMetric, int pListHeight, EventHandler pAdd, EventHandler pRemove)
		{
			routes = pRoutes;
			this.tabRouting = AddPage("Configure Routing");
			if (pMetric)
				this.lvwRoutes = AddList(tabRouting, pListHeight, "Destination", "Netmask", "Gateway", "Interface", "Metric");
			else
				this.lvwRoutes = AddList(tabRouting, pListHeight, "Destination", "Netmask", "Gateway", "Interface");
			lvwRoutes.Name = "lvwRoutes";
			this.ipRouteDestination = (CustomControls.IPTextBox)AddField(tabRouting, "Destination:", new CustomControls.IPTextBox());
			// A destination is a network, so 0.0.0.0 (the default route) can be entered.
			ipRouteDestination.SubnetIP = true;
			this.ipRouteNetmask = (CustomControls.IPTextBox)AddField(tabRouting, "Netmask:", new CustomControls.IPTextBox());
			ipRouteNetmask.SubnetIP = true;
			this.ipRouteGateway = (CustomControls.IPTextBox)AddField(tabRouting, "Gateway:", new CustomControls.IPTextBox());
			this.ipRouteInterface = (CustomControls.IPTextBox)AddField(tabRouting, "Interface:", new CustomControls.IPTextBox());
			if (pMetric)
			{
				this.numRouteMetric = (NumericUpDown)AddField(tabRouting, "Metric:", new NumericUpDown());
				numRouteMetric.Minimum = 1;
			}
			AddRowButtons(tabRouting, pAdd, null, pRemove);
			ShowRoutes();
		}

		/// <summary>
		/// Lists the routing table's rows, each tagged with its slot.
		/// </summary>
		protected void ShowRoutes()
		{
			lvwRoutes.Items.Clear();
			for (int i = 0; i < Global.MAX_ROUTE_ENTRIES; i++)
				if (routes[i].Destination != "")
				{
					if (numRouteMetric == null)
						AddRow(lvwRoutes, i, routes[i].Destination, routes[i].Netmask, routes[i].Gateway, routes[i].Interface);
					else
						AddRow(lvwRoutes, i, routes[i].Destination, routes[i].Netmask, routes[i].Gateway, routes[i].Interface, routes[i].Metric.ToString());
				}
		}

		/// <summary>
		/// Whether the route fields all hold addresses; refuses the route with a message otherwise.
		/// </summary>
		protected bool IsValidRoute()
		{
			if (CustomFunction.IsValidIP(ipRouteDestination.Text) && CustomFunction.IsValidIP(ipRouteNetmask.Text) &&
				CustomFunction.IsValidIP(ipRouteGateway.Text) && CustomFunction.IsValidIP(ipRouteInterface.Text))
				return true;
			return Refuse("Please enter a valid destination, netmask, gateway and interface.");
		}

		/// <summary>
		/// Whether each address is left blank or holds a valid address.
		/// </summary>
		protected static bool IsBlankOrValidIP(params string[] pAddresses)
		{
			foreach (string address in pAddresses)
				if (address != "" && !CustomFunction.IsValidIP(address))
					return false;
			return true;
		}
		#endregion

		/// <summary>
		/// Checks and writes the dialog's values. Returns false when a value is refused.
		/// </summary>
		protected virtual bool SaveSettings()
		{
			return true;
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			if (SaveSettings())
				this.Close();
		}

		private void btnApply_Click(object sender, EventArgs e)
		{
			SaveSettings();
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			this.Close();
		}
	}
}
