using System;
using System.Drawing;
using System.Windows.Forms;

namespace brameTec
{
	/// <summary>
	/// The SMTP server's settings: the shared server, IP and routing pages (clients find the
	/// server by its domain name), and the mailboxes that it delivers to.
	/// </summary>
	public class SMTPSettings : ComputerSettings
	{
		private SMTPServer oSMTPServer;
		private System.Windows.Forms.TabPage tabMailboxes;
		private System.Windows.Forms.ListView lvwMailboxes;
		private System.Windows.Forms.TextBox txtMailboxName;
		private System.Windows.Forms.TextBox txtMailboxAddress;

		/// <param name="pSMTPServer">The server whose settings are shown and written</param>
		/// <param name="pPage">The page shown first: 0 server, 1 IP, 2 routing, 3 mailboxes</param>
		public SMTPSettings(SMTPServer pSMTPServer, int pPage) : base(pSMTPServer, "Server", false)
		{
			oSMTPServer = pSMTPServer;

			// Configure Mailboxes
			this.tabMailboxes = AddPage("Configure Mailboxes");
			this.lvwMailboxes = AddList(tabMailboxes, 120, "Name", "Email address");
			this.lvwMailboxes.Name = "lvwMailboxes";
			this.lvwMailboxes.SelectedIndexChanged += new EventHandler(lvwMailboxes_SelectedIndexChanged);
			this.txtMailboxName = (TextBox)AddField(tabMailboxes, "Name:", new TextBox());
			this.txtMailboxName.Name = "txtMailboxName";
			this.txtMailboxAddress = (TextBox)AddField(tabMailboxes, "Email address:", new TextBox());
			this.txtMailboxAddress.Name = "txtMailboxAddress";
			AddRowButtons(tabMailboxes, new EventHandler(btnAddMailbox_Click), new EventHandler(btnModifyMailbox_Click), new EventHandler(btnRemoveMailbox_Click));
			ShowMailboxes();

			ShowPage(pPage);
		}

		private void ShowMailboxes()
		{
			lvwMailboxes.Items.Clear();
			for (int i = 0; i < Global.MAX_MAILBOX_ENTRIES; i++)
				if (oSMTPServer.GetMailboxTableName(i) != "")
					AddRow(lvwMailboxes, i, oSMTPServer.GetMailboxTableName(i), oSMTPServer.GetMailboxTableAddress(i));
		}

		private void lvwMailboxes_SelectedIndexChanged(object sender, EventArgs e)
		{
			int mailbox = SelectedRow(lvwMailboxes);
			if (mailbox != -1)
			{
				txtMailboxName.Text = oSMTPServer.GetMailboxTableName(mailbox);
				txtMailboxAddress.Text = oSMTPServer.GetMailboxTableAddress(mailbox);
			}
		}

		/// <summary>
		/// An empty name would mark the row free, and the server splits the address at '@'.
		/// </summary>
		private bool IsValidMailbox()
		{
			if (txtMailboxName.Text == "")
				return Refuse("Please enter the mailbox's name.");
			if (!CustomFunction.IsValidEmailAddress(txtMailboxAddress.Text))
				return Refuse("Please enter a valid email address (such as user@domain.com).");
			return true;
		}

		private void btnAddMailbox_Click(object sender, EventArgs e)
		{
			if (IsValidMailbox())
			{
				oSMTPServer.AddMailboxTableEntry(txtMailboxName.Text, txtMailboxAddress.Text);
				ShowMailboxes();
			}
		}

		private void btnModifyMailbox_Click(object sender, EventArgs e)
		{
			int mailbox = SelectedRow(lvwMailboxes);
			if (mailbox != -1 && IsValidMailbox())
			{
				oSMTPServer.ModifyMailboxTableEntry(mailbox, txtMailboxName.Text, txtMailboxAddress.Text);
				ShowMailboxes();
			}
		}

		private void btnRemoveMailbox_Click(object sender, EventArgs e)
		{
			int mailbox = SelectedRow(lvwMailboxes);
			if (mailbox != -1)
			{
				oSMTPServer.DeleteMailboxTableEntry(mailbox);
				ShowMailboxes();
			}
		}
	}
}
