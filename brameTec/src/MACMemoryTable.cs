using System;
using System.Drawing;
using System.Windows.Forms;

namespace brameTec
{
	/// <summary>
	/// Shows the port-MAC rows a switch has learnt, as they stand when the window opens.
	/// </summary>
	public class MACMemoryTable : System.Windows.Forms.Form
	{
		private Switch networkSwitch;
		private System.Windows.Forms.ListView lvwMemoryTable;
		private System.Windows.Forms.ColumnHeader colPort;
		private System.Windows.Forms.ColumnHeader colMACAddress;
		private System.Windows.Forms.Button btnClose;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public MACMemoryTable(Switch pSwitch)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			networkSwitch = pSwitch;
			this.Text = networkSwitch.DeviceType + " " + networkSwitch.DeviceID + " MAC Table";
			ShowMemoryTable();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.lvwMemoryTable = new System.Windows.Forms.ListView();
			this.colPort = new System.Windows.Forms.ColumnHeader();
			this.colMACAddress = new System.Windows.Forms.ColumnHeader();
			this.btnClose = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lvwMemoryTable
			// 
			this.lvwMemoryTable.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
				this.colPort,
				this.colMACAddress});
			this.lvwMemoryTable.FullRowSelect = true;
			this.lvwMemoryTable.GridLines = true;
			this.lvwMemoryTable.Location = new System.Drawing.Point(8, 8);
			this.lvwMemoryTable.MultiSelect = false;
			this.lvwMemoryTable.Name = "lvwMemoryTable";
			this.lvwMemoryTable.Size = new System.Drawing.Size(304, 216);
			this.lvwMemoryTable.TabIndex = 0;
			this.lvwMemoryTable.View = System.Windows.Forms.View.Details;
			// 
			// colPort
			// 
			this.colPort.Text = "Port";
			this.colPort.Width = 80;
			// 
			// colMACAddress
			// 
			this.colMACAddress.Text = "MAC Address";
			this.colMACAddress.Width = 200;
			// 
			// btnClose
			// 
			this.btnClose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnClose.Location = new System.Drawing.Point(237, 232);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(75, 24);
			this.btnClose.TabIndex = 1;
			this.btnClose.Text = "&Close";
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			// 
			// MACMemoryTable
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btnClose;
			this.ClientSize = new System.Drawing.Size(320, 264);
			this.Controls.Add(this.btnClose);
			this.Controls.Add(this.lvwMemoryTable);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.Name = "MACMemoryTable";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "MAC Table";
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// A row with an empty port is free. The switch stores its ports counted from 0 and its log
		/// counts them from 1, so they are shown from 1 here as well.
		/// </summary>
		private void ShowMemoryTable()
		{
			lvwMemoryTable.Items.Clear();
			for (int i = 0; i < Global.MAX_SWITCH_MEMORY_ENTRIES; i++)
				if (networkSwitch.GetMemoryTablePort(i) != "")
					lvwMemoryTable.Items.Add(new ListViewItem(new string[] {(Convert.ToInt32(networkSwitch.GetMemoryTablePort(i)) + 1).ToString(), networkSwitch.GetMemoryTableMAC(i)}));
		}

		private void btnClose_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
	}
}
