/*
 * A network-simulator device that acts as an SMTP client: it shapes itself from embedded bitmaps
 * for its on, focused and off states, holds a replaceable mailbox, finds SMTP servers by domain,
 * and hands outgoing messages to a switch. Server lookup scans the shared Global.oSMTPServer
 * table. Delivery reads this device's own cable from Global.oCable and passes the message to
 * whichever end of that cable is a switch. Failures to deliver are written to ActivityLog under
 * this device's type and ID.
 */
using System.Drawing;

namespace brameTec
{
    public class SMTPClient : Client
    {
        /// <summary>
        /// Each bitmap is read from a resource embedded next to the brameTec type and is used as
        /// the outline of the control through BitmapRegion.CreateControlRegion.
        /// </summary>
        private Bitmap imgSMTPClient = new Bitmap(typeof(brameTec), "bmpImage.SMTPClient.bmp");
        private Bitmap imgSMTPClientFocus = new Bitmap(typeof(brameTec), "bmpImage.SMTPClientFocus.bmp");
        private Bitmap imgSMTPClientOff = new Bitmap(typeof(brameTec), "bmpImage.SMTPClientOff.bmp");
        private Mailbox mailbox = new Mailbox("");

        /// <summary>
        /// The handler is attached first, then ID and type are set, and last the on-state image is
        /// applied; SetImage changes nothing while DeviceOn is false.
        /// </summary>
        public SMTPClient(int pID)
        {
            DeviceOnChange += new DeviceOnChangeHandler(DeviceOnChanged);
            DeviceID = pID;
            DeviceType = "SMTPClient";
            SetImage();
        }

        public override void SetImage()
        {
            // The check keeps a powered-off device showing its off outline; SetImageOff sets that
            // outline without checking DeviceOn.
            if (DeviceOn)
            {
                BitmapRegion.CreateControlRegion(this, imgSMTPClient);
            }
        }

        public override void SetImageFocus()
        {
            if (DeviceOn)
            {
                BitmapRegion.CreateControlRegion(this, imgSMTPClientFocus);
            }
        }

        public override void SetImageOff()
        {
            BitmapRegion.CreateControlRegion(this, imgSMTPClientOff);
        }

        public Mailbox Mailbox
        {
            get
            {
                return mailbox;
            }
            set
            {
                mailbox = value;
            }
        }

        /// <summary>
        /// Returns the SMTP server with the corresponding domain name
        /// </summary>
        public SMTPServer CheckForLocalSMTPServer(string domainName)
        {
            int c;

            // Scans all MAX_SMTPSERVER slots in order, skipping empty ones, and returns the first
            // server whose domain name equals the argument, or null if none does.
            for (c = 0; c < Global.MAX_SMTPSERVER; c++)
            {
                // The comparison uses the string == operator, which is exact and case-sensitive,
                // so "Mail.example" does not match "mail.example".
                if (Global.oSMTPServer[c] != null && domainName == Global.oSMTPServer[c].DomainName)
                {
                    return Global.oSMTPServer[c];
                }
            }

            return null;
        }

        /// <summary>
        /// The neighbour is found through this device's own CableID, while pSourceCable is only
        /// passed on to the switch. The method returns true only when that switch's
        /// ReceiveSMTPMessage returns true.
        /// </summary>
        public bool DeliverSMTPMessageToServer(SMTPMessage smtpMessage, int pSourceCable)
        {
            string sNodeToType = "";
            string sNodeFromType = "";
            int iNodeToID = 0;
            int iNodeFromID = 0;

            sNodeToType = Global.oCable[CableID].NodeToType;
            sNodeFromType = Global.oCable[CableID].NodeFromType;
            iNodeToID = Global.oCable[CableID].NodeToID;
            iNodeFromID = Global.oCable[CableID].NodeFromID;

            // The NodeTo end is checked first, so when both ends are switches only the NodeTo
            // switch gets the message. A switch that is on but returns false from
            // ReceiveSMTPMessage leads to the final return false, with no log entry.
            if (sNodeToType == "Switch")
            {
                if (Global.oSwitch[iNodeToID].DeviceOn)
                {
                    if (Global.oSwitch[iNodeToID].ReceiveSMTPMessage(smtpMessage, pSourceCable))
                    {
                        return true;
                    }
                }
                else
                {
                    ActivityLog.AddToLog(DeviceType + " " + DeviceID, "Transmission failed!, " + "Switch " + iNodeToID + " is off", (int)Global.LogType.General);
                    return false;
                }
            }
            else if (sNodeFromType == "Switch")
            {
                if (Global.oSwitch[iNodeFromID].DeviceOn)
                {
                    if (Global.oSwitch[iNodeFromID].ReceiveSMTPMessage(smtpMessage, pSourceCable))
                    {
                        return true;
                    }
                }
                else
                {
                    ActivityLog.AddToLog(DeviceType + " " + DeviceID, "Transmission failed!, " + "Switch " + iNodeFromID + " is off", (int)Global.LogType.General);
                    return false;
                }
            }
            else
            {
                // When neither end of the cable is a switch, the method logs this and then falls
                // through to return false.
                ActivityLog.AddToLog(DeviceType + " " + DeviceID, "is not connected to a switch", (int)Global.LogType.General);
            }

            return false;
        }
    }
}
