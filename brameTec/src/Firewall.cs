/*
 * Simulates a two-port network device that holds at most one cable on an external port and one on
 * an internal port, with -1 meaning the port is empty. Packets arriving on the external cable are
 * checked against the CompositeFirewallRule. Drop discards the packet, Deny answers with an ICMP
 * destination-unreachable packet, and any other action forwards it inward or answers it when it is
 * addressed to the firewall's own IP. Packets arriving on the internal cable skip the rules. Every
 * outgoing packet goes through SendPacket, which finds the cable's far end in the shared Global
 * arrays and calls that device's ReceivePacket.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace brameTec
{
    public class Firewall : NetworkDevice
    {
        #region public constants
        public const String DeviceName = "Firewall";
        #endregion

        #region private static readonly Bitmap members
        /// <summary>
        /// Loaded once per class from resources embedded alongside the brameTec type, so all
        /// firewalls share the same bitmaps. The resource names are built from DeviceName, so
        /// changing that constant changes which resources are looked up.
        /// </summary>
        private static readonly Bitmap Image = new Bitmap(typeof(brameTec), "bmpImage." + DeviceName + ".bmp");
		private static readonly Bitmap ImageFocus = new Bitmap(typeof(brameTec), "bmpImage." + DeviceName + "Focus.bmp");
		private static readonly Bitmap ImageOff = new Bitmap(typeof(brameTec), "bmpImage." + DeviceName + "Off.bmp");
        #endregion

        #region private members
        private IPv4Address ipAddress = IPv4Address.Empty;
        /// <summary>
        /// The initial 0 is replaced by -1 when the constructor calls RemoveAllCables. Every port
        /// check in this class treats -1 as empty, while 0 is a usable index into Global.oCable.
        /// </summary>
        private int externalPortCableId = 0;
        private int internalPortCableId = 0;
        /// <summary>
        /// Exposed only through the getter-only RuleSet property, so callers can edit these rules
        /// but cannot replace the object.
        /// </summary>
        private CompositeFirewallRule ruleSet = new CompositeFirewallRule();
        private string macAddress;
 		private IPv4Address subnetMask = IPv4Address.Empty;
		private ToolTip tooltip = new ToolTip();
		#endregion
		
		#region public properties
        public IPv4Address IPAddress
        {
            get
            {
                return this.ipAddress;
            }
            set
            {
                this.ipAddress = value;
            }
        }

		public Int32 ExternalPortCableId
		{
			get
			{
				return this.externalPortCableId;
			}
			set
			{
				this.externalPortCableId = value;
			}
		}

		public Int32 InternalPortCableId
		{
			get
			{
				return this.internalPortCableId;
			}
			set
			{
				this.internalPortCableId = value;
			}
		}

        public String MACAddress
        {
            get
            {
                return this.macAddress;
            }
            set
            {
                this.macAddress = value;
            }
        }

        public CompositeFirewallRule RuleSet
        {
            get
            {
                return this.ruleSet;
            }
        }

        public IPv4Address SubnetMask
        {
            get
            {
                return this.subnetMask;
            }
            set
            {
                this.subnetMask = value;
            }
        }
 		#endregion

		#region Class Constructor and Destructor
        /// <summary>
        /// RemoveAllCables runs last so a new firewall starts with both ports empty. SetImage
        /// changes nothing unless DeviceOn is already true.
        /// </summary>
        public Firewall(int deviceId)
        {
            this.DeviceID = deviceId;
            this.DeviceType = Firewall.DeviceName;
            this.MouseEnter += new EventHandler(this.Firewall_MouseEnter);
            // Lets the bitmap follow power changes that the base class reports through
            // DeviceOnChange.
            this.DeviceOnChange += new NetworkDevice.DeviceOnChangeHandler(this.DeviceOnChanged);
            SetImage();
            RemoveAllCables();
        }
        #endregion

        #region Public methods
        private void Firewall_MouseEnter(Object sender, EventArgs e)
        {
            // The tooltip is rebuilt on every mouse enter, for example "Firewall 3", so it picks
            // up the current type and id.
            tooltip.SetToolTip(this, DeviceType + " " + DeviceID);
        }

        public void DeviceOnChanged(bool pDeviceOn)
        {
            // Turning on restores the normal image. Turning off logs the event and shows the off
            // image, since SetImage itself does nothing while the device is off.
            if (pDeviceOn == true)
            {
                SetImage();
            }
            else
            {
                ActivityLog.AddToLog(this.DeviceType + " " + this.DeviceID, "Firewall turned off.", (int)Global.LogType.General);
                SetImageOff();
            }
        }
        public void RemoveAllCables()
        {
            externalPortCableId = -1;
            internalPortCableId = -1;
        }
        /// <summary>
        /// True when at least one port holds a cable. For example, external 5 and internal -1
        /// returns true, and SparePort also returns true for the same state.
        /// </summary>
        public override bool CableConnected()
        {
            if (externalPortCableId > -1 || internalPortCableId > -1)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Both ports are checked independently. An id that matches neither port leaves them
        /// unchanged, and an id held by both clears both.
        /// </summary>
        public void DeleteCable(int cableId)
        {
            if (externalPortCableId == cableId)
            {
                externalPortCableId = -1;
            }
            if (internalPortCableId == cableId)
            {
                internalPortCableId = -1;
            }
        }
        /// <summary>
        /// A cable stores two ends, so the NodeTo end is tried first. If that end is this firewall,
        /// the NodeFrom end is the destination. For example, with a cable from HostPC 2 to Firewall
        /// 0, Firewall 0 finds itself at NodeTo and switches to HostPC 2.
        /// </summary>
        public void SendPacket(Packet packet, int cableId)
        {
            string deviceType = Global.oCable[cableId].NodeToType;
            int deviceId = Global.oCable[cableId].NodeToID;

            if (deviceType == this.DeviceType && deviceId == this.DeviceID)
            {
                deviceType = Global.oCable[cableId].NodeFromType;
                deviceId = Global.oCable[cableId].NodeFromID;
            }

            // The far end's type string picks which Global array to index. A type with no case
            // here matches nothing, and the packet is neither delivered nor logged.
            switch (deviceType)
            {
                case "HostPC":
                    // Each case delivers only if the target is on, passing the same cableId so the
                    // receiver can tell which of its ports the packet came in on. If the target is
                    // off, the packet is lost and the failure is logged under this firewall.
                    if (Global.oHostPC[deviceId].DeviceOn == true)
                    {
                        Global.oHostPC[deviceId].ReceivePacket(packet, cableId);
                    }
                    else
                    {
                        ActivityLog.AddToLog(this.DeviceType + " " + this.DeviceID, "Transmission failed!, " + Global.oHostPC[deviceId].ComputerName + " is off", (int)Global.LogType.General);
                    }
                    break;
                case "DNSServer":
                    if (Global.oDNSServer[deviceId].DeviceOn == true)
                    {
                        Global.oDNSServer[deviceId].ReceivePacket(packet, cableId);
                    }
                    else
                    {
                        ActivityLog.AddToLog(this.DeviceType + " " + this.DeviceID, "Transmission failed!, " + Global.oDNSServer[deviceId].ComputerName + " is off", (int)Global.LogType.General);
                    }
                    break;
                case "DHCPServer":
                    if (Global.oDHCPServer[deviceId].DeviceOn == true)
                    {
                        Global.oDHCPServer[deviceId].ReceivePacket(packet, cableId);
                    }
                    else
                    {
                        ActivityLog.AddToLog(this.DeviceType + " " + this.DeviceID, "Transmission failed!, " + Global.oDHCPServer[deviceId].ComputerName + " is off", (int)Global.LogType.General);
                    }
                    break;
                case "HTTPServer":
                    if (Global.oHTTPServer[deviceId].DeviceOn == true)
                    {
                        Global.oHTTPServer[deviceId].ReceivePacket(packet, cableId);
                    }
                    else
                    {
                        ActivityLog.AddToLog(this.DeviceType + " " + this.DeviceID, "Transmission failed!, " + Global.oHTTPServer[deviceId].ComputerName + " is off", (int)Global.LogType.General);
                    }
                    break;
                case "SMTPServer":
                    if (Global.oSMTPServer[deviceId].DeviceOn == true)
                    {
                        Global.oSMTPServer[deviceId].ReceivePacket(packet, cableId);
                    }
                    else
                    {
                        ActivityLog.AddToLog(this.DeviceType + " " + this.DeviceID, "Transmission failed!, " + Global.oSMTPServer[deviceId].ComputerName + " is off", (int)Global.LogType.General);
                    }
                    break;
                case "Switch":
                    if (Global.oSwitch[deviceId].DeviceOn == true)
                    {
                        Global.oSwitch[deviceId].ReceivePacket(packet, cableId);
                    }
                    else
                    {
                        // Switches, routers and firewalls have no computer name, so their failure
                        // messages use the device type and id instead.
                        ActivityLog.AddToLog(this.DeviceType + " " + this.DeviceID, "Transmission failed!, " + Global.oSwitch[deviceId].DeviceType + " " + Global.oSwitch[deviceId].DeviceID + " is off", (int)Global.LogType.General);
                    }
                    break;
                case "Router":
                    if (Global.oRouter[deviceId].DeviceOn == true)
                    {
                        Global.oRouter[deviceId].ReceivePacket(packet, cableId);
                    }
                    else
                    {
                        ActivityLog.AddToLog(this.DeviceType + " " + this.DeviceID, "Transmission failed!, " + Global.oRouter[deviceId].DeviceType + " " + Global.oRouter[deviceId].DeviceID + " is off", (int)Global.LogType.General);
                    }
                    break;
                case Firewall.DeviceName:
                    if (Global.oFirewall[deviceId].DeviceOn == true)
                    {
                        Global.oFirewall[deviceId].ReceivePacket(packet, cableId);
                    }
                    else
                    {
                        // Unlike the other cases, this log entry's source is only the device type,
                        // without this firewall's id.
                        ActivityLog.AddToLog(this.DeviceType, "Transmission failed!, Firewall " + Global.oFirewall[deviceId].DeviceID + " is off", (int)Global.LogType.General);
                    }
                    break;
            }
        }
        
 		#endregion

        #region Factory methods
        /// <summary>
        /// Mutates and returns the same Packet instance: the sender's addresses become the
        /// destination and this firewall's addresses become the source. The caller's original
        /// reference therefore sees the change too.
        /// </summary>
        private Packet CreateARPReplyPacket(Packet packet)
        {
            packet.MessageType = (int)Global.MessageType.ReplyMsg;

            packet.DestinationIP = packet.SourceIP;
            packet.DestinationMAC = packet.SourceMAC;
            packet.SourceIP = this.ipAddress.DottedDecimalNotation;
            packet.SourceMAC = this.MACAddress;

            return packet;
        }
        /// <summary>
        /// Builds a fresh packet that carries only the type, message type and addresses, aimed back
        /// at the sender. Nothing else from the denied packet is copied.
        /// </summary>
        private Packet CreateICMPDestinationUnreachablePacket(Packet packet)
        {
            Packet outPacket = new Packet();

            outPacket.PacketType = Global.PACKET_ICMP_UNREACHABLE;
            outPacket.MessageType = (int)Global.MessageType.SendMsg;

            outPacket.DestinationIP = packet.SourceIP;
            outPacket.DestinationMAC = packet.SourceMAC;
            outPacket.SourceIP = this.ipAddress.DottedDecimalNotation;
            outPacket.SourceMAC = this.MACAddress;

            return outPacket;
        }
        /// <summary>
        /// Turns the request into a reply in place, like the ARP reply, and also resets TimeToLive
        /// to 128.
        /// </summary>
        private Packet CreatePingReplyPacket(Packet packet)
        {
            packet.MessageType = (int)Global.MessageType.ReplyMsg;

            packet.DestinationIP = packet.SourceIP;
            packet.DestinationMAC = packet.SourceMAC;
            packet.SourceIP = this.ipAddress.DottedDecimalNotation;
            packet.SourceMAC = this.MACAddress;
            packet.TimeToLive = 128;

            return packet;
        }
        #endregion

        #region Delegate methods
        /// <summary>
        /// The port is identified by which stored cable id equals cableId, with the external port
        /// checked first. A cableId matching neither port is ignored without logging.
        /// </summary>
        public void ReceivePacket(Packet packet, int cableId)
        {
            if (externalPortCableId == cableId)
            {
                // Received packet from the external gateway port
                ActivityLog.AddToLog("Firewall " + DeviceID, "Inspecting packet.", (int)Global.LogType.General);
                FirewallAction action;
                // The rule index is used only in log messages. The permit branch treats -1 as "no
                // rule matched", while the action comes from a separate GetAction call.
                int firstMatchingRule = ruleSet.GetFirstMatchingRule(packet);
                action = ruleSet.GetAction(packet);
                // Drop sends nothing back. Deny replaces the packet with an ICMP unreachable reply
                // and sends it out the same external cable it arrived on.
                if (action.Equals(FirewallAction.Drop))
                {
                    ActivityLog.AddToLog("Firewall " + DeviceID, String.Format("Applying rule {0}. Inbound packet is dropped.", firstMatchingRule), (int)Global.LogType.General);
                }
                else if (action.Equals(FirewallAction.Deny))
                {
                    ActivityLog.AddToLog("Firewall " + DeviceID, String.Format("Applying rule {0}. Inbound packet is denied.", firstMatchingRule), (int)Global.LogType.General);
                    packet = CreateICMPDestinationUnreachablePacket(packet);
                    ActivityLog.AddToLog("Firewall " + DeviceID, String.Format("Sending ICMP (Destination Unreachable) reply packet to {0}.", packet.DestinationIP), (int)Global.LogType.General);
                    SendPacket(packet, externalPortCableId);
                }
                else
                {
                    // Any action other than Drop or Deny is treated as a permit.
                    if (firstMatchingRule > -1)
                        ActivityLog.AddToLog("Firewall " + DeviceID, String.Format("Applying rule {0}. Inbound packet is permitted.", firstMatchingRule), (int)Global.LogType.General);
                    else 
                        ActivityLog.AddToLog("Firewall " + DeviceID, String.Format("No matching rules. Inbound packet is permitted."), (int)Global.LogType.General);
                    // A permitted inbound packet needs an internal cable. That includes replies to
                    // Ping or ARP addressed to the firewall itself, because this check wraps them
                    // as well.
                    if (internalPortCableId > -1)
                    {
                        // Only Ping and ARP packets addressed to the firewall get a reply on the
                        // arrival cable. Other packet types addressed to it are consumed silently.
                        if (packet.DestinationIP == ipAddress.DottedDecimalNotation)
                        {
                            if (packet.PacketType == Global.PACKET_PING)
                            {
                                // ICMP (Ping) packet
                                // Reply to the sender because the gateway is the receiver
                                ActivityLog.AddToLog("Firewall " + DeviceID, "Received ICMP (Ping) request packet from " + packet.SourceIP, (int)Global.LogType.ICMPInfo);
                                packet = CreatePingReplyPacket(packet);
                                ActivityLog.AddToLog("Firewall " + DeviceID, "Sending ICMP (Ping) reply packet to " + packet.DestinationIP, (int)Global.LogType.ICMPInfo);
                                SendPacket(packet, cableId);
                            }
                            else if (packet.PacketType == Global.PACKET_ARP)
                            {
                                // ARP packet
                                // Reply to the ARP request because the packet is intended for the gateway
                                ActivityLog.AddToLog("Firewall " + DeviceID, "Received ICMP (ARP) request packet from " + packet.SourceIP, (int)Global.LogType.ARPInfo);
                                packet = CreateARPReplyPacket(packet);
                                ActivityLog.AddToLog("Firewall " + DeviceID, "Sending ICMP (ARP) reply packet to " + packet.DestinationIP, (int)Global.LogType.ARPInfo);
                                SendPacket(packet, cableId);
                            }
                        }
                        else
                        {
                            // Packets for any other address pass through unchanged to the internal
                            // cable.
                            SendPacket(packet, this.internalPortCableId);
                        }
                    }
                    else
                    {
                        ActivityLog.AddToLog("Firewall " + DeviceID, "Transmission lost. Internal port not connected to another network device.", (int)Global.LogType.General);
                    }
                }
                
            }
            else if(internalPortCableId == cableId)
            {
                // Received packet from an internal host, intended for either the external gateway port or another internal host port
                if (packet.DestinationIP == this.ipAddress.DottedDecimalNotation)
                {
                    if (packet.PacketType == Global.PACKET_PING)
                    {
                        // ICMP (Ping) packet
                        // Reply to the sender because the gateway is the receiver
                        ActivityLog.AddToLog("Firewall " + DeviceID, "Received ICMP (Ping) request packet from " + packet.SourceIP, (int)Global.LogType.ICMPInfo);
                        packet = CreatePingReplyPacket(packet);
                        ActivityLog.AddToLog("Firewall " + DeviceID, "Sending ICMP (Ping) reply packet to " + packet.DestinationIP, (int)Global.LogType.ICMPInfo);
                        SendPacket(packet, cableId);
                    }
                    else if (packet.PacketType == Global.PACKET_ARP)
                    {
                        // ARP packet
                        // Reply to the ARP request because the packet is intended for the gateway
                        ActivityLog.AddToLog("Firewall " + DeviceID, "Received ICMP (ARP) request packet from " + packet.SourceIP, (int)Global.LogType.ARPInfo);
                        packet = CreateARPReplyPacket(packet);
                        ActivityLog.AddToLog("Firewall " + DeviceID, "Sending ICMP (ARP) reply packet to " + packet.DestinationIP, (int)Global.LogType.ARPInfo);
                        SendPacket(packet, cableId);
                    }
                    
                }
                else
                {
                    // Outbound traffic is never evaluated against ruleSet. The log reports an
                    // inspection and a permit, and the packet is forwarded unchanged to the
                    // external cable.
                    if (externalPortCableId > -1)
                    {
                        ActivityLog.AddToLog("Firewall " + DeviceID, "Inspecting packet.", (int)Global.LogType.General);
                        ActivityLog.AddToLog("Firewall " + DeviceID, "Outbound packet is permitted.", (int)Global.LogType.General);
                        SendPacket(packet, this.externalPortCableId);
                    }
                    else
                    {
                        ActivityLog.AddToLog("Firewall " + DeviceID, "Transmission lost. External port not connected to another network device.", (int)Global.LogType.General);
                    }
                    
                }
            }
        }
        #endregion

        #region Overridden Methods
        /// <summary>
        /// True while at least one of the two ports is empty, so another cable can still be
        /// attached.
        /// </summary>
        public override bool SparePort()
        {
            if (this.externalPortCableId == -1 || this.internalPortCableId == -1)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Passes the normal bitmap to BitmapRegion.CreateControlRegion only while the device is
        /// on, so a powered-off firewall keeps its off image.
        /// </summary>
        public override void SetImage()
        {
            if (this.DeviceOn == true)
            {
				BitmapRegion.CreateControlRegion(this, Image);
            }
        }
		/// <summary>
		/// Like SetImage, the focus image is skipped while the device is off.
		/// </summary>
		public override void SetImageFocus()
		{
			if (this.DeviceOn == true)
			{
				BitmapRegion.CreateControlRegion(this, ImageFocus);
			}
		}
		/// <summary>
		/// Applied whatever the DeviceOn value, since this is the image for the off state.
		/// </summary>
		public override void SetImageOff()
		{
			BitmapRegion.CreateControlRegion(this, ImageOff);
		}
		#endregion
	}
}
