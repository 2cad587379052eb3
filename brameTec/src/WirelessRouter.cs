namespace brameTec
{
    using System;
    using System.Windows.Forms;
    using System.Drawing;

    public class WirelessRouter : NetworkDevice
    {
        /// <summary>
        /// One ToolTip serves the control; WirelessRouter_MouseEnter rewrites its text each time
        /// the pointer enters, so it shows the address settings current at that moment.
        /// </summary>
        private ToolTip tooltip = new ToolTip();
        /// <summary>
        /// The three images are read from resources embedded with the brameTec type's assembly when
        /// the router is constructed; SetImage, SetImageFocus and SetImageOff choose among them.
        /// </summary>
        private Bitmap imgWirelessRouter = new Bitmap(typeof(brameTec), "bmpImage.WirelessRouter.bmp");
        private Bitmap imgWirelessRouterFocus = new Bitmap(typeof(brameTec), "bmpImage.WirelessRouterFocus.bmp");
        private Bitmap imgWirelessRouterOff = new Bitmap(typeof(brameTec), "bmpImage.WirelessRouterOff.bmp");
        
        /// <summary>
        /// The router has a single MAC, IP and subnet mask shared by all its ports and the air.
        /// networkID is derived from ipAddress and subnetMask by SetIPAddress. domainName has no
        /// initialiser and starts as null, unlike the strings around it, which start empty.
        /// </summary>
        private string macAddress = "", domainName, ipAddress = "", subnetMask = "", networkID = "";
        private string ssid = "", securityMode = "", connectionStatus = "";
        /// <summary>
        /// wpaSharedKey and wepKey are the two network keys CreateProbeResponse accepts from a
        /// probing station; the algorithm, encryption and passphrase strings are only stored and
        /// returned by their properties.
        /// </summary>
        private string wpaAlgorithm = "", wpaSharedKey = "";
        /// <summary>
        /// wepKey has no initialiser and is null until the WEPKey property sets it;
        /// CreateProbeResponse compares a probe's key against it and against wpaSharedKey.
        /// </summary>
        private string wepEncryption = "", wepPassphrase = "", wepKey;
        /// <summary>
        /// enableDHCPService gates ProcessDHCPPacket: while it is false, DHCP packets get no answer
        /// and no log entry.
        /// </summary>
        private bool enableDHCPService = false;
        /// <summary>
        /// The address pool and the options handed to DHCP clients; RetrieveDHCPIP reads them
        /// through their properties when it builds an offer. Only the last octet of the start
        /// address and the first three and last octets of the end address shape the pool.
        /// </summary>
        private string dhcpStartIP = "", dhcpEndIP = "", dhcpSubnet = "", dhcpGateway = "", dhcpPrimaryDNS = "", dhcpSecondaryDNS = "", dhcpDomainName = "";
        
        /// <summary>
        /// Lease rows: column 0 leased IP, 1 client MAC, 2 lease date text, 3 expiry text. A row is
        /// free when column 0 is empty. A new string array holds nulls, which AddLeaseTableEntry
        /// would never see as free, so ResetLeaseTable must fill it before use.
        /// </summary>
        private string[,] leaseTable = new string[Global.MAX_DHCP_LEASE_ENTRIES, 4];
        /// <summary>
        /// Associated wireless stations, one row per station index in Global.oWirelessWS; the
        /// columns are listed on AddWirelessClientMACEntry. A row counts as in use for
        /// IsWirelessConnected when column 0 is set, and as connected for WirelessWSConnected when
        /// column 1 is set.
        /// </summary>
        private string[,] wirelessMACTable = new string[Global.MAX_WIRELESS_ROUTER_ENTRIES, 4];

        /// <summary>
        /// Port numbers run from 0 to MAX_WIRELESSROUTER_PORTS - 1, with -1 meaning the air.
        /// ReceivePacket sets incommingPort from the source cable; CheckRoutingTable sets
        /// outgoingPort from the chosen route's interface. A later packet overwrites both, so read
        /// them right after the call that sets them.
        /// </summary>
        private int incommingPort = -1, outgoingPort = -1;
        /// <summary>
        /// Slot layout used here: slot 0 holds the loopback route from the constructor, slot 1 the
        /// connected network written by SetIPAddress, slot MAX_WIRELESSROUTER_PORTS - 1 the default
        /// route, and other routes fill free slots from MAX_WIRELESSROUTER_PORTS + 1 upward.
        /// Entries are written field by field in place, and a slot is free when its Destination is
        /// empty.
        /// </summary>
        public RoutingTable[] RouteTable = new RoutingTable[Global.MAX_ROUTE_ENTRIES];

        // ARP Table
        public ARPTable[] WirelessWSArpTable = new ARPTable[Global.MAX_ARP_ENTRIES];
        /// <summary>
        /// ArpTable caches neighbours learned over cables and is the only cache CheckARPTable
        /// searches. WirelessWSArpTable holds addresses learned from wireless stations and is
        /// filled by the three-argument AddToARPTable. Both treat a slot as free when its IPAddress
        /// is empty.
        /// </summary>
        public ARPTable[] ArpTable = new ARPTable[Global.MAX_ARP_ENTRIES];
        /// <summary>
        /// Cable ID attached to each port, or -1 for an empty port; GetIncommingPort, SparePort,
        /// CableConnected, SendToAllPorts and DeliveryPacketToNode all read -1 as no cable.
        /// </summary>
        private int[] cableID = new int[Global.MAX_WIRELESSROUTER_PORTS];

        public WirelessRouter(int pID)
            : base()
        {
            // MouseEnter refreshes the tooltip; DeviceOnChange runs DeviceOnChanged with the new
            // power state.
            this.MouseEnter += new EventHandler(WirelessRouter_MouseEnter);
            this.DeviceOnChange += new DeviceOnChangeHandler(this.DeviceOnChanged);

            DeviceID = pID;
            // DeviceType doubles as the node type written on cables, so DeliveryPacketToNode
            // compares a cable end's type and ID to this router's to tell which end is the router.
            DeviceType = "WirelessRouter";

            ipAddress = "";
            subnetMask = "";
            networkID = "";
            incommingPort = -1;
            outgoingPort = -1;
            InitDHCPServer();

            ssid = "";
            securityMode = "";
            wpaAlgorithm = "";
            wpaSharedKey = "";
            wepEncryption = "";
            wepPassphrase = "";
            connectionStatus = "Available";
            // SetImage draws only while DeviceOn is true, so a router built switched off gets no
            // region here.
            SetImage();
            // ResetPortInfo must run before any cable is attached. It sets every port to -1,
            // whereas a new int array holds 0, which would read as cable 0 on every port.
            ResetPortInfo();
            ResetWirelessWSARPTable();
            ResetRoutingTable();
            // Slot 0 is written with the indexed overload, so the loopback route skips the
            // free-slot search, which starts above the reserved slots.
            AddToRoutingTable(0, "127.0.0.0", "255.0.0.0", "127.0.0.1", "127.0.0.1", 1);
        }

        public void InitialiseWPAEncryption()
        {
        }

        public void InitialiseWEPencryption()
        {
        }

        public void AddToRoutingTable(string pDestination, string pNetmask, string pGateway, string pInterface, int pMetric)
        {
            if (pDestination == "0.0.0.0" && pNetmask == "0.0.0.0")
            {
                RouteTable[Global.MAX_WIRELESSROUTER_PORTS - 1].Destination = pDestination;
                RouteTable[Global.MAX_WIRELESSROUTER_PORTS - 1].Netmask = pNetmask;
                RouteTable[Global.MAX_WIRELESSROUTER_PORTS - 1].Gateway = pGateway;
                RouteTable[Global.MAX_WIRELESSROUTER_PORTS - 1].Interface = pInterface;
                RouteTable[Global.MAX_WIRELESSROUTER_PORTS - 1].Metric = pMetric;
            }
            else
            {
                for (int i = Global.MAX_WIRELESSROUTER_PORTS + 1; i < Global.MAX_ROUTE_ENTRIES; i++)
                    if (RouteTable[i].Destination == "")
                    {
                        RouteTable[i].Destination = pDestination;
                        RouteTable[i].Netmask = pNetmask;
                        RouteTable[i].Gateway = pGateway;
                        RouteTable[i].Interface = pInterface;
                        RouteTable[i].Metric = pMetric;
                        break;
                    }
            }
        }

        /// <summary>
        /// Writes a route straight into slot i, overwriting whatever was there; the constructor
        /// uses it for loopback and SetIPAddress for slot 1. An i outside the array throws.
        /// </summary>
        public void AddToRoutingTable(int i, string pDestination, string pNetmask, string pGateway, string pInterface, int pMetric)
        {
            RouteTable[i].Destination = pDestination;
            RouteTable[i].Netmask = pNetmask;
            RouteTable[i].Gateway = pGateway;
            RouteTable[i].Interface = pInterface;
            RouteTable[i].Metric = pMetric;
        }

        /// <summary>
        /// Returns the lowest slot whose destination, netmask, gateway and interface all equal the
        /// arguments, or -1. The metric is not compared, so routes that differ only in metric count
        /// as the same entry here.
        /// </summary>
        public int GetRoutingTableID(string pDestination, string pNetmask, string pGateway, string pInterface)
        {
            for (int i = 0; i < Global.MAX_ROUTE_ENTRIES; i++)
                if (RouteTable[i].Destination == pDestination && RouteTable[i].Netmask == pNetmask && RouteTable[i].Gateway == pGateway && RouteTable[i].Interface == pInterface)
                    return i;
            return -1;
        }

        /// <summary>
        /// Empties the first matching slot; an unknown route changes nothing. Emptying slot 0, slot
        /// 1 or the default slot leaves it empty for good, because the free-slot search in
        /// AddToRoutingTable starts above them.
        /// </summary>
        public void RemoveFromRoutingTable(string pDestination, string pNetmask, string pGateway, string pInterface)
        {
            int i = GetRoutingTableID(pDestination, pNetmask, pGateway, pInterface);
            if (i != -1)
            {
                RouteTable[i].Destination = "";
                RouteTable[i].Netmask = "";
                RouteTable[i].Gateway = "";
                RouteTable[i].Interface = "";
                RouteTable[i].Metric = 0;
            }
        }
        
        /// <summary>
        /// Empties the pool settings and both the lease and wireless-client tables;
        /// enableDHCPService keeps its value. Every lease and association is dropped without the
        /// stations being told, unlike the power-off path in DeviceOnChanged.
        /// </summary>
        public void InitDHCPServer()
        {
            dhcpStartIP = "";
            dhcpEndIP = "";
            dhcpSubnet = "";
            dhcpGateway = "";
            dhcpPrimaryDNS = "";
            dhcpSecondaryDNS = "";
            dhcpDomainName = "";
            ResetLeaseTable();
            ResetWirelessClientMACTable();
            
        }

        /// <summary>
        /// Fills every lease cell with an empty string; AddLeaseTableEntry and the lease getters
        /// rely on empty, not null, to mean free.
        /// </summary>
        public void ResetLeaseTable()
        {
            for (int i = 0; i < Global.MAX_DHCP_LEASE_ENTRIES; i++)
            {
                leaseTable[i, 0] = "";
                leaseTable[i, 1] = "";
                leaseTable[i, 2] = "";
                leaseTable[i, 3] = "";
            }
        }

        /// <summary>
        /// Empties every client row; IsWirelessConnected, WirelessWSConnected and
        /// ConnectedWirelessWS then report no stations.
        /// </summary>
        public void ResetWirelessClientMACTable()
        {
            for (int i = 0; i < Global.MAX_WIRELESS_ROUTER_ENTRIES; i++)
            {
                wirelessMACTable[i, 0] = "";
                wirelessMACTable[i, 1] = "";
                wirelessMACTable[i, 2] = "";
                wirelessMACTable[i, 3] = "";
            }
        }

        /// <summary>
        /// Empties every route slot, loopback included; the constructor writes loopback again right
        /// after.
        /// </summary>
        public void ResetRoutingTable()
        {
            for (int i = 0; i < Global.MAX_ROUTE_ENTRIES; i++)
            {
                RouteTable[i].Destination = "";
                RouteTable[i].Netmask = "";
                RouteTable[i].Gateway = "";
                RouteTable[i].Interface = "";
                RouteTable[i].Metric = 0;
            }
        }

        /// <summary>
        /// Empties every entry of ArpTable, the cabled-neighbour cache; ResetWirelessWSARPTable
        /// clears WirelessWSArpTable separately.
        /// </summary>
        public void ResetARPTable(int pPort)
        {
            for (int i = 0; i < Global.MAX_ARP_ENTRIES; i++)
            {
                ArpTable[i].IPAddress = "";
                ArpTable[i].MACAddress = "";
                ArpTable[i].Type = "";
            }
        }

        public void ResetWirelessWSARPTable()
        {
            for (int i = 0; i < Global.MAX_ARP_ENTRIES; i++)
            {
                WirelessWSArpTable[i].IPAddress = "";
                WirelessWSArpTable[i].MACAddress = "";
                WirelessWSArpTable[i].Type = "";
            }
        }

        /// <summary>
        /// Records the cable on the given port, with -1 marking the port empty. Nothing checks
        /// whether the same cable already sits on another port.
        /// </summary>
        public void SetCableID(int pPort, int pCableID)
        {
            cableID[pPort] = pCableID;
        }

        /// <summary>
        /// Puts the cable on the first port holding -1 and stops there; the scan is bounded by
        /// Global.MAX_SWITCH_PORTS.
        /// </summary>
        public void SetCableID(int pCableID)
        {
            for (int i = 0; i < Global.MAX_SWITCH_PORTS; i++)
                if (cableID[i] == -1)
                {
                    cableID[i] = pCableID;
                    break;
                }
        }

        public int GetCableID(int pPort)
        {
            return cableID[pPort];
        }

        // setter / getter methods
        #region Setter/Getter
        public string WPASharedKey
        {
            set { wpaSharedKey = value; }
            get { return wpaSharedKey; }
        }

        /// <summary>
        /// The SSID takes part in association: CreateProbeResponse requires it to equal the probe's
        /// SSID for keyed access and stamps it on replies, and the disconnect paths pass it to the
        /// station.
        /// </summary>
        public string SSID
        {
            set { ssid = value; }
            get { return ssid; }
        }

        public string WEPEncryption
        {
            set { wepEncryption = value; }
            get { return wepEncryption; }
        }

        public string WEPPassphrase
        {
            set { wepPassphrase = value; }
            get { return wepPassphrase; }
        }

        public string WEPKey
        {
            set { wepKey = value; }
            get { return wepKey; }
        }

        public string WPAAlgorithm
        {
            set { wpaAlgorithm = value; }
            get { return wpaAlgorithm; }
        }

        public string SecurityMode
        {
            set { securityMode = value; }
            get { return securityMode; }
        }

        public string ConnectionStatus
        {
            set { connectionStatus = value; }
            get { return connectionStatus; }
        }

        /// <summary>
        /// Turning this on does not reset the pool or the leases; ProcessDHCPPacket simply starts
        /// answering.
        /// </summary>
        public bool EnableDHCPService
        {
            set { enableDHCPService = value; }
            get { return enableDHCPService; }
        }

        /// <summary>
        /// RetrieveDHCPIP reads only the last octet of this address; its summary gives the format
        /// both pool bounds need.
        /// </summary>
        public string DHCPStartIP
        {
            set { dhcpStartIP = value; }
            get { return dhcpStartIP; }
        }

        public string DHCPEndIP
        {
            set { dhcpEndIP = value; }
            get { return dhcpEndIP; }
        }

        public string DHCPSubnet
        {
            set { dhcpSubnet = value; }
            get { return dhcpSubnet; }
        }

        public string DHCPGateway
        {
            set { dhcpGateway = value; }
            get { return dhcpGateway; }
        }

        public string DHCPPrimaryDNS
        {
            set { dhcpPrimaryDNS = value; }
            get { return dhcpPrimaryDNS; }
        }

        public string DHCPSecondaryDNS
        {
            set { dhcpSecondaryDNS = value; }
            get { return dhcpSecondaryDNS; }
        }

        public string DHCPDomainName
        {
            set { dhcpDomainName = value; }
            get { return dhcpDomainName; }
        }

        /// <summary>
        /// Sets the router's single address. When the address is non-empty, it also rewrites route
        /// slot 1 as the connected network, with gateway and interface both equal to the router's
        /// IP. With that gateway, CheckRoutingTable leaves GatewayIP empty, so the packet's own
        /// destination is the next hop, and GetOutgoingPort maps the interface to the arrival port.
        /// An empty IP leaves slot 1 and networkID as they were.
        /// </summary>
        public void SetIPAddress(string pIP, string pSubnetMask)
        {
            ipAddress = pIP;
            subnetMask = pSubnetMask;
            if (ipAddress != "")
            {
                networkID = CustomFunction.CalculateNetworkID(ipAddress, subnetMask);
                AddToRoutingTable(1, networkID, subnetMask, ipAddress, ipAddress, 1);
            }
        }

        /// <summary>
        /// Assigning IPAddress stores the text only; SetIPAddress also keeps networkID and route
        /// slot 1 in step.
        /// </summary>
        public string IPAddress
        {
            set { ipAddress = value; }
            get { return ipAddress; }
        }

        public string MACAddress
        {
            set { macAddress = value; }
            get { return macAddress; }
        }

        public string NetworkID
        {
            set { networkID = value; }
            get { return networkID; }
        }

        public string SubnetMask
        {
            set { subnetMask = value; }
            get { return subnetMask; }
        }

        /// <summary>
        /// True as soon as any port holds a cable ID; wireless associations are not counted.
        /// </summary>
        public override bool CableConnected()
        {
            bool cableConnected = false;
            for (int i = 0; i < Global.MAX_WIRELESSROUTER_PORTS; i++)
                if (GetCableID(i) != -1)
                {
                    cableConnected = true;
                    break;
                }
            return cableConnected;
        }

        public string DomainName
        {
            set { domainName = value; }
            get { return domainName; }
        }

        /// <summary>
        /// Each lease getter reads one column of row pID; a free row returns empty strings, and an
        /// out-of-range pID throws.
        /// </summary>
        public string GetLeaseTableIP(int pID)
        {
            return leaseTable[pID, 0];
        }

        public string GetLeaseTableMAC(int pID)
        {
            return leaseTable[pID, 1];
        }

        public string GetLeaseTableDate(int pID)   
        {
            return leaseTable[pID, 2];
        }

        public string GetLeaseTableExpiry(int pID)
        {
            return leaseTable[pID, 3];
        }

        /// <summary>
        /// The wireless-client getters read the columns listed on AddWirelessClientMACEntry; a free
        /// row returns empty strings.
        /// </summary>
        public string GetWirelessMACTableDeviceID(int pID)
        {
            return wirelessMACTable[pID, 0];
        }

        public string GetWirelessMACTableIP(int pID)
        {
            return wirelessMACTable[pID, 1];
        }

        public string GetWirelessMACTableMAC(int pID)
        {
            return wirelessMACTable[pID, 2];
        }

        public string GetWirelessMACTableID(int pID)
        {
            return wirelessMACTable[pID, 3];
        }

        /// <summary>
        /// Frees the first port holding this cable ID; a cable that is not found changes nothing.
        /// The scan is bounded by Global.MAX_SWITCH_MEMORY_ENTRIES.
        /// </summary>
        public void DeleteCable(int pCableID)
        {
            for (int i = 0; i < Global.MAX_SWITCH_MEMORY_ENTRIES; i++)
                if (cableID[i] == pCableID)
                {
                    cableID[i] = -1;
                    break;
                }
        }

        /// <summary>
        /// True when at least one port holds -1, so SetCableID(int) has a port to fill.
        /// </summary>
        public override bool SparePort()
        {
            bool sparePort = false;
            for (int i = 0; i < Global.MAX_WIRELESSROUTER_PORTS; i++)
                if (GetCableID(i) == -1)
                {
                    sparePort = true;
                    break;
                }
            return sparePort;
        }
        #endregion //Setter/Getter Methods

        /// <summary>
        /// With no IP set, the tooltip shows only type, ID and MAC. Once an IP exists, it adds the
        /// IP, subnet mask and SSID, one per line.
        /// </summary>
        private void WirelessRouter_MouseEnter(object sender, System.EventArgs e)
        {
            if (IPAddress == "")
                tooltip.SetToolTip(this, DeviceType + " " + DeviceID + Environment.NewLine + "MAC: " + MACAddress);
            else
                tooltip.SetToolTip(this, DeviceType + " " + DeviceID + Environment.NewLine + "MAC: " + MACAddress + Environment.NewLine + "IP: " + IPAddress + Environment.NewLine + "Subnet: " + SubnetMask + Environment.NewLine + "SSID: " + SSID);
        }

        /// <summary>
        /// Power-on only redraws the image; the tables stay as the power-off left them. Power-off
        /// logs the loss, clears both ARP caches, tells each associated station to disconnect, then
        /// clears the leases and associations and draws the off image. Stations are told before
        /// ResetWirelessClientMACTable runs because their MAC addresses are read from that table.
        /// </summary>
        public void DeviceOnChanged(bool pDeviceOn)
        {
            if (pDeviceOn)
                SetImage();
            else
            {
                ActivityLog.AddToLog(DeviceType + " " + DeviceID, "Wireless Router turned off, Arp cache is lost", (int)Global.LogType.ARPInfo);
                // ResetARPTable and ResetWirelessWSARPTable each clear their whole table, so every
                // pass of this loop gives the same result as the first.
                for (int i = 0; i < Global.MAX_WIRELESSROUTER_PORTS; i++)
                {
                    ResetARPTable(i);
                    ResetWirelessWSARPTable();
                }
                // A row counts as associated when its device-name column is set; each such station
                // is given the router's current SSID.
                for (int i = 0; i < Global.MAX_WIRELESS_ROUTER_ENTRIES; i++)
                    if (GetWirelessMACTableDeviceID(i) != "")
                        DisconnectFromWirelessRouter(GetWirelessMACTableMAC(i), ssid);

                ResetLeaseTable();
                ResetWirelessClientMACTable();
                SetImageOff();
            }
        }

        /// <summary>
        /// Finds the first station in Global.oWirelessWS whose MAC equals the argument and calls
        /// that station's DisconnectFromWirelessRouter with the given SSID and the text
        /// "Connected". A MAC with no station does nothing. This router's own tables are left
        /// untouched.
        /// </summary>
        public void DisconnectFromWirelessRouter(string connectedMACAddress, string connectedSSID)
        {
            for (int i = 0; i < Global.MAX_WIRELESSWS; i++)
            {
                if (Global.oWirelessWS[i] != null && Global.oWirelessWS[i].MACAddress == connectedMACAddress)
                {
                    Global.oWirelessWS[i].DisconnectFromWirelessRouter(connectedSSID, "Connected");
                    break;
                }
            }
        }

        /// <summary>
        /// Same search, but the MAC comes from column 2 of client row pID and the router's own SSID
        /// is passed. The row itself stays in place; DeleteWirelessClientTableEntry removes it.
        /// </summary>
        public void DisconnectFromWirelessRouter(int pID)
        {
            string macAddress = wirelessMACTable[pID, 2];
            for (int i = 0; i < Global.MAX_WIRELESSWS; i++)
            {
                if (Global.oWirelessWS[i] != null && Global.oWirelessWS[i].MACAddress == macAddress)
                {
                    Global.oWirelessWS[i].DisconnectFromWirelessRouter(ssid, "Connected");
                    break;
                }
            }
        }

        /// <summary>
        /// All three images go through BitmapRegion.CreateControlRegion: the normal and focus
        /// images only while DeviceOn is true, the off image always.
        /// </summary>
        public override void SetImage()
        {
            if (DeviceOn)
                BitmapRegion.CreateControlRegion(this, imgWirelessRouter);
        }

        public override void SetImageFocus()
        {
            if (DeviceOn)
                BitmapRegion.CreateControlRegion(this, imgWirelessRouterFocus);
        }

        public override void SetImageOff()
        {
            BitmapRegion.CreateControlRegion(this, imgWirelessRouterOff);
        }

        /// <summary>
        /// Marks every port empty, clears the router's MAC, IP, subnet mask and network ID, and
        /// starts a fresh ArpTable that ResetARPTable fills with empty strings at once. Route slot
        /// 1 is not cleared, so the old connected route stays until SetIPAddress writes a new one.
        /// </summary>
        public void ResetPortInfo()
        {
            for (int i = 0; i < Global.MAX_WIRELESSROUTER_PORTS; i++)
            {
                SetCableID(i, -1);
                this.macAddress = "";
                this.ipAddress = "";
                this.subnetMask = "";
                networkID = "";
                ArpTable = new ARPTable[Global.MAX_ARP_ENTRIES];
                ResetARPTable(i);
            }
        }

        /// <summary>
        /// Entry point for every packet handed to the router. incommingPort is computed first
        /// because most handlers use it to answer on the arrival port or to tell cabled senders
        /// from wireless ones (-1). pSourceCable is passed on unchanged; for PROBE packets, and for
        /// DHCP packets whose SSID is "DHCP", the handlers read it as an index into
        /// Global.oWirelessWS. Packet types not listed are ignored silently.
        /// </summary>
        public void ReceivePacket(Packet pPacket, int pSourceCable, string pNetworkKey)
        {
            incommingPort = GetIncommingPort(pSourceCable);
            switch (pPacket.PacketType)
            {
                case Global.PACKET_ARP: //ARP
                    ProcessArpPacket(pPacket, pSourceCable);
                    break;
                case Global.PACKET_PING: //ICMP
                    ProcessPingPacket(pPacket, pSourceCable);
                    break;
                case Global.PACKET_DNS: //DNS
                    ProcessDNSQuery(pPacket, pSourceCable);
                    break;
                case Global.PACKET_DHCP: // DHCP
                    ProcessDHCPPacket(pPacket, pSourceCable);
                    break;
                case Global.PACKET_TRACERT: //TRACERT
                    ProcessTracertPacket(pPacket, pSourceCable);
                    break;
                case Global.PACKET_TCP_CONNECTION: // TCP
                    ProcessTCPConnection(pPacket, pSourceCable);
                    break;
                case (int)Global.PacketType.PROBE: // PROBE
                    ProcessProbePacket(pPacket, pSourceCable, pNetworkKey);
                    break;
                case Global.PACKET_ICMP_UNREACHABLE:
                    ProcessICMPUnreachablePacket(pPacket, pSourceCable);
                    break;
                case Global.PACKET_TCP:
                    ProcessTCPPacket(pPacket, pSourceCable);
                    break;
            }
        }

        /// <summary>
        /// A reply marks the probe successful; anything else is an association attempt, which
        /// CreateProbeResponse answers.
        /// </summary>
        public void ProcessProbePacket(Packet pPacket, int pID, string pNetworkKey)
        {
            if (pPacket.MessageType == (int)Global.MessageType.ReplyMsg)
                pPacket.Success = true;
            else
                CreateProbeResponse(pPacket, pID, pNetworkKey);
        }

        /// <summary>
        /// Decides whether a station may associate, trying cases in order. An empty key means an
        /// open network and is accepted without an SSID check; it is the only case that delivers a
        /// packet, sending it straight to station pID. A key equal to wepKey or wpaSharedKey is
        /// accepted only when the SSID matches. The other cases rewrite pPacket in place and leave
        /// Success for the caller to read.
        /// </summary>
        public void CreateProbeResponse(Packet pPacket, int pID, string pNetworkKey)
        {
            string nk = pNetworkKey;
            if (nk == "")  //wireless connection is Open
            {
                
                // The probe is turned around in place: its destination becomes its sender, and it
                // carries the router's SSID and a fresh TimeToLive of 128.
                pPacket.MessageType = (int)Global.MessageType.ReplyMsg;
                pPacket.DestinationIP = pPacket.SourceIP;
                pPacket.DestinationMAC = pPacket.SourceMAC;
                pPacket.SSID = ssid;
                pPacket.TimeToLive = 128;
                Global.oWirelessWS[pID].ReceivePacket(pPacket, "");
            }
            else if (nk == wepKey || nk == wpaSharedKey)
            {
                // Example: with ssid "Lab" and wpaSharedKey "k1", a probe with key "k1" and SSID
                // "Lab" succeeds after a message box. The same key with SSID "Home" gets Success
                // false and no log entry.
                if (ssid == pPacket.SSID)
                {
                    MessageBox.Show("Network key is correct");

                    pPacket.MessageType = (int)Global.MessageType.ReplyMsg;
                    pPacket.DestinationIP = pPacket.SourceIP;
                    pPacket.DestinationMAC = pPacket.SourceMAC;
                    pPacket.SSID = ssid;
                    pPacket.TimeToLive = 128;
                    pPacket.Success = true;
                    ActivityLog.AddToLog(DeviceType + DeviceID, "Network key authentication succesful", (int)Global.LogType.PROBEInfo);
                }
                else
                    pPacket.Success = false;
            }
            else if (nk == "Disables" && ssid == pPacket.SSID)
            {
                // The key "Disables" is tested only after both stored keys and needs a matching
                // SSID. Unlike the keyed case, it shows no message and writes no log.
                pPacket.MessageType = (int)Global.MessageType.ReplyMsg;
                pPacket.DestinationIP = pPacket.SourceIP;
                pPacket.DestinationMAC = pPacket.SourceMAC;
                pPacket.SSID = ssid;
                pPacket.TimeToLive = 128;
                pPacket.Success = true;
            }
            else
            {
                // Any other key, or "Disables" with a different SSID, fails and is logged.
                pPacket.Success = false;
                ActivityLog.AddToLog(DeviceType + DeviceID, "Network key authentication failed", (int)Global.LogType.PROBEInfo);
            }
        }

        /// <summary>
        /// A ping is the router's own only if both its MAC and IP are the router's. A reply then
        /// ends the exchange with Success, and a request is answered through CreatePingReply.
        /// </summary>
        public void ProcessPingPacket(Packet pPacket, int pSourceCable)
        {
            // calling a ping request from my mac address with my ip address
            if (pPacket.DestinationMAC == macAddress && pPacket.DestinationIP == ipAddress)
                if (pPacket.MessageType == (int)Global.MessageType.ReplyMsg) //ping reply packet from other device
                {
                    ActivityLog.AddToLog(DeviceType + " " + DeviceID, "Received ICMP (Ping) reply packet from " + pPacket.SourceIP, (int)Global.LogType.ICMPInfo);
                    pPacket.Success = true;
                }
                else //ping request packet from other device
                    CreatePingReply(pPacket, pSourceCable);
            else //broadcast ping packet
                if (pPacket.MessageType == (int)Global.MessageType.ReplyMsg)
                {
                    // A reply addressed elsewhere goes to every associated station, whatever its
                    // destination IP, and to every cabled port except the source.
                    for (int i = 0; i < Global.MAX_WIRELESSWS; i++)
                        if (WirelessWSConnected(i) != -1)
                            Global.oWirelessWS[i].ReceivePacket(pPacket, "");
                    SendToAllPorts(pPacket, pSourceCable);
                }
                else
                {
                    // A request addressed elsewhere is flooded on the cables and, over the air,
                    // reaches only the station recorded with its destination IP; see
                    // SendToAllWirelessWS.
                    SendToAllPorts(pPacket, pSourceCable);
                    SendToAllWirelessWS(pPacket, pSourceCable);
                }
        }

        /// <summary>
        /// Turns the request into a reply in place. The route lookup runs before MessageType
        /// becomes ReplyMsg, so for a SendMsg request CheckRoutingTable keys on DestinationIP,
        /// which now holds the original sender. A found route only permits the reply: it goes back
        /// through incommingPort, not outgoingPort. With no route, the request is dropped after a
        /// log entry and Success is left as it was.
        /// </summary>
        public void CreatePingReply(Packet pPacket, int pSourceCable)
        {
            ActivityLog.AddToLog(DeviceType + " " + DeviceID, "Preparing to send ICMP (Ping) reply packet", (int)Global.LogType.ICMPInfo);
            pPacket.DestinationMAC = pPacket.SourceMAC;
            pPacket.DestinationIP = pPacket.SourceIP;
            if (CheckRoutingTable(pPacket))
            {
                if (incommingPort != -1 && ipAddress != "")
                    ActivityLog.AddToLog(DeviceType + " " + DeviceID, "Send ICMP (Ping) reply packet" + Environment.NewLine +
                        "ICMP Layer" + Environment.NewLine +
                        "Type: 8 (echo reply), Code: 0" + Environment.NewLine +
                        "IP Layer" + Environment.NewLine +
                        "Protocol: 0x01 (ICMP), Header Length: 20" + Environment.NewLine +
                        "Header Checksum: " + CustomFunction.GetRandomChecksum() + ", Time To Live: " + pPacket.TimeToLive + Environment.NewLine +
                        "Source IP: " + ipAddress + Environment.NewLine +
                        "Destination IP: " + pPacket.SourceIP + Environment.NewLine +
                        "Ethernet Layer" + Environment.NewLine +
                        "Type: 0x0800 (IP)" + Environment.NewLine +
                        "Source: " + macAddress + Environment.NewLine +
                        "Destination: " + pPacket.SourceMAC, (int)Global.LogType.ICMPInfo);
                else
                    ActivityLog.AddToLog(DeviceType + " " + DeviceID, "Send ICMP (Ping) reply packet" + Environment.NewLine +
                        "ICMP Layer" + Environment.NewLine +
                        "Type: 8 (echo reply), Code: 0" + Environment.NewLine +
                        "IP Layer" + Environment.NewLine +
                        "Protocol: 0x01 (ICMP), Header Length: 20" + Environment.NewLine +
                        "Header Checksum: " + CustomFunction.GetRandomChecksum() + ", Time To Live: " + pPacket.TimeToLive + Environment.NewLine +
                        "Source IP: " + ipAddress + Environment.NewLine +
                        "Destination IP: " + pPacket.SourceIP + Environment.NewLine +
                        "Ethernet Layer" + Environment.NewLine +
                        "Type: 0x0800 (IP)" + Environment.NewLine +
                        "Source: " + macAddress + Environment.NewLine +
                        "Destination: " + pPacket.SourceMAC, (int)Global.LogType.ICMPInfo);

                // TimeToLive is reset to 128 for the reply, and the source becomes the router's
                // own address whichever branch runs.
                pPacket.TimeToLive = 128;
                if (incommingPort != -1 && ipAddress != "")
                {
                    pPacket.SourceIP = this.IPAddress;
                    pPacket.SourceMAC = this.macAddress;
                }
                else
                {
                    pPacket.SourceIP = ipAddress;
                    pPacket.SourceMAC = macAddress;
                }
                pPacket.MessageType = (int)Global.MessageType.ReplyMsg;
                if (incommingPort != -1)
                    DeliveryPacketToNode(pPacket, incommingPort);
                else
                {
                    // Port -1 means the request came through the air; the reply then goes to every
                    // non-null station in Global.oWirelessWS, associated or not.
                    for (int i = 0; i < Global.MAX_WIRELESSWS; i++)
                        if (Global.oWirelessWS[i] != null)
                            Global.oWirelessWS[i].ReceivePacket(pPacket, "");
                }
            }
            else
            {
                //Transmission failed, no route to host
                ActivityLog.AddToLog(DeviceType + " " + DeviceID, "Transmission failed! No route to host", (int)Global.LogType.RouteInfo);
            }
        }

        // Check routing table for the best route
        public bool CheckRoutingTable(Packet pPacket)
        {
            // Finds a route and leaves its results in pPacket.GatewayIP and outgoingPort. The
            // lookup key is a network ID worked out with the router's own subnetMask, not each
            // route's netmask, and it must equal a route's Destination exactly as text. A SendMsg
            // packet is keyed by DestinationIP, any other by SourceIP. The first matching slot
            // wins.
            bool routeExist = false;
            // GatewayIP is cleared first, so it is empty afterwards when the next hop is the
            // destination itself or when no route was found.
            pPacket.GatewayIP = "";
            string dest;
            if (pPacket.DestinationIP.Substring(0, 4) == "127.")
                dest = "127.0.0.0";
            else
                if (pPacket.MessageType == (int)Global.MessageType.SendMsg) // ARP Request
                    dest = CustomFunction.CalculateNetworkID(pPacket.DestinationIP, subnetMask);
                else
                    dest = CustomFunction.CalculateNetworkID(pPacket.SourceIP, subnetMask);
            for (int i = 0; i < Global.MAX_ROUTE_ENTRIES; i++)
            {
                if (RouteTable[i].Destination == dest)
                {
                    ActivityLog.AddToLog(DeviceType + " " + DeviceID, "Route found in the routing table" + Environment.NewLine +
                        RouteTable[i].Destination + " | " + RouteTable[i].Netmask + " | " + RouteTable[i].Gateway + " | " + RouteTable[i].Interface, (int)Global.LogType.RouteInfo);
                    // A gateway equal to the router's own IP, as in the connected route from
                    // SetIPAddress, means direct delivery, so GatewayIP stays empty.
                    if (RouteTable[i].Gateway != ipAddress)
                        pPacket.GatewayIP = RouteTable[i].Gateway;
                    outgoingPort = GetOutgoingPort(RouteTable[i].Interface);
                    routeExist = true;
                    break;
                }
                // The default-route test sits inside the same pass, after the exact-match test for
                // each slot. The default route in slot MAX_WIRELESSROUTER_PORTS - 1 is therefore
                // taken only when no slot, higher ones included, holds the destination's network.
                if (RouteTable[i].Destination == "0.0.0.0" && RouteTable[i].Netmask == "0.0.0.0" && Array.FindIndex(RouteTable, lRoute => lRoute.Destination == dest) == -1)
                {
                    ActivityLog.AddToLog(DeviceType + " " + DeviceID, "Route found in the routing table" + Environment.NewLine +
                        RouteTable[i].Destination + " | " + RouteTable[i].Netmask + " | " + RouteTable[i].Gateway + " | " + RouteTable[i].Interface, (int)Global.LogType.RouteInfo);
                    // A default-route hit always sets GatewayIP, even when that gateway is the
                    // router itself.
                    pPacket.GatewayIP = RouteTable[i].Gateway;
                    outgoingPort = GetOutgoingPort(RouteTable[i].Interface);
                    routeExist = true;
                    break;
                }
            }
            // When no route matches, outgoingPort keeps whatever an earlier packet left in it.
            return routeExist;

        }

        // ARP Packet
        public void ProcessArpPacket(Packet pPacket, int pSourceCable)
        {
            //if destination ip address = this hosts ip address
            if (pPacket.DestinationIP == ipAddress)
                if (pPacket.MessageType == (int)Global.MessageType.ReplyMsg) // Arp Reply
                {
                    // An ARP packet is for the router when its DestinationIP is the router's,
                    // whatever its MAC, since requests carry the broadcast MAC. A reply records
                    // the sender in a cache and sets Success on the packet.
                    ActivityLog.AddToLog(DeviceType + " " + DeviceID, "Received ARP_REPLY packet from " + pPacket.SourceIP, (int)Global.LogType.ARPInfo);
                    // Senders on a cable, while the router has an IP, go into ArpTable; wireless
                    // senders, or any sender while the router has no IP, go into
                    // WirelessWSArpTable.
                    if (incommingPort != -1 && ipAddress != "")
                        AddToARPTable(incommingPort, pPacket.SourceIP, pPacket.SourceMAC, "dynamic");
                    else
                        AddToARPTable(pPacket.SourceIP, pPacket.SourceMAC, "dynamic");
                    pPacket.Success = true;
                }
                else // Arp Request
                {
                    ActivityLog.AddToLog(DeviceType + " " + DeviceID, "Received ARP_REQUEST packet from " + pPacket.SourceIP, (int)Global.LogType.ARPInfo);
                    if (incommingPort != -1 && ipAddress != "")
                        AddToARPTable(incommingPort, pPacket.SourceIP, pPacket.SourceMAC, "dynamic");
                    else
                        AddToARPTable(pPacket.SourceIP, pPacket.SourceMAC, "dynamic");
                    ActivityLog.AddToLog(DeviceType + " " + DeviceID, "Sending ARP_REPLY" + Environment.NewLine +
                                            "Hard size = 6, Prot Size = 4, Opcode = 2" + Environment.NewLine +
                                            "Hard Type = 1, Prot Type = 0x0800" + Environment.NewLine +
                                            "Source MAC: " + macAddress + Environment.NewLine +
                                            "Source IP: " + ipAddress + Environment.NewLine +
                                            "Destination MAC: FF-FF-FF-FF-FF-FF" + Environment.NewLine +
                                            "Destination IP: " + pPacket.DestinationIP, (int)Global.LogType.ARPInfo);
                    // The request becomes the reply in place. DestinationIP and DestinationMAC
                    // must take the sender's values before SourceIP and SourceMAC are overwritten
                    // with the router's, so this order has to stay.
                    pPacket.DestinationIP = pPacket.SourceIP;
                    pPacket.DestinationMAC = pPacket.SourceMAC;
                    pPacket.SourceIP = ipAddress;
                    pPacket.SourceMAC = macAddress;
                    pPacket.MessageType = (int)Global.MessageType.ReplyMsg;
                    // A cabled request is answered on its arrival port. A wireless one is answered
                    // to every station object and also flooded on all cabled ports except
                    // pSourceCable.
                    if (incommingPort != -1)
                        DeliveryPacketToNode(pPacket, incommingPort);
                    else
                    {
                        for (int i = 0; i < Global.MAX_WIRELESSWS; i++)
                            if (Global.oWirelessWS[i] != null)
                                Global.oWirelessWS[i].ReceivePacket(pPacket, "");
                        SendToAllPorts(pPacket, pSourceCable);
                    }
                }
            else //if destination ip address not equal to this hosts ip address
                if (pPacket.MessageType == (int)Global.MessageType.ReplyMsg) //if this is an ARP Reply
                {
                    // An ARP reply for another host goes to every associated station and to every
                    // cabled port except the source. A request for another host is flooded on the
                    // cables and passed to the station recorded with that IP.
                    for (int i = 0; i < Global.MAX_WIRELESSWS; i++)
                        if (WirelessWSConnected(i) != -1) 
                            Global.oWirelessWS[i].ReceivePacket(pPacket, "");
                    SendToAllPorts(pPacket, pSourceCable);
                }
                else //if this is an ARP Request
                {
                    SendToAllPorts(pPacket, pSourceCable);
                    SendToAllWirelessWS(pPacket, pSourceCable);
                }
        }

        /// <summary>
        /// Sorts a TCP connection packet by its MAC first. Addressed to both the router's MAC and
        /// IP, it is logged and answered through CreateTCPReply, request or reply alike. Addressed
        /// to the router's MAC only, the router is the next hop and forwards it: route, resolve the
        /// next hop's MAC, count TimeToLive down and send by outgoingPort. With any other MAC it is
        /// flooded to the cabled ports except the source, never to stations.
        /// </summary>
        public void ProcessTCPConnection(Packet pPacket, int pSourceCable)
        {
            //this packet has reached its origin
            if (pPacket.DestinationMAC == macAddress)
                if (pPacket.DestinationIP == ipAddress)
                {
                    if (pPacket.MessageType == (int)Global.MessageType.ReplyMsg) //TCP reply
                    {
                        ActivityLog.AddToLog(DeviceType + " " + DeviceID, "Received TCP reply from " + pPacket.SourceIP, (int)Global.LogType.TCPInfo);
                        pPacket.Success = true;
                    }
                    else //TCP request
                    {
                        ActivityLog.AddToLog(DeviceType + " " + DeviceID, "TCP Persistent Connection established " + pPacket.SourceIP, (int)Global.LogType.TCPInfo);
                    }
                    CreateTCPReply(pPacket);
                }                        
                else //packet is not destined for this router
                {
                    if (pPacket.MessageType == (int)Global.MessageType.ReplyMsg) //TCP Reply
                    {
                        ActivityLog.AddToLog(DeviceType + " " + DeviceID, "Received TCP reply from " + pPacket.SourceIP, (int)Global.LogType.TCPInfo);
                        pPacket.Success = true;
                    }
                    else //TCP request
                    {
                        ActivityLog.AddToLog(DeviceType + " " + DeviceID, "Received TCP reply from " + pPacket.SourceIP, (int)Global.LogType.TCPInfo);
                    }
                    if (CheckRoutingTable(pPacket))
                    {
                        // The next hop is the route's gateway when CheckRoutingTable set one,
                        // otherwise the final destination; CheckARPTable then writes that hop's
                        // MAC into DestinationMAC.
                        string destination;
                        if (pPacket.GatewayIP != "")
                            destination = pPacket.GatewayIP;
                        else
                            destination = pPacket.DestinationIP;
                        if (CheckARPTable(pPacket, destination))
                        {
                            // TimeToLive is counted down only after a MAC is found, and reaching
                            // zero drops the packet with no log and no change to Success. A packet
                            // arriving with 1 stops here, while one arriving with 2 leaves with 1.
                            pPacket.TimeToLive -= 1;
                            if (pPacket.TimeToLive <= 0)
                                return;
                            // Only the source MAC becomes the router's; SourceIP stays the
                            // originator's.
                            pPacket.SourceMAC = macAddress;
                            ActivityLog.AddToLog(DeviceType + " " + DeviceID, "Sending TCP request" + Environment.NewLine +
                                                "Source IP: " + pPacket.SourceIP + Environment.NewLine +
                                                "Destination IP: " + pPacket.DestinationIP + Environment.NewLine +
                                                "Source address: " + pPacket.SourceMAC + Environment.NewLine +
                                                "Destination address: " + pPacket.DestinationMAC, (int)Global.LogType.TCPInfo);
                            
                            DeliveryPacketToNode(pPacket, outgoingPort);
                        }
                        else
                            ActivityLog.AddToLog(DeviceType + " " + DeviceID, "Unable to determine destination MAC address - " + destination, (int)Global.LogType.ARPInfo);
                    }
                    else
                    {
                        pPacket.Success = false; ActivityLog.AddToLog(DeviceType + " " + DeviceID, "Transmission failed!, route not found", (int)Global.LogType.RouteInfo);
                    }
                }
                
            else //forward this packet to all ports
            {
                    // A MAC other than the router's means the router is not the next hop, so the
                    // packet goes to the cabled ports only.
                    SendToAllPorts(pPacket, pSourceCable);
            }
        }

        // Received TCP reply packet from the destination address or Gateway
        public void CreateTCPReply(Packet pPacket)
        {
            // Turns the packet around toward its sender and answers from the router's address.
            // Unlike CreatePingReply, the reply leaves by outgoingPort from the route lookup. No
            // ARP lookup is made: the destination MAC is simply the sender's MAC as received.
            ActivityLog.AddToLog(DeviceType + " " + DeviceID, "Received TCP request from " + pPacket.SourceIP, (int)Global.LogType.TCPInfo);
            ActivityLog.AddToLog(DeviceType + " " + DeviceID, "Preparing to establish TCP connection", (int)Global.LogType.TCPInfo);
            pPacket.DestinationMAC = pPacket.SourceMAC;
            pPacket.DestinationIP = pPacket.SourceIP;
            if (CheckRoutingTable(pPacket))
            {
                ActivityLog.AddToLog(DeviceType + " " + DeviceID, "Sending TCP reply to " + pPacket.DestinationIP + " from " + pPacket.SourceIP, (int)Global.LogType.TCPInfo);
                pPacket.SourceIP = ipAddress;
                pPacket.SourceMAC = macAddress;
                pPacket.MessageType = (int)Global.MessageType.ReplyMsg;
                DeliveryPacketToNode(pPacket, outgoingPort);
            }
            else//Transmission failed, no route to Host
                ActivityLog.AddToLog(DeviceType + " " + DeviceID, "Transmission failed! No route to host", (int)Global.LogType.RouteInfo);
        }

        /// <summary>
        /// Sending packet to connected wireless client
        /// </summary>
        /// <param name="pPacket"></param>
        private void SendToAllWirelessWS(Packet pPacket, int pSourceCable)
        {
            for (int i = 0; i < Global.MAX_WIRELESSWS; i++)
            {
                if (WirelessWSConnected(i) != -1 && GetWirelessMACTableIP(i) == pPacket.DestinationIP)
                    Global.oWirelessWS[i].ReceivePacket(pPacket, pSourceCable);
            }
        }

        /// <summary>
        /// Sending packet to all connected device 
        /// </summary>
        /// <param name="pPacket"></param>
        private void SendToAllPorts(Packet pPacket, int pSourceCable)
        {
            // The log wording depends only on whether DestinationMAC is the broadcast address;
            // delivery is the same either way.
            if (pPacket.DestinationMAC != "FF-FF-FF-FF-FF-FF")
                ActivityLog.AddToLog(DeviceType + " " + DeviceID, "Unable to locate destination MAC Address in memory table" + Environment.NewLine + "forward packet to all ports", (int)Global.LogType.SwitchInfo);
            else
                ActivityLog.AddToLog(DeviceType + " " + DeviceID, "Broadcast detected, forward packet to all ports", (int)Global.LogType.SwitchInfo);
            // Every cabled port except the one holding pSourceCable gets the packet through
            // DeliveryPacketToNode in turn, and each receiver finishes its handling before the
            // next port is served.
            for (int i = 0; i < Global.MAX_WIRELESSROUTER_PORTS; i++)
                if (GetCableID(i) != pSourceCable && GetCableID(i) != -1)
                    DeliveryPacketToNode(pPacket, i);
        }

        // DHCP Packet
        public void ProcessDHCPPacket(Packet pPacket, int pSourceCable)
        {
            // DHCP is answered only while enableDHCPService is true, and only for DHCP_DISCOVER
            // and DHCP_REQUEST; other DHCPType values are dropped silently. Both answers are
            // broadcast replies with Success set. They go to station pSourceCable when the
            // packet's SSID is "DHCP", otherwise out of the arrival port.
            if (enableDHCPService)
                if (pPacket.DHCPType == "DHCP_DISCOVER")
                {
                    ActivityLog.AddToLog(DeviceType + " " + DeviceID, "DHCP Discover broadcast packet received", (int)Global.LogType.DHCPInfo);
                    // RetrieveDHCPIP writes the offered address and options into the packet before
                    // the log below prints them.
                    RetrieveDHCPIP(pPacket);
                    ActivityLog.AddToLog(DeviceType + " " + DeviceID, "Sending DHCP Offer packet" + Environment.NewLine +
                        "Bootstrap Layer" + Environment.NewLine +
                        "Opcode: 2 (Boot Reply)" + Environment.NewLine +
                        "Client IP Address: 0.0.0.0" + Environment.NewLine +
                        "Client Hardware: " + pPacket.DHCPClientMAC + Environment.NewLine +
                        "Your IP Address: " + pPacket.DHCPIPAddress + Environment.NewLine +
                        "Option -> SubnetMask: " + pPacket.DHCPSubnet + Environment.NewLine +
                        "Option -> Router: " + pPacket.GatewayIP + Environment.NewLine +
                        "Option -> Domain Name: " + pPacket.DHCPDomainName + Environment.NewLine +
                        "Option -> Name Server: " + pPacket.DHCPPrimaryDNS + ", " + pPacket.DHCPSecondaryDNS + Environment.NewLine +
                        "Lease Time: 7 days" + Environment.NewLine +
                        "Server Identifier: " + pPacket.DHCPServer + Environment.NewLine +
                        "UDP Layer" + Environment.NewLine +
                        "Source Port: 67" + Environment.NewLine +
                        "Destination Port: 68" + Environment.NewLine +
                        "IP Layer" + Environment.NewLine +
                        "Protocol: 0x11 (UDP)" + Environment.NewLine +
                        "Source IP: " + IPAddress + Environment.NewLine +
                        "Destination: 255.255.255.255" + Environment.NewLine +
                        "Ethernet Layer" + Environment.NewLine +
                        "Source: " + MACAddress + Environment.NewLine +
                        "Destination: FF-FF-FF-FF-FF-FF", (int)Global.LogType.DHCPInfo);
                    pPacket.SourceMAC = MACAddress;
                    pPacket.SourceIP = IPAddress;
                    pPacket.DestinationMAC = "FF-FF-FF-FF-FF-FF";
                    pPacket.DestinationIP = "255.255.255.255";
                    pPacket.MessageType = (int)Global.MessageType.ReplyMsg;
                    pPacket.Success = true;

                    // SSID "DHCP" marks a wireless client; pSourceCable is then its index in
                    // Global.oWirelessWS, not a cable ID.
                    if (pPacket.SSID == "DHCP")
                        Global.oWirelessWS[pSourceCable].ReceivePacket(pPacket, "");
                    else
                        DeliveryPacketToNode(pPacket, incommingPort);
                }
                else if (pPacket.DHCPType == "DHCP_REQUEST")
                {
                    ActivityLog.AddToLog(DeviceType + " " + DeviceID, "DHCP Request broadcast packet received", (int)Global.LogType.DHCPInfo);
                    ActivityLog.AddToLog(DeviceType + " " + DeviceID, "Sending DHCP Ack packet" + Environment.NewLine +
                        "Bootstrap Layer" + Environment.NewLine +
                        "Opcode: 2 (Boot Reply)" + Environment.NewLine +
                        "Client IP Address: 0.0.0.0" + Environment.NewLine +
                        "Client Hardware: " + pPacket.DHCPClientMAC + Environment.NewLine +
                        "Your IP Address: " + pPacket.DHCPIPAddress + Environment.NewLine +
                        "Option -> SubnetMask: " + pPacket.DHCPSubnet + Environment.NewLine +
                        "Option -> Router: " + pPacket.GatewayIP + Environment.NewLine +
                        "Option -> Domain Name: " + pPacket.DHCPDomainName + Environment.NewLine +
                        "Option -> Name Server: " + pPacket.DHCPPrimaryDNS + ", " + pPacket.DHCPSecondaryDNS + Environment.NewLine +
                        "Lease Time: 7 days" + Environment.NewLine +
                        "Server Identifier: " + pPacket.DHCPServer + Environment.NewLine +
                        "UDP Layer" + Environment.NewLine +
                        "Source Port: 67" + Environment.NewLine +
                        "Destination Port: 68" + Environment.NewLine +
                        "IP Layer" + Environment.NewLine +
                        "Protocol: 0x11 (UDP)" + Environment.NewLine +
                        "Source IP: " + IPAddress + Environment.NewLine +
                        "Destination: 255.255.255.255" + Environment.NewLine +
                        "Ethernet Layer" + Environment.NewLine +
                        "Source: " + MACAddress + Environment.NewLine +
                        "Destination: FF-FF-FF-FF-FF-FF", (int)Global.LogType.DHCPInfo);
                    // The request is not checked against the pool again: the address in
                    // DHCPIPAddress is recorded as leased to DHCPClientMAC as given.
                    RecordIPLease(pPacket);
                    pPacket.SourceMAC = MACAddress;
                    pPacket.SourceIP = IPAddress;
                    pPacket.DestinationMAC = "FF-FF-FF-FF-FF-FF";
                    pPacket.DestinationIP = "255.255.255.255";
                    pPacket.MessageType = (int)Global.MessageType.ReplyMsg;
                    pPacket.Success = true;
                    if (pPacket.SSID == "DHCP")
                        Global.oWirelessWS[pSourceCable].ReceivePacket(pPacket, "");
                    else
                        DeliveryPacketToNode(pPacket, incommingPort);
                }
        }

        /// <summary>
        /// Nothing happens when the port has no cable. The packet is handed to the device at the
        /// far end of the cable, chosen by its type. A device that is switched off gets a
        /// failure log instead. Node types not listed here drop the packet without a log entry.
        /// </summary>
        public void DeliveryPacketToNode(Packet pPacket, int pOutPort)
        {
            // Port -1 is the air: the packet goes to the connected station holding its destination IP.
            if (pOutPort == -1)
            {
                SendToAllWirelessWS(pPacket, pOutPort);
                return;
            }
            // Cable IDs index Global.oCable directly; an empty port ends delivery quietly.
            if (GetCableID(pOutPort) == -1) return;
            string nodeType = Global.oCable[GetCableID(pOutPort)].NodeToType;
            int nodeID = Global.oCable[GetCableID(pOutPort)].NodeToID;
            // A cable drawn to this router has the router at its "to" end: the receiver is then
            // the device at the "from" end.
            if (nodeType == DeviceType && nodeID == DeviceID)
            {
                nodeType = Global.oCable[GetCableID(pOutPort)].NodeFromType;
                nodeID = Global.oCable[GetCableID(pOutPort)].NodeFromID;
            }
            // Each case hands the packet to the device at index nodeID in that type's Global
            // array, passing the cable ID rather than the port number as its source cable. The
            // receiver's handling runs to its end before this call returns.
            switch (nodeType)
            {
                case "HostPC":
                    if (Global.oHostPC[nodeID].DeviceOn)
                        Global.oHostPC[nodeID].ReceivePacket(pPacket, GetCableID(pOutPort));
                    else //Transmission failed, destination is off
                        ActivityLog.AddToLog(DeviceType + " " + DeviceID, "Transmission failed!, " + Global.oHostPC[nodeID].ComputerName + " is off", Global.ACTIVITY_IMPORTANT);
                    break;

                case "DNSServer":
                    if (Global.oDNSServer[nodeID].DeviceOn)
                        Global.oDNSServer[nodeID].ReceivePacket(pPacket, GetCableID(pOutPort));
                    else //Transmission failed, destination is off
                        ActivityLog.AddToLog(DeviceType + " " + DeviceID, "Transmission failed!, " + Global.oDNSServer[nodeID].ComputerName + " is off", Global.ACTIVITY_IMPORTANT);
                    break;

                case "DHCPServer":
                    if (Global.oDHCPServer[nodeID].DeviceOn)
                        Global.oDHCPServer[nodeID].ReceivePacket(pPacket, GetCableID(pOutPort));
                    else //Transmission failed, destination is off
                        ActivityLog.AddToLog(DeviceType + " " + DeviceID, "Transmission failed!, " + Global.oDHCPServer[nodeID].ComputerName + " is off", Global.ACTIVITY_IMPORTANT);
                    break;

                case "HTTPServer":
                    if (Global.oHTTPServer[nodeID].DeviceOn)
                        Global.oHTTPServer[nodeID].ReceivePacket(pPacket, GetCableID(pOutPort));
                    else //Transmission failed, destination is off
                        ActivityLog.AddToLog(DeviceType + " " + DeviceID, "Transmission failed!, " + Global.oHTTPServer[nodeID].ComputerName + " is off", Global.ACTIVITY_IMPORTANT);
                    break;

                case "SMTPServer":
                    if (Global.oSMTPServer[nodeID].DeviceOn)
                        Global.oSMTPServer[nodeID].ReceivePacket(pPacket, GetCableID(pOutPort));
                    else //Transmission failed, destination is off
                        ActivityLog.AddToLog(DeviceType + " " + DeviceID, "Transmission failed!, " + Global.oSMTPServer[nodeID].ComputerName + " is off", Global.ACTIVITY_IMPORTANT);
                    break;

                case "Switch":
                    if (Global.oSwitch[nodeID].DeviceOn)
                        Global.oSwitch[nodeID].ReceivePacket(pPacket, GetCableID(pOutPort));
                    else //Transmission failed, destination is off
                        ActivityLog.AddToLog(DeviceType + " " + DeviceID, "Transmission failed!, " + Global.oSwitch[nodeID].DeviceType + " " + Global.oSwitch[nodeID].DeviceID + " is off", Global.ACTIVITY_IMPORTANT);
                    break;

                case "Router":
                    if (Global.oRouter[nodeID].DeviceOn)
                        Global.oRouter[nodeID].ReceivePacket(pPacket, GetCableID(pOutPort));
                    else //Transmission failed, destination is off
                        ActivityLog.AddToLog(DeviceType + " " + DeviceID, "Transmission failed!, " + Global.oRouter[nodeID].DeviceType + " " + Global.oRouter[nodeID].DeviceID + " is off", Global.ACTIVITY_IMPORTANT);
                    break;

                case "Proxy":
                    if (Global.oHTTPIntermediaryProxy[nodeID].DeviceOn)
                        Global.oHTTPIntermediaryProxy[nodeID].ReceivePacket(pPacket, GetCableID(pOutPort));
                    else // Transmission failed, destination is off
                        ActivityLog.AddToLog(DeviceType + " " + DeviceID, "Transmission failed!, " + Global.oHTTPIntermediaryProxy[nodeID].ComputerName + " is off", Global.ACTIVITY_IMPORTANT);
                    break;

                case "Gateway":
                    if (Global.oHTTPIntermediaryGateway[nodeID].DeviceOn)
                        Global.oHTTPIntermediaryGateway[nodeID].ReceivePacket(pPacket, GetCableID(pOutPort));
                    else //Transmission failed, destination is off
                        ActivityLog.AddToLog(DeviceType + " " + DeviceID, "Transmission failed!, " + Global.oHTTPIntermediaryGateway[nodeID].ComputerName + " is off", Global.ACTIVITY_IMPORTANT);
                    break;
                    
                // A switched-off firewall is logged under DeviceType alone, without the router's
                // ID.
                case "Firewall":
                    if (Global.oFirewall[nodeID].DeviceOn)
                        Global.oFirewall[nodeID].ReceivePacket(pPacket, GetCableID(pOutPort));
                    else //Transmission failed, destination is off
                        ActivityLog.AddToLog(DeviceType, "Transmission failed!, Firewall " + Global.oFirewall[nodeID].DeviceID + " is off", Global.ACTIVITY_IMPORTANT);
                    break;
            }
        }

        // DNS Query
        public void ProcessDNSQuery(Packet pPacket, int pSourceCable)
        {
            // The router resolves no names: a DNS packet addressed to its MAC and IP is logged and
            // discarded with Success false. Any other DNS packet is flooded on the cabled ports
            // and passed to the station recorded with its destination IP.
            if (pPacket.DestinationMAC == macAddress && pPacket.DestinationIP == ipAddress)
            {
                if (pPacket.MessageType == (int)Global.MessageType.ReplyMsg) //dns reply packet from other device
                    ActivityLog.AddToLog(DeviceType + " " + DeviceID, "Received UDP (DNS) reply packet from " + pPacket.SourceIP, (int)Global.LogType.DNSInfo);
                else //dns request packet from other device
                    ActivityLog.AddToLog(DeviceType + " " + DeviceID, "Received UDP (DNS) request packet from " + pPacket.SourceIP, (int)Global.LogType.DNSInfo);
                ActivityLog.AddToLog(DeviceType + " " + DeviceID, "Discard UDP (DNS) packet - router is unable to resolve hostnames", (int)Global.LogType.DNSInfo);
                pPacket.Success = false;
            }
            else //broadcast a DNS packet
            {
                SendToAllPorts(pPacket, pSourceCable);
                SendToAllWirelessWS(pPacket, pSourceCable);
            }
        }

        private void RetrieveDHCPIP(Packet pPacket)
        {
            // Fills pPacket with the first free pool address and the configured options. The pool
            // runs from the last octet of DHCPStartIP to the last octet of DHCPEndIP, and the
            // first three octets come from DHCPEndIP alone. Each bound must split into at least
            // four dot-separated parts with a numeric fourth part, otherwise the index or
            // Convert.ToInt32 throws.
            string[] startOctets = DHCPStartIP.Split('.');
            string[] endOctets = DHCPEndIP.Split('.');
            int start = Convert.ToInt32(startOctets[3]), end = Convert.ToInt32(endOctets[3]);
            string ipBase = endOctets[0] + "." + endOctets[1] + "." + endOctets[2] + ".";
            DateTime leaseDate = DateTime.Now;
            string currentDate = leaseDate.ToLongDateString() + " " + leaseDate.ToLongTimeString();
            // Both dates are local time written as long date plus long time in the current
            // culture; expiry is exactly seven days after the lease date. Neither is parsed back
            // here.
            leaseDate = leaseDate.AddDays(7);
            string expiryDate = leaseDate.ToLongDateString() + " " + leaseDate.ToLongTimeString();

            for (int i = start; i <= end; i++)
            {
                string clientIP = ipBase + i;
                // An address is free unless a lease holds it for a different MAC, checked against
                // the packet's SourceMAC, so a client's own lease does not block it.
                if (!CheckIPTaken(clientIP, pPacket.SourceMAC))
                {
                    pPacket.DHCPIPAddress = clientIP;
                    break;
                }
            }
            if (pPacket.DHCPIPAddress == "")
            {
                ActivityLog.AddToLog(DeviceType + " " + DeviceID, "No more IP addresses are free for leasing", (int)Global.LogType.DHCPInfo);
                pPacket.DHCPIPAddress = "0.0.0.0";
            }
            pPacket.DHCPSubnet = DHCPSubnet;
            pPacket.DHCPGateway = DHCPGateway;
            pPacket.DHCPPrimaryDNS = DHCPPrimaryDNS;
            pPacket.DHCPSecondaryDNS = DHCPSecondaryDNS;
            pPacket.DHCPDomainName = DHCPDomainName;
            // DHCPServer is the router's own IP at the time of the offer.
            pPacket.DHCPServer = IPAddress;
            pPacket.DHCPLeaseDate = currentDate;
            pPacket.DHCPExpiryDate = expiryDate;
        }

        private bool CheckIPTaken(string pIP, string pMAC)
        {
            for (int i = 0; i < Global.MAX_DHCP_LEASE_ENTRIES; i++)
            {
                if (GetLeaseTableIP(i) == pIP && GetLeaseTableMAC(i) != pMAC)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Refreshes the dates of an existing lease with the same IP and client MAC. Otherwise it
        /// adds a new row and caches the client: in ArpTable for cabled clients, in
        /// WirelessWSArpTable for those marked with SSID "DHCP". A refresh adds no ARP entry. With
        /// the lease table full, the new lease is lost without a message, but the ARP entry is
        /// still added.
        /// </summary>
        private void RecordIPLease(Packet pPacket)
        {
            bool ipTaken = false;
            for (int i = 0; i < Global.MAX_DHCP_LEASE_ENTRIES; i++)
            {
                if (GetLeaseTableIP(i) == pPacket.DHCPIPAddress && GetLeaseTableMAC(i) == pPacket.DHCPClientMAC)
                {
                    ipTaken = true;
                    ModifyLeaseTableEntry(i, pPacket.DHCPIPAddress, pPacket.DHCPClientMAC, pPacket.DHCPLeaseDate, pPacket.DHCPExpiryDate);
                    break;
                }
            }
            if (!ipTaken)
            {
                AddLeaseTableEntry(pPacket.DHCPIPAddress, pPacket.DHCPClientMAC, pPacket.DHCPLeaseDate, pPacket.DHCPExpiryDate);
                if (pPacket.SSID != "DHCP")
                    AddToARPTable(incommingPort, pPacket.DHCPIPAddress, pPacket.DHCPClientMAC, "dynamic");
                else
                    AddToARPTable(pPacket.DHCPIPAddress, pPacket.DHCPClientMAC, "dynamic");
            }
        }

        /// <summary>
        /// Maps a cable ID to the port that holds it; a cable of -1, or one on no port, gives -1,
        /// which the handlers treat as the air.
        /// </summary>
        public int GetIncommingPort(int pSourceCable)
        {
            for (int i = 0; i < Global.MAX_WIRELESSROUTER_PORTS; i++)
                if (GetCableID(i) == pSourceCable && pSourceCable != -1)
                    return i;
            return -1;
        }

        /// <summary>
        /// The router's one address serves every port and the air, so a route through it leaves
        /// by the way the packet came in: its port, or -1 (the air) for a wireless station.
        /// </summary>
        public int GetOutgoingPort(string pPortIP)
        {
            if (ipAddress == pPortIP)
                return incommingPort;
            return -1;
        }

        /// <summary>
        /// Overwrites row pID without checking that it was in use; RecordIPLease uses it to refresh
        /// dates.
        /// </summary>
        public void ModifyLeaseTableEntry(int pID, string pIP, string pMAC, string pDate, string pExpiry)
        {
            leaseTable[pID, 0] = pIP;
            leaseTable[pID, 1] = pMAC;
            leaseTable[pID, 2] = pDate;
            leaseTable[pID, 3] = pExpiry;
        }

        /// <summary>
        /// Takes the first row whose IP column is empty; with no empty row, the entry is dropped
        /// silently. Duplicates are not checked here.
        /// </summary>
        public void AddLeaseTableEntry(string pIP, string pMAC, string pDate, string pExpiry)
        {
            for (int i = 0; i < Global.MAX_DHCP_LEASE_ENTRIES; i++)
            {
                if (leaseTable[i, 0] == "")
                {
                    leaseTable[i, 0] = pIP;
                    leaseTable[i, 1] = pMAC;
                    leaseTable[i, 2] = pDate;
                    leaseTable[i, 3] = pExpiry;
                    break;
                }
            }
        }

        /// <summary>
        /// Empties row pID so AddLeaseTableEntry can reuse it.
        /// </summary>
        public void DeleteLeaseTableEntry(int pID)
        {
            leaseTable[pID, 0] = "";
            leaseTable[pID, 1] = "";
            leaseTable[pID, 2] = "";
            leaseTable[pID, 3] = "";
        }

        /// <summary>
        /// Wireless-client columns are 0 device name, 1 IP, 2 MAC and 3 ID. The client goes into
        /// the row of its ID, its index in Global.oWirelessWS, which WirelessWSConnected,
        /// SendToAllWirelessWS and ConnectedWirelessWS read as the same index.
        /// </summary>
        public void AddWirelessClientMACEntry(string pDeviceName, string pIP, string pMAC, string pID)
        {
            // pID must parse as an integer, or Convert.ToInt32 throws; a value outside the table
            // writes nothing. Any existing row for that ID is overwritten.
            for (int i = 0; i < Global.MAX_WIRELESS_ROUTER_ENTRIES; i++)
            {
                if (i == Convert.ToInt32(pID))
                {
                    wirelessMACTable[i, 0] = pDeviceName;
                    wirelessMACTable[i, 1] = pIP;
                    wirelessMACTable[i, 2] = pMAC;
                    wirelessMACTable[i, 3] = pID;
                    break;
                }
            }
        }

        /// <summary>
        /// Returns the stored ID of row pID when the station object exists and the row has an IP,
        /// else -1. A row with a name but no IP counts as associated for IsWirelessConnected and
        /// DeviceOnChanged, but not as connected here. pID must be a valid index for both
        /// Global.oWirelessWS and the client table.
        /// </summary>
        public int WirelessWSConnected(int pID)
        {
            if (Global.oWirelessWS[pID] != null)
                if (wirelessMACTable[pID, 1] != "")
                {
                    return Convert.ToInt32(wirelessMACTable[pID, 3]);
                }
                else
                    return -1;
            else
                return -1;
        }

        /// <summary>
        /// Clears the first row whose name matches and returns 1; with no match, it shows a message
        /// box and returns 0. The station itself is not told.
        /// </summary>
        public int DeleteWirelessClientTableEntry(string pDeviceName)
        {
            for (int i = 0; i < Global.MAX_WIRELESS_ROUTER_ENTRIES; i++)
            {
                if (wirelessMACTable[i, 0] == pDeviceName)
                {
                    wirelessMACTable[i, 0] = "";
                    wirelessMACTable[i, 1] = "";
                    wirelessMACTable[i, 2] = "";
                    wirelessMACTable[i, 3] = "";
                    return 1;
                }
            }
            MessageBox.Show("Wireless Client does not exist in Client MAC Table");
            return 0;
        }

        /// <summary>
        /// Clears row pID without checking it; an out-of-range pID throws.
        /// </summary>
        public void DeleteWirelessClientTableEntry(int pID)
        {
            wirelessMACTable[pID, 0] = "";
            wirelessMACTable[pID, 1] = "";
            wirelessMACTable[pID, 2] = "";
            wirelessMACTable[pID, 3] = "";
        }

        /// <summary>
        /// Clears the first lease row holding pIP and returns 1, otherwise shows a message box and
        /// returns 0. Only the first Global.MAX_WIRELESS_ROUTER_ENTRIES rows of the lease table are
        /// scanned.
        /// </summary>
        public int DeleteWirelessLeaseTableEntry(string pIP)
        {
            for (int i = 0; i < Global.MAX_WIRELESS_ROUTER_ENTRIES; i++)
            {
                if (leaseTable[i, 0] == pIP)
                {
                    leaseTable[i, 0] = "";
                    leaseTable[i, 1] = "";
                    leaseTable[i, 2] = "";
                    leaseTable[i, 3] = "";
                    return 1;
                }
            }
            MessageBox.Show("Wireless Client does not exist in Lease Table");
            return 0;
        }

        public void ProcessTCPPacket(Packet packet, int sourceCableId)
        {
            // A PACKET_TCP packet, logged here as UDP, is only logged when it is addressed to both
            // the router's MAC and IP. Any other is forwarded with the same route, ARP and
            // TimeToLive steps as ProcessTCPConnection. There is no flooding: even a packet whose
            // MAC is not the router's is routed.
            if (packet.DestinationMAC == macAddress && packet.DestinationIP == ipAddress)
                ActivityLog.AddToLog(DeviceType + " " + DeviceID, string.Format("Received UDP packet from {0}.", packet.SourceIP), (int)Global.LogType.General);
            else
            {
                if (CheckRoutingTable(packet))
                {
                    string destination;
                    if (packet.GatewayIP != "")
                        destination = packet.GatewayIP;
                    else
                        destination = packet.DestinationIP;
                    if (CheckARPTable(packet, destination))
                    {
                        packet.TimeToLive -= 1;
                        if (packet.TimeToLive <= 0)
                            return;
                        packet.SourceMAC = macAddress;
                        // The port is logged one-based, so port 0 shows as 1 and the air (-1)
                        // shows as 0.
                        ActivityLog.AddToLog(DeviceType + " " + DeviceID, "Forwarding UDP packet through port " + (outgoingPort + 1) + Environment.NewLine +
                                                "ICMP Layer" + Environment.NewLine +
                                                "Type: 8 (echo request), Code: 0" + Environment.NewLine +
                                                "IP Layer" + Environment.NewLine +
                                                "Protocol: 0x01 (ICMP), Header Length: 20" + Environment.NewLine +
                                                "Header Checksum: " + CustomFunction.GetRandomChecksum() + ", Time To Live: " + packet.TraceTimeToLive + Environment.NewLine +
                                                "Source IP: " + packet.SourceIP + Environment.NewLine +
                                                "Destination IP: " + packet.DestinationIP + Environment.NewLine +
                                                "Ethernet Layer" + Environment.NewLine +
                                                "Type: 0x0800 (IP)" + Environment.NewLine +
                                                "Source address: " + packet.SourceMAC + Environment.NewLine +
                                                "Destination address: " + packet.DestinationMAC, (int)Global.LogType.ICMPInfo);
                        DeliveryPacketToNode(packet, outgoingPort);
                    }
                    else
                        ActivityLog.AddToLog(DeviceType + " " + DeviceID, "Unable to determine destination MAC address - " + destination, (int)Global.LogType.ARPInfo);
                }
                else
                {
                    packet.Success = false; ActivityLog.AddToLog(DeviceType + " " + DeviceID, "Transmission failed!, route not found", (int)Global.LogType.RouteInfo);
                }
            }
        }
                        
        public void ProcessICMPUnreachablePacket(Packet packet, int sourceCableId)
        {
            // Destination Unreachable packets are handled like ProcessTCPPacket: logged when
            // addressed to the router, otherwise routed, resolved by ARP, counted down and sent by
            // outgoingPort.
            if (packet.DestinationMAC == macAddress && packet.DestinationIP == ipAddress)
                ActivityLog.AddToLog(DeviceType + " " + DeviceID, string.Format("Received ICMP (Destination Unreachable) packet from {0}.", packet.SourceIP), (int)Global.LogType.General);
            else
            {
                if (CheckRoutingTable(packet))
                {
                    string destination;
                    if (packet.GatewayIP != "")
                        destination = packet.GatewayIP;
                    else
                        destination = packet.DestinationIP;
                    if (CheckARPTable(packet, destination))
                    {
                        packet.TimeToLive -= 1;
                        if (packet.TimeToLive <= 0)
                            return;
                        packet.SourceMAC = macAddress;
                        ActivityLog.AddToLog(DeviceType + " " + DeviceID, "Forwarding ICMP (Destination Unreachable) packet through port " + (outgoingPort + 1) + Environment.NewLine +
                                                "ICMP Layer" + Environment.NewLine +
                                                "Type: 8 (echo request), Code: 0" + Environment.NewLine +
                                                "IP Layer" + Environment.NewLine +
                                                "Protocol: 0x01 (ICMP), Header Length: 20" + Environment.NewLine +
                                                "Header Checksum: " + CustomFunction.GetRandomChecksum() + ", Time To Live: " + packet.TraceTimeToLive + Environment.NewLine +
                                                "Source IP: " + packet.SourceIP + Environment.NewLine +
                                                "Destination IP: " + packet.DestinationIP + Environment.NewLine +
                                                "Ethernet Layer" + Environment.NewLine +
                                                "Type: 0x0800 (IP)" + Environment.NewLine +
                                                "Source address: " + packet.SourceMAC + Environment.NewLine +
                                                "Destination address: " + packet.DestinationMAC, (int)Global.LogType.ICMPInfo);
                        DeliveryPacketToNode(packet, outgoingPort);
                    }
                    else
                        ActivityLog.AddToLog(DeviceType + " " + DeviceID, "Unable to determine destination MAC address - " + destination, (int)Global.LogType.ARPInfo);
                }
                else
                {
                    packet.Success = false; ActivityLog.AddToLog(DeviceType + " " + DeviceID, "Transmission failed!, route not found", (int)Global.LogType.RouteInfo);
                }
            }
        }

        //Received Tracert packet
        public virtual void ProcessTracertPacket(Packet pPacket, int pSourceCable)
        {
            // A tracert addressed to the router's MAC and IP ends here: a reply sets Success, and
            // a request records this router as a hop before CreateTracertReply answers. Any other
            // tracert is flooded to the cabled ports except the source, never to stations.
            if (pPacket.DestinationMAC == macAddress && pPacket.DestinationIP == ipAddress)
                if (pPacket.MessageType == (int)Global.MessageType.ReplyMsg) //tracert reply packet from other device
                {
                    ActivityLog.AddToLog(DeviceType + " " + DeviceID, "Received ICMP (Tracert) reply packet from " + pPacket.SourceIP, (int)Global.LogType.ICMPInfo);
                    pPacket.Success = true;
                }
                else //tracert request packet from other device
                {
                    // The hop row added here is the last row that CreateTracertReply rewrites or
                    // removes, so no trace row may be added between the two calls.
                    pPacket.AddToTraceTable(ipAddress, DeviceType + DeviceID);
                    CreateTracertReply(pPacket);
                }
            else //broadcast tracert packet
                SendToAllPorts(pPacket, pSourceCable);
        }

        public void CreateTracertReply(Packet pPacket)
        {
            // Answers a tracert on the arrival port. The addressed IP and MAC are saved before the
            // swap because they become the reply's source. With a route, the last trace row gets
            // that IP and the reply leaves with TimeToLive 128. Without one, the last trace row,
            // the one ProcessTracertPacket just added, is removed and the failure logged.
            ActivityLog.AddToLog(DeviceType + " " + DeviceID, "Received ICMP (Tracert) packet from " + pPacket.SourceIP, (int)Global.LogType.ICMPInfo);

            string sipaddress = pPacket.DestinationIP, smacaddress = pPacket.DestinationMAC;
            pPacket.DestinationMAC = pPacket.SourceMAC;
            pPacket.DestinationIP = pPacket.SourceIP;
            if (CheckRoutingTable(pPacket))
            {
                ActivityLog.AddToLog(DeviceType + " " + DeviceID, "Send ICMP (Tracert) reply packet" + Environment.NewLine +
                        "ICMP Layer" + Environment.NewLine +
                        "Type: 8 (echo reply), Code: 0" + Environment.NewLine +
                        "IP Layer" + Environment.NewLine +
                        "Protocol: 0x01 (ICMP), Header Length: 20" + Environment.NewLine +
                        "Header Checksum: " + CustomFunction.GetRandomChecksum() + ", Time To Live: " + pPacket.TraceTimeToLive + Environment.NewLine +
                        "Source IP: " + ipAddress + Environment.NewLine +
                        "Destination IP: " + pPacket.SourceIP + Environment.NewLine +
                        "Ethernet Layer" + Environment.NewLine +
                        "Type: 0x0800 (IP)" + Environment.NewLine +
                        "Source: " + macAddress + Environment.NewLine +
                        "Destination: " + pPacket.SourceMAC, (int)Global.LogType.ICMPInfo);

                pPacket.ModifyTraceTable((pPacket.GetTraceTableCount() - 1), sipaddress);
                pPacket.TimeToLive = 128;
                pPacket.SourceIP = sipaddress;
                pPacket.SourceMAC = smacaddress;
                pPacket.MessageType = (int)Global.MessageType.ReplyMsg;
                // The reply goes out through incommingPort, not outgoingPort, so it retraces the
                // way the request came.
                DeliveryPacketToNode(pPacket, incommingPort);
            }
            else
            {
                pPacket.DeleteFromTraceTable(pPacket.GetTraceTableCount() - 1);
                ActivityLog.AddToLog(DeviceType + " " + DeviceID, "Transmission failed! No route to host", (int)Global.LogType.RouteInfo);
            }

        }

        public bool CheckARPTable(Packet pPacket, string pDestinationIP)
        {
            // Writes the next hop's MAC into pPacket.DestinationMAC and reports whether one was
            // found. Only ArpTable, the cabled cache, is searched, so wireless entries in
            // WirelessWSArpTable are never found here. On a miss, a new ARP request from the
            // router's address is sent and judged by its Success and SourceMAC once delivery
            // returns.
            bool arpEntryExist = false;
            // arp cache check
            for (int i = 0; !arpEntryExist && i < Global.MAX_ARP_ENTRIES; i++)
            {
                if (ArpTable[i].IPAddress == pDestinationIP)
                {
                    ActivityLog.AddToLog(DeviceType + " " + DeviceID, "Found MAC adddress in ARP Cache" + Environment.NewLine +
                                                pDestinationIP + " -> " + macAddress, (int)Global.LogType.ARPInfo);
                    pPacket.DestinationMAC = ArpTable[i].MACAddress;
                    arpEntryExist = true;
                    break;
                }
            }

            // If the gateway not exist in the Arp cahce, router need to make an arp request
            if (!arpEntryExist)
            {
                ActivityLog.AddToLog(DeviceType + " " + DeviceID, "Unable to find MAC Address in ARP Cache for "+pDestinationIP, (int)Global.LogType.ARPInfo);
                ActivityLog.AddToLog(DeviceType + " " + DeviceID, "Sending ARP_REQUEST through port "+incommingPort + Environment.NewLine +
                                                    "Arp Layer" + Environment.NewLine +
                                                    "Hard size = 6, Prot Size = 4, Opcode = 1" + Environment.NewLine +
                                                    "Hard Type = 1, Prot Type = 0x0800" + Environment.NewLine +
                                                    "Source IP: " + pPacket.SourceIP + Environment.NewLine +
                                                    "Source MAC: " + pPacket.SourceMAC + Environment.NewLine +
                                                    "Destination IP: " + pPacket.DestinationIP + Environment.NewLine +
                                                    "Destination MAC: 00-00-00-00-00-00" + Environment.NewLine +
                                                    "Ethernet Layer" + Environment.NewLine +
                                                    "Type: 0x0806 (ARP)" + Environment.NewLine +
                                                    "Source: " + pPacket.SourceMAC + Environment.NewLine +
                                                    "Destination: FF-FF-FF-FF-FF-FF (Broadcast)", (int)Global.LogType.ARPInfo);
                // A separate packet is used so the packet being forwarded keeps its fields; only
                // its DestinationMAC changes, and only on success. Nothing is cached in this
                // method: the answer reaches ArpTable only if it comes back through ReceivePacket.
                Packet packet = new Packet();
                packet.PacketType = Global.PACKET_ARP;
                packet.MessageType = (int)Global.MessageType.SendMsg;
                packet.SourceIP = ipAddress;
                packet.SourceMAC = macAddress;
                packet.DestinationIP = pDestinationIP;
                packet.DestinationMAC = "FF-FF-FF-FF-FF-FF";
                // The request leaves by incommingPort, the arrival port of the packet being
                // forwarded, not by outgoingPort. With incommingPort -1, it goes to the station
                // recorded with pDestinationIP.
                DeliveryPacketToNode(packet, incommingPort);
                if (packet.Success)
                {
                    arpEntryExist = true;
                    pPacket.DestinationMAC = packet.SourceMAC;
                }
            }
            return arpEntryExist;
        }

        // Check if any client is connected
        public bool IsWirelessConnected()
        {
            // True when any client row has a device name, whether or not its IP is set.
            for (int i = 0; i < Global.MAX_WIRELESS_ROUTER_ENTRIES; i++)
                if (GetWirelessMACTableDeviceID(i) != "")
                    return true;
            return false;
        }

        public WirelessWS[] ConnectedWirelessWS()
        {
            string macAddress = null;
            // Returns an array of length MAX_WIRELESSWS with the associated stations packed from
            // index 0 and nulls after them. A row counts only if the station object at the same
            // index exists and has the MAC recorded in the row, so callers can stop at the first
            // null.
            WirelessWS[] oConnectedWirelessWS = new WirelessWS[Global.MAX_WIRELESSWS];
            int count = 0;
            for (int i = 0; i < Global.MAX_WIRELESSWS; i++)
                oConnectedWirelessWS[i] = null;

            for (int i = 0; i < Global.MAX_WIRELESS_ROUTER_ENTRIES; i++)
            {
                if (GetWirelessMACTableDeviceID(i) != "")
                {
                    macAddress = GetWirelessMACTableMAC(i);
                    if (Global.oWirelessWS[i] != null && Global.oWirelessWS[i].MACAddress == macAddress)
                    {
                        oConnectedWirelessWS[count] = Global.oWirelessWS[i];
                        count++;
                    }
                }
            }
            return oConnectedWirelessWS;
        }

        // ARP Methods
        // This function is to add to the ARP table
        public void AddToARPTable(int pPort, string pIP, string pMAC, string pType)
        {
            // Adds a cabled neighbour to ArpTable unless pIP is the router's own or is already
            // present; an existing entry keeps its old MAC and type. The new entry takes the first
            // empty slot; with no empty slot, the log line is still written but nothing is stored.
            bool ipFound = false;
            if (pIP != ipAddress)
            {
                for (int i = 0; i < Global.MAX_ARP_ENTRIES; i++)
                {
                    if (ArpTable[i].IPAddress == pIP)
                    {
                        ipFound = true; break;
                    }
                }
                if (!ipFound)
                {
                    ActivityLog.AddToLog(DeviceType + " " + DeviceID, "IP does not exists in ARP cache" + Environment.NewLine +
                        "Adding " + pIP + " : " + pMAC + " to ARP cache", (int)Global.LogType.ARPInfo);
                    for (int i = 0; i < Global.MAX_ARP_ENTRIES; i++)
                    {
                        if (ArpTable[i].IPAddress == "")
                        {
                            ArpTable[i].IPAddress = pIP;
                            ArpTable[i].MACAddress = pMAC;
                            ArpTable[i].Type = pType;
                            break;
                        }
                    }
                }
            }
        }

        public void AddToARPTable(string pIP, string pMAC, string pARPType)
        {
            // Same rules applied to WirelessWSArpTable; the log entry is made under the control's
            // Name rather than the type and ID.
            bool ipFound = false;
            if (pIP != ipAddress)
            {
                for (int i = 0; i < Global.MAX_ARP_ENTRIES; i++)
                {
                    if (WirelessWSArpTable[i].IPAddress == pIP)
                    {
                        ipFound = true; break;
                    }
                }
                if (!ipFound)
                {
                    ActivityLog.AddToLog(Name, "IP does not exists in ARP cache" + Environment.NewLine +
                        "Adding " + pIP + " : " + pMAC + " to ARP cache", (int)Global.LogType.ARPInfo);
                    for (int i = 0; i < Global.MAX_ARP_ENTRIES; i++)
                    {
                        if (WirelessWSArpTable[i].IPAddress == "")
                        {
                            WirelessWSArpTable[i].IPAddress = pIP;
                            WirelessWSArpTable[i].MACAddress = pMAC;
                            WirelessWSArpTable[i].Type = pARPType;
                            break;
                        }
                    }
                }
            }
        }

        public int CheckForIntermediary()
        {
            // Returns the first port whose cable has a Proxy, Gateway or Tunnel at either end,
            // checking the "to" end before the "from" end, or -1 when no cabled port has one.
            string nodeToType = "";
            string nodeFromType = "";
            for (int i = 0; i < Global.MAX_WIRELESSROUTER_PORTS; i++)
            {
                if (cableID[i] != -1)
                {
                    nodeToType = Global.oCable[cableID[i]].NodeToType;
                    nodeFromType = Global.oCable[cableID[i]].NodeFromType;
                    switch (nodeToType)
                    {
                        case "Proxy":
                            return i;
                        case "Gateway":
                            return i;
                        case "Tunnel":
                            return i;
                    }
                    switch (nodeFromType)
                    {
                        case "Proxy":
                            return i;
                        case "Gateway":
                            return i;
                        case "Tunnel":
                            return i;
                    }
                }
            }
            return -1;
        }
    }
}
