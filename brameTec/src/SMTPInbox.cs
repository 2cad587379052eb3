/*
 * Shows a simulated email client's inbox in a Windows Forms window. On opening and on Check Email
 * it looks up the client's mailbox on the lab server for its domain, then refills the list from
 * that mailbox's received slots. A click with any button but the right one shows the message's
 * headers and body. A right-click picks the message that Reply, Forward and Delete act on. The
 * state shared between handlers is oSMTPClient.Mailbox, which the server lookup can replace, plus
 * itemSelected and originalSMTPMessage, which each mouse click updates.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace brameTec
{
	/// <summary>
	/// Summary description for Inbox.
	/// </summary>
	public class SMTPInbox : System.Windows.Forms.Form
	{
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.StatusBar statusBar1;
		private System.Windows.Forms.ColumnHeader columnHeader5;
		private System.Windows.Forms.ColumnHeader columnHeader7;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ListView lvInboxTable;
		private System.Windows.Forms.TextBox tbxEmailBody;
		private System.Windows.Forms.TextBox tbxEmailHeaders;
		private System.Windows.Forms.Label lbInbox;
		private System.Windows.Forms.MenuItem mnuFileNewMail;
		private System.Windows.Forms.MenuItem mnuCheckMail;
		private System.Windows.Forms.MenuItem mnuFileExit;
		/// <summary>
		/// The client passed to the constructor. Every handler reads its Mailbox, which
		/// CheckSMTPServerForEmailList may swap for the server's copy.
		/// </summary>
		private SMTPClient oSMTPClient;
		private System.Windows.Forms.ContextMenu mnuMailbox;
		private System.Windows.Forms.MenuItem mnuReplyEmail;
		private System.Windows.Forms.MenuItem mnuForwardEmail;

		/// <summary>
		/// Row index of the last click on a row with any button, passed on as the slot number to
		/// GetEmailReceived and DeleteFromEmailList. It stays 0 until a row is clicked.
		/// </summary>
		int itemSelected;
		private System.Windows.Forms.MenuItem mnuNewEmail;

		/// <summary>
		/// Message handed to every compose form. It starts empty, a right-click on a row replaces
		/// it, and only the context-menu New Email resets it.
		/// </summary>
		SMTPMessage originalSMTPMessage = new SMTPMessage();
		/// <summary>
		/// Scratch variable for the server lookup, overwritten with each slot it examines.
		/// </summary>
		Mailbox mailbox = new Mailbox("");
		private System.Windows.Forms.MenuItem mnuDeleteEmail;
		private System.Windows.Forms.Label lbSubject;
		private System.Windows.Forms.Label lbFrom;
		private System.Windows.Forms.Label lbDate;
		private System.Windows.Forms.Label lbCc;
		private System.Windows.Forms.Label lbTo;
		private System.Windows.Forms.Label lbSubjectTitle;
		private System.Windows.Forms.Label lbFromTitle;
		private System.Windows.Forms.Label lbDateTitle;
		private System.Windows.Forms.Label lbToTitle;
		private System.Windows.Forms.Label lbCcTitle;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public SMTPInbox(SMTPClient pSMTPClient)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			oSMTPClient = pSMTPClient;

			// The context menu is attached here, since InitializeComponent creates mnuMailbox but
			// never assigns it to the list.
			this.lvInboxTable.ContextMenu = this.mnuMailbox;
			
			// This must run before LoadInboxTable, because it may replace oSMTPClient.Mailbox with
			// the server's mailbox that the table is built from.
			CheckSMTPServerForEmailList(oSMTPClient.Mailbox.EmailAddress);

			LoadInboxTable();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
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
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.mnuFileNewMail = new System.Windows.Forms.MenuItem();
			this.mnuCheckMail = new System.Windows.Forms.MenuItem();
			this.mnuFileExit = new System.Windows.Forms.MenuItem();
			this.statusBar1 = new System.Windows.Forms.StatusBar();
			this.lbInbox = new System.Windows.Forms.Label();
			this.lvInboxTable = new System.Windows.Forms.ListView();
			this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.tbxEmailBody = new System.Windows.Forms.TextBox();
			this.tbxEmailHeaders = new System.Windows.Forms.TextBox();
			this.mnuMailbox = new System.Windows.Forms.ContextMenu();
			this.mnuNewEmail = new System.Windows.Forms.MenuItem();
			this.mnuReplyEmail = new System.Windows.Forms.MenuItem();
			this.mnuForwardEmail = new System.Windows.Forms.MenuItem();
			this.mnuDeleteEmail = new System.Windows.Forms.MenuItem();
			this.lbSubjectTitle = new System.Windows.Forms.Label();
			this.lbFromTitle = new System.Windows.Forms.Label();
			this.lbDateTitle = new System.Windows.Forms.Label();
			this.lbToTitle = new System.Windows.Forms.Label();
			this.lbSubject = new System.Windows.Forms.Label();
			this.lbFrom = new System.Windows.Forms.Label();
			this.lbDate = new System.Windows.Forms.Label();
			this.lbCcTitle = new System.Windows.Forms.Label();
			this.lbCc = new System.Windows.Forms.Label();
			this.lbTo = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					   this.menuItem1});
			// 
			// menuItem1
			// 
			this.menuItem1.Index = 0;
			this.menuItem1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.mnuFileNewMail,
																					  this.mnuCheckMail,
																					  this.mnuFileExit});
			this.menuItem1.Text = "File";
			// 
			// mnuFileNewMail
			// 
			this.mnuFileNewMail.Index = 0;
			this.mnuFileNewMail.Text = "New Email";
			this.mnuFileNewMail.Click += new System.EventHandler(this.mnuFileNewMail_Click);
			// 
			// mnuCheckMail
			// 
			this.mnuCheckMail.Index = 1;
			this.mnuCheckMail.Text = "Check Email";
			this.mnuCheckMail.Click += new System.EventHandler(this.mnuCheckMail_Click);
			// 
			// mnuFileExit
			// 
			this.mnuFileExit.Index = 2;
			this.mnuFileExit.Text = "Exit";
			this.mnuFileExit.Click += new System.EventHandler(this.mnuFileExit_Click);
			// 
			// statusBar1
			// 
			this.statusBar1.Location = new System.Drawing.Point(0, 358);
			this.statusBar1.Name = "statusBar1";
			this.statusBar1.Size = new System.Drawing.Size(728, 24);
			this.statusBar1.TabIndex = 1;
			// 
			// lbInbox
			// 
			this.lbInbox.BackColor = System.Drawing.SystemColors.ControlDark;
			this.lbInbox.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lbInbox.ForeColor = System.Drawing.Color.White;
			this.lbInbox.Location = new System.Drawing.Point(0, 4);
			this.lbInbox.Name = "lbInbox";
			this.lbInbox.Size = new System.Drawing.Size(728, 23);
			this.lbInbox.TabIndex = 2;
			this.lbInbox.Text = "    Inbox";
			// 
			// lvInboxTable
			// 
			this.lvInboxTable.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						   this.columnHeader5,
																						   this.columnHeader7,
																						   this.columnHeader1});
			this.lvInboxTable.FullRowSelect = true;
			this.lvInboxTable.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.lvInboxTable.HideSelection = false;
			this.lvInboxTable.Location = new System.Drawing.Point(0, 32);
			this.lvInboxTable.Name = "lvInboxTable";
			this.lvInboxTable.Size = new System.Drawing.Size(736, 152);
			this.lvInboxTable.TabIndex = 3;
			this.lvInboxTable.View = System.Windows.Forms.View.Details;
			this.lvInboxTable.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lvInboxTable_MouseDown);
			// 
			// columnHeader5
			// 
			this.columnHeader5.Text = "From";
			this.columnHeader5.Width = 161;
			// 
			// columnHeader7
			// 
			this.columnHeader7.Text = "Subject";
			this.columnHeader7.Width = 325;
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "Date Received";
			this.columnHeader1.Width = 235;
			// 
			// tbxEmailBody
			// 
			this.tbxEmailBody.Location = new System.Drawing.Point(0, 280);
			this.tbxEmailBody.Multiline = true;
			this.tbxEmailBody.Name = "tbxEmailBody";
			this.tbxEmailBody.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.tbxEmailBody.Size = new System.Drawing.Size(728, 80);
			this.tbxEmailBody.TabIndex = 4;
			this.tbxEmailBody.Text = "";
			// 
			// tbxEmailHeaders
			// 
			this.tbxEmailHeaders.BackColor = System.Drawing.SystemColors.Control;
			this.tbxEmailHeaders.Location = new System.Drawing.Point(0, 184);
			this.tbxEmailHeaders.Multiline = true;
			this.tbxEmailHeaders.Name = "tbxEmailHeaders";
			this.tbxEmailHeaders.Size = new System.Drawing.Size(728, 96);
			this.tbxEmailHeaders.TabIndex = 5;
			this.tbxEmailHeaders.Text = "";
			// 
			// mnuMailbox
			// 
			this.mnuMailbox.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					   this.mnuNewEmail,
																					   this.mnuReplyEmail,
																					   this.mnuForwardEmail,
																					   this.mnuDeleteEmail});
			// 
			// mnuNewEmail
			// 
			this.mnuNewEmail.Index = 0;
			this.mnuNewEmail.Text = "New Email";
			this.mnuNewEmail.Click += new System.EventHandler(this.mnuNewEmail_Click);
			// 
			// mnuReplyEmail
			// 
			this.mnuReplyEmail.Index = 1;
			this.mnuReplyEmail.Text = "Reply";
			this.mnuReplyEmail.Click += new System.EventHandler(this.mnuReplyEmail_Click);
			// 
			// mnuForwardEmail
			// 
			this.mnuForwardEmail.Index = 2;
			this.mnuForwardEmail.Text = "Forward";
			this.mnuForwardEmail.Click += new System.EventHandler(this.mnuForwardEmail_Click);
			// 
			// mnuDeleteEmail
			// 
			this.mnuDeleteEmail.Index = 3;
			this.mnuDeleteEmail.Text = "Delete Email";
			this.mnuDeleteEmail.Click += new System.EventHandler(this.mnuDeleteEmail_Click);
			// 
			// lbSubjectTitle
			// 
			this.lbSubjectTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lbSubjectTitle.Location = new System.Drawing.Point(8, 256);
			this.lbSubjectTitle.Name = "lbSubjectTitle";
			this.lbSubjectTitle.Size = new System.Drawing.Size(56, 16);
			this.lbSubjectTitle.TabIndex = 6;
			this.lbSubjectTitle.Text = "Subject : ";
			this.lbSubjectTitle.Visible = false;
			// 
			// lbFromTitle
			// 
			this.lbFromTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lbFromTitle.Location = new System.Drawing.Point(8, 192);
			this.lbFromTitle.Name = "lbFromTitle";
			this.lbFromTitle.Size = new System.Drawing.Size(100, 16);
			this.lbFromTitle.TabIndex = 7;
			this.lbFromTitle.Text = "From :";
			this.lbFromTitle.Visible = false;
			// 
			// lbDateTitle
			// 
			this.lbDateTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lbDateTitle.Location = new System.Drawing.Point(8, 208);
			this.lbDateTitle.Name = "lbDateTitle";
			this.lbDateTitle.Size = new System.Drawing.Size(40, 16);
			this.lbDateTitle.TabIndex = 8;
			this.lbDateTitle.Text = "Date :";
			this.lbDateTitle.Visible = false;
			// 
			// lbToTitle
			// 
			this.lbToTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lbToTitle.Location = new System.Drawing.Point(8, 224);
			this.lbToTitle.Name = "lbToTitle";
			this.lbToTitle.Size = new System.Drawing.Size(48, 16);
			this.lbToTitle.TabIndex = 9;
			this.lbToTitle.Text = "To :";
			this.lbToTitle.Visible = false;
			// 
			// lbSubject
			// 
			this.lbSubject.Location = new System.Drawing.Point(72, 256);
			this.lbSubject.Name = "lbSubject";
			this.lbSubject.Size = new System.Drawing.Size(648, 16);
			this.lbSubject.TabIndex = 10;
			// 
			// lbFrom
			// 
			this.lbFrom.Location = new System.Drawing.Point(72, 192);
			this.lbFrom.Name = "lbFrom";
			this.lbFrom.Size = new System.Drawing.Size(648, 16);
			this.lbFrom.TabIndex = 11;
			// 
			// lbDate
			// 
			this.lbDate.Location = new System.Drawing.Point(72, 208);
			this.lbDate.Name = "lbDate";
			this.lbDate.Size = new System.Drawing.Size(640, 16);
			this.lbDate.TabIndex = 12;
			// 
			// lbCcTitle
			// 
			this.lbCcTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lbCcTitle.Location = new System.Drawing.Point(8, 240);
			this.lbCcTitle.Name = "lbCcTitle";
			this.lbCcTitle.Size = new System.Drawing.Size(32, 16);
			this.lbCcTitle.TabIndex = 13;
			this.lbCcTitle.Text = "Cc :";
			this.lbCcTitle.Visible = false;
			// 
			// lbCc
			// 
			this.lbCc.Location = new System.Drawing.Point(72, 240);
			this.lbCc.Name = "lbCc";
			this.lbCc.Size = new System.Drawing.Size(648, 16);
			this.lbCc.TabIndex = 14;
			// 
			// lbTo
			// 
			this.lbTo.Location = new System.Drawing.Point(72, 224);
			this.lbTo.Name = "lbTo";
			this.lbTo.Size = new System.Drawing.Size(640, 16);
			this.lbTo.TabIndex = 15;
			// 
			// SMTPInbox
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(728, 382);
			this.Controls.Add(this.lbTo);
			this.Controls.Add(this.lbCc);
			this.Controls.Add(this.lbCcTitle);
			this.Controls.Add(this.lbDate);
			this.Controls.Add(this.lbFrom);
			this.Controls.Add(this.lbSubject);
			this.Controls.Add(this.lbToTitle);
			this.Controls.Add(this.lbDateTitle);
			this.Controls.Add(this.lbFromTitle);
			this.Controls.Add(this.lbSubjectTitle);
			this.Controls.Add(this.tbxEmailHeaders);
			this.Controls.Add(this.tbxEmailBody);
			this.Controls.Add(this.lvInboxTable);
			this.Controls.Add(this.lbInbox);
			this.Controls.Add(this.statusBar1);
			this.Menu = this.mainMenu1;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SMTPInbox";
			this.Text = "SMTP Simulation";
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Rebuilds the list from nothing on each call. Slots that return null are skipped, so a
		/// row is added only for a stored message.
		/// </summary>
		public void LoadInboxTable()
		{
			// One array serves every row. Each ListViewItem takes its texts when it is built, so
			// refilling the array leaves earlier rows unchanged.
			String[] sInboxItem = new String[3];

			lvInboxTable.Items.Clear();

			// Row order follows slot order with empty slots closed up. For example, messages in
			// slots 0 and 2 become rows 0 and 1.
			for (int i = 0; i < Global.MAX_EMAILS_RECEIVED; i++)
			{
				if (oSMTPClient.Mailbox.GetEmailReceived(i) != null)
				{	
					// GetEmailReceived is called again for each column, each time with the same
					// index.
					sInboxItem[0] = oSMTPClient.Mailbox.GetEmailReceived(i).SenderAddress;
					sInboxItem[1] = oSMTPClient.Mailbox.GetEmailReceived(i).SubjectHeader;
					sInboxItem[2] = oSMTPClient.Mailbox.GetEmailReceived(i).DateOfMessage.ToString();

					lvInboxTable.Items.Add(new ListViewItem(sInboxItem));
				}
			}
		}

		/// <summary>
		/// Finds the lab server for the client's domain and takes the first of its mailboxes whose
		/// address equals the client's. With no server or no match, the client's mailbox stays as
		/// it was. The mailbox field ends up holding the last slot examined, which may be null.
		/// </summary>
		public void CheckSMTPServerForEmailList(string userEmailAddress)
		{
			SMTPServer localSMTPServer;
			
			// Compare domain name of user with the domain names of all where Smtp servers in the lab
			// If the domain name matches one of the ones in the lab then collect the emails based on user email address
			localSMTPServer = oSMTPClient.CheckForLocalSMTPServer(oSMTPClient.DomainName);
			
			// Null means no lab server was found for the client's domain, so the loop is skipped
			// and the mailbox is left as it was.
			if (localSMTPServer != null)
			{
				for (int i = 0; i < Global.MAX_MAILBOX_ENTRIES; i++)
				{
					mailbox = localSMTPServer.GetMailbox(i);

					if (mailbox != null)
					{
						// The first matching slot wins and the loop stops, so a later slot with
						// the same address is never reached.
						if (mailbox.EmailAddress == oSMTPClient.Mailbox.EmailAddress)
						{
							// This replacement is what makes LoadInboxTable and the click handlers
							// read the server's stored messages.
							oSMTPClient.Mailbox = mailbox;
							break;
						}
					}
				}
			}
		}

		private void mnuFileNewMail_Click(object sender, System.EventArgs e)
		{
			// Unlike the context-menu New Email, this passes originalSMTPMessage as it stands.
			// After a right-click on a row, the compose form therefore gets the message picked
			// there.
			SMTPComposeEmail smtpComposeEmail = new SMTPComposeEmail(oSMTPClient, originalSMTPMessage, Global.EmailType.NEW);

			smtpComposeEmail.Show();
		}

		private void mnuNewEmail_Click(object sender, System.EventArgs e)
		{
			// A fresh message is made here so the compose form does not start from the message
			// last picked by a right-click.
			originalSMTPMessage = new SMTPMessage();
			SMTPComposeEmail smtpComposeEmail = new SMTPComposeEmail(oSMTPClient, originalSMTPMessage, Global.EmailType.NEW);
	
			smtpComposeEmail.Show();
		}

		/// <summary>
		/// originalSMTPMessage is the message last right-clicked. This item is disabled when the
		/// last right-click missed every row.
		/// </summary>
		private void mnuReplyEmail_Click(object sender, System.EventArgs e)
		{
			SMTPComposeEmail smtpComposeEmail = new SMTPComposeEmail(oSMTPClient, originalSMTPMessage, Global.EmailType.REPLY);

			smtpComposeEmail.Show();
		}

		private void mnuForwardEmail_Click(object sender, System.EventArgs e)
		{
			// Gets the same right-clicked message as Reply and differs only in the type passed.
			SMTPComposeEmail smtpComposeEmail = new SMTPComposeEmail(oSMTPClient, originalSMTPMessage, Global.EmailType.FORWARD);

			smtpComposeEmail.Show();
		}

		/// <summary>
		/// Repeats the constructor's sequence in the same order: find the server mailbox, then
		/// rebuild the list.
		/// </summary>
		private void mnuCheckMail_Click(object sender, System.EventArgs e)
		{
			CheckSMTPServerForEmailList(oSMTPClient.Mailbox.EmailAddress);

			LoadInboxTable();
		}
		
		private void lvInboxTable_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			String txtTo = "";

			// A right-click only picks the message for the context menu. Any other button shows it
			// below the list.
			if (e.Button == System.Windows.Forms.MouseButtons.Right)
			{
				// GetItemAt returns null when the point is not over a row, as when clicking empty
				// space below the last row.
				ListViewItem item = lvInboxTable.GetItemAt(e.X, e.Y);

				if (item != null)
				{
					this.mnuReplyEmail.Enabled = true;
					this.mnuForwardEmail.Enabled = true;
					this.mnuDeleteEmail.Enabled = true;
					itemSelected = item.Index;
					// The row index is used directly as the mailbox slot number.
					originalSMTPMessage = oSMTPClient.Mailbox.GetEmailReceived(itemSelected);
				}
				else
				{
					this.mnuReplyEmail.Enabled = false;
					this.mnuForwardEmail.Enabled = false;
					this.mnuDeleteEmail.Enabled = false;
				}
			}
			else
			{
				ListViewItem item = lvInboxTable.GetItemAt(e.X, e.Y);

				if (item != null)
				{
					itemSelected = item.Index;
					// Each field below is read through a fresh GetEmailReceived call with the same
					// index.
					this.tbxEmailBody.Text = oSMTPClient.Mailbox.GetEmailReceived(itemSelected).BodyText;

					// The title labels start hidden and appear the first time a message is shown.
					lbSubjectTitle.Visible = true;
					lbSubject.Text = oSMTPClient.Mailbox.GetEmailReceived(itemSelected).SubjectHeader;;

					lbFromTitle.Visible = true;
					lbFrom.Text = oSMTPClient.Mailbox.GetEmailReceived(itemSelected).SenderAddress;

					lbDateTitle.Visible = true;
					lbDate.Text = oSMTPClient.Mailbox.GetEmailReceived(itemSelected).DateOfMessage.ToString();

					lbToTitle.Visible = true;

					// Joins every non-empty recipient slot up to MAX_RECIPIENT_ADDRESSES, each
					// followed by ", ".
					for (int i = 0; i < Global.MAX_RECIPIENT_ADDRESSES; i++)
					{
						// An empty string marks an unused recipient slot.
						if (oSMTPClient.Mailbox.GetEmailReceived(itemSelected).GetRecipientAddress(i) != "")
						{
							txtTo = txtTo + oSMTPClient.Mailbox.GetEmailReceived(itemSelected).GetRecipientAddress(i) + ", ";
						}
					}

					// Strips the trailing separator, e.g. "a@x, b@y, " becomes "a@x, b@y".
					txtTo = txtTo.TrimEnd(',', ' ');
					// txtTo starts empty on every click, so a message with no recipients leaves
					// this label empty.
					lbTo.Text = txtTo;

					lbCcTitle.Visible = true;
					// Cleared first because the loop below appends to it.
					lbCc.Text = "";

					// Walks the CC slots with the same bound and the same empty-string rule as the
					// To list.
					for (int i = 0; i < Global.MAX_RECIPIENT_ADDRESSES; i++)
					{
						if (oSMTPClient.Mailbox.GetEmailReceived(itemSelected).GetCCRecipientAddress(i) != "")
						{
							lbCc.Text += oSMTPClient.Mailbox.GetEmailReceived(itemSelected).GetCCRecipientAddress(i) + ", ";
						}
					}

					// Same trailing-separator trim as the To line. A message with no CC addresses
					// ends with an empty label.
					lbCc.Text = lbCc.Text.TrimEnd(',', ' ');
				}
			}
		}

		private void mnuFileExit_Click(object sender, System.EventArgs e)
		{
			// Closing this form leaves any compose forms it opened, since each was opened with
			// Show and no owner.
			this.Close();
		}

		private void mnuDeleteEmail_Click(object sender, System.EventArgs e)
		{
			// itemSelected is the row from the most recent click with either button. The table is
			// then rebuilt to match.
			oSMTPClient.Mailbox.DeleteFromEmailList(itemSelected);

			// Rebuilt so the rows match the mailbox after the deletion. Any message shown below
			// the list is not cleared.
			this.LoadInboxTable();
		}
	}
}
