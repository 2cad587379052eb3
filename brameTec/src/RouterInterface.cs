using System;
using System.Drawing;
using System.Windows.Forms;

namespace brameTec
{
	/// <summary>
	/// Asks which free router port a cable attaches to. The caller reads the chosen port's index
	/// from RouterPort and sets the cable on that port itself.
	/// </summary>
	public class RouterInterface : System.Windows.Forms.Form
	{
		private const string MessageBoxCaption = "Router Interface";

		private int routerPort = -1;
		private bool routerPortSet = false;
		private Router router;
		private System.Windows.Forms.GroupBox RouterPortGroupBox;
		private System.Windows.Forms.Button OKButton;
		private System.Windows.Forms.RadioButton[] RouterPortRadioButton;
		private System.Windows.Forms.Label RouterPortLabel;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public RouterInterface(Router router)
		{
			if (router == null)
				throw new ArgumentNullException("Router");

			this.router = router;

			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Must follow the field assignment, since it reads the router's port cable ids.
			InitialiseRouterPorts();
		}

		/// <summary>
		/// The index of the chosen port, from 0; -1 while no port is chosen.
		/// </summary>
		public int RouterPort
		{
			get
			{
				return this.routerPort;
			}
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
			this.RouterPortGroupBox = new System.Windows.Forms.GroupBox();
			this.RouterPortLabel = new System.Windows.Forms.Label();
			this.RouterPortRadioButton = new System.Windows.Forms.RadioButton[Global.MAX_ROUTER_PORTS];
			this.OKButton = new System.Windows.Forms.Button();
			this.RouterPortGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// RouterPortGroupBox
			// 
			this.RouterPortGroupBox.Controls.Add(this.RouterPortLabel);
			this.RouterPortGroupBox.Location = new System.Drawing.Point(17, 16);
			this.RouterPortGroupBox.Name = "RouterPortGroupBox";
			this.RouterPortGroupBox.Size = new System.Drawing.Size(416, 64 + Global.MAX_ROUTER_PORTS * 32);
			this.RouterPortGroupBox.TabIndex = 0;
			this.RouterPortGroupBox.TabStop = false;
			// 
			// RouterPortLabel
			// 
			this.RouterPortLabel.Font = new System.Drawing.Font("Tahoma", 9.75F);
			this.RouterPortLabel.Location = new System.Drawing.Point(16, 24);
			this.RouterPortLabel.Name = "RouterPortLabel";
			this.RouterPortLabel.Size = new System.Drawing.Size(384, 24);
			this.RouterPortLabel.TabIndex = 0;
			this.RouterPortLabel.Text = "Please select the router interface you wish to connect the cable to:";
			this.RouterPortLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// RouterPortRadioButton: one per port, labelled from 1 like the Configure Interface menus
			// 
			for (int i = 0; i < Global.MAX_ROUTER_PORTS; i++)
			{
				this.RouterPortRadioButton[i] = new System.Windows.Forms.RadioButton();
				this.RouterPortRadioButton[i].Font = new System.Drawing.Font("Tahoma", 9.75F);
				this.RouterPortRadioButton[i].Location = new System.Drawing.Point(16, 56 + i * 32);
				this.RouterPortRadioButton[i].Name = "RouterPortRadioButton" + (i + 1);
				this.RouterPortRadioButton[i].Size = new System.Drawing.Size(384, 24);
				this.RouterPortRadioButton[i].TabIndex = 0;
				this.RouterPortRadioButton[i].Text = "Interface " + (i + 1);
				this.RouterPortGroupBox.Controls.Add(this.RouterPortRadioButton[i]);
			}
			// 
			// OKButton
			// 
			this.OKButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.OKButton.Location = new System.Drawing.Point(188, this.RouterPortGroupBox.Bottom + 16);
			this.OKButton.Name = "OKButton";
			this.OKButton.TabIndex = 1;
			this.OKButton.Text = "&OK";
			this.OKButton.Click += new System.EventHandler(this.OKButton_Click);
			// 
			// RouterInterface
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(450, this.OKButton.Bottom + 16);
			this.Controls.Add(this.OKButton);
			this.Controls.Add(this.RouterPortGroupBox);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "RouterInterface";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Router Interfaces";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.RouterInterface_Closing);
			this.RouterPortGroupBox.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void OKButton_Click(object sender, System.EventArgs e)
		{
			SetCheckedPort();
			if (routerPortSet)
			{
				DialogResult = DialogResult.OK;
				Close();
			}
			else
				MessageBox.Show("Please select a router interface.", MessageBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

		/// <summary>
		/// A cable id of -1 marks a free port, and only free ports are enabled. The first free port
		/// is preselected, and its address, when it has one, is shown beside it.
		/// </summary>
		private void InitialiseRouterPorts()
		{
			for (int i = 0; i < Global.MAX_ROUTER_PORTS; i++)
			{
				RouterPortRadioButton[i].Enabled = router.Port[i].CableID == -1;
				if (router.Port[i].IPAddress != "")
					RouterPortRadioButton[i].Text += " (" + router.Port[i].IPAddress + ")";
			}

			for (int i = 0; i < Global.MAX_ROUTER_PORTS; i++)
				if (RouterPortRadioButton[i].Enabled)
				{
					RouterPortRadioButton[i].Checked = true;
					break;
				}
		}

		/// <summary>
		/// Records the checked port, if any.
		/// </summary>
		private void SetCheckedPort()
		{
			for (int i = 0; i < Global.MAX_ROUTER_PORTS; i++)
				if (RouterPortRadioButton[i].Checked)
				{
					routerPort = i;
					routerPortSet = true;
					break;
				}
		}

		/// <summary>
		/// Closing without OK still records whichever port is checked, so the preselected free port
		/// is used unless none was checked.
		/// </summary>
		private void RouterInterface_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (!routerPortSet)
				SetCheckedPort();
		}
	}
}
