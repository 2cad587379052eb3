/*
 * Simulates a mail server inside a network model. It keeps a fixed-size table of named mailbox
 * addresses with a parallel array of mailboxes, and it either files messages into those mailboxes
 * or routes them on to another server. ReceiveSMTPMessage is the entry point and branches on the
 * message's SentFromSMTPServer flag. A flagged message is filed into local mailboxes. An unflagged
 * one is grouped by recipient domain: it is filed locally when the domain's first address is known
 * here, or else the domain is found by a TCP ping and the group is handed to
 * ProcessMailTransaction. That method logs an SMTP dialogue on both servers, bounces unknown
 * recipients, flags the message and calls the receiving server's ReceiveSMTPMessage. Table rows
 * and mailboxes share an index, so every edit that moves a row must move its mailbox too.
 */
using System;
using System.Linq;

namespace brameTec
{
    public class SMTPServer : Server
    {
        /// <summary>
        /// Row i holds a display name in column 0 and an email address in column 1;
        /// AddMailboxTableEntry treats a row with an empty name as free, and
        /// DeleteMailboxTableEntry shifts later rows up to keep used rows packed at the top.
        /// </summary>
        private string[,] mailboxTable = new string[Global.MAX_MAILBOX_ENTRIES, 2];
        /// <summary>
        /// Holds the last message passed to ReceiveSMTPMessage; the local-delivery branch reads its
        /// recipients from this field.
        /// </summary>
        private SMTPMessage receivedMessage = new SMTPMessage();
        /// <summary>
        /// Mailbox i belongs to table row i; mailboxes start with an empty address and are named
        /// from the table by InitMailboxList before each local delivery.
        /// </summary>
        private Mailbox[] mailboxList = new Mailbox[Global.MAX_MAILBOX_ENTRIES];

        /// <summary>
        /// The three images are read from embedded resources in the assembly of the brameTec type
        /// and applied by SetImage, SetImageFocus and SetImageOff.
        /// </summary>
        private System.Drawing.Bitmap imgSMTPServerPC = new System.Drawing.Bitmap(typeof(brameTec), "bmpImage.SMTPServer.bmp");
        private System.Drawing.Bitmap imgSMTPServerFocus = new System.Drawing.Bitmap(typeof(brameTec), "bmpImage.SMTPServerFocus.bmp");
        private System.Drawing.Bitmap imgSMTPServerOff = new System.Drawing.Bitmap(typeof(brameTec), "bmpImage.SMTPServerOff.bmp");
        

        /// <summary>
        /// Wires the DeviceOnChanged handler, applies the image for the current power state and
        /// starts with an empty table and unnamed mailboxes.
        /// </summary>
        public SMTPServer(int pID, int pServerType)
        {
            this.serverType = pServerType;
            this.DeviceOnChange += new NetworkDevice.DeviceOnChangeHandler(this.DeviceOnChanged);
            this.DeviceID = pID;
            this.DeviceType = "SMTPServer";
            this.SetImage();
            this.InitSMTPServer();
        }

        private void InitSMTPServer()
        {
            this.ResetMailboxTable();
            this.ResetMailboxList();
        }

        /// <summary>
        /// Replaces every mailbox with a new empty one, which drops any stored messages.
        /// </summary>
        private void ResetMailboxList()
        {
            for (int i = 0; i < Global.MAX_MAILBOX_ENTRIES; i++)
                this.mailboxList[i] = new Mailbox("");
        }

        private void ResetMailboxTable()
        {
            for (int i = 0; i < Global.MAX_MAILBOX_ENTRIES; i++)
            {
                this.mailboxTable[i, 0] = "";
                this.mailboxTable[i, 1] = "";
            }
        }

        /// <summary>
        /// Copies each used row's address into the mailbox at the same index, but only into a
        /// mailbox that has no address yet, so a mailbox that is already named keeps its name and
        /// messages. Delivery code calls this first because SaveToMailbox matches on mailbox
        /// addresses, not on table addresses.
        /// </summary>
        private void InitMailboxList()
        {
            for (int i = 0; i < Global.MAX_MAILBOX_ENTRIES; i++)
            {
                if (this.mailboxTable[i, 1] != "")
                {
                    if (this.mailboxList[i].EmailAddress == "")
                        this.mailboxList[i].EmailAddress = this.mailboxTable[i, 1];
                }
            }
        }
        public Mailbox GetMailbox(int pID)
        {
            return this.mailboxList[pID];
        }

        /// <summary>
        /// Fills the first row whose name is empty; when every row is taken, the entry is dropped
        /// without notice. The mailbox at that index is left as it is and gets the address at the
        /// next delivery.
        /// </summary>
        public void AddMailboxTableEntry(string pName, string pAddress)
        {
            for (int i = 0; i < Global.MAX_MAILBOX_ENTRIES; i++)
            {
                if (this.mailboxTable[i, 0] == "")
                {
                    this.mailboxTable[i, 0] = pName;
                    this.mailboxTable[i, 1] = pAddress;
                    break;
                }
            }
        }

        public void ModifyMailboxTableEntry(int pID, string pName, string pAddress)
        {
            // A changed address gets an empty mailbox, which InitMailboxList names on the next
            // delivery; the old one stays with the client that holds it.
            if (this.mailboxTable[pID, 1] != pAddress)
                this.mailboxList[pID] = new Mailbox("");
            this.mailboxTable[pID, 0] = pName;
            this.mailboxTable[pID, 1] = pAddress;
        }

        /// <summary>
        /// Clears the row, then shifts every later row and its mailbox up by one so indexes stay
        /// packed. For example, deleting row 0 of rows A, B, C leaves B, C and a free row, with B's
        /// mailbox now at index 0.
        /// </summary>
        public void DeleteMailboxTableEntry(int pID)
        {
            this.mailboxTable[pID, 0] = "";
            this.mailboxTable[pID, 1] = "";
            for (int i = pID; i < (Global.MAX_MAILBOX_ENTRIES - 1); i++)
            {
                this.mailboxTable[i, 0] = this.mailboxTable[i + 1, 0];
                this.mailboxTable[i, 1] = this.mailboxTable[i + 1, 1];
                this.mailboxList[i] = this.mailboxList[i + 1];
            }
            // The last row and its mailbox are freed, or the last row would appear twice.
            this.mailboxTable[Global.MAX_MAILBOX_ENTRIES - 1, 0] = "";
            this.mailboxTable[Global.MAX_MAILBOX_ENTRIES - 1, 1] = "";
            this.mailboxList[Global.MAX_MAILBOX_ENTRIES - 1] = new Mailbox("");
        }

        /// <summary>
        /// Returns the raw cell, so a free row gives an empty string.
        /// </summary>
        public string GetMailboxTableName(int pID)
        {
            return this.mailboxTable[pID, 0];
        }

        public string GetMailboxTableAddress(int pID)
        {
            return this.mailboxTable[pID, 1];
        }

        /// <summary>
        /// Serves both client submissions and server-to-server deliveries, with the
        /// SentFromSMTPServer flag choosing the branch. Nothing is returned; outcomes appear only
        /// in the activity log and in mailboxes.
        /// </summary>
        public void ReceiveSMTPMessage(SMTPMessage smtpMessage)
        {
            string[,] multipleCopies;
            string emailAddress = "";
            string[] domainAddresses = new string[Global.MAX_RECIPIENT_ADDRESSES];

            SMTPMessage undeliverableMessage = new SMTPMessage();
            string receivingSMTPServerIP = null;


            SMTPServer receivingSMTPServer;
            TCPConnection oTCPConnection = new TCPConnection(this);

            // The flagged branch below reads its recipients from this field rather than from the
            // parameter.
            this.receivedMessage = smtpMessage;
            if (this.receivedMessage.SentFromSMTPServer)
            {
                // Names any new mailboxes so that SaveToMailbox can match the recipients below.
                this.InitMailboxList();
                ActivityLog.AddToLog(this.ComputerName, "SMTP Message received from " + (smtpMessage.SenderAddress) + System.Environment.NewLine + " to be delivered to mailbox", TraceType.APP);
                // To, CC and BCC are each scanned until their first empty entry; an address
                // missing from this server's table is passed over with no log line and no bounce.
                for (int i = 0; i < Global.MAX_RECIPIENT_ADDRESSES; i++)
                {
                    emailAddress = this.receivedMessage.GetRecipientAddress(i);
                    if ((emailAddress != "") && this.EmailExistsOnServer(this, emailAddress))
                    {
                        if (this.SaveToMailbox(this.mailboxList, emailAddress, this.receivedMessage))
                            ActivityLog.AddToLog(this.ComputerName, "SMTP Message successfully sent to " + emailAddress, TraceType.APP);
                        else
                            ActivityLog.AddToLog(this.ComputerName, "SMTP Message failed to send to  " + emailAddress, TraceType.APP);
                    }
                    else if (emailAddress == "")
                    {
                        //break out from here, end of the recipient list
                        break;
                    }
                }

                for (int i = 0; i < Global.MAX_RECIPIENT_ADDRESSES; i++)
                {
                    emailAddress = this.receivedMessage.GetCCRecipientAddress(i);
                    if ((emailAddress != "") && this.EmailExistsOnServer(this, emailAddress))
                    {
                        if (this.SaveToMailbox(this.mailboxList, emailAddress, this.receivedMessage))
                            ActivityLog.AddToLog(this.ComputerName, "SMTP Message successfully sent to " + emailAddress, TraceType.APP);
                    }
                    else if (emailAddress == "")
                    {
                        //break out from here, end of the recipient list
                        break;
                    }
                }

                for (int i = 0; i < Global.MAX_RECIPIENT_ADDRESSES; i++)
                {
                    emailAddress = this.receivedMessage.GetBCCRecipientAddress(i);
                    if ((emailAddress != "") && this.EmailExistsOnServer(this, emailAddress))
                    {
                        if (this.SaveToMailbox(this.mailboxList, emailAddress, this.receivedMessage))
                            ActivityLog.AddToLog(this.ComputerName, "SMTP Message successfully sent to " + emailAddress, TraceType.APP);
                    }
                    else if (emailAddress == "")
                    {
                        //break out from here, end of the recipient list
                        break;
                    }
                }
            }
            else
            {
                ActivityLog.AddToLog(this.ComputerName, "SMTP Message received from " + smtpMessage.SenderAddress + System.Environment.NewLine + " to be delivered to recipient's SMTP Server", TraceType.APP);

                // Each row of the result is one domain, with the domain in column 0 and its
                // addresses in the columns after it; rows and addresses are packed, so the first
                // empty domain ends this loop.
                multipleCopies = SortRecipientAddresses(smtpMessage);
                for (int i = 0; i < Global.MAX_RECIPIENT_ADDRESSES; i++)
                {
                    if (multipleCopies[i, 0] != "")
                    {
                        // The whole domain group counts as local when its first address is in this
                        // table; every address in the group is then filed here, and any address
                        // with no named mailbox is logged as a failure.
                        if (this.EmailExistsOnServer(this, multipleCopies[i, 1])) //email is local
                        {
                            this.InitMailboxList();

                            // Every address of the domain gets its copy, not only the first.
                            for (int j = 1; j < Global.MAX_RECIPIENT_ADDRESSES + 1 && multipleCopies[i, j] != ""; j++)
                            {
                                emailAddress = multipleCopies[i, j];
                                if (this.SaveToMailbox(this.mailboxList, emailAddress, smtpMessage))
                                    ActivityLog.AddToLog(this.ComputerName, "SMTP Message successfully sent to " + emailAddress, TraceType.APP);
                                else
                                    ActivityLog.AddToLog(this.ComputerName, "SMTP Message failed to send to  " + emailAddress, TraceType.APP);
                            }
                        }
                        else
                        {
                            // A null result means no server answered for the domain; any other
                            // value is taken as the receiving server's IP.
                            receivingSMTPServerIP = TCPConnect("www@" + multipleCopies[i, 0]);
                            if (receivingSMTPServerIP == null)
                            {
                                ActivityLog.AddToLog(this.ComputerName, "TCP Connection request failed", TraceType.WARNING);
                                // On failure, one bounce listing every address of the group goes
                                // back to the original sender through this server's switch, with
                                // -1 passed as the source cable.
                                if (multipleCopies[i, 1] != null)
                                {
                                    // domainAddresses is refilled in full from columns 1 through
                                    // MAX_RECIPIENT_ADDRESSES, so no address from an earlier group
                                    // is left behind.
                                    for (int j = 0; j < Global.MAX_RECIPIENT_ADDRESSES; j++)
                                        domainAddresses[j] = multipleCopies[i, j + 1];

                                    undeliverableMessage = DomainNotExistEmail(domainAddresses, smtpMessage.BodyText);
                                    undeliverableMessage.SetRecipientAddress(smtpMessage.SenderAddress);
                                    this.DeliverSMTPMessageToServer(undeliverableMessage, -1);
                                }
                            }
                            else
                            {
                                // GetSMTPServer returns null for an unknown IP and the next line
                                // uses the result directly, so the address TCPConnect reports must
                                // belong to a server in Global.oSMTPServer.
                                receivingSMTPServer = this.GetSMTPServer(receivingSMTPServerIP);
                                ActivityLog.AddToLog(receivingSMTPServer.ComputerName, "TCP Connection established with " + receivingSMTPServer.DomainName, TraceType.WARNING);

                                //send to Destination SMTP Server
                                for (int j = 0; j < Global.MAX_RECIPIENT_ADDRESSES; j++)
                                    domainAddresses[j] = multipleCopies[i, j + 1];
                                // The original message object is passed on, and
                                // ProcessMailTransaction sets its SentFromSMTPServer flag before
                                // handing it to the receiver.
                                this.ProcessMailTransaction(this, receivingSMTPServer, smtpMessage, domainAddresses);
                            }
                        }
                    }
                    else
                    {
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Files the message in the first mailbox of this server's own list whose address equals
        /// email exactly. It returns false when no mailbox has that address, for example one that
        /// InitMailboxList has not yet named.
        /// </summary>
        private bool SaveToMailbox(Mailbox[] mailbox, string email, SMTPMessage message)
        {
            for (int i = 0; i < Global.MAX_MAILBOX_ENTRIES; i++)
            {
                if (this.mailboxList[i].EmailAddress == email)
                {
                    this.mailboxList[i].AddToEmailList(message);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Acts out an SMTP exchange as paired lines on the sender's and the receiver's logs, then
        /// passes the message to the receiver; it always returns true.
        /// </summary>
        private bool ProcessMailTransaction(SMTPServer senderSMTPServer, SMTPServer receiverSMTPServer, SMTPMessage smtpMessage, string[] emailAddresses)
        {
            string[] validEmailAddresses = new string[Global.MAX_RECIPIENT_ADDRESSES];
            SMTPMessage notification = new SMTPMessage();

            // Every slot starts empty, so the first empty slot marks where the next accepted
            // address goes, and slot 0 shows whether any address was accepted.
            for (int i = 0; i < Global.MAX_RECIPIENT_ADDRESSES; i++)
                validEmailAddresses[i] = "";

            ActivityLog.AddToLog(receiverSMTPServer.ComputerName, "Sending REPLY CODE 220", TraceType.APP);
            
            ActivityLog.AddToLog(senderSMTPServer.ComputerName, "REPLY CODE 220 received..." + System.Environment.NewLine + "Sending command EHLO " + smtpMessage.SenderAddress, TraceType.APP);
            ActivityLog.AddToLog(receiverSMTPServer.ComputerName, "Sender identity accepted..." + System.Environment.NewLine + "Sending REPLY CODE 250", TraceType.APP);

            ActivityLog.AddToLog(senderSMTPServer.ComputerName, "REPLY CODE 250 received..." + System.Environment.NewLine + "Sending MAIL FROM:" + (smtpMessage.SenderAddress), TraceType.APP);

            // Each non-empty address gets an RCPT line. An address the receiver does not know is
            // answered with 550 and a separate bounce built by this server, which is sent to the
            // original sender through the sender server's switch.
            for (int i = 0; i < Global.MAX_RECIPIENT_ADDRESSES; i++)
            {
                if (emailAddresses[i] != "")
                {
                    ActivityLog.AddToLog(senderSMTPServer.ComputerName, "Sending RCPT:" + emailAddresses[i], TraceType.APP);
                    
                    if (this.EmailExistsOnServer(receiverSMTPServer, emailAddresses[i]) == false)
                    {
                        ActivityLog.AddToLog(receiverSMTPServer.ComputerName, "Sending REPLY CODE 550" + System.Environment.NewLine + "The email address " + emailAddresses[i] + " does not exist on server", TraceType.APP);
                        
                        ActivityLog.AddToLog(senderSMTPServer.ComputerName, "REPLY CODE 550 received...", TraceType.APP);

                        notification = UserNotExistEmail(emailAddresses[i], smtpMessage.BodyText);
                        notification.SetRecipientAddress(smtpMessage.SenderAddress);
                        senderSMTPServer.DeliverSMTPMessageToServer(notification, -1);
                    }
                    else
                    {
                        //send to appropriate user's mailbox
                        for (int j = 0; j < Global.MAX_RECIPIENT_ADDRESSES; j++)
                        {
                            if (validEmailAddresses[j] == "")
                            {
                                validEmailAddresses[j] = emailAddresses[i];
                                break;
                            }
                        }
                    }
                }
            }

            //sending the actual email content
            if (validEmailAddresses[0] != "")
            {
                // Runs only when at least one recipient was accepted; with none, the message is
                // not passed on and only the bounces are sent.
                ActivityLog.AddToLog(senderSMTPServer.ComputerName, "Sending command DATA", TraceType.APP);
                ActivityLog.AddToLog(receiverSMTPServer.ComputerName, "DATA command received..." + System.Environment.NewLine + "Sending REPLY CODE 354: Start mail input", TraceType.APP);
                ActivityLog.AddToLog(senderSMTPServer.ComputerName, "REPLY CODE 354 received..." + System.Environment.NewLine + "Sending email content ending with a period.", TraceType.APP);
                ActivityLog.AddToLog(receiverSMTPServer.ComputerName, "End of email content signalled..." + System.Environment.NewLine + "Sending REPLY CODE 250: Mail transfer complete", TraceType.APP);
                
                // The flag is set on the caller's own message object so that the receiver takes
                // its local-delivery branch. That branch picks recipients from the message's To,
                // CC and BCC lists, not from validEmailAddresses.
                smtpMessage.SentFromSMTPServer = true;
                receiverSMTPServer.ReceiveSMTPMessage(smtpMessage);
            }
            return true;
        }

        /// <summary>
        /// Looks for an exact, case-sensitive match in column 1 of the given server's table, which
        /// may belong to another instance because the field is reached through the parameter. An
        /// empty email would match any free row, so callers test for an empty string first.
        /// </summary>
        private bool EmailExistsOnServer(SMTPServer smtpServer, string email)
        {
            for (int i = 0; i < Global.MAX_MAILBOX_ENTRIES; i++)
            {
                if (smtpServer.mailboxTable[i, 1] == email)
                    return true;
            }
            return false;
        }

        private Boolean IsLocalEmailAddress(string emailAddress)
        {
            string[] emailArray;

            for (int i = 0; i < Global.MAX_MAILBOX_ENTRIES; i++)
            {
                if (this.mailboxTable[i, 0] != "")
                {
                    emailArray = this.mailboxTable[i, 1].Split(new Char[] { '@' });

                    if (emailAddress == emailArray[1])
                        return true;
                }
            }

            return false;
        }

        private string TCPConnect(string emailDomain)
        {
            string receivingSMTPServerIP = "";
            // 25 is the standard SMTP port.
            int requestedPort = 25;

            TCPConnection oTCPConnection = new TCPConnection(this);

            receivingSMTPServerIP = oTCPConnection.PingNode(this, emailDomain, requestedPort);
            if (receivingSMTPServerIP != null)
                return receivingSMTPServerIP;
            else //Destination SMTP Server not found
            {
                oTCPConnection = null;
                return null;
            }
        }

        private string[,] SortRecipientAddresses(SMTPMessage pSMTPMessage)
        {
            string[,] multipleCopies = new string[Global.MAX_RECIPIENT_ADDRESSES, Global.MAX_RECIPIENT_ADDRESSES + 1];
            string[] temp = new string[2];
            // Three lists of at most MAX_RECIPIENT_ADDRESSES each fit into three times that size,
            // so the search for an empty slot always finds one.
            string[] recipients = new string[3 * Global.MAX_RECIPIENT_ADDRESSES];
            string emailAddress = "";
            string emailDomain = "";

            for (int i = 0; i < Global.MAX_RECIPIENT_ADDRESSES; i++)
            {
                for (int j = 0; j < Global.MAX_RECIPIENT_ADDRESSES + 1; j++)
                {
                    multipleCopies[i, j] = "";
                }
            }

            for (int i = 0; i < 3 * Global.MAX_RECIPIENT_ADDRESSES; i++)
                recipients[i] = "";
            
            // Only addresses accepted by CustomFunction.IsValidEmailAddress are kept, in To, CC,
            // BCC order; an address repeated across lists is kept twice and so appears twice in
            // its domain group.
            for (int i = 0; i < Global.MAX_RECIPIENT_ADDRESSES; i++)
            {
                emailAddress = pSMTPMessage.GetRecipientAddress(i);
                
                if (CustomFunction.IsValidEmailAddress(emailAddress))
                {
                    if (emailAddress != "")
                        recipients[Array.IndexOf(recipients, "")] = emailAddress;
                }
            }

            for (int i = 0; i < Global.MAX_RECIPIENT_ADDRESSES; i++)
            {
                emailAddress = pSMTPMessage.GetCCRecipientAddress(i);

                if (CustomFunction.IsValidEmailAddress(emailAddress))
                {
                    if (emailAddress != "")
                    {
                        for (int j = 0; j < (3 * Global.MAX_RECIPIENT_ADDRESSES); j++)
                        {
                            if (recipients[j] == "")
                            {
                                recipients[j] = emailAddress;
                                break;
                            }
                        }
                    }
                }
            }

            for (int i = 0; i < Global.MAX_RECIPIENT_ADDRESSES; i++)
            {
                emailAddress = pSMTPMessage.GetBCCRecipientAddress(i);

                if (CustomFunction.IsValidEmailAddress(emailAddress))
                {
                    if (emailAddress != "")
                    {
                        for (int j = 0; j < (3 * Global.MAX_RECIPIENT_ADDRESSES); j++)
                        {
                            if (recipients[j] == "")
                            {
                                recipients[j] = emailAddress;
                                break;
                            }
                        }
                    }
                }
            }

            // The merged list is packed, so its first empty entry ends the scan.
            for (int i = 0; i < (3 * Global.MAX_RECIPIENT_ADDRESSES); i++)
            {
                emailAddress = recipients[i];
                if (emailAddress != "")
                {
                    if (CustomFunction.IsValidEmailAddress(emailAddress))
                    {
                        temp = emailAddress.Split(new Char[] { '@' });
                        emailDomain = temp[1];

                        // A row whose domain matches takes the address; otherwise the first empty
                        // row claims the domain. Domains are compared case-sensitively, and an
                        // address whose domain finds no row, or whose row is full, is dropped
                        // without notice.
                        for (int j = 0; j < Global.MAX_RECIPIENT_ADDRESSES; j++)
                        {
                            if (emailDomain == multipleCopies[j, 0])
                            {
                                for (int k = 1; k < Global.MAX_RECIPIENT_ADDRESSES + 1; k++)
                                {
                                    if (multipleCopies[j, k] == "")
                                    {
                                        multipleCopies[j, k] = emailAddress;
                                        break;
                                    }
                                }
                                break;
                            }
                            else if (multipleCopies[j, 0] == "")
                            {
                                multipleCopies[j, 0] = emailDomain;
                                for (int k = 1; k < Global.MAX_RECIPIENT_ADDRESSES + 1; k++)
                                {
                                    if (multipleCopies[j, k] == "")
                                    {
                                        multipleCopies[j, k] = emailAddress;
                                        break;
                                    }
                                }
                                break;
                            }
                        }
                    }
                }
                else //end of list
                {
                    break;
                }
            }
            return multipleCopies;
        }

        /// <summary>
        /// Sends a message onto the network through the device at the other end of this server's
        /// cable. It returns true only when that device is a switch that is on and whose
        /// ReceiveSMTPMessage returns true; a switch that is off, or a device that is not a switch,
        /// is logged as an error.
        /// </summary>
        public bool DeliverSMTPMessageToServer(SMTPMessage smtpMessage, int pSourceCable)
        {
            string connectedNodeType = "";
            int connectedNodeID = 0;

           connectedNodeType = Global.oCable[this.CableID].NodeToType;
           connectedNodeID = Global.oCable[this.CableID].NodeToID;
           // The server may be at either end of its cable.
           if (connectedNodeType == this.DeviceType && connectedNodeID == this.DeviceID)
           {
               connectedNodeType = Global.oCable[this.CableID].NodeFromType;
               connectedNodeID = Global.oCable[this.CableID].NodeFromID;
           }

            //Check the nodes that you are connected to determine whether
            //the are a switch
            if (connectedNodeType == "Switch")
            {
                if (Global.oSwitch[connectedNodeID].DeviceOn)
                {
                    if (Global.oSwitch[connectedNodeID].ReceiveSMTPMessage(smtpMessage, pSourceCable))
                        return true;
                }
                else
                {
                    ActivityLog.AddToLog(this.DeviceType + " " + this.DeviceID, "Transmission failed!, Switch " + connectedNodeID + " is off", TraceType.ERROR);
                    return false;
                }
            }
            else
                ActivityLog.AddToLog(this.DeviceType + " " + this.DeviceID, "is not connected to a switch", TraceType.ERROR);
            return false;
        }

        /// <summary>
        /// Searches Global.oSMTPServer in order, skipping null slots, and returns the first server
        /// whose IPAddress equals the given string, or null if none does.
        /// </summary>
        private SMTPServer GetSMTPServer(string SMTPServerIP)
        {
            for (int i = 0; i < Global.MAX_SMTPSERVER; i++)
            {
                if (Global.oSMTPServer[i] != null)
                {
                    if (SMTPServerIP == Global.oSMTPServer[i].IPAddress)
                        return Global.oSMTPServer[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Builds a bounce from mail-daemon at this server's domain that names one failed address
        /// and appends the original body; the caller sets the recipient.
        /// </summary>
        private SMTPMessage UserNotExistEmail(string invalidEmailAddress, string emailBody)
        {
            SMTPMessage notification = new SMTPMessage();
            //build error message
            notification.DateOfMessage = DateTime.Now;
            notification.SenderAddress = "mail-daemon@" + this.DomainName;

            notification.SubjectHeader = "Delivery Status Notification (Failure)";

            notification.BodyText = (
                "This is an automatically generated Delivery Status Notification" + System.Environment.NewLine +
                "Delivery to the following recipient failed permanently: " + System.Environment.NewLine +
                invalidEmailAddress + System.Environment.NewLine +
                System.Environment.NewLine +
                emailBody);
            return notification;
        }

        private SMTPMessage DomainNotExistEmail(string[] invalidEmailAddress, string emailBody)
        {
            int i = 0;
            SMTPMessage notification = new SMTPMessage();
            //build error message
            notification.DateOfMessage = DateTime.Now;
            notification.SenderAddress = "mail-daemon@" + this.DomainName;

            notification.SubjectHeader = "Delivery Status Notification (Failure)";

            notification.BodyText = (
                "This is an automatically generated Delivery Status Notification" + System.Environment.NewLine +
                "Delivery to the following recipient failed permanently: " + System.Environment.NewLine);

            while (i < invalidEmailAddress.Length && invalidEmailAddress[i] != "")
            {
                notification.BodyText = notification.BodyText +
                invalidEmailAddress[i] + System.Environment.NewLine;
                i++;
            }

            notification.BodyText = notification.BodyText +
                System.Environment.NewLine +
                System.Environment.NewLine +
                "----- Original message -----" + System.Environment.NewLine +
                System.Environment.NewLine +
                emailBody;
            return notification;
        }

        /// <summary>
        /// The normal image is applied only while the device is on.
        /// </summary>
        public override void SetImage()
        {
            if (this.DeviceOn)
                BitmapRegion.CreateControlRegion(this, this.imgSMTPServerPC);
        }

        /// <summary>
        /// The focus image is likewise applied only while the device is on, whereas SetImageOff
        /// applies its image in any state.
        /// </summary>
        public override void SetImageFocus()
        {
            if (this.DeviceOn)
                BitmapRegion.CreateControlRegion(this, this.imgSMTPServerFocus);
        }

        public override void SetImageOff()
        {
            BitmapRegion.CreateControlRegion(this, this.imgSMTPServerOff);
        }
    }
}
