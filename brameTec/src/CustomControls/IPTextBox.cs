/*
 * A user control that edits a dotted four-part address through four borderless text boxes of up to
 * three characters each, all on one bordered panel, with the separating dots painted onto the
 * panel. The boxes share one set of key, text and leave handlers and tell themselves apart by
 * their Tag, 1 to 4, which decides where focus moves. KeyPress lets only digits and backspace
 * through, TextChanged and KeyDown move focus between the parts, and Leave clamps each part to a
 * range chosen by SubnetIP. Text joins or splits the four parts, while Enabled and DisableEditing
 * recolour the control and toggle the panel. Only the first box is a tab stop, so the other parts
 * are reached by typing or by the arrow keys.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace CustomControls
{
	/// <summary>
	/// Summary description for IPTextBox.
	/// </summary>
	public class IPTextBox : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.TextBox txtIP1;
		private System.Windows.Forms.TextBox txtIP2;
		private System.Windows.Forms.TextBox txtIP3;
		private System.Windows.Forms.TextBox txtIP4;
		private System.Windows.Forms.Panel pnlIP;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Backs Enabled, and DisableEditing reads it to restore the panel's enabled state after
		/// recolouring.
		/// </summary>
		private bool enabledControl = true;
		/// <summary>
		/// Holds the last value given to the Text setter; the getter rebuilds the address from the
		/// boxes instead of reading this.
		/// </summary>
		private string textOutput = "";
		/// <summary>
		/// When true, Leave clamps every part to 0–255; when false, the first part is held to
		/// 1–223.
		/// </summary>
		private bool subnetIP = false;
		/// <summary>
		/// When true, KeyDown and KeyPress mark every key handled, so the parts can't be changed by
		/// typing.
		/// </summary>
		private bool disableEdit = false;

		public IPTextBox()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Leaves all four parts empty, so Text reads as "" until each one is filled.
			ClearIPText();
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

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.txtIP1 = new System.Windows.Forms.TextBox();
			this.pnlIP = new System.Windows.Forms.Panel();
			this.txtIP2 = new System.Windows.Forms.TextBox();
			this.txtIP3 = new System.Windows.Forms.TextBox();
			this.txtIP4 = new System.Windows.Forms.TextBox();
			this.pnlIP.SuspendLayout();
			this.SuspendLayout();
			// 
			// txtIP1
			// 
			this.txtIP1.BackColor = System.Drawing.Color.White;
			this.txtIP1.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.txtIP1.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtIP1.Location = new System.Drawing.Point(6, 2);
			this.txtIP1.MaxLength = 3;
			this.txtIP1.Name = "txtIP1";
			this.txtIP1.Size = new System.Drawing.Size(24, 16);
			this.txtIP1.TabIndex = 0;
			this.txtIP1.Tag = "1";
			this.txtIP1.Text = "";
			this.txtIP1.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.txtIP1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtIP_KeyDown);
			this.txtIP1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtIP_KeyPress);
			this.txtIP1.TextChanged += new System.EventHandler(this.txtIP_TextChanged);
			this.txtIP1.Leave += new System.EventHandler(this.txtIP_Leave);
			// 
			// pnlIP
			// 
			this.pnlIP.BackColor = System.Drawing.Color.White;
			this.pnlIP.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pnlIP.Controls.AddRange(new System.Windows.Forms.Control[] {
																				this.txtIP1,
																				this.txtIP2,
																				this.txtIP3,
																				this.txtIP4});
			this.pnlIP.Location = new System.Drawing.Point(0, 0);
			this.pnlIP.Name = "pnlIP";
			this.pnlIP.Size = new System.Drawing.Size(136, 23);
			this.pnlIP.TabIndex = 1;
			this.pnlIP.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlIP_Paint);
			// 
			// txtIP2
			// 
			this.txtIP2.BackColor = System.Drawing.Color.White;
			this.txtIP2.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.txtIP2.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtIP2.Location = new System.Drawing.Point(39, 2);
			this.txtIP2.MaxLength = 3;
			this.txtIP2.Name = "txtIP2";
			this.txtIP2.Size = new System.Drawing.Size(24, 16);
			this.txtIP2.TabIndex = 2;
			this.txtIP2.TabStop = false;
			this.txtIP2.Tag = "2";
			this.txtIP2.Text = "";
			this.txtIP2.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.txtIP2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtIP_KeyDown);
			this.txtIP2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtIP_KeyPress);
			this.txtIP2.TextChanged += new System.EventHandler(this.txtIP_TextChanged);
			this.txtIP2.Leave += new System.EventHandler(this.txtIP_Leave);
			// 
			// txtIP3
			// 
			this.txtIP3.BackColor = System.Drawing.Color.White;
			this.txtIP3.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.txtIP3.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtIP3.Location = new System.Drawing.Point(72, 2);
			this.txtIP3.MaxLength = 3;
			this.txtIP3.Name = "txtIP3";
			this.txtIP3.Size = new System.Drawing.Size(24, 16);
			this.txtIP3.TabIndex = 3;
			this.txtIP3.TabStop = false;
			this.txtIP3.Tag = "3";
			this.txtIP3.Text = "";
			this.txtIP3.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.txtIP3.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtIP_KeyDown);
			this.txtIP3.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtIP_KeyPress);
			this.txtIP3.TextChanged += new System.EventHandler(this.txtIP_TextChanged);
			this.txtIP3.Leave += new System.EventHandler(this.txtIP_Leave);
			// 
			// txtIP4
			// 
			this.txtIP4.BackColor = System.Drawing.Color.White;
			this.txtIP4.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.txtIP4.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtIP4.Location = new System.Drawing.Point(104, 2);
			this.txtIP4.MaxLength = 3;
			this.txtIP4.Name = "txtIP4";
			this.txtIP4.Size = new System.Drawing.Size(24, 16);
			this.txtIP4.TabIndex = 4;
			this.txtIP4.TabStop = false;
			this.txtIP4.Tag = "4";
			this.txtIP4.Text = "";
			this.txtIP4.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.txtIP4.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtIP_KeyDown);
			this.txtIP4.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtIP_KeyPress);
			this.txtIP4.TextChanged += new System.EventHandler(this.txtIP_TextChanged);
			this.txtIP4.Leave += new System.EventHandler(this.txtIP_Leave);
			// 
			// IPTextBox
			// 
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.pnlIP});
			this.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.Name = "IPTextBox";
			this.Size = new System.Drawing.Size(136, 24);
			this.SizeChanged += new System.EventHandler(this.IPTextBox_SizeChanged);
			this.pnlIP.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void ClearIPText()
		{
			txtIP1.Text = "";
			txtIP2.Text = "";
			txtIP3.Text = "";
			txtIP4.Text = "";
		}
		
		/// <summary>
		/// Recolours the panel and boxes and sets pnlIP.Enabled; the setter never touches
		/// base.Enabled.
		/// </summary>
		public bool Enabled
		{
			get {return enabledControl;}
			set
			{
				enabledControl = value;
				if (enabledControl)
					EnabledColor();
				else
					DisabledColor();
			}
		}

		public void EnabledColor()
		{
			pnlIP.Enabled = true;
			pnlIP.BackColor = Color.White;
			txtIP1.BackColor = Color.White;
			txtIP2.BackColor = Color.White;
			txtIP3.BackColor = Color.White;
			txtIP4.BackColor = Color.White;
		}

		public void DisabledColor()
		{
			pnlIP.Enabled = false;
			pnlIP.BackColor = Color.FromName(System.Drawing.KnownColor.LightGray.ToString());
			txtIP1.BackColor = Color.FromName(System.Drawing.KnownColor.LightGray.ToString());
			txtIP2.BackColor = Color.FromName(System.Drawing.KnownColor.LightGray.ToString());
			txtIP3.BackColor = Color.FromName(System.Drawing.KnownColor.LightGray.ToString());
			txtIP4.BackColor = Color.FromName(System.Drawing.KnownColor.LightGray.ToString());
		}

		public string Text
		{
			get 
			{
				if (txtIP1.Text == "" || txtIP2.Text == "" || txtIP3.Text == "" || txtIP4.Text == "")
					return "";
				else
					return txtIP1.Text + "." + txtIP2.Text + "." + txtIP3.Text + "." + txtIP4.Text;
			}
			set
			{
				textOutput = value;
				if (textOutput == "")
					ClearIPText();
				else
				{
					// The value needs at least four dot-separated parts, because readVal[0] to
					// readVal[3] are read; any further parts are ignored.
					string[] readVal = textOutput.Split(new char[] {'.'});
					txtIP1.Text = readVal[0];
					txtIP2.Text = readVal[1];
					txtIP3.Text = readVal[2];
					txtIP4.Text = readVal[3];
				}
			}
		}

		public bool SubnetIP
		{
			get {return subnetIP;}
			set {subnetIP = value;}
		}

		public bool DisableEditing
		{
			get {return disableEdit;}
			set 
			{
				disableEdit = value;
				if (!disableEdit)
					EnabledColor();
				else
				{
					DisabledColor();
					// Only the colours change: the parts stay as focusable as Enabled leaves them.
					pnlIP.Enabled = enabledControl;
				}
			}
		}
		/// <summary>
		/// Pins the control at 136 by 23 pixels whatever size is asked for, which matches the fixed
		/// positions of the boxes and the painted dots.
		/// </summary>
		private void IPTextBox_SizeChanged(object sender, System.EventArgs e)
		{
			Width = 136;
			Height = 23;
		}
		
		private void txtIP_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (disableEdit)
				e.Handled = true;
			else
			{
				TextBox txtBox = (TextBox)sender;

				switch(e.KeyCode)
				{
					case Keys.Up:
						break;
					case Keys.Right:
						// Moves right only once the caret is past the last character, so Right
						// still steps through the digits inside a part; the fourth part has no
						// case and keeps focus.
						if (txtBox.SelectionStart == txtBox.Text.Length)
						{
							switch (Convert.ToInt32(txtBox.Tag))
							{
								case 1:
									txtIP2.Focus();
									break;
								case 2:
									txtIP3.Focus();
									break;
								case 3:
									txtIP4.Focus();
									break;
							}
						}
						break;
					case Keys.Left:
						if (txtBox.SelectionStart == 0)
						{
							switch (Convert.ToInt32(txtBox.Tag))
							{
								case 2:
									txtIP1.Focus();
									break;
								case 3:
									txtIP2.Focus();
									break;
								case 4:
									txtIP3.Focus();
									break;
							}
						}
						break;
					// Backspace at the start of a part puts the caret at the end of the previous
					// part before focusing it.
					case Keys.Back:
						if (txtBox.SelectionStart == 0)
						{
							switch (Convert.ToInt32(txtBox.Tag))
							{
								case 2:
									txtIP1.SelectionStart = txtIP1.Text.Length;
									txtIP1.Focus();
									break;
								case 3:
									txtIP2.SelectionStart = txtIP2.Text.Length;
									txtIP2.Focus();
									break;
								case 4:
									txtIP3.SelectionStart = txtIP3.Text.Length;
									txtIP3.Focus();
									break;
							}
						}
						break;
				}
			}
		}

		private void txtIP_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if (disableEdit)
				e.Handled = true;
			else
			{
				TextBox txtBox = (TextBox)sender;

				int key = (int)e.KeyChar;

				// Character codes 48–57 are the digits '0' to '9' and 8 is backspace; every other
				// character, '.' included, is marked handled and never reaches the box.
				if(!((key >= 48 && key <= 57) || key == 8))
				{
					// A '.' (code 46) typed into a non-empty part jumps to the next part, so
					// typing "192." moves on; in an empty part or in the fourth part it only gets
					// swallowed.
					if (key == 46 && txtBox.Text != "")
					{
						switch (Convert.ToInt32(txtBox.Tag))
						{
							case 1:
								txtIP2.Focus();
								break;
							case 2:
								txtIP3.Focus();
								break;
							case 3:
								txtIP4.Focus();
								break;
						}
					}

					e.Handled = true;
				}
			}
		}

		private void txtIP_TextChanged(object sender, System.EventArgs e)
		{
			TextBox txtBox = (TextBox)sender;

			// Three is each box's MaxLength, so a full part such as "192" moves focus on and
			// selects the next part's text, so that typing replaces it.
			if (txtBox.Text.Length == 3)
			{
				switch (Convert.ToInt32(txtBox.Tag))
				{
					case 1:
						txtIP2.SelectionStart = 0;
						txtIP2.SelectionLength = txtIP2.Text.Length;
						txtIP2.Focus();
						break;
					case 2:
						txtIP3.SelectionStart = 0;
						txtIP3.SelectionLength = txtIP3.Text.Length;
						txtIP3.Focus();
						break;
					case 3:
						txtIP4.SelectionStart = 0;
						txtIP4.SelectionLength = txtIP4.Text.Length;
						txtIP4.Focus();
						break;
				}
			}
		}

		private void pnlIP_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;

			// Each 3-pixel dot sits in a gap between boxes: box 1 ends at x 30 and box 2 starts at
			// 39, so the dot at 32–35 falls between them; in the same way 65 sits between 63 and
			// 72, and 97 between 96 and 104.
			e.Graphics.FillEllipse(Brushes.Black, 32, 11, 3, 3);
			e.Graphics.FillEllipse(Brushes.Black, 65, 11, 3, 3);
			e.Graphics.FillEllipse(Brushes.Black, 97, 11, 3, 3);
		}

		private void txtIP_Leave(object sender, System.EventArgs e)
		{
			TextBox txtBox = (TextBox)sender;
			if (subnetIP)
			{
				if (txtBox.Text != "")
				{
					// Typed parts hold only digits, so Convert.ToInt32 parses them; values over
					// 255 become "255", and zero forms such as "000" are rewritten as "0".
					if(Convert.ToInt32(txtBox.Text) > 255)	// not valid IP range
						txtBox.Text = "255";
					else if(Convert.ToInt32(txtBox.Text) < 0)
						txtBox.Text = "0";
					else if(Convert.ToInt32(txtBox.Text) == 0)
						txtBox.Text = "0";
				}
			}
			else
			{
				if (txtBox.Text != "")
				{
					if (txtBox.Tag.ToString() == "1")
					{
						// For example, "300" becomes "223" and "0" becomes "1".
						if(Convert.ToInt32(txtBox.Text) > 223)	// classes D and E are not allowed
							txtBox.Text = "223";
						else if(Convert.ToInt32(txtBox.Text) < 1)	// When the class id is 0, not valid
							txtBox.Text = "1";
					}
					else
					{
						if(Convert.ToInt32(txtBox.Text) > 255)	// not valid IP range
							txtBox.Text = "254";
						else if(Convert.ToInt32(txtBox.Text) == 0)
							txtBox.Text = "0";
					}
				}
			}
		}
	}
}
