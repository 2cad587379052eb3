using System;
using System.Drawing;
using System.Windows.Forms;

namespace brameTec
{
	/// <summary>
	/// The advance options that Storage keeps in options.cfg. OK checks the numbers, refusing bad
	/// input with a message, and writes them to the file. The running simulator keeps the sizes its
	/// tables were built with (see Global.cs), so the options take effect at the next start.
	/// </summary>
	public class SoftwareOptions : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TextBox txtMaxClients;
		private System.Windows.Forms.TextBox txtMaxServer;
		private System.Windows.Forms.TextBox txtMaxSwitch;
		private System.Windows.Forms.TextBox txtMaxRouter;
		private System.Windows.Forms.TextBox txtMaxCable;
		private System.Windows.Forms.TextBox txtMaxARPEntries;
		private System.Windows.Forms.TextBox txtMaxRouteEntries;
		private System.Windows.Forms.TextBox txtMaxSwitchMemoryEntries;
		private System.Windows.Forms.CheckBox chkColourTracePath;
		private System.Windows.Forms.TextBox txtMaxSwitchPorts;
		private System.Windows.Forms.TextBox txtMaxRIPIP;
		private System.Windows.Forms.TextBox txtMaxTraceHops;
		private System.Windows.Forms.Label lblNextStart;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		/// <summary>
		/// The number boxes, in the order GetOptions and SetOptions hold the values.
		/// </summary>
		private System.Windows.Forms.TextBox[] txtNumbers;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public SoftwareOptions()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// The boxes show what the next start will read: the file's values, or the running ones
			// when there is no file yet. The running values are put back straight after.
			int[] lRunning = GetOptions();
			bool lRunningColourTracePath = Global.COLOUR_TRACE_PATH;
			new Storage("options.cfg").LoadAdvanceOptions();
			int[] lNumbers = GetOptions();
			for (int i = 0; i < txtNumbers.Length; i++)
				txtNumbers[i].Text = lNumbers[i].ToString();
			chkColourTracePath.Checked = Global.COLOUR_TRACE_PATH;
			SetOptions(lRunning, lRunningColourTracePath);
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
			this.SuspendLayout();
			this.txtMaxClients = AddNumber("Clients of each kind", "txtMaxClients", 16);
			this.txtMaxServer = AddNumber("DNS and DHCP servers of each kind", "txtMaxServer", 44);
			this.txtMaxSwitch = AddNumber("Switches", "txtMaxSwitch", 72);
			this.txtMaxRouter = AddNumber("Routers", "txtMaxRouter", 100);
			this.txtMaxCable = AddNumber("Cables", "txtMaxCable", 128);
			this.txtMaxARPEntries = AddNumber("ARP table entries", "txtMaxARPEntries", 156);
			this.txtMaxRouteEntries = AddNumber("Routing table entries", "txtMaxRouteEntries", 184);
			this.txtMaxSwitchMemoryEntries = AddNumber("Switch memory table entries", "txtMaxSwitchMemoryEntries", 212);
			this.txtMaxSwitchPorts = AddNumber("Ports on a switch", "txtMaxSwitchPorts", 240);
			this.txtMaxRIPIP = AddNumber("Networks in a RIP update", "txtMaxRIPIP", 268);
			this.txtMaxTraceHops = AddNumber("Tracert hops", "txtMaxTraceHops", 296);
			this.txtNumbers = new System.Windows.Forms.TextBox[] {
				this.txtMaxClients, this.txtMaxServer, this.txtMaxSwitch, this.txtMaxRouter, this.txtMaxCable,
				this.txtMaxARPEntries, this.txtMaxRouteEntries, this.txtMaxSwitchMemoryEntries,
				this.txtMaxSwitchPorts, this.txtMaxRIPIP, this.txtMaxTraceHops};
			this.chkColourTracePath = new System.Windows.Forms.CheckBox();
			this.lblNextStart = new System.Windows.Forms.Label();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			// 
			// chkColourTracePath
			// 
			this.chkColourTracePath.Location = new System.Drawing.Point(16, 324);
			this.chkColourTracePath.Name = "chkColourTracePath";
			this.chkColourTracePath.Size = new System.Drawing.Size(296, 24);
			this.chkColourTracePath.TabIndex = 11;
			this.chkColourTracePath.Text = "Colour the trace path";
			// 
			// lblNextStart
			// 
			this.lblNextStart.Location = new System.Drawing.Point(16, 356);
			this.lblNextStart.Name = "lblNextStart";
			this.lblNextStart.Size = new System.Drawing.Size(296, 20);
			this.lblNextStart.TabIndex = 12;
			this.lblNextStart.Text = "Changes take effect the next time the simulator starts.";
			// 
			// btnOK
			// 
			this.btnOK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnOK.Location = new System.Drawing.Point(152, 388);
			this.btnOK.Name = "btnOK";
			this.btnOK.TabIndex = 13;
			this.btnOK.Text = "&OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnCancel.Location = new System.Drawing.Point(236, 388);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.TabIndex = 14;
			this.btnCancel.Text = "&Cancel";
			// 
			// SoftwareOptions
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(328, 424);
			this.Controls.Add(this.chkColourTracePath);
			this.Controls.Add(this.lblNextStart);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SoftwareOptions";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Options";
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Adds a labelled number box at pTop. The label's text is kept in the box's Tag for the
		/// message that refuses it.
		/// </summary>
		private System.Windows.Forms.TextBox AddNumber(string pLabel, string pName, int pTop)
		{
			System.Windows.Forms.Label label = new System.Windows.Forms.Label();
			label.Location = new System.Drawing.Point(16, pTop + 3);
			label.Size = new System.Drawing.Size(216, 20);
			label.Text = pLabel;
			this.Controls.Add(label);

			System.Windows.Forms.TextBox textBox = new System.Windows.Forms.TextBox();
			textBox.Location = new System.Drawing.Point(240, pTop);
			textBox.Name = pName;
			textBox.Size = new System.Drawing.Size(72, 20);
			textBox.TabIndex = this.Controls.Count / 2;
			textBox.Tag = pLabel;
			this.Controls.Add(textBox);
			return textBox;
		}

		/// <summary>
		/// The twelve options but the trace path colour, in the order SaveAdvanceOptions writes
		/// them.
		/// </summary>
		private static int[] GetOptions()
		{
			return new int[] {
				Global.MAX_CLIENTS, Global.MAX_SERVER, Global.MAX_SWITCH, Global.MAX_ROUTER, Global.MAX_CABLE,
				Global.MAX_ARP_ENTRIES, Global.MAX_ROUTE_ENTRIES, Global.MAX_SWITCH_MEMORY_ENTRIES,
				Global.MAX_SWITCH_PORTS, Global.MAX_RIP_IP, Global.MAX_TRACE_HOPS};
		}

		private static void SetOptions(int[] pNumbers, bool pColourTracePath)
		{
			Global.MAX_CLIENTS = pNumbers[0];
			Global.MAX_SERVER = pNumbers[1];
			Global.MAX_SWITCH = pNumbers[2];
			Global.MAX_ROUTER = pNumbers[3];
			Global.MAX_CABLE = pNumbers[4];
			Global.MAX_ARP_ENTRIES = pNumbers[5];
			Global.MAX_ROUTE_ENTRIES = pNumbers[6];
			Global.MAX_SWITCH_MEMORY_ENTRIES = pNumbers[7];
			Global.MAX_SWITCH_PORTS = pNumbers[8];
			Global.MAX_RIP_IP = pNumbers[9];
			Global.MAX_TRACE_HOPS = pNumbers[10];
			Global.COLOUR_TRACE_PATH = pColourTracePath;
		}

		private void Refuse(System.Windows.Forms.TextBox pBox, string pMessage)
		{
			MessageBox.Show(pMessage, "Options", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			pBox.Focus();
			pBox.SelectAll();
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			int[] lNumbers = new int[txtNumbers.Length];
			for (int i = 0; i < txtNumbers.Length; i++)
			{
				// Every option sizes a table or counts a loop, so it must be a whole number above 0.
				if (!int.TryParse(txtNumbers[i].Text, out lNumbers[i]) || lNumbers[i] < 1)
				{
					Refuse(txtNumbers[i], txtNumbers[i].Tag + " must be a whole number greater than 0.");
					return;
				}
			}

			// SaveAdvanceOptions writes the values in Global, so the new ones are there only while the
			// file is written. The running simulator keeps the values its tables were built with.
			int[] lRunning = GetOptions();
			bool lRunningColourTracePath = Global.COLOUR_TRACE_PATH;
			SetOptions(lNumbers, chkColourTracePath.Checked);
			new Storage("options.cfg").SaveAdvanceOptions();
			SetOptions(lRunning, lRunningColourTracePath);
			this.Close();
		}
	}
}
