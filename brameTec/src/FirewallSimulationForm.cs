/*
 * Builds and sends one test packet from a given computer, using a protocol, ports and a
 * destination address the user enters. The constructor requires the computer, creates the controls
 * and fills the protocol list. Load then copies the computer's address into the disabled source
 * box. A Send click checks the inputs in screen order, builds a Packet from the computer and the
 * parsed values, and calls TransmitPacket. Close only closes the form.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using syneTix;

namespace brameTec {
	public class FirewallSimulationForm : System.Windows.Forms.Form {
		private const string MessageBoxCaption = "Firewall Simulation";

		/// <summary>
		/// The computer each packet is built from; it is set once in the constructor, is never null
		/// afterwards, and is read on Load and on every send.
		/// </summary>
		private Computer computer;

		private System.Windows.Forms.Button CloseButton;
		private System.Windows.Forms.Label SourcePortLabel;
		private System.Windows.Forms.Button SendPacketButton;
		private System.Windows.Forms.Label FirewallActionLabel;
		private System.Windows.Forms.GroupBox FirewallSimulationGroupBox;
		private System.Windows.Forms.ComboBox ProtocolComboBox;
		private System.Windows.Forms.Label DestinationPortLabel;
		private System.Windows.Forms.TextBox DestinationPortTextBox;
		private System.Windows.Forms.TextBox SourcePortTextBox;
		private CustomControls.IPTextBox DestinationIPAddressTextBox;
		private System.Windows.Forms.Label DestinationIPAddressLabel;
		private CustomControls.IPTextBox SourceIPAddressTextBox;
		private System.Windows.Forms.Label SourceIPAddressLabel;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public FirewallSimulationForm(Computer computer) {
			// The check comes before InitializeComponent, so no controls are created for a form
			// that could never send.
			if(computer == null)
				throw new ArgumentNullException("Computer");

			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			this.computer = computer;

			// Must follow InitializeComponent, which creates ProtocolComboBox.
			PopulateProtocolComboBox();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing) {
			// Components are released only on an explicit Dispose, not on the finalizer path; the
			// base class still runs in both cases.
			if(disposing) {
				if(components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FirewallSimulationForm));
			this.FirewallSimulationGroupBox = new System.Windows.Forms.GroupBox();
			this.ProtocolComboBox = new System.Windows.Forms.ComboBox();
			this.FirewallActionLabel = new System.Windows.Forms.Label();
			this.DestinationPortLabel = new System.Windows.Forms.Label();
			this.DestinationPortTextBox = new System.Windows.Forms.TextBox();
			this.SourcePortLabel = new System.Windows.Forms.Label();
			this.SourcePortTextBox = new System.Windows.Forms.TextBox();
			this.DestinationIPAddressTextBox = new CustomControls.IPTextBox();
			this.DestinationIPAddressLabel = new System.Windows.Forms.Label();
			this.SourceIPAddressTextBox = new CustomControls.IPTextBox();
			this.SourceIPAddressLabel = new System.Windows.Forms.Label();
			this.SendPacketButton = new System.Windows.Forms.Button();
			this.CloseButton = new System.Windows.Forms.Button();
			this.FirewallSimulationGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// FirewallSimulationGroupBox
			// 
			this.FirewallSimulationGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.FirewallSimulationGroupBox.Controls.Add(this.ProtocolComboBox);
			this.FirewallSimulationGroupBox.Controls.Add(this.FirewallActionLabel);
			this.FirewallSimulationGroupBox.Controls.Add(this.DestinationPortLabel);
			this.FirewallSimulationGroupBox.Controls.Add(this.DestinationPortTextBox);
			this.FirewallSimulationGroupBox.Controls.Add(this.SourcePortLabel);
			this.FirewallSimulationGroupBox.Controls.Add(this.SourcePortTextBox);
			this.FirewallSimulationGroupBox.Controls.Add(this.DestinationIPAddressTextBox);
			this.FirewallSimulationGroupBox.Controls.Add(this.DestinationIPAddressLabel);
			this.FirewallSimulationGroupBox.Controls.Add(this.SourceIPAddressTextBox);
			this.FirewallSimulationGroupBox.Controls.Add(this.SourceIPAddressLabel);
			this.FirewallSimulationGroupBox.Controls.Add(this.SendPacketButton);
			this.FirewallSimulationGroupBox.Location = new System.Drawing.Point(16, 16);
			this.FirewallSimulationGroupBox.Name = "FirewallSimulationGroupBox";
			this.FirewallSimulationGroupBox.Size = new System.Drawing.Size(440, 202);
			this.FirewallSimulationGroupBox.TabIndex = 0;
			this.FirewallSimulationGroupBox.TabStop = false;
			// 
			// ProtocolComboBox
			// 
			this.ProtocolComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.ProtocolComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ProtocolComboBox.Font = new System.Drawing.Font("Tahoma", 9.75F);
			this.ProtocolComboBox.Location = new System.Drawing.Point(160, 24);
			this.ProtocolComboBox.Name = "ProtocolComboBox";
			this.ProtocolComboBox.Size = new System.Drawing.Size(136, 24);
			this.ProtocolComboBox.TabIndex = 0;
			// 
			// FirewallActionLabel
			// 
			this.FirewallActionLabel.Font = new System.Drawing.Font("Tahoma", 9.75F);
			this.FirewallActionLabel.Location = new System.Drawing.Point(16, 29);
			this.FirewallActionLabel.Name = "FirewallActionLabel";
			this.FirewallActionLabel.Size = new System.Drawing.Size(64, 15);
			this.FirewallActionLabel.TabIndex = 16;
			this.FirewallActionLabel.Text = "Protocol:";
			// 
			// DestinationPortLabel
			// 
			this.DestinationPortLabel.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.DestinationPortLabel.Location = new System.Drawing.Point(16, 163);
			this.DestinationPortLabel.Name = "DestinationPortLabel";
			this.DestinationPortLabel.Size = new System.Drawing.Size(120, 16);
			this.DestinationPortLabel.TabIndex = 14;
			this.DestinationPortLabel.Text = "Destination Port:";
			this.DestinationPortLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// DestinationPortTextBox
			// 
			this.DestinationPortTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.DestinationPortTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.DestinationPortTextBox.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.DestinationPortTextBox.Location = new System.Drawing.Point(160, 160);
			this.DestinationPortTextBox.Name = "DestinationPortTextBox";
			this.DestinationPortTextBox.Size = new System.Drawing.Size(136, 23);
			this.DestinationPortTextBox.TabIndex = 4;
			this.DestinationPortTextBox.Text = "";
			// 
			// SourcePortLabel
			// 
			this.SourcePortLabel.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.SourcePortLabel.Location = new System.Drawing.Point(16, 99);
			this.SourcePortLabel.Name = "SourcePortLabel";
			this.SourcePortLabel.Size = new System.Drawing.Size(120, 16);
			this.SourcePortLabel.TabIndex = 12;
			this.SourcePortLabel.Text = "Source Port:";
			this.SourcePortLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// SourcePortTextBox
			// 
			this.SourcePortTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.SourcePortTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.SourcePortTextBox.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.SourcePortTextBox.Location = new System.Drawing.Point(160, 96);
			this.SourcePortTextBox.Name = "SourcePortTextBox";
			this.SourcePortTextBox.Size = new System.Drawing.Size(136, 23);
			this.SourcePortTextBox.TabIndex = 2;
			this.SourcePortTextBox.Text = "";
			// 
			// DestinationIPAddressTextBox
			// 
			this.DestinationIPAddressTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.DestinationIPAddressTextBox.DisableEditing = false;
			this.DestinationIPAddressTextBox.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.DestinationIPAddressTextBox.Location = new System.Drawing.Point(160, 128);
			this.DestinationIPAddressTextBox.Name = "DestinationIPAddressTextBox";
			this.DestinationIPAddressTextBox.Size = new System.Drawing.Size(136, 23);
			this.DestinationIPAddressTextBox.SubnetIP = false;
			this.DestinationIPAddressTextBox.TabIndex = 3;
			// 
			// DestinationIPAddressLabel
			// 
			this.DestinationIPAddressLabel.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.DestinationIPAddressLabel.Location = new System.Drawing.Point(16, 131);
			this.DestinationIPAddressLabel.Name = "DestinationIPAddressLabel";
			this.DestinationIPAddressLabel.Size = new System.Drawing.Size(144, 16);
			this.DestinationIPAddressLabel.TabIndex = 10;
			this.DestinationIPAddressLabel.Text = "Destination IP Address:";
			this.DestinationIPAddressLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// SourceIPAddressTextBox
			// 
			this.SourceIPAddressTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.SourceIPAddressTextBox.DisableEditing = false;
			this.SourceIPAddressTextBox.Enabled = false;
			this.SourceIPAddressTextBox.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.SourceIPAddressTextBox.Location = new System.Drawing.Point(160, 64);
			this.SourceIPAddressTextBox.Name = "SourceIPAddressTextBox";
			this.SourceIPAddressTextBox.Size = new System.Drawing.Size(136, 23);
			this.SourceIPAddressTextBox.SubnetIP = false;
			this.SourceIPAddressTextBox.TabIndex = 1;
			// 
			// SourceIPAddressLabel
			// 
			this.SourceIPAddressLabel.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.SourceIPAddressLabel.Location = new System.Drawing.Point(16, 67);
			this.SourceIPAddressLabel.Name = "SourceIPAddressLabel";
			this.SourceIPAddressLabel.Size = new System.Drawing.Size(120, 16);
			this.SourceIPAddressLabel.TabIndex = 8;
			this.SourceIPAddressLabel.Text = "Source IP Address:";
			this.SourceIPAddressLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// SendPacketButton
			// 
			this.SendPacketButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.SendPacketButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.SendPacketButton.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold);
			this.SendPacketButton.Location = new System.Drawing.Point(312, 160);
			this.SendPacketButton.Name = "SendPacketButton";
			this.SendPacketButton.Size = new System.Drawing.Size(112, 23);
			this.SendPacketButton.TabIndex = 5;
			this.SendPacketButton.Text = "&Send Packet";
			this.SendPacketButton.Click += new System.EventHandler(this.SendPacketButton_Click);
			// 
			// CloseButton
			// 
			this.CloseButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.CloseButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.CloseButton.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold);
			this.CloseButton.Location = new System.Drawing.Point(381, 232);
			this.CloseButton.Name = "CloseButton";
			this.CloseButton.TabIndex = 1;
			this.CloseButton.Text = "&Close";
			this.CloseButton.Click += new System.EventHandler(this.CloseButton_Click);
			// 
			// FirewallSimulationForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(474, 272);
			this.Controls.Add(this.CloseButton);
			this.Controls.Add(this.FirewallSimulationGroupBox);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FirewallSimulationForm";
			this.Text = MessageBoxCaption;
			this.Load += new System.EventHandler(this.FirewallSimulationForm_Load);
			this.FirewallSimulationGroupBox.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void FirewallSimulationForm_Load(object sender, System.EventArgs e) {
			// Load runs before the form is first shown, so the user sees the address the packet
			// will use. An empty or unparsable value makes the first check in
			// SendPacketButton_Click fail on every click.
			this.SourceIPAddressTextBox.Text = computer.IPAddress;
		}

		private void SendPacketButton_Click(object sender, System.EventArgs e) {
			// These are filled through TryParse out parameters and read only in the final else
			// branch, where every parse has succeeded.
			IPv4Address sourceIPAddress;
			ushort sourcePortValue;
			IPv4Address destinationIPAddress;
			ushort destinationPortValue;
			Packet packet;

			// Checks run in on-screen order and stop at the first failure, so only one message is
			// shown per click. The source box is disabled and filled from the computer on Load, so
			// this fails only when the computer has no parsable address.
			if(!IPv4Address.TryParse(SourceIPAddressTextBox.Text, out sourceIPAddress))
				MessageBox.Show("A packet cannot be sent from this computer because an IP address has not been specified. Please specify an IP address for this computer.", MessageBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Information);
			else if(ProtocolComboBox.SelectedIndex == -1)
				MessageBox.Show("Please select a protocol.", MessageBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Information);
			else if(!PortNumber.TryParse(SourcePortTextBox.Text, out sourcePortValue))
				MessageBox.Show("Please enter a valid source port number.", MessageBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Information);
			else if(!IPv4Address.TryParse(DestinationIPAddressTextBox.Text, out destinationIPAddress))
				MessageBox.Show("Please enter a valid destination IP address.", MessageBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Information);
			else if(!PortNumber.TryParse(DestinationPortTextBox.Text, out destinationPortValue))
				MessageBox.Show("Please enter a valid destination port number.", MessageBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Information);
			else {
				packet = new Packet(this.computer);
				// The cast holds because PopulateProtocolComboBox adds only InternalPacketType
				// instances, and the DropDownList style allows no typed text. ICMP is sent as the
				// PING packet type.
				packet.PacketType = (int) ((InternalPacketType) ProtocolComboBox.SelectedItem).GlobalPacketType;
				// Taken from the computer, not the parsed text box value, which only decides
				// whether sending may go ahead.
				packet.SourceIP = computer.IPAddress;
				packet.SourceMAC = computer.MACAddress;
				// The ushort values from PortNumber.TryParse are stored directly, so each port
				// lies in 0 to 65535.
				packet.SourcePort = sourcePortValue;
				// DestinationIP holds text, so the parsed address is written back in
				// dotted-decimal form rather than as the raw box text.
				packet.DestinationIP = destinationIPAddress.DottedDecimalNotation;
				packet.DestinationPort = destinationPortValue;

				// This is called only after every field above is set, so the packet is complete
				// when it is transmitted.
				packet.TransmitPacket();

				// The outcome is not checked here; results appear only in the Activity Log.
				MessageBox.Show("Packet sent. Please check the Activity Log.", MessageBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
		}

		private void CloseButton_Click(object sender, System.EventArgs e) {
			Close();
		}

		/// <summary>
		/// Items appear in the order they are added: ICMP, TCP, UDP. Nothing is preselected, so
		/// SelectedIndex stays -1 until the user picks one, and the send check catches that.
		/// </summary>
		private void PopulateProtocolComboBox() {
			ProtocolComboBox.Items.Add(InternalPacketType.ICMP);
			ProtocolComboBox.Items.Add(InternalPacketType.TCP);
			ProtocolComboBox.Items.Add(InternalPacketType.UDP);
		}

		/// <summary>
		/// A fixed set of three instances, since the constructor is protected. ComboBox shows each
		/// item through ToString, so the name is the visible label.
		/// </summary>
		public class InternalPacketType {
			/// <summary>
			/// These instances are created once, when the class is first used. The combo box holds
			/// these same references, so the selected item is always one of them.
			/// </summary>
			public static readonly InternalPacketType ICMP = new InternalPacketType("ICMP", Global.PacketType.PING);
			public static readonly InternalPacketType TCP = new InternalPacketType("TCP", Global.PacketType.TCP);
			public static readonly InternalPacketType UDP = new InternalPacketType("UDP", Global.PacketType.UDP);

			private Global.PacketType globalPacketType;
			private string name;

			/// <summary>
			/// The send handler reads this and casts it to int for Packet.PacketType.
			/// </summary>
			public Global.PacketType GlobalPacketType {
				get {
					return this.globalPacketType;
				}
			}

			protected InternalPacketType(string name, Global.PacketType globalPacketType) {
				this.name = name;
				this.globalPacketType = globalPacketType;
			}

			public override string ToString() {
				return this.name;
			}
		}
	}
}
