/*
 * Holds one e-mail message: a sender, up to Global.MAX_RECIPIENT_ADDRESSES each of To, CC and BCC
 * addresses, subject, message ID, date, raw and body text, and a flag for whether it came from an
 * SMTP server. The constructor fills every address slot with an empty string, and an empty string
 * marks a free slot. The Set methods store an address in the first free slot, and the Get methods
 * read a slot by index.
 */
using System;

namespace brameTec
{
	public class SMTPMessage
	{
		// Define variables
		string senderAddress;
		/// <summary>
		/// Each array has a fixed length set by Global.MAX_RECIPIENT_ADDRESSES, and unused entries
		/// hold "".
		/// </summary>
		string[] recipientAddresses = new string[Global.MAX_RECIPIENT_ADDRESSES];
		string[] ccRecipientAddresses = new string[Global.MAX_RECIPIENT_ADDRESSES];
		string[] bccRecipientAddresses = new string[Global.MAX_RECIPIENT_ADDRESSES];
		string subjectHeader;
		string messageID;
		DateTime dateOfMessage;
		bool sentFromSMTPServer;
		string originalText;
		string bodyText;
		
        #region Constructor

		public SMTPMessage()
		{			
            InitialiseSMTPMessage();
		}

        private void InitialiseSMTPMessage()
        {
            ResetAddresses();

            subjectHeader = "";
            messageID = "";
            // Defaults to the local time of construction until DateOfMessage is set.
            dateOfMessage = DateTime.Now;
            originalText = "";
            bodyText = "";
            sentFromSMTPServer = false;
        }

        /// <summary>
        /// This must run before any Set address call, because new array entries are null and the
        /// free-slot search only matches "".
        /// </summary>
        private void ResetAddresses()
		{
			senderAddress = "";
			for (int i = 0; i < Global.MAX_RECIPIENT_ADDRESSES; i++)
			{
				recipientAddresses[i] = "";
				ccRecipientAddresses[i] = "";
				bccRecipientAddresses[i] = "";
			}
		}


        #endregion Constructor


        #region Properties

        public string SenderAddress
		{
			get { return senderAddress; }
			set { senderAddress = value; }
		}
	
		public bool SentFromSMTPServer
		{
			get { return sentFromSMTPServer; }
			set { sentFromSMTPServer = value; }
		}
		
		public string SubjectHeader
		{
			get { return subjectHeader; }
			set { subjectHeader = value;}
		}
		
		public string MessageID
		{
			get { return messageID; }
			set { messageID = value; }
		}

		public string OriginalText
		{
			get { return originalText; }
			set { originalText = value; }
		}

		public string BodyText
		{
			get { return bodyText; }
			set { bodyText = value; }
		}

		public DateTime DateOfMessage
		{
			get { return dateOfMessage; }
			set { dateOfMessage = value; }
		}

        /// <summary>
        /// With slots ["a", "", ...], passing "b" stores it at index 1. When every slot is filled,
        /// the address is not stored. Passing "" leaves the slot looking free, so a later call
        /// overwrites it.
        /// </summary>
        public void SetRecipientAddress(string pRecipientAddress)
        {
            for (int i = 0; i < Global.MAX_RECIPIENT_ADDRESSES; i++)
            {
                if (recipientAddresses[i] == "")
                {
                    recipientAddresses[i] = pRecipientAddress;
                    break;
                }
            }
        }

        /// <summary>
        /// The index must lie between 0 and MAX_RECIPIENT_ADDRESSES minus 1, or an
        /// IndexOutOfRangeException is thrown. An unused slot returns "".
        /// </summary>
        public string GetRecipientAddress(int pIndex)
        {
            return recipientAddresses[pIndex];
        }

        /// <summary>
        /// Uses the same first-free-slot rule as SetRecipientAddress, but on the CC list.
        /// </summary>
        public void SetCCRecipientAddress(string pCCRecipientAddress)
        {
            for (int i = 0; i < Global.MAX_RECIPIENT_ADDRESSES; i++)
            {
                if (ccRecipientAddresses[i] == "")
                {
                    ccRecipientAddresses[i] = pCCRecipientAddress;
                    break;
                }
            }
        }

        public string GetCCRecipientAddress(int pIndex)
        {
            return ccRecipientAddresses[pIndex];
        }

        /// <summary>
        /// Uses the same first-free-slot rule on the BCC list.
        /// </summary>
        public void SetBCCRecipientAddress(string pBCCRecipientAddress)
        {
            for (int i = 0; i < Global.MAX_RECIPIENT_ADDRESSES; i++)
            {
                if (bccRecipientAddresses[i] == "")
                {
                    bccRecipientAddresses[i] = pBCCRecipientAddress;
                    break;
                }
            }
        }

        public string GetBCCRecipientAddress(int pIndex)
        {
            return bccRecipientAddresses[pIndex];
        }

        #endregion Properties
	}
}
