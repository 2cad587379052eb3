/*
 * Dialog that connects a cable to a free port of a shared Firewall object. Ports whose cable id is
 * not -1 are disabled, and the first free port is preselected. Pressing OK, or closing the dialog,
 * writes the cable id into the chosen port's property.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace brameTec
{
	public class FirewallPortForm : System.Windows.Forms.Form
	{
		private const string MessageBoxCaption = "Firewall Port";

        private int cableId;
		/// <summary>
		/// Set once a port has received the cable id, so the Closing handler does not assign it
		/// again after OK calls Close.
		/// </summary>
		private bool firewallPortSet = false;
        private Firewall firewall;
		private System.Windows.Forms.GroupBox FirewallPortGroupBox;
        private System.Windows.Forms.Button OKButton;
        private System.Windows.Forms.RadioButton InternalFirewallPortRadioButton;
        private System.Windows.Forms.RadioButton ExternalFirewallPortRadioButton;
        private System.Windows.Forms.Label FirewallPortLabel;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// InitializeComponent must run before InitialiseFirewallPorts, because that method reads
		/// and changes the radio buttons.
		/// </summary>
		public FirewallPortForm(Firewall firewall, int cableId)
		{
            if (firewall == null)
                throw new ArgumentNullException("Firewall");

			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            this.firewall = firewall;
            this.cableId = cableId;

            InitialiseFirewallPorts();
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
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FirewallPortForm));
            this.FirewallPortGroupBox = new System.Windows.Forms.GroupBox();
            this.FirewallPortLabel = new System.Windows.Forms.Label();
            this.InternalFirewallPortRadioButton = new System.Windows.Forms.RadioButton();
            this.ExternalFirewallPortRadioButton = new System.Windows.Forms.RadioButton();
            this.OKButton = new System.Windows.Forms.Button();
            this.FirewallPortGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // FirewallPortGroupBox
            // 
            this.FirewallPortGroupBox.Controls.Add(this.FirewallPortLabel);
            this.FirewallPortGroupBox.Controls.Add(this.InternalFirewallPortRadioButton);
            this.FirewallPortGroupBox.Controls.Add(this.ExternalFirewallPortRadioButton);
            this.FirewallPortGroupBox.Location = new System.Drawing.Point(17, 16);
            this.FirewallPortGroupBox.Name = "FirewallPortGroupBox";
            this.FirewallPortGroupBox.Size = new System.Drawing.Size(416, 160);
            this.FirewallPortGroupBox.TabIndex = 0;
            this.FirewallPortGroupBox.TabStop = false;
            // 
            // FirewallPortLabel
            // 
            this.FirewallPortLabel.Font = new System.Drawing.Font("Tahoma", 9.75F);
            this.FirewallPortLabel.Location = new System.Drawing.Point(16, 24);
            this.FirewallPortLabel.Name = "FirewallPortLabel";
            this.FirewallPortLabel.Size = new System.Drawing.Size(384, 24);
            this.FirewallPortLabel.TabIndex = 0;
            this.FirewallPortLabel.Text = "Please select the firewall port you wish to connect the cable to:";
            this.FirewallPortLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // InternalFirewallPortRadioButton
            // 
            this.InternalFirewallPortRadioButton.Font = new System.Drawing.Font("Tahoma", 9.75F);
            this.InternalFirewallPortRadioButton.Location = new System.Drawing.Point(16, 56);
            this.InternalFirewallPortRadioButton.Name = "InternalFirewallPortRadioButton";
            this.InternalFirewallPortRadioButton.Size = new System.Drawing.Size(384, 40);
            this.InternalFirewallPortRadioButton.TabIndex = 0;
            this.InternalFirewallPortRadioButton.Text = "Internal port (i.e. the port used to connect to a device inside the firewall)";
            // 
            // ExternalFirewallPortRadioButton
            // 
            this.ExternalFirewallPortRadioButton.Font = new System.Drawing.Font("Tahoma", 9.75F);
            this.ExternalFirewallPortRadioButton.Location = new System.Drawing.Point(16, 104);
            this.ExternalFirewallPortRadioButton.Name = "ExternalFirewallPortRadioButton";
            this.ExternalFirewallPortRadioButton.Size = new System.Drawing.Size(384, 32);
            this.ExternalFirewallPortRadioButton.TabIndex = 0;
            this.ExternalFirewallPortRadioButton.Text = "External port (i.e. the port used to connect devices outside the firewall)";
            // 
            // OKButton
            // 
            this.OKButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.OKButton.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold);
            this.OKButton.Location = new System.Drawing.Point(188, 192);
            this.OKButton.Name = "OKButton";
            this.OKButton.TabIndex = 1;
            this.OKButton.Text = "&OK";
            this.OKButton.Click += new System.EventHandler(this.OKButton_Click);
            // 
            // FirewallPortForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(450, 232);
            this.Controls.Add(this.OKButton);
            this.Controls.Add(this.FirewallPortGroupBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "FirewallPortForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Firewall Ports";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.FirewallPortForm_Closing);
            this.FirewallPortGroupBox.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

        private void OKButton_Click(object sender, System.EventArgs e)
        {
            // Both buttons sit in the same group box, so at most one can be checked at a time.
            if (ExternalFirewallPortRadioButton.Checked) 
			{
				firewall.ExternalPortCableId = cableId;
				firewallPortSet = true;
            } 
			else if (InternalFirewallPortRadioButton.Checked) 
			{
				firewall.InternalPortCableId = cableId;
				firewallPortSet = true;
            } 
			else
				MessageBox.Show("Please select a firewall port.", MessageBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Information);

			// The dialog closes with OK only when a port was set; otherwise it stays open after
			// the message.
			if(firewallPortSet)
			{
				DialogResult = DialogResult.OK;
				Close();
			}
        }

        /// <summary>
        /// A cable id of -1 marks a free port. Example: if internal holds 3 and external holds -1,
        /// only External is enabled and checked. If both ports are taken, neither button is
        /// checked.
        /// </summary>
        private void InitialiseFirewallPorts()
        {
            if (firewall.InternalPortCableId == -1) 
			{
				InternalFirewallPortRadioButton.Enabled = true;
			} 
			else 
			{
				InternalFirewallPortRadioButton.Enabled = false;
            }

            if (firewall.ExternalPortCableId == -1) 
			{
				ExternalFirewallPortRadioButton.Enabled = true;
            } 
			else 
			{
				ExternalFirewallPortRadioButton.Enabled = false;
			}

            if (InternalFirewallPortRadioButton.Enabled) 
			{
				InternalFirewallPortRadioButton.Checked = true;
            } 
			else if (ExternalFirewallPortRadioButton.Enabled) 
			{
    			ExternalFirewallPortRadioButton.Checked = true;                
            }
        }

        /// <summary>
        /// Closing by any other route still assigns the checked port, so a preselected port is set
        /// even without OK. If neither button is checked, nothing changes and the close goes ahead.
        /// </summary>
        private void FirewallPortForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (!firewallPortSet)
			{
				if(ExternalFirewallPortRadioButton.Checked)
				{
					firewall.ExternalPortCableId = cableId;
					firewallPortSet = true;
				}
				else if(InternalFirewallPortRadioButton.Checked)
				{
					firewall.InternalPortCableId = cableId;
					firewallPortSet = true;
				}
			}
        }

	}
}
