/*
 * A Windows Forms window for composing one email and handing it to an SMTP client, which delivers
 * it to its local server. The constructor fills the fields from an earlier message depending on
 * whether the mail is new, a reply or a forward, and builds a quoted block of the original text.
 * The Send menu item copies the To, Cc, Bcc, subject and body text into the form's single
 * SMTPMessage, stamps the date and asks the client to deliver it over its cable. Either failure is
 * written to the activity log. The View menu items build plain-text previews from the current
 * field text and the client's mailbox address and open them in a separate viewer window.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using System.IO;

using brameTec;

namespace brameTec
{
	/// <summary>
	/// Summary description for SMTPComposeEmail.
	/// </summary>
	public class SMTPComposeEmail : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ImageList imlToolBar;
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.ToolBar toolBar1;
		private System.Windows.Forms.TextBox tbxToField;
		private System.Windows.Forms.TextBox tbxSubjectField;
		private System.Windows.Forms.Label lbTo;
		private System.Windows.Forms.Label lbSubject;
		private System.Windows.Forms.TextBox tbxBodyField;
		private System.Windows.Forms.MenuItem mnuFile;
		private System.Windows.Forms.MenuItem mnuFileSend;
		private System.Windows.Forms.MenuItem mnuFileExit;
		private System.Windows.Forms.MenuItem mnuView;
		private System.Windows.Forms.MenuItem mnuViewMessage;
		private System.Windows.Forms.MenuItem mnuViewEnvelope;
		private System.Windows.Forms.MenuItem mnuViewHeaders;
		private System.Windows.Forms.MenuItem mnuViewBody;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TextBox tbxCcField;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox tbxBccField;

		// reference for local SMTPClient
		private SMTPClient oSMTPClient;
		/// <summary>
		/// Created once per form and shared by the constructor and the Send handler. The
		/// constructor sets its sender and, for replies and forwards, its OriginalText; Send then
		/// adds recipients and content to this same object.
		/// </summary>
		private SMTPMessage smtpMessage = new SMTPMessage();

		/// <summary>
		/// pSMTPClient is used immediately for its Mailbox address, so it must be set. pSMTPMessage
		/// is read only for REPLY and FORWARD; for NEW it is never read.
		/// </summary>
		public SMTPComposeEmail(SMTPClient pSMTPClient, SMTPMessage pSMTPMessage, Global.EmailType emailType)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			oSMTPClient = pSMTPClient;

			// Collects the original recipients as "<addr> " pieces, skipping empty slots, so two
			// addresses give "<a@x> <b@y> " with a trailing space.
			string recipients = "";

			// The sender is set before the switch, so new mails, replies and forwards all go out
			// from this client's mailbox.
			smtpMessage.SenderAddress = oSMTPClient.Mailbox.EmailAddress;

			switch(emailType)
			{
				case Global.EmailType.NEW:

					// A new mail leaves every field empty and sets no OriginalText.
					break;

				case Global.EmailType.REPLY:

					// capture the recipients
					for(int i=0; i<Global.MAX_RECIPIENT_ADDRESSES; i++)
						if(pSMTPMessage.GetRecipientAddress(i) != "")
							recipients = recipients + "<" + pSMTPMessage.GetRecipientAddress(i) + "> ";

					// Each quoted header line ends with Environment.NewLine, and a blank line
					// separates the Subject from the quoted body, so the reply starts with the
					// original mail already below the cursor.
					smtpMessage.OriginalText = "----- Original Message -----" + Environment.NewLine +
												"From: <" + pSMTPMessage.SenderAddress +">" + Environment.NewLine +
												"To: " + recipients + Environment.NewLine +
												"Sent: " + pSMTPMessage.DateOfMessage.ToString() + Environment.NewLine +
												"Subject: " + pSMTPMessage.SubjectHeader + Environment.NewLine + Environment.NewLine +
												pSMTPMessage.BodyText + Environment.NewLine +
												"-------------------------------------" + Environment.NewLine;

					// A reply is addressed only to the original sender. The original recipients
					// appear only inside the quoted text.
					this.tbxToField.Text = pSMTPMessage.SenderAddress;
					// The prefix is added unconditionally, so replying to "RE: Hi" gives "RE: RE:
					// Hi".
					this.tbxSubjectField.Text = "RE: " + pSMTPMessage.SubjectHeader;
					this.tbxBodyField.Text = smtpMessage.OriginalText;
					break;

				// A forward builds the same quoted block as a reply but leaves To empty for the
				// user to fill in.
				case Global.EmailType.FORWARD:

					for(int i=0; i<Global.MAX_RECIPIENT_ADDRESSES; i++)
						if(pSMTPMessage.GetRecipientAddress(i) != "")
							recipients = recipients + "<" + pSMTPMessage.GetRecipientAddress(i) + "> ";

					smtpMessage.OriginalText = "----- Original Message -----" + Environment.NewLine +
												"From: <" + pSMTPMessage.SenderAddress +">" + Environment.NewLine +
												"To: " + recipients + Environment.NewLine +
												"Sent: " + pSMTPMessage.DateOfMessage.ToString() + Environment.NewLine +
												"Subject: " + pSMTPMessage.SubjectHeader + Environment.NewLine + Environment.NewLine +
												pSMTPMessage.BodyText + Environment.NewLine +
												"-------------------------------------" + Environment.NewLine;

					// As with replies, the prefix is added even if the subject already carries
					// one.
					this.tbxSubjectField.Text = "FWD: " + pSMTPMessage.SubjectHeader;
					this.tbxBodyField.Text = smtpMessage.OriginalText;
					break;
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only the designer's component container is disposed; the SMTP client passed in is
			// not disposed by this form.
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
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SMTPComposeEmail));
			this.imlToolBar = new System.Windows.Forms.ImageList(this.components);
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.mnuFile = new System.Windows.Forms.MenuItem();
			this.mnuFileSend = new System.Windows.Forms.MenuItem();
			this.mnuFileExit = new System.Windows.Forms.MenuItem();
			this.mnuView = new System.Windows.Forms.MenuItem();
			this.mnuViewMessage = new System.Windows.Forms.MenuItem();
			this.mnuViewEnvelope = new System.Windows.Forms.MenuItem();
			this.mnuViewHeaders = new System.Windows.Forms.MenuItem();
			this.mnuViewBody = new System.Windows.Forms.MenuItem();
			this.toolBar1 = new System.Windows.Forms.ToolBar();
			this.tbxToField = new System.Windows.Forms.TextBox();
			this.tbxSubjectField = new System.Windows.Forms.TextBox();
			this.lbTo = new System.Windows.Forms.Label();
			this.lbSubject = new System.Windows.Forms.Label();
			this.tbxBodyField = new System.Windows.Forms.TextBox();
			this.tbxCcField = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.tbxBccField = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// imlToolBar
			// 
			this.imlToolBar.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			this.imlToolBar.ImageSize = new System.Drawing.Size(32, 32);
			this.imlToolBar.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlToolBar.ImageStream")));
			this.imlToolBar.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.mnuFile,
																					  this.mnuView});
			// 
			// mnuFile
			// 
			this.mnuFile.Index = 0;
			this.mnuFile.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					this.mnuFileSend,
																					this.mnuFileExit});
			this.mnuFile.Text = "File";
			// 
			// mnuFileSend
			// 
			this.mnuFileSend.Index = 0;
			this.mnuFileSend.Text = "Send";
			this.mnuFileSend.Click += new System.EventHandler(this.mnuFileSend_Click);
			// 
			// mnuFileExit
			// 
			this.mnuFileExit.Index = 1;
			this.mnuFileExit.Text = "Exit";
			this.mnuFileExit.Click += new System.EventHandler(this.mnuFileExit_Click);
			// 
			// mnuView
			// 
			this.mnuView.Index = 1;
			this.mnuView.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					this.mnuViewMessage,
																					this.mnuViewEnvelope,
																					this.mnuViewHeaders,
																					this.mnuViewBody});
			this.mnuView.Text = "View";
			// 
			// mnuViewMessage
			// 
			this.mnuViewMessage.Index = 0;
			this.mnuViewMessage.Text = "Entire Message";
			this.mnuViewMessage.Click += new System.EventHandler(this.mnuViewMessage_Click);
			// 
			// mnuViewEnvelope
			// 
			this.mnuViewEnvelope.Index = 1;
			this.mnuViewEnvelope.Text = "Envelope";
			this.mnuViewEnvelope.Click += new System.EventHandler(this.mnuViewEnvelope_Click);
			// 
			// mnuViewHeaders
			// 
			this.mnuViewHeaders.Index = 2;
			this.mnuViewHeaders.Text = "Headers";
			this.mnuViewHeaders.Click += new System.EventHandler(this.mnuViewHeaders_Click);
			// 
			// mnuViewBody
			// 
			this.mnuViewBody.Index = 3;
			this.mnuViewBody.Text = "Body";
			this.mnuViewBody.Click += new System.EventHandler(this.mnuViewBody_Click);
			// 
			// toolBar1
			// 
			this.toolBar1.ButtonSize = new System.Drawing.Size(39, 100);
			this.toolBar1.DropDownArrows = true;
			this.toolBar1.Location = new System.Drawing.Point(0, 0);
			this.toolBar1.Name = "toolBar1";
			this.toolBar1.ShowToolTips = true;
			this.toolBar1.Size = new System.Drawing.Size(744, 106);
			this.toolBar1.TabIndex = 0;
			// 
			// tbxToField
			// 
			this.tbxToField.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.tbxToField.Location = new System.Drawing.Point(88, 8);
			this.tbxToField.Name = "tbxToField";
			this.tbxToField.Size = new System.Drawing.Size(632, 23);
			this.tbxToField.TabIndex = 1;
			this.tbxToField.Text = "";
			// 
			// tbxSubjectField
			// 
			this.tbxSubjectField.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.tbxSubjectField.Location = new System.Drawing.Point(88, 80);
			this.tbxSubjectField.Name = "tbxSubjectField";
			this.tbxSubjectField.Size = new System.Drawing.Size(632, 23);
			this.tbxSubjectField.TabIndex = 4;
			this.tbxSubjectField.Text = "";
			// 
			// lbTo
			// 
			this.lbTo.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lbTo.Location = new System.Drawing.Point(48, 8);
			this.lbTo.Name = "lbTo";
			this.lbTo.TabIndex = 3;
			this.lbTo.Text = "To :";
			// 
			// lbSubject
			// 
			this.lbSubject.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lbSubject.Location = new System.Drawing.Point(20, 80);
			this.lbSubject.Name = "lbSubject";
			this.lbSubject.TabIndex = 4;
			this.lbSubject.Text = "Subject :";
			// 
			// tbxBodyField
			// 
			this.tbxBodyField.Location = new System.Drawing.Point(4, 112);
			this.tbxBodyField.Multiline = true;
			this.tbxBodyField.Name = "tbxBodyField";
			this.tbxBodyField.Size = new System.Drawing.Size(736, 232);
			this.tbxBodyField.TabIndex = 5;
			this.tbxBodyField.Text = "";
			// 
			// tbxCcField
			// 
			this.tbxCcField.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.tbxCcField.Location = new System.Drawing.Point(88, 32);
			this.tbxCcField.Name = "tbxCcField";
			this.tbxCcField.Size = new System.Drawing.Size(632, 23);
			this.tbxCcField.TabIndex = 2;
			this.tbxCcField.Text = "";
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label1.Location = new System.Drawing.Point(48, 32);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(32, 23);
			this.label1.TabIndex = 7;
			this.label1.Text = "Cc :";
			// 
			// tbxBccField
			// 
			this.tbxBccField.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.tbxBccField.Location = new System.Drawing.Point(88, 56);
			this.tbxBccField.Name = "tbxBccField";
			this.tbxBccField.Size = new System.Drawing.Size(632, 23);
			this.tbxBccField.TabIndex = 3;
			this.tbxBccField.Text = "";
			// 
			// label2
			// 
			this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label2.Location = new System.Drawing.Point(40, 56);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(40, 23);
			this.label2.TabIndex = 9;
			this.label2.Text = "Bcc :";
			// 
			// SMTPComposeEmail
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(744, 350);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.tbxBccField);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.tbxCcField);
			this.Controls.Add(this.tbxBodyField);
			this.Controls.Add(this.tbxSubjectField);
			this.Controls.Add(this.tbxToField);
			this.Controls.Add(this.lbSubject);
			this.Controls.Add(this.lbTo);
			this.Controls.Add(this.toolBar1);
			this.MaximizeBox = false;
			this.Menu = this.mainMenu1;
			this.MinimizeBox = false;
			this.Name = "SMTPComposeEmail";
			this.Text = "Compose Email";
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Delivery goes through the client's own cable to the local server.
		/// </summary>
		private bool sendMsgToServer(SMTPMessage oSMTPMessage)
		{
			// tell server to deliver message
			if(oSMTPClient.DeliverSMTPMessageToServer(oSMTPMessage, oSMTPClient.CableID))
				return true;
			else
				return false;
		}

		/// <summary>
		/// Checks the cable first, then fills the message from the fields, then delivers; the form
		/// closes on every path through this handler.
		/// </summary>
		private void mnuFileSend_Click(object sender, System.EventArgs e)
		{
			// Without a cable nothing is sent. The failure is logged, and the window closes
			// without keeping the draft.
			if(!oSMTPClient.CableConnected())
			{
				ActivityLog.AddToLog(oSMTPClient.ComputerName, "Transmission failed!, no cable connection found on client", (ushort)ActivityLog.ActivityCode.TRANSMISSION_FAILED);
				this.Close();
				return;
			}

			// A comma splits the field into several addresses, each trimmed. An empty field, or an
			// empty entry between two commas, is still passed on as an empty string.
			if(tbxToField.Text.IndexOf(",") != -1)
			{ // seperate all recipients
				// For example, "a@x, b@y" gives "a@x" and "b@y", while "a@x," gives "a@x" and an
				// empty string.
				string[] recipients = tbxToField.Text.Split(',');

				for(int i=0; i<recipients.Length; i++)
					smtpMessage.SetRecipientAddress(recipients[i].Trim());
			}
			else // just only 1 recipient
				smtpMessage.SetRecipientAddress(tbxToField.Text.Trim());

			// Cc and Bcc follow the same splitting rule as To, so an empty Cc field still passes
			// one empty string to SetCCRecipientAddress.
			if(tbxCcField.Text.IndexOf(",") != -1)
			{ // seperate all recipients
				string[] ccRecipients = tbxCcField.Text.Split(',');

				for(int i=0; i<ccRecipients.Length; i++)
					smtpMessage.SetCCRecipientAddress(ccRecipients[i].Trim());
			}
			else // just only 1 recipient
				smtpMessage.SetCCRecipientAddress(tbxCcField.Text.Trim());

			if(tbxBccField.Text.IndexOf(",") != -1)
			{ // seperate all recipients
				string[] bccRecipients = tbxBccField.Text.Split(',');

				for(int i=0; i<bccRecipients.Length; i++)
					smtpMessage.SetBCCRecipientAddress(bccRecipients[i].Trim());
			}
			else // just only 1 recipient
				smtpMessage.SetBCCRecipientAddress(tbxBccField.Text.Trim());

			// Only edge whitespace is removed; the RE: or FWD: prefix set by the constructor stays
			// unless the user edits it.
			smtpMessage.SubjectHeader = this.tbxSubjectField.Text.Trim();
			// Trimming drops the trailing newline of a quoted original block along with any other
			// edge whitespace.
			smtpMessage.BodyText = this.tbxBodyField.Text.Trim();
			// The date is taken at send time, not when the window opened.
			smtpMessage.DateOfMessage = DateTime.Now;

			// The window closes after a failed delivery too, so the only record of the failure is
			// the log entry.
			if(!sendMsgToServer(smtpMessage))
				ActivityLog.AddToLog(oSMTPClient.ComputerName, "Email failed to send to Local SMTP Server", (ushort)ActivityLog.ActivityCode.EMAIL_DELIVERY_FAILED);

			// close the dialog
			this.Close();
		}

		/// <summary>
		/// Closes without sending, logging or keeping the typed text.
		/// </summary>
		private void mnuFileExit_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void mnuViewBody_Click(object sender, System.EventArgs e)
		{
			// Shows the body exactly as typed, without the trimming applied when the message is
			// sent.
			NotepadViewer viewer = new NotepadViewer("Email Body", this.tbxBodyField.Text);
			viewer.Show();
		}

		private void mnuViewHeaders_Click(object sender, System.EventArgs e)
		{
			// Built from the raw field text: Cc and Bcc are not listed, and the Date line uses the
			// current clock rather than the DateOfMessage set on send. The MessageID line is left
			// empty.
			string messageHeader = "";

			// create message header
			messageHeader = "From: " + oSMTPClient.Mailbox.EmailAddress + Environment.NewLine +
							"To: " + this.tbxToField.Text + Environment.NewLine +
							"Subject: " + this.tbxSubjectField.Text + Environment.NewLine + 
							"Date: " + DateTime.Now.ToString() + Environment.NewLine +
							"MessageID: " + Environment.NewLine; 

			NotepadViewer viewer = new NotepadViewer("Email Headers", messageHeader);
			viewer.Show();
		}

		/// <summary>
		/// Lists only the sender and the raw To field; the Cc and Bcc addresses that Send would add
		/// are not shown.
		/// </summary>
		private void mnuViewEnvelope_Click(object sender, System.EventArgs e)
		{
			string envelope = "";

			// create message envelope
			envelope = "From: " + oSMTPClient.Mailbox.EmailAddress + Environment.NewLine +
							"To: " + this.tbxToField.Text + Environment.NewLine;

			NotepadViewer viewer = new NotepadViewer("Email Envelope", envelope);
			viewer.Show();
		}

		/// <summary>
		/// The same header lines as the Headers preview, followed by a blank line and the untrimmed
		/// body, mirroring the header and body separation of a mail message.
		/// </summary>
		private void mnuViewMessage_Click(object sender, System.EventArgs e)
		{		
			string entireMessage = "";

			// create entire message
			entireMessage = "From: " + oSMTPClient.Mailbox.EmailAddress + Environment.NewLine +
							"To: " + this.tbxToField.Text + Environment.NewLine +
							"Subject: " + this.tbxSubjectField.Text + Environment.NewLine + 
							"Date: " + DateTime.Now.ToString() + Environment.NewLine +
							"MessageID: " + Environment.NewLine + Environment.NewLine + 
							this.tbxBodyField.Text + Environment.NewLine;

			NotepadViewer viewer = new NotepadViewer("Email Message", entireMessage);
			viewer.Show();
		}
	}
}
