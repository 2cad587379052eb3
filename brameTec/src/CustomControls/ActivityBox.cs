/*
 * A user control showing a fixed-size, white, bordered, scrolling panel topped by two bold header
 * text boxes. Their text is read and written through the header properties, and both boxes swallow
 * keystrokes so the user cannot edit them.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace CustomControls
{
	public partial class ActivityBox : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Static, so this count and the two column positions below are shared by every ActivityBox
		/// instance.
		/// </summary>
		private static int ActivityCount = 0;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.TextBox tbxHeader2;
		private System.Windows.Forms.TextBox tbxHeader1;
		private static Point col1Position;
		private static Point col2Position;
		private ArrayList tbxList= new ArrayList();

		private System.ComponentModel.Container components = null;

		public ActivityBox()
		{
			InitializeComponent();
			ClearActivity();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
				if(components != null)
					components.Dispose();
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.panel1 = new System.Windows.Forms.Panel();
			this.tbxHeader2 = new System.Windows.Forms.TextBox();
			this.tbxHeader1 = new System.Windows.Forms.TextBox();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.AutoScroll = true;
			this.panel1.BackColor = System.Drawing.Color.White;
			this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panel1.Controls.Add(this.tbxHeader2);
			this.panel1.Controls.Add(this.tbxHeader1);
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(544, 504);
			this.panel1.TabIndex = 0;
			// 
			// tbxHeader2
			// 
			this.tbxHeader2.BackColor = System.Drawing.SystemColors.Control;
			this.tbxHeader2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.tbxHeader2.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.tbxHeader2.Location = new System.Drawing.Point(120, 8);
			this.tbxHeader2.Multiline = true;
			this.tbxHeader2.Name = "tbxHeader2";
			this.tbxHeader2.Size = new System.Drawing.Size(400, 24);
			this.tbxHeader2.TabIndex = 1;
			this.tbxHeader2.Text = "Description Column";
			this.tbxHeader2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbx_KeyDown);
			this.tbxHeader2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbx_KeyPress);
			// 
			// tbxHeader1
			// 
			this.tbxHeader1.BackColor = System.Drawing.SystemColors.Control;
			this.tbxHeader1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.tbxHeader1.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.tbxHeader1.ForeColor = System.Drawing.Color.Black;
			this.tbxHeader1.Location = new System.Drawing.Point(8, 8);
			this.tbxHeader1.Multiline = true;
			this.tbxHeader1.Name = "tbxHeader1";
			this.tbxHeader1.Size = new System.Drawing.Size(108, 24);
			this.tbxHeader1.TabIndex = 0;
			this.tbxHeader1.Text = "Node Column";
			this.tbxHeader1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbx_KeyDown);
			this.tbxHeader1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbx_KeyPress);
			// 
			// ActivityBox
			// 
			this.Controls.Add(this.panel1);
			this.Name = "ActivityBox";
			this.Size = new System.Drawing.Size(544, 504);
			this.Resize += new System.EventHandler(this.ActivityBox_Resize);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	
		public string Header1Name
		{
			set {tbxHeader1.Text = value;}
			get {return tbxHeader1.Text;}
		}

		public string Header2Name
		{
			set {tbxHeader2.Text = value;}
			get {return tbxHeader2.Text;}
		}

		private void ActivityBox_Resize(object sender, System.EventArgs e)
		{
			// The panel has a fixed 544 by 504 size, so any resize of the control snaps back to
			// that size.
			this.Height = panel1.Height;
			this.Width = panel1.Width;
		}
		
		//	This function prevents edition of the textboxes
		//	The original problem, solved here, was that pressing enter
		//	introduced a new line in the TextBox
		private void tbx_KeyDown(object sender, KeyEventArgs e)
		{
			e.Handled = true;
		}
		
		private void tbx_KeyPress(object sender, KeyPressEventArgs e)
		{
			// Marking KeyPress as handled stops the typed character, including Enter, from
			// reaching the box.
			e.Handled = true;
		}

	}
}
