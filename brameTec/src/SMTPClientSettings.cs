using System.Windows.Forms;

namespace brameTec
{
	/// <summary>
	/// The settings dialog of a mail client: the pages every computer shares and the mailbox's
	/// email address.
	/// </summary>
	public class SMTPClientSettings : ComputerSettings
	{
		private SMTPClient smtpClient;
		private System.Windows.Forms.TabPage tabEmail;
		private System.Windows.Forms.TextBox txtEmailAddress;

		/// <param name="pSMTPClient">The mail client whose settings are shown and written</param>
		/// <param name="pPage">The page shown first: 0 client, 1 IP, 2 routing, 3 email</param>
		public SMTPClientSettings(SMTPClient pSMTPClient, int pPage) : base(pSMTPClient, "Client", true)
		{
			smtpClient = pSMTPClient;

			// Configure Email
			this.tabEmail = AddPage("Configure Email");
			this.txtEmailAddress = (TextBox)AddField(tabEmail, "Email address:", new TextBox());
			txtEmailAddress.Name = "txtEmailAddress";
			txtEmailAddress.Text = smtpClient.Mailbox.EmailAddress;

			ShowPage(pPage);
		}

		/// <summary>
		/// Checks and writes the shared pages, then the email address. An empty address leaves the
		/// client unconfigured, and its inbox then refuses to open.
		/// </summary>
		protected override bool SaveSettings()
		{
			if (!base.SaveSettings())
				return false;
			if (txtEmailAddress.Text != "" && !CustomFunction.IsValidEmailAddress(txtEmailAddress.Text))
				return Refuse("Please enter a valid email address (such as user@normeren.com).");

			smtpClient.Mailbox.EmailAddress = txtEmailAddress.Text;
			return true;
		}
	}
}
