/*
 * Keeps one email address and a fixed-size array of received messages that stays packed at the
 * front. Adds fill the first null slot, and deletes shift later messages down.
 */
namespace brameTec
{
    /* SMTP Email Client Mailbox */
    public class Mailbox
    {
        private string emailAddress;			/* Email Address */
        private SMTPMessage[] emailList = new SMTPMessage[Global.MAX_EMAILS_RECEIVED];

        public Mailbox(string email)
        {
            // Runs before the address is assigned, because InitMailbox blanks the address and
            // would otherwise erase it.
            InitMailbox();
            this.emailAddress = email;
        }

        private void InitMailbox()
        {
            ResetEmailList();
            emailAddress = "";
        }

        public string EmailAddress
        {
            get
            {
                return emailAddress;
            }
            set
            {
                this.emailAddress = value;
            }
        }
        /****************************************Email Mailbox Functions**************************************/
        public void ResetEmailList()
        {
            for (int j = 0; j < Global.MAX_EMAILS_RECEIVED; j++)
                this.emailList[j] = null;
        }

        public void AddToEmailList(SMTPMessage smtpMessage)
        {
            // When every slot is filled, no slot is null and the message is not stored.
            for (int i = 0; i < Global.MAX_EMAILS_RECEIVED; i++)
            {
                //Find 1st position empty and add stuff
                if (this.emailList[i] == null)			//Found
                {
                    this.emailList[i] = smtpMessage;
                    break;
                }
            }
        }

        /// <summary>
        /// Example with five slots [A,B,C,null,null]: deleting 1 leaves [A,C,null,null,null]. A pID
        /// outside the array throws IndexOutOfRangeException.
        /// </summary>
        public void DeleteFromEmailList(int pID)
        {
            this.emailList[pID] = null;
            for (int i = pID; i < Global.MAX_EMAILS_RECEIVED - 1; i++)
            {			//Replace last email with next email
                emailList[i] = emailList[i + 1];
            }
            emailList[Global.MAX_EMAILS_RECEIVED - 1] = null;
        }

        public SMTPMessage GetEmailReceived(int pID)
        {
            return this.emailList[pID];
        }
    }
}
