using System;
using System.Drawing;
using System.Windows.Forms;

namespace brameTec
{
	/// <summary>
	/// Shows a text, such as a page's source or an email's headers, read-only in a window of its own.
	/// </summary>
	public class NotepadViewer : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TextBox txtText;

		/// <param name="pTitle">The window's title</param>
		/// <param name="pText">The text shown</param>
		public NotepadViewer(string pTitle, string pText)
		{
			this.txtText = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// txtText
			// 
			this.txtText.Dock = System.Windows.Forms.DockStyle.Fill;
			this.txtText.Font = new System.Drawing.Font("Courier New", 9F);
			this.txtText.Multiline = true;
			this.txtText.Name = "txtText";
			this.txtText.ReadOnly = true;
			this.txtText.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.txtText.WordWrap = false;
			this.txtText.Text = pText;
			// 
			// NotepadViewer
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(560, 400);
			this.Controls.Add(this.txtText);
			this.Name = "NotepadViewer";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = pTitle;
			this.ResumeLayout(false);
		}
	}
}
