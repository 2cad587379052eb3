using System;
using System.Drawing;
using System.Windows.Forms;

namespace CustomControls
{
	public partial class ActivityBox
	{
		/// <summary>
		/// Removes every row and puts the next row back just below the two headers.
		/// </summary>
		public void ClearActivity()
		{
			foreach(TextBox tbx in tbxList)
			{
				panel1.Controls.Remove(tbx);
				tbx.Dispose();
			}
			tbxList.Clear();
			ActivityCount = 0;
			col1Position = new Point(tbxHeader1.Left, tbxHeader1.Bottom);
			col2Position = new Point(tbxHeader2.Left, tbxHeader2.Bottom);
		}

		/// <summary>
		/// Adds one row: the node in the first column and the description in the second, both as
		/// tall as the description's lines need. The boxes take the headers' read-only key handlers.
		/// </summary>
		public void AddActivity(string pNode, string pDescription)
		{
			TextBox tbxNode = new TextBox();
			TextBox tbxDescription = new TextBox();
			int height = (pDescription.Split('\n').Length * tbxDescription.Font.Height) + 8;

			tbxNode.BackColor = System.Drawing.Color.White;
			tbxNode.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			tbxNode.Location = col1Position;
			tbxNode.Multiline = true;
			tbxNode.Name = "tbxNode" + ActivityCount;
			tbxNode.Size = new System.Drawing.Size(tbxHeader1.Width, height);
			tbxNode.Text = pNode;
			tbxNode.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbx_KeyDown);
			tbxNode.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbx_KeyPress);

			tbxDescription.BackColor = System.Drawing.Color.White;
			tbxDescription.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			tbxDescription.Location = col2Position;
			tbxDescription.Multiline = true;
			tbxDescription.Name = "tbxDescription" + ActivityCount;
			tbxDescription.Size = new System.Drawing.Size(tbxHeader2.Width, height);
			tbxDescription.Text = pDescription;
			tbxDescription.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbx_KeyDown);
			tbxDescription.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbx_KeyPress);

			panel1.Controls.Add(tbxNode);
			panel1.Controls.Add(tbxDescription);
			tbxList.Add(tbxNode);
			tbxList.Add(tbxDescription);

			ActivityCount++;
			col1Position.Y += height;
			col2Position.Y += height;
		}
	}
}
