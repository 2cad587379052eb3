using System.Windows.Forms;

namespace brameTec
{
    /// <summary>
    /// A wireless workstation, counted against MAX_CLIENTS, that joins a wireless router over the air.
    /// </summary>
    public class WirelessWS : Client
    {
        System.Drawing.Bitmap imgWirelessWS = new System.Drawing.Bitmap(typeof(brameTec), "bmpImage.WirelessWS.bmp");
        System.Drawing.Bitmap imgWirelessWSFocus = new System.Drawing.Bitmap(typeof(brameTec), "bmpImage.WirelessWSFocus.bmp");
        System.Drawing.Bitmap imgWirelessWSOff = new System.Drawing.Bitmap(typeof(brameTec), "bmpImage.WirelessWSOff.bmp");

        // The networks seen: columns are 0 SSID, 1 encryption (the router's SecurityMode), 2 status
        // and 3 the router's index in Global.oWirelessRouter. A row is free when its SSID is "".
        // The row whose status is "Connected" is the network the station has joined.
        private string[,] availableRouterTable = new string[Global.MAX_WIRELESS_ROUTER_ENTRIES, 4];

        public WirelessWS(int pID)
        {
            // Subscribe to device change events
            DeviceOnChange += new DeviceOnChangeHandler(DeviceOnChanged);

            DeviceID = pID;
            DeviceType = "WirelessWS";
            ResetAvailableRouterTable();
            SetImage();
        }

        public void ResetAvailableRouterTable()
        {
            for (int i = 0; i < Global.MAX_WIRELESS_ROUTER_ENTRIES; i++)
            {
                availableRouterTable[i, 0] = "";
                availableRouterTable[i, 1] = "";
                availableRouterTable[i, 2] = "";
                availableRouterTable[i, 3] = "";
            }
        }

        /// <summary>
        /// The network goes into the first free row. When the table is full, it is not recorded.
        /// </summary>
        public void AddAvailableRouterTable(string pSSID, string pEncryption, string pStatus, string pID)
        {
            for (int i = 0; i < Global.MAX_WIRELESS_ROUTER_ENTRIES; i++)
            {
                if (availableRouterTable[i, 0] == "")
                {
                    availableRouterTable[i, 0] = pSSID;
                    availableRouterTable[i, 1] = pEncryption;
                    availableRouterTable[i, 2] = pStatus;
                    availableRouterTable[i, 3] = pID;
                    break;
                }
            }
        }

        public string GetAvailableRouterTableSSID(int pID)
        {
            return availableRouterTable[pID, 0];
        }

        public string GetAvailableRouterTableEncryption(int pID)
        {
            return availableRouterTable[pID, 1];
        }

        public string GetAvailableRouterTableStatus(int pID)
        {
            return availableRouterTable[pID, 2];
        }

        public string GetAvailableRouterTableID(int pID)
        {
            return availableRouterTable[pID, 3];
        }

        /// <summary>
        /// The index in Global.oWirelessRouter of the router the station has joined, or -1 when
        /// it has joined none or that router has been removed.
        /// </summary>
        public int WirelessRouterConnected()
        {
            for (int i = 0; i < Global.MAX_WIRELESS_ROUTER_ENTRIES; i++)
                if (availableRouterTable[i, 2] == "Connected")
                {
                    int wirelessRouterID = System.Convert.ToInt32(availableRouterTable[i, 3]);
                    if (Global.oWirelessRouter[wirelessRouterID] != null)
                        return wirelessRouterID;
                }
            return -1;
        }

        /// <summary>
        /// Joins the network in the given row of the available table. A probe with the SSID and
        /// the key goes to the router, which accepts or refuses it by its key rules. Once accepted,
        /// the row is "Connected", a station set to DHCP takes its address from the router, and the
        /// router lists the station in its client table, which needs the station's IP. Returns
        /// false when the router is off, refuses the key, or the station has no IP address.
        /// </summary>
        public bool ConnectToWirelessRouter(int pRow, string pNetworkKey)
        {
            if (availableRouterTable[pRow, 2] == "Connected")
                return true;
            WirelessRouter wirelessRouter = Global.oWirelessRouter[System.Convert.ToInt32(availableRouterTable[pRow, 3])];
            if (wirelessRouter == null || !wirelessRouter.DeviceOn)
            {
                ActivityLog.AddToLog(ComputerName, "Unable to join " + availableRouterTable[pRow, 0] + ", the wireless router is off", (int)Global.LogType.PROBEInfo);
                return false;
            }

            ActivityLog.AddToLog(ComputerName, "Sending probe request" + System.Environment.NewLine + "SSID: " + availableRouterTable[pRow, 0] + System.Environment.NewLine + "Source: " + MACAddress + System.Environment.NewLine + "Destination: FF-FF-FF-FF-FF-FF", (int)Global.LogType.PROBEInfo);
            Packet lProbe = new Packet(this);
            lProbe.PacketType = (int)Global.PacketType.PROBE;
            lProbe.MessageType = (int)Global.MessageType.SendMsg;
            lProbe.SSID = availableRouterTable[pRow, 0];
            lProbe.SourceIP = IPAddress;
            lProbe.SourceMAC = MACAddress;
            lProbe.DestinationMAC = "FF-FF-FF-FF-FF-FF";
            // For a probe the router takes the station's index in Global.oWirelessWS in place of a
            // cable.
            wirelessRouter.ReceivePacket(lProbe, DeviceID, pNetworkKey);
            if (!lProbe.Success)
            {
                ActivityLog.AddToLog(ComputerName, "Unable to join " + availableRouterTable[pRow, 0] + ", the network key was refused", (int)Global.LogType.PROBEInfo);
                return false;
            }

            // A station is joined to one network at a time.
            for (int i = 0; i < Global.MAX_WIRELESS_ROUTER_ENTRIES; i++)
                if (availableRouterTable[i, 2] == "Connected")
                    availableRouterTable[i, 2] = "Disconnected";
            availableRouterTable[pRow, 2] = "Connected";
            ActivityLog.AddToLog(ComputerName, "Joined wireless network " + availableRouterTable[pRow, 0], (int)Global.LogType.PROBEInfo);
            // The DHCP exchange of switching on, now that there is a router to send it through.
            if (EnableIPDHCP)
                DeviceOnChanged(true);
            if (IPAddress == "")
            {
                availableRouterTable[pRow, 2] = "Disconnected";
                ActivityLog.AddToLog(ComputerName, "Unable to join " + availableRouterTable[pRow, 0] + ", no IP address", (int)Global.LogType.PROBEInfo);
                return false;
            }
            wirelessRouter.AddWirelessClientMACEntry(ComputerName, IPAddress, MACAddress, DeviceID.ToString());
            return true;
        }

        /// <summary>
        /// Called by the router when it is switched off or drops the station from its client
        /// table: the row of that SSID with the given status becomes "Disconnected", so nothing is
        /// sent through that router any more.
        /// </summary>
        public void DisconnectFromWirelessRouter(string pSSID, string pStatus)
        {
            for (int i = 0; i < Global.MAX_WIRELESS_ROUTER_ENTRIES; i++)
                if (availableRouterTable[i, 0] == pSSID && availableRouterTable[i, 2] == pStatus)
                {
                    availableRouterTable[i, 2] = "Disconnected";
                    ActivityLog.AddToLog(ComputerName, "Disconnected from wireless network " + pSSID, (int)Global.LogType.PROBEInfo);
                }
        }

        /// <summary>
        /// A packet the router hands over the air (it always passes "" as the key). A probe reply
        /// answers the station's probe. Everything else goes to the computer's own processing as a
        /// packet that arrived, which any source but -1 ("sent by me") marks: ARP and ping replies
        /// are taken there, and DHCP offers and acks, already marked Success by the router, are
        /// read by the waiting sender and not sent again.
        /// </summary>
        public void ReceivePacket(Packet pPacket, string pNetworkKey)
        {
            if (pPacket.PacketType == (int)Global.PacketType.PROBE)
            {
                ActivityLog.AddToLog(ComputerName, "Received probe response from " + pPacket.SSID, (int)Global.LogType.PROBEInfo);
                pPacket.Success = true;
            }
            else
                base.ReceivePacket(pPacket, DeviceID);
        }

        /// <summary>
        /// A station has no cable: the DHCP packets it sends go over the air to the router it has
        /// joined, marked with SSID "DHCP" and the station's index in Global.oWirelessWS, by which
        /// the router answers it directly. Without a router they are dropped and the exchange
        /// fails.
        /// </summary>
        public override void ProcessDHCPPacket(Packet pPacket, int pSourceCable)
        {
            int wirelessRouterID = WirelessRouterConnected();
            if (pSourceCable == -1 && wirelessRouterID != -1)
            {
                pPacket.SSID = "DHCP";
                Global.oWirelessRouter[wirelessRouterID].ReceivePacket(pPacket, DeviceID, "");
            }
        }

        public override void SetImage()
        {
            if (this.DeviceOn == true)
                BitmapRegion.CreateControlRegion(this, imgWirelessWS);
        }

        public override void SetImageFocus()
        {
            if (this.DeviceOn == true)
                BitmapRegion.CreateControlRegion(this, imgWirelessWSFocus);
        }

        public override void SetImageOff()
        {
            BitmapRegion.CreateControlRegion(this, imgWirelessWSOff);
        }
    }
}
