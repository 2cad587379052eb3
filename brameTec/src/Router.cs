/*
 * Simulates a three-port IP router in a Windows Forms network diagram. Packets come in through
 * ReceivePacket, are sorted by packet type, and are then answered locally, dropped, or forwarded
 * to the device at the far end of a cable. Forwarding always follows the same order:
 * CheckRoutingTable picks a route and sets outgoingPort and the packet's GatewayIP, CheckARPTable
 * finds the next-hop MAC on that port (sending an ARP request if needed), TTL is lowered, and
 * DeliveryPacketToNode hands the packet to the neighbour within the same call. The incoming and
 * outgoing port indexes are fields shared by all these methods, so every handler relies on
 * ReceivePacket having set incommingPort first. Per-port ARP caches, a slot-based routing table
 * and RIP request and response handling keep the tables filled, and each step is written to
 * ActivityLog.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Drawing;

#pragma warning disable CS0162 // Unreachable code detected

namespace brameTec
{
#pragma warning restore CS0162 // Unreachable code detected
    /// <summary>
    /// Builds on NetworkDevice, which supplies DeviceID, DeviceType, DeviceOn and the
    /// DeviceOnChange event used here. Neighbouring devices reach a router through Global.oRouter
    /// and call ReceivePacket with the ID of the cable the packet travelled over, which is how the
    /// router learns its incoming port.
    /// </summary>
    public class Router : NetworkDevice
    {

        /// <summary>
        /// Set to Fixed by the constructor. ProcessRIPPacket answers requests and merges responses
        /// only while this is RIP. In Fixed mode, RIP packets are logged and their sender is still
        /// added to the ARP cache.
        /// </summary>
        private Global.RouterType routerType;
        /// <summary>
        /// Fixed layout used by the methods below: slot 0 is loopback; slots 1-3 are the routes for
        /// ports 0-2, set by SetIPAddress; the last slot, MAX_ROUTE_ENTRIES - 1, holds the default route;
        /// general and RIP-learned routes start at MAX_ROUTER_PORTS + 1.
        /// </summary>
        public RoutingTable[] RouteTable = new RoutingTable[Global.MAX_ROUTE_ENTRIES];
        /// <summary>
        /// One entry per physical port, indexed from 0. Port numbers in the log are the index plus
        /// one. A CableID of -1 marks a port with no cable, and each entry carries its own ARP
        /// cache, so MACs learned on one port are not seen by the others.
        /// </summary>
        public RouterPort[] Port = new RouterPort[Global.MAX_ROUTER_PORTS];

        /// <summary>
        /// The three bitmaps are loaded from resources embedded beside the brameTec type. SetImage
        /// draws the normal image only while the router is on, SetImageFocus draws the focus image
        /// under the same condition, and SetImageOff draws the off image whatever the power state.
        /// </summary>
        private Bitmap imgRouterPC = new Bitmap(typeof(brameTec), "bmpImage.Router.bmp");
        private Bitmap imgRouterFocus = new Bitmap(typeof(brameTec), "bmpImage.RouterFocus.bmp");
        private Bitmap imgRouterOff = new Bitmap(typeof(brameTec), "bmpImage.RouterOff.bmp");

        /// <summary>
        /// Stored and exposed through PrimaryDNS and SecondaryDNS only. None of the packet handlers
        /// below read these values, and DNS queries addressed to a router port are discarded rather
        /// than resolved.
        /// </summary>
        private string primaryDNS;
        private string secondaryDNS;
        /// <summary>
        /// Index of the port the current packet arrived on, set by ReceivePacket from the cable ID.
        /// It is -1 until the first packet, or when no port holds that cable. Handlers use it
        /// directly as an array index, so they must run only after ReceivePacket has set it.
        /// </summary>
        private int incommingPort;
        /// <summary>
        /// Index of the port chosen by the last CheckRoutingTable. CheckARPTable, the reply
        /// builders and DeliveryPacketToNode all read it. Both port fields are shared state, so any
        /// delivery that comes back into this router's ReceivePacket can change them before the
        /// outer handler has finished.
        /// </summary>
        private int outgoingPort;

        /// <summary>
        /// One ToolTip per router. Its text is rebuilt on every MouseEnter, so it always shows the
        /// port addresses current at hover time.
        /// </summary>
        ToolTip tooltip = new ToolTip();

        // constructor
        public Router(int pID)
        {
            // events
            this.MouseEnter += new EventHandler(Router_MouseEnter);

            // events
            this.DeviceOnChange += new DeviceOnChangeHandler(this.DeviceOnChanged);
            // Order matters here. ResetPortInfo allocates each port's ARP array before anything
            // writes into it, and the loopback route is written only after ResetRoutingTable,
            // which would otherwise blank it. So slot 0 starts out holding the loopback network.
            DeviceID = pID;
            DeviceType = "Router";
            // SetImage draws nothing unless DeviceOn is already true, so whether an image is shown
            // at construction depends on the base class's initial power state.
            this.SetImage();
            this.routerType = Global.RouterType.Fixed;
            this.primaryDNS = "";
            this.secondaryDNS = "";
            this.ResetPortInfo();
            this.ResetRoutingTable();
            // Both port fields start at -1 and get real values only once ReceivePacket and
            // CheckRoutingTable have run for a packet.
            this.incommingPort = -1;
            this.outgoingPort = -1;
            this.AddToRoutingTable(0, "127.0.0.0", "255.0.0.0", "127.0.0.1", "127.0.0.1", 1);
        }

        /// <summary>
        /// Builds the text on each hover because port addresses can change after creation. It reads
        /// Port[0] to Port[2] directly, matching the three ports handled by SetIPAddress.
        /// </summary>
        private void Router_MouseEnter(Object sender, EventArgs e)
        {
            tooltip.SetToolTip(this, DeviceType + " " + DeviceID
                                        + Environment.NewLine + "Port 1: " + Port[0].IPAddress + "/" + Port[0].NetworkID
                                        + Environment.NewLine + "Port 2: " + Port[1].IPAddress + "/" + Port[1].NetworkID
                                        + Environment.NewLine + "Port 3: " + Port[2].IPAddress + "/" + Port[2].NetworkID);
        }

        /// <summary>
        /// Handles DeviceOnChange. Switching on only redraws the image. Switching off also empties
        /// every port's ARP cache but keeps port addresses and the routing table. After power
        /// returns, the router must learn MACs again by ARP before CheckARPTable can find them in
        /// the cache.
        /// </summary>
        public void DeviceOnChanged(bool pDeviceOn)
        {
            if (pDeviceOn)
                this.SetImage();
            else
            {
                ActivityLog.AddToLog(DeviceType + " " + DeviceID, "Router turned off, Arp cache is lost", Global.ACTIVITY_NORMAL);
                for (int i = 0; i < Global.MAX_ROUTER_PORTS; i++)
                    this.ResetARPTable(i);
                this.SetImageOff();
            }
        }

        /// <summary>
        /// Returns true as soon as one port has CableID -1, stopping at the first free port. It
        /// returns false only when every port is cabled.
        /// </summary>
        public override bool SparePort()
        {
            bool blnResult = false;
            for (int i = 0; i < Global.MAX_ROUTER_PORTS; i++)
            {
                if (Port[i].CableID == -1)
                {
                    blnResult = true;
                    break;
                }
            }
            return blnResult;
        }

        /// <summary>
        /// The counterpart of SparePort: true when at least one port has a cable, false when all
        /// are free.
        /// </summary>
        public override bool CableConnected()
        {
            bool blnResult = false;
            for (int i = 0; i < Global.MAX_ROUTER_PORTS; i++)
            {
                if (Port[i].CableID != -1)
                {
                    blnResult = true;
                    break;
                }
            }
            return blnResult;
        }

        /// <summary>
        /// Clears addressing on every port and gives each a new ARP array with MAX_ARP_ENTRIES
        /// entries. The new array must be assigned before ResetARPTable, which writes into its
        /// entries. Routing slots written earlier by SetIPAddress are left untouched.
        /// </summary>
        public void ResetPortInfo()
        {
            for (int i = 0; i < Global.MAX_ROUTER_PORTS; i++)
            {
                this.Port[i].CableID = -1;
                this.Port[i].MACAddress = "";
                this.Port[i].IPAddress = "";
                this.Port[i].SubnetMask = "";
                this.Port[i].NetworkID = "";
                this.Port[i].ArpTable = new ARPTable[Global.MAX_ARP_ENTRIES];
                this.ResetARPTable(i);
            }
        }

        /// <summary>
        /// Blanks every entry of one port's cache. An empty IPAddress is exactly what AddToARPTable
        /// looks for as a free slot, so after this call the whole cache is available again. The
        /// port's ArpTable must already be allocated, as ResetPortInfo does.
        /// </summary>
        public void ResetARPTable(int pPort)
        {
            for (int i = 0; i < Global.MAX_ARP_ENTRIES; i++)
            {
                this.Port[pPort].ArpTable[i].IPAddress = "";
                this.Port[pPort].ArpTable[i].MACAddress = "";
                this.Port[pPort].ArpTable[i].Type = "";
            }
        }

        /// <summary>
        /// Learns an IP-to-MAC pair on one port. The port's own IP is never stored. If the IP is
        /// already cached, the existing MAC and type are kept, so a changed MAC is only picked up
        /// after RemoveFromARPTable or a reset. Otherwise the pair goes into the first slot whose
        /// IP is empty.
        /// </summary>
        public void AddToARPTable(int pPort, string pIP, string pMAC, string pType)
        {
            bool blnFound = false;

            // if the the source packet is not routed through this router, then add arp table
            if (pIP != this.Port[pPort].IPAddress)
            {
                // check if the IP address already exists
                for (int i = 0; i < Global.MAX_ARP_ENTRIES; i++)
                {
                    // The whole cache is checked before any insert, so this method never adds the
                    // same IP twice on one port.
                    if (this.Port[pPort].ArpTable[i].IPAddress == pIP)
                    {
                        blnFound = true;
                        break;
                    }
                }

                // if the IP address doesn't exists, add new rule
                if (!blnFound)
                {
                    // The log line is written before a free slot is searched for. When all
                    // MAX_ARP_ENTRIES slots are taken, the pair is dropped, and this message is
                    // the only trace left.
                    ActivityLog.AddToLog(this.DeviceType + " " + this.DeviceID, "IP does not exists in ARP cache" + Environment.NewLine + "Adding " + pIP + " : " + pMAC + " to ARP cache", Global.ACTIVITY_NORMAL);
                    for (int i = 0; i < Global.MAX_ARP_ENTRIES; i++)
                    {
                        if (this.Port[pPort].ArpTable[i].IPAddress == "")
                        {
                            this.Port[pPort].ArpTable[i].IPAddress = pIP;
                            this.Port[pPort].ArpTable[i].MACAddress = pMAC;
                            this.Port[pPort].ArpTable[i].Type = pType;
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Clears only the first entry with that IP. Because AddToARPTable does not add an IP
        /// twice, that is normally the only one. An IP that is not cached is ignored.
        /// </summary>
        public void RemoveFromARPTable(int pPort, string pIP)
        {
            for (int i = 0; i < Global.MAX_ARP_ENTRIES; i++)
            {
                if (this.Port[pPort].ArpTable[i].IPAddress == pIP)
                {
                    this.Port[pPort].ArpTable[i].IPAddress = "";
                    this.Port[pPort].ArpTable[i].MACAddress = "";
                    this.Port[pPort].ArpTable[i].Type = "";
                    break;
                }
            }
        }

        /// <summary>
        /// Resolves the MAC for a next-hop IP on outgoingPort, so CheckRoutingTable must have set
        /// that field first. On a cache hit, the MAC is written into pPacket.DestinationMAC and the
        /// method returns true without sending anything. On a miss, it broadcasts an ARP request
        /// and succeeds only if that request is answered during the same call.
        /// </summary>
        public bool CheckARPTable(Packet pPacket, string pDestinationIP)
        {
            bool blnResult = false;

            if (!blnResult)
            {
                // check to see if the ip already exists in the arp table
                // if exists, set destination mac and return true else send arp
                for (int i = 0; i < Global.MAX_ARP_ENTRIES; i++)
                {
                    // Only the outgoing port's cache is searched. A MAC learned on another port
                    // does not count, even for the same IP.
                    if (this.Port[outgoingPort].ArpTable[i].IPAddress == pDestinationIP)
                    {
                        ActivityLog.AddToLog(this.DeviceType + " " + this.DeviceID, "Found MAC adddress in ARP Cache" + Environment.NewLine + pDestinationIP + " -> " + this.Port[outgoingPort].ArpTable[i].MACAddress, Global.ACTIVITY_NORMAL);
                        pPacket.DestinationMAC = this.Port[outgoingPort].ArpTable[i].MACAddress;
                        blnResult = true;
                        break;
                    }
                }
            }

            if (!blnResult)
            {
                ActivityLog.AddToLog(this.DeviceType + " " + this.DeviceID, "Unable to find MAC Address in ARP Cache for " + pDestinationIP, Global.ACTIVITY_NORMAL);
                ActivityLog.AddToLog(this.DeviceType + " " + this.DeviceID, "Sending ARP_REQUEST through port " + (outgoingPort + 1) + Environment.NewLine
                                            + "Arp Layer" + Environment.NewLine
                                            + "Hard size = 6, Prot Size = 4, Opcode = 1" + Environment.NewLine
                                            + "Hard Type = 1, Prot Type = 0x0800" + Environment.NewLine
                                            + "Source IP: " + pPacket.SourceIP + Environment.NewLine
                                            + "Source MAC: " + pPacket.SourceMAC + Environment.NewLine
                                            + "Destination IP: " + pPacket.DestinationIP + Environment.NewLine
                                            + "Destination MAC: 00-00-00-00-00-00" + Environment.NewLine
                                            + "Ethernet Layer" + Environment.NewLine
                                            + "Type: 0x0806 (ARP)" + Environment.NewLine
                                            + "Source: " + pPacket.SourceMAC + Environment.NewLine
                                            + "Destination: FF-FF-FF-FF-FF-FF (Broadcast)", Global.ACTIVITY_NORMAL);

                // A separate ARP packet is built from the outgoing port's own IP and MAC, so the
                // packet being forwarded keeps its addresses while the request is out.
                Packet packet = new Packet();
                packet.PacketType = Global.PACKET_ARP;
                packet.MessageType = (int)Global.MessageType.SendMsg;
                packet.SourceIP = this.Port[outgoingPort].IPAddress;
                packet.SourceMAC = this.Port[outgoingPort].MACAddress;
                packet.DestinationIP = pDestinationIP;
                packet.DestinationMAC = "FF-FF-FF-FF-FF-FF";
                // The code reads packet.Success and packet.SourceMAC right after this call
                // returns. It relies on the receiving device marking this same packet object as
                // answered, and filling in its own MAC, during the call. With no cable on the port
                // or the neighbour switched off, nothing here sets Success.
                this.DeliveryPacketToNode(packet, outgoingPort);

                // if arp request is successful
                if (packet.Success)
                {
                    blnResult = true;
                    // After an answered request, the ARP packet's SourceMAC is the replier's MAC,
                    // and it becomes the forwarded packet's destination. This method does not add
                    // the pair to the cache itself.
                    pPacket.DestinationMAC = packet.SourceMAC; // get mac address from arp
                }
            }
            return blnResult;
        }

        /// <summary>
        /// Switching between Fixed and RIP affects the next RIP packet handled. Routes already
        /// learned stay in the table either way.
        /// </summary>
        public Global.RouterType RouterType
        {
            get { return this.routerType; }
            set { this.routerType = value; }
        }

        public string PrimaryDNS
        {
            get { return this.primaryDNS; }
            set { this.primaryDNS = value; }
        }

        public string SecondaryDNS
        {
            get { return this.secondaryDNS; }
            set { this.secondaryDNS = value; }
        }

        /// <summary>
        /// Shapes the control's region from the normal bitmap through BitmapRegion, but only while
        /// the device is on. When it is off, the current image stays in place.
        /// </summary>
        public override void SetImage()
        {
            if (this.DeviceOn)
                BitmapRegion.CreateControlRegion(this, this.imgRouterPC);
        }

        public override void SetImageFocus()
        {
            if (this.DeviceOn)
                BitmapRegion.CreateControlRegion(this, this.imgRouterFocus);
        }

        /// <summary>
        /// Unlike SetImage and SetImageFocus, this ignores DeviceOn, so DeviceOnChanged can draw it
        /// right after the device goes off.
        /// </summary>
        public override void SetImageOff()
        {
            BitmapRegion.CreateControlRegion(this, this.imgRouterOff);
        }

        /// <summary>
        /// Maps the cable a packet arrived on to a port index, taking the first port with that
        /// CableID. It returns -1 when none matches, and ReceivePacket stores that result as
        /// incommingPort, which the handlers then use as an index.
        /// </summary>
        public int GetIncommingPort(int pSourceCable)
        {
            for (int i = 0; i < Global.MAX_ROUTER_PORTS; i++)
            {
                if (this.Port[i].CableID == pSourceCable)
                    return i;
            }
            return -1;
        }

        /// <summary>
        /// Maps a route's Interface string to the port holding that IP, using exact string
        /// equality. The first match wins, and -1 is returned when no port has the address.
        /// </summary>
        public int GetOutgoingPort(string pPortIP)
        {
            for (int i = 0; i < Global.MAX_ROUTER_PORTS; i++)
            {
                if (this.Port[i].IPAddress == pPortIP)
                    return i;
            }
            return -1;
        }

        /// <summary>
        /// Frees only the first port using that cable. Routes through that port stay in the table
        /// until UpdateRouteTable runs at the start of the next RIP response.
        /// </summary>
        public void DeleteCable(int pCableID)
        {
            for (int i = 0; i < Port.Length; i++)
            {
                if (Port[i].CableID == pCableID)
                {
                    Port[i].CableID = -1;
                    break;
                }
            }
        }

        /// <summary>
        /// Stores the address and, for ports 0 to 2, overwrites routing slot port + 1 with the
        /// directly connected network. For example, port 1 fills slot 2 with its network ID, its
        /// own IP as both gateway and interface, and metric 1. An empty IP clears address and mask
        /// but leaves NetworkID and the slot as they were.
        /// </summary>
        public void SetIPAddress(int pPort, string pIP, string pSubnetMask)
        {
            this.Port[pPort].IPAddress = pIP;
            this.Port[pPort].SubnetMask = pSubnetMask;
            if (this.Port[pPort].IPAddress != "")
            {
                // Because the gateway written here equals a port IP, CheckRoutingTable later
                // clears GatewayIP for these routes, and ARP then asks for the destination host
                // itself.
                this.Port[pPort].NetworkID = CustomFunction.CalculateNetworkID(pIP, pSubnetMask);
                if (pPort == 0)
                    this.AddToRoutingTable(1, this.Port[pPort].NetworkID, pSubnetMask, pIP, pIP, 1);
                else if (pPort == 1)
                    this.AddToRoutingTable(2, this.Port[pPort].NetworkID, pSubnetMask, pIP, pIP, 1);
                else if (pPort == 2)
                    this.AddToRoutingTable(3, this.Port[pPort].NetworkID, pSubnetMask, pIP, pIP, 1);
            }
        }

        /// <summary>
        /// Blanks every slot, including loopback, per-port and default entries. The constructor
        /// re-adds loopback straight after. An empty Destination is what the general
        /// AddToRoutingTable treats as a free slot.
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

        public void AddToRoutingTable(string pDestination, string pNetmask, string pGateway, string pInterface, int pMetric)
        {
            // if the route is for default 0.0.0.0, add to the last entry
            if (pDestination == "0.0.0.0" && pNetmask == "0.0.0.0")
            {
                RouteTable[Global.MAX_ROUTE_ENTRIES - 1].Destination = pDestination; // everything else goes to default 
                RouteTable[Global.MAX_ROUTE_ENTRIES - 1].Netmask = pNetmask;
                RouteTable[Global.MAX_ROUTE_ENTRIES - 1].Gateway = pGateway;
                RouteTable[Global.MAX_ROUTE_ENTRIES - 1].Interface = pInterface;
                RouteTable[Global.MAX_ROUTE_ENTRIES - 1].Metric = pMetric;
            }
            else // else search for an empty entry and add to routing table
            {
                for (int i = Global.MAX_ROUTER_PORTS + 1; i < Global.MAX_ROUTE_ENTRIES; i++)
                {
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
        }

        /// <summary>
        /// Writes a route into an exact slot, with no bounds or duplicate check. It is used for
        /// loopback, the per-port routes, and RIP updates that replace an existing entry in place.
        /// </summary>
        public void AddToRoutingTable(int pRouteID, string pDestination, string pNetmask, string pGateway, string pInterface, int pMetric)
        {
            RouteTable[pRouteID].Destination = pDestination;
            RouteTable[pRouteID].Netmask = pNetmask;
            RouteTable[pRouteID].Gateway = pGateway;
            RouteTable[pRouteID].Interface = pInterface;
            RouteTable[pRouteID].Metric = pMetric;
        }

        /// <summary>
        /// All four strings must match exactly, and the metric is ignored. Only the first matching
        /// slot is cleared, and reserved slots such as loopback, per-port or default routes can be
        /// cleared this way too.
        /// </summary>
        public void RemoveFromRoutingTable(string pDestination, string pNetmask, string pGateway, string pInterface)
        {
            int iRouteID = this.GetRoutingTableID(pDestination, pNetmask, pGateway, pInterface);
            if (iRouteID != -1)
            {
                RouteTable[iRouteID].Destination = "";
                RouteTable[iRouteID].Netmask = "";
                RouteTable[iRouteID].Gateway = "";
                RouteTable[iRouteID].Interface = "";
                RouteTable[iRouteID].Metric = 0;
            }
        }

        /// <summary>
        /// Scans every slot, including the reserved ones, and returns the lowest index whose four
        /// fields all match, or -1.
        /// </summary>
        public int GetRoutingTableID(string pDestination, string pNetmask, string pGateway, string pInterface)
        {
            for (int i = 0; i < Global.MAX_ROUTE_ENTRIES; i++)
            {
                if (RouteTable[i].Destination == pDestination
                    && RouteTable[i].Netmask == pNetmask
                    && RouteTable[i].Gateway == pGateway
                    && RouteTable[i].Interface == pInterface)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Every packet must enter here, because this sets incommingPort, which every handler below
        /// reads. Packet types with no case in the switch are dropped without any log entry.
        /// </summary>
        public void ReceivePacket(Packet pPacket, int pSourceCable)
        {
            this.incommingPort = this.GetIncommingPort(pSourceCable);
            switch (pPacket.PacketType)
            {
                case (Global.PACKET_ARP):
                    this.ProcessArpPacket(pPacket, pSourceCable);
                    break;
                case (Global.PACKET_PING):
                    this.ProcessPingPacket(pPacket, pSourceCable);
                    break;
                case (Global.PACKET_DNS):
                    this.ProcessDNSQuery(pPacket, pSourceCable);
                    break;
                case (Global.PACKET_DHCP):
                    this.ProcessDHCPPacket(pPacket, pSourceCable);
                    break;
                case (Global.PACKET_TRACERT):
                    this.ProcessTracertPacket(pPacket, pSourceCable);
                    break;
                case (Global.PACKET_RIP):
                    this.ProcessRIPPacket(pPacket, pSourceCable);
                    break;
                case (Global.PACKET_TCP_CONNECTION):
                    this.ProcessTCPConnection(pPacket, pSourceCable);
                    break;
                case (Global.PACKET_ICMP_UNREACHABLE):
                    this.ProcessICMPUnreachablePacket(pPacket, pSourceCable);
                    break;
                case (Global.PACKET_TCP):
                    this.ProcessTCPPacket(pPacket, pSourceCable);
                    break;
            }
        }

        /// <summary>
        /// Same flow as the other forwarding handlers. Frames for this port's MAC and one of its
        /// IPs are only logged. Others are routed, have their next-hop MAC resolved by ARP, their
        /// TTL lowered by one, and are sent out unless it reaches zero. Frames for this port's MAC
        /// but another IP are neither routed nor logged.
        /// </summary>
        public void ProcessUDPPacket(Packet packet, int sourceCableId)
        {
            // if packet is for this router, process packet
            if (packet.DestinationMAC == this.Port[this.incommingPort].MACAddress)
            {
                if (packet.DestinationIP == this.Port[0].IPAddress || packet.DestinationIP == this.Port[1].IPAddress || packet.DestinationIP == this.Port[2].IPAddress)
                {
                    ActivityLog.AddToLog(this.DeviceType + " " + this.DeviceID, string.Format("Received TCP packet from {0}.", packet.SourceIP), Global.ACTIVITY_IMPORTANT);
                }
            }
            else // since packet is not for this router, route it to the correct route
            {
                if (this.CheckRoutingTable(packet)) // router found in routing table
                {
                    // GatewayIP was just set by CheckRoutingTable. It is empty for a directly
                    // connected network, so ARP asks for the destination itself. Otherwise ARP
                    // asks for the gateway, and only the destination MAC changes while
                    // DestinationIP stays the final target.
                    string strNextHopIP;
                    if (packet.GatewayIP != "")
                        strNextHopIP = packet.GatewayIP;
                    else
                        strNextHopIP = packet.DestinationIP;

                    // check arp table for dstmac address
                    if (this.CheckARPTable(packet, strNextHopIP))
                    {
                        // Example: a packet arriving with TTL 2 leaves with 1, while one arriving
                        // with TTL 1 drops to 0 and is discarded with no log and no change to
                        // Success. The decrement comes after ARP, so an ARP request may already
                        // have gone out for a packet that is then dropped.
                        packet.TimeToLive = packet.TimeToLive - 1;
                        if (packet.TimeToLive <= 0)
                            return;
                        // Only the layer-2 source is rewritten to the outgoing port's MAC.
                        // SourceIP stays the original sender's, so the far end still sees who sent
                        // the packet.
                        packet.SourceMAC = Port[this.outgoingPort].MACAddress;
                        ActivityLog.AddToLog(DeviceType + " " + DeviceID, "Forwarding TCP packet through port " + (this.outgoingPort + 1) + Environment.NewLine
                                                    + "ICMP Layer" + Environment.NewLine
                                                    + "Type: 8 (echo request), Code: 0" + Environment.NewLine
                                                    + "IP Layer" + Environment.NewLine
                                                    + "Protocol: 0x01 (ICMP), Header Length: 20" + Environment.NewLine
                                                    + "Header Checksum: " + CustomFunction.GetRandomChecksum() + ", Time To Live: " + packet.TraceTimeToLive + Environment.NewLine
                                                    + "Source IP: " + packet.SourceIP + Environment.NewLine
                                                    + "Destination IP: " + packet.DestinationIP + Environment.NewLine
                                                    + "Ethernet Layer" + Environment.NewLine
                                                    + "Type: 0x0800 (IP)" + Environment.NewLine
                                                    + "Source address: " + packet.SourceMAC + Environment.NewLine
                                                    + "Destination address: " + packet.DestinationMAC, Global.ACTIVITY_ICMP);
                        this.DeliveryPacketToNode(packet, outgoingPort);
                    }
                    else
                        ActivityLog.AddToLog(this.DeviceType + " " + this.DeviceID, "Unable to determine destination MAC address - " + strNextHopIP, Global.ACTIVITY_NORMAL);
                }
                else
                {
                    // A missing route is reported by setting Success to false on the packet
                    // itself, which is the only signal apart from the error log.
                    packet.Success = false;
                    ActivityLog.AddToLog(DeviceType + " " + DeviceID, "Transmission failed!, route not found", Global.ACTIVITY_ERROR);
                }
            }
        }

        /// <summary>
        /// Mirrors ProcessUDPPacket step for step. Like the UDP and ICMP unreachable handlers, and
        /// unlike the ping, DNS, tracert and TCP connection handlers, a frame whose MAC is not the
        /// incoming port's is routed and forwarded here rather than ignored.
        /// </summary>
        public void ProcessTCPPacket(Packet packet, int sourceCableId)
        {
            // if packet is for this router, process packet
            if (packet.DestinationMAC == this.Port[this.incommingPort].MACAddress)
            {
                if (packet.DestinationIP == this.Port[0].IPAddress || packet.DestinationIP == this.Port[1].IPAddress || packet.DestinationIP == this.Port[2].IPAddress)
                {
                    ActivityLog.AddToLog(this.DeviceType + " " + this.DeviceID, string.Format("Received UDP packet from {0}.", packet.SourceIP), Global.ACTIVITY_IMPORTANT);
                }
            }
            else // since packet is not for this router, route it to the correct route
            {
                if (this.CheckRoutingTable(packet)) // router found in routing table
                {
                    string strNextHopIP;
                    if (packet.GatewayIP != "")
                        strNextHopIP = packet.GatewayIP;
                    else
                        strNextHopIP = packet.DestinationIP;

                    // check arp table for dstmac address
                    if (this.CheckARPTable(packet, strNextHopIP))
                    {
                        // The same TTL rule as the other forwarding handlers applies: a packet is
                        // dropped without notice once the decrement brings its TTL to zero or
                        // below.
                        packet.TimeToLive = packet.TimeToLive - 1;
                        if (packet.TimeToLive <= 0)
                            return;
                        packet.SourceMAC = Port[this.outgoingPort].MACAddress;
                        ActivityLog.AddToLog(DeviceType + " " + DeviceID, "Forwarding UDP packet through port " + (this.outgoingPort + 1) + Environment.NewLine
                                                    + "ICMP Layer" + Environment.NewLine
                                                    + "Type: 8 (echo request), Code: 0" + Environment.NewLine
                                                    + "IP Layer" + Environment.NewLine
                                                    + "Protocol: 0x01 (ICMP), Header Length: 20" + Environment.NewLine
                                                    + "Header Checksum: " + CustomFunction.GetRandomChecksum() + ", Time To Live: " + packet.TraceTimeToLive + Environment.NewLine
                                                    + "Source IP: " + packet.SourceIP + Environment.NewLine
                                                    + "Destination IP: " + packet.DestinationIP + Environment.NewLine
                                                    + "Ethernet Layer" + Environment.NewLine
                                                    + "Type: 0x0800 (IP)" + Environment.NewLine
                                                    + "Source address: " + packet.SourceMAC + Environment.NewLine
                                                    + "Destination address: " + packet.DestinationMAC, Global.ACTIVITY_ICMP);

                        this.DeliveryPacketToNode(packet, outgoingPort);
                    }
                    else
                        ActivityLog.AddToLog(this.DeviceType + " " + this.DeviceID, "Unable to determine destination MAC address - " + strNextHopIP, Global.ACTIVITY_NORMAL);
                }
                else
                {
                    packet.Success = false;
                    ActivityLog.AddToLog(DeviceType + " " + DeviceID, "Transmission failed!, route not found", Global.ACTIVITY_ERROR);
                }
            }
        }

        /// <summary>
        /// Carries ICMP destination-unreachable notices on toward their target. The router itself
        /// only logs one addressed to its own port MAC and IP, and sends nothing back.
        /// </summary>
        public void ProcessICMPUnreachablePacket(Packet packet, int sourceCableId)
        {
            // if packet is for this router, process packet
            if (packet.DestinationMAC == this.Port[this.incommingPort].MACAddress)
            {
                if (packet.DestinationIP == this.Port[0].IPAddress || packet.DestinationIP == this.Port[1].IPAddress || packet.DestinationIP == this.Port[2].IPAddress)
                {
                    ActivityLog.AddToLog(this.DeviceType + " " + this.DeviceID, string.Format("Received ICMP (Destination Unreachable) packet from {0}.", packet.SourceIP), Global.ACTIVITY_IMPORTANT);
                }
            }
            else // since packet is not for this router, route it to the correct route
            {
                // When a route is found, CheckRoutingTable overwrites GatewayIP, so a gateway left
                // on the packet by an earlier hop does not decide this hop's next hop.
                if (this.CheckRoutingTable(packet)) // router found in routing table
                {
                    string strNextHopIP;
                    if (packet.GatewayIP != "")
                        strNextHopIP = packet.GatewayIP;
                    else
                        strNextHopIP = packet.DestinationIP;

                    // check arp table for dstmac address
                    if (this.CheckARPTable(packet, strNextHopIP))
                    {
                        packet.TimeToLive = packet.TimeToLive - 1;
                        if (packet.TimeToLive <= 0)
                            return;
                        packet.SourceMAC = Port[this.outgoingPort].MACAddress;
                        ActivityLog.AddToLog(DeviceType + " " + DeviceID, "Forwarding ICMP (Destination Unreachable) packet through port " + (this.outgoingPort + 1) + Environment.NewLine
                                                    + "ICMP Layer" + Environment.NewLine
                                                    + "Type: 8 (echo request), Code: 0" + Environment.NewLine
                                                    + "IP Layer" + Environment.NewLine
                                                    + "Protocol: 0x01 (ICMP), Header Length: 20" + Environment.NewLine
                                                    + "Header Checksum: " + CustomFunction.GetRandomChecksum() + ", Time To Live: " + packet.TraceTimeToLive + Environment.NewLine
                                                    + "Source IP: " + packet.SourceIP + Environment.NewLine
                                                    + "Destination IP: " + packet.DestinationIP + Environment.NewLine
                                                    + "Ethernet Layer" + Environment.NewLine
                                                    + "Type: 0x0800 (IP)" + Environment.NewLine
                                                    + "Source address: " + packet.SourceMAC + Environment.NewLine
                                                    + "Destination address: " + packet.DestinationMAC, Global.ACTIVITY_ICMP);
                        this.DeliveryPacketToNode(packet, outgoingPort);
                    }
                    else
                        ActivityLog.AddToLog(this.DeviceType + " " + this.DeviceID, "Unable to determine destination MAC address - " + strNextHopIP, Global.ACTIVITY_NORMAL);
                }
                else
                {
                    packet.Success = false;
                    ActivityLog.AddToLog(DeviceType + " " + DeviceID, "Transmission failed!, route not found", Global.ACTIVITY_ERROR);
                }
            }
        }

        /// <summary>
        /// Records this hop before anything else, so the hop appears even if the packet is dropped
        /// later. Requests add the incoming port's IP and the router's name to the trace table, and
        /// replies add the name to the trace reply. Frames not addressed to the incoming port's MAC
        /// go no further.
        /// </summary>
        public void ProcessTracertPacket(Packet pPacket, int pSourceCable)
        {
            if (pPacket.MessageType == (int)Global.MessageType.SendMsg)
                pPacket.AddToTraceTable(this.Port[this.incommingPort].IPAddress, this.DeviceType + this.DeviceID);
            else if (pPacket.MessageType == (int)Global.MessageType.ReplyMsg)
                pPacket.AddToTraceReply(this.DeviceType + this.DeviceID);

            // if packet is for this router, process packet
            if (pPacket.DestinationMAC == this.Port[this.incommingPort].MACAddress)
            {
                // A tracert aimed at any of the router's port addresses is answered here,
                // whichever port it came in on.
                if (pPacket.DestinationIP == this.Port[0].IPAddress || pPacket.DestinationIP == this.Port[1].IPAddress || pPacket.DestinationIP == this.Port[2].IPAddress)
                    this.CreateTracertReply(pPacket);
                else // since packet is not for this router, route it to the correct route
                {
                    if (this.CheckRoutingTable(pPacket)) // router found in routing table
                    {
                        string strNextHopIP;
                        if (pPacket.GatewayIP != "")
                            strNextHopIP = pPacket.GatewayIP;
                        else
                            strNextHopIP = pPacket.DestinationIP;

                        // check arp table for dstmac address
                        if (this.CheckARPTable(pPacket, strNextHopIP))
                        {
                            // The drop test uses TimeToLive, while the forwarding log below prints
                            // TraceTimeToLive. Only TimeToLive decides whether the packet goes on.
                            pPacket.TimeToLive = pPacket.TimeToLive - 1;
                            if (pPacket.TimeToLive <= 0)
                                return;
                            pPacket.SourceMAC = Port[this.outgoingPort].MACAddress;
                            ActivityLog.AddToLog(DeviceType + " " + DeviceID, "Forwarding ICMP (Tracert) packet through port " + (this.outgoingPort + 1) + Environment.NewLine
                                                        + "ICMP Layer" + Environment.NewLine
                                                        + "Type: 8 (echo request), Code: 0" + Environment.NewLine
                                                        + "IP Layer" + Environment.NewLine
                                                        + "Protocol: 0x01 (ICMP), Header Length: 20" + Environment.NewLine
                                                        + "Header Checksum: " + CustomFunction.GetRandomChecksum() + ", Time To Live: " + pPacket.TraceTimeToLive + Environment.NewLine
                                                        + "Source IP: " + pPacket.SourceIP + Environment.NewLine
                                                        + "Destination IP: " + pPacket.DestinationIP + Environment.NewLine
                                                        + "Ethernet Layer" + Environment.NewLine
                                                        + "Type: 0x0800 (IP)" + Environment.NewLine
                                                        + "Source address: " + pPacket.SourceMAC + Environment.NewLine
                                                        + "Destination address: " + pPacket.DestinationMAC, Global.ACTIVITY_ICMP);
                            this.DeliveryPacketToNode(pPacket, outgoingPort);
                        }
                        else
                            ActivityLog.AddToLog(this.DeviceType + " " + this.DeviceID, "Unable to determine destination MAC address - " + strNextHopIP, Global.ACTIVITY_NORMAL);
                    }
                    else
                    {
                        pPacket.Success = false;
                        ActivityLog.AddToLog(DeviceType + " " + DeviceID, "Transmission failed!, route not found", Global.ACTIVITY_ERROR);
                    }
                }
            }
        }

        /// <summary>
        /// Turns the received request into the reply in place, with no ARP lookup: the reply goes
        /// straight back to the MAC the request came from. Its source becomes the IP the trace was
        /// aimed at and the MAC the request was sent to, which need not belong to the port the
        /// reply leaves by.
        /// </summary>
        public void CreateTracertReply(Packet pPacket)
        {
            ActivityLog.AddToLog(this.DeviceType + " " + this.DeviceID, "Received ICMP (Tracert) packet from " + pPacket.SourceIP, Global.ACTIVITY_ICMP);
            // swap to send ping back to source
            String temp_SourceIP = pPacket.DestinationIP;
            // Both destination fields are saved here because the next lines overwrite them. They
            // are needed later as the reply's source and as the final trace entry.
            String temp_SourceMAC = pPacket.DestinationMAC;
            pPacket.DestinationMAC = pPacket.SourceMAC;
            pPacket.DestinationIP = pPacket.SourceIP;

            // CheckRoutingTable will return true if the router routing table already contains the information
            if (this.CheckRoutingTable(pPacket))
            {
                ActivityLog.AddToLog(this.DeviceType + " " + this.DeviceID, "Send ICMP (Tracert) reply packet" + Environment.NewLine
                                        + "ICMP Layer" + Environment.NewLine
                                        + "Type: 8 (echo reply), Code: 0" + Environment.NewLine
                                        + "IP Layer" + Environment.NewLine
                                        + "Protocol: 0x01 (ICMP), Header Length: 20" + Environment.NewLine
                                        + "Header Checksum: " + CustomFunction.GetRandomChecksum() + ", Time To Live: " + pPacket.TraceTimeToLive + Environment.NewLine
                                        + "Source IP: " + Port[this.outgoingPort].IPAddress + Environment.NewLine
                                        + "Destination IP: " + pPacket.SourceIP + Environment.NewLine
                                        + "Ethernet Layer" + Environment.NewLine
                                        + "Type: 0x0800 (IP)" + Environment.NewLine
                                        + "Source: " + Port[this.outgoingPort].MACAddress + Environment.NewLine
                                        + "Destination: " + pPacket.SourceMAC, Global.ACTIVITY_ICMP);
                // The last trace entry, added on arrival with the incoming port's IP, is replaced
                // by the address actually traced. TTL then restarts at 128 for the return path.
                pPacket.ModifyTraceTable(pPacket.GetTraceTableCount() - 1, temp_SourceIP);
                pPacket.TimeToLive = 128;
                pPacket.SourceIP = temp_SourceIP;
                pPacket.SourceMAC = temp_SourceMAC;
                pPacket.MessageType = (int)Global.MessageType.ReplyMsg;
                this.DeliveryPacketToNode(pPacket, this.outgoingPort);
            }
            else
            {
                // On failure, the hop entry added on arrival is removed, so the trace does not
                // list a router that could not send its answer.
                pPacket.DeleteFromTraceTable(pPacket.GetTraceTableCount() - 1);
                ActivityLog.AddToLog(DeviceType + " " + DeviceID, "Transmission failed! No route to host", Global.ACTIVITY_ERROR);
            }
        }

        /// <summary>
        /// Answers in place like CreateTracertReply, but the source becomes the outgoing port's own
        /// IP and MAC, which may differ from the pinged address when the way back uses another
        /// port. The log shows the TTL the request arrived with, because the reset to 128 comes
        /// after it.
        /// </summary>
        public void CreatePingReply(Packet pPacket)
        {
            ActivityLog.AddToLog(DeviceType + " " + DeviceID, "Preparing to send ICMP (Ping) reply packet", Global.ACTIVITY_PING);
            // swap to send ping back to source
            pPacket.DestinationMAC = pPacket.SourceMAC;
            // The destination MAC is the previous hop's, taken from the incoming frame, so no ARP
            // lookup is needed to send the answer.
            pPacket.DestinationIP = pPacket.SourceIP;

            // CheckRoutingTable will return true if the router routing table already contains the information
            if (this.CheckRoutingTable(pPacket))
            {
                ActivityLog.AddToLog(DeviceType + " " + DeviceID, "Send ICMP (Ping) reply packet" + Environment.NewLine
                                        + "ICMP Layer" + Environment.NewLine
                                        + "Type: 8 (echo reply), Code: 0" + Environment.NewLine
                                        + "IP Layer" + Environment.NewLine
                                        + "Protocol: 0x01 (ICMP), Header Length: 20" + Environment.NewLine
                                        + "Header Checksum: " + CustomFunction.GetRandomChecksum() + ", Time To Live: " + pPacket.TimeToLive + Environment.NewLine
                                        + "Source IP: " + Port[this.outgoingPort].IPAddress + Environment.NewLine
                                        + "Destination IP: " + pPacket.SourceIP + Environment.NewLine
                                        + "Ethernet Layer" + Environment.NewLine
                                        + "Type: 0x0800 (IP)" + Environment.NewLine
                                        + "Source: " + Port[this.outgoingPort].MACAddress + Environment.NewLine
                                        + "Destination: " + pPacket.SourceMAC, Global.ACTIVITY_PING);
                pPacket.TimeToLive = 128;
                pPacket.SourceIP = Port[this.outgoingPort].IPAddress;
                pPacket.SourceMAC = Port[this.outgoingPort].MACAddress;
                pPacket.MessageType = (int)Global.MessageType.ReplyMsg;

                this.DeliveryPacketToNode(pPacket, outgoingPort);
            }
            else
                ActivityLog.AddToLog(DeviceType + " " + DeviceID, "Transmission failed! No route to host", Global.ACTIVITY_ERROR);
        }

        /// <summary>
        /// Ignores frames not addressed to the incoming port's MAC. For one of the router's own
        /// IPs, it logs the packet and answers through CreateTCPReply. For any other IP, it routes
        /// and forwards the packet like the other handlers. Success is set true whenever a reply
        /// message reaches or passes through the router.
        /// </summary>
        public void ProcessTCPConnection(Packet pPacket, int pSourceCable)
        {
            if (pPacket.DestinationMAC == this.Port[this.incommingPort].MACAddress)
            {
                if (pPacket.DestinationIP == this.Port[0].IPAddress || pPacket.DestinationIP == this.Port[1].IPAddress || pPacket.DestinationIP == this.Port[2].IPAddress)
                {
                    if (pPacket.MessageType == (int)Global.MessageType.ReplyMsg)
                    {
                        ActivityLog.AddToLog(DeviceType + " " + DeviceID, "Received TCP reply from " + pPacket.SourceIP, Global.ACTIVITY_TCP);
                        pPacket.Success = true;
                    }
                    else
                        ActivityLog.AddToLog(DeviceType + " " + DeviceID, "TCP Persistent Connection established " + pPacket.SourceIP, Global.ACTIVITY_TCP);
                    this.CreateTCPReply(pPacket);
                }
                else
                {
                    if (pPacket.MessageType == (int)Global.MessageType.ReplyMsg)
                    {
                        ActivityLog.AddToLog(DeviceType + " " + DeviceID, "Received TCP reply from " + pPacket.SourceIP, Global.ACTIVITY_TCP);
                        // Success is set before routing, so a reply counts as successful at the
                        // first router it passes, even if a later step here or a later hop drops
                        // it.
                        pPacket.Success = true;
                    }
                    else
                        ActivityLog.AddToLog(DeviceType + " " + DeviceID, "Received TCP request from " + pPacket.SourceIP, Global.ACTIVITY_TCP);

                    if (this.CheckRoutingTable(pPacket)) // router found in routing table
                    {
                        string strNextHopIP;
                        if (pPacket.GatewayIP != "")
                            strNextHopIP = pPacket.GatewayIP;
                        else
                            strNextHopIP = pPacket.DestinationIP;

                        // check arp table for dstmac address
                        if (this.CheckARPTable(pPacket, strNextHopIP))
                        {
                            pPacket.TimeToLive = pPacket.TimeToLive - 1;
                            if (pPacket.TimeToLive <= 0)
                                return;
                            pPacket.SourceMAC = Port[this.outgoingPort].MACAddress;
                            ActivityLog.AddToLog(DeviceType + " " + DeviceID, "Sending TCP request" + Environment.NewLine
                                                        + "Source IP: " + pPacket.SourceIP + Environment.NewLine
                                                        + "Destination IP: " + pPacket.DestinationIP + Environment.NewLine
                                                        + "Source address: " + pPacket.SourceMAC + Environment.NewLine
                                                        + "Destination address: " + pPacket.DestinationMAC, Global.ACTIVITY_TCP);
                            this.DeliveryPacketToNode(pPacket, outgoingPort);
                        }
                        else
                            ActivityLog.AddToLog(this.DeviceType + " " + this.DeviceID, "Unable to determine destination MAC address - " + strNextHopIP, Global.ACTIVITY_NORMAL);
                    }
                    else
                    {
                        pPacket.Success = false;
                        ActivityLog.AddToLog(DeviceType + " " + DeviceID, "Transmission failed!, route not found", Global.ACTIVITY_ERROR);
                    }
                }
            }
        }

        /// <summary>
        /// Uses the same swap-and-return pattern as CreatePingReply, but TimeToLive stays as it
        /// arrived instead of being reset to 128. The reply leaves through the port
        /// CheckRoutingTable picks, with that port's IP and MAC as source.
        /// </summary>
        public void CreateTCPReply(Packet pPacket)
        {
            ActivityLog.AddToLog(DeviceType + " " + DeviceID, "Received TCP request from " + pPacket.SourceIP, Global.ACTIVITY_TCP);
            ActivityLog.AddToLog(DeviceType + " " + DeviceID, "Preparing to establish TCP connection", Global.ACTIVITY_TCP);
            // swap to send ping back to source
            pPacket.DestinationMAC = pPacket.SourceMAC;
            pPacket.DestinationIP = pPacket.SourceIP;

            // CheckRoutingTable will return true if the router routing table already contains the information
            if (this.CheckRoutingTable(pPacket))
            {
                ActivityLog.AddToLog(DeviceType + " " + DeviceID, "Sending TCP reply to " + pPacket.DestinationIP + " from " + Port[this.outgoingPort].IPAddress, Global.ACTIVITY_TCP);
                pPacket.SourceIP = Port[this.outgoingPort].IPAddress;
                pPacket.SourceMAC = Port[this.outgoingPort].MACAddress;
                pPacket.MessageType = (int)Global.MessageType.ReplyMsg;
                this.DeliveryPacketToNode(pPacket, outgoingPort);
            }
            else
                ActivityLog.AddToLog(DeviceType + " " + DeviceID, "Transmission failed! No route to host", Global.ACTIVITY_ERROR);
        }

        /// <summary>
        /// Has the same shape as ProcessTracertPacket but no trace table. A ping for one of the
        /// port IPs is answered through CreatePingReply. One for this port's MAC but another IP is
        /// routed on. A frame with a different MAC is ignored.
        /// </summary>
        public void ProcessPingPacket(Packet pPacket, int pSourceCable)
        {
            // if packet is for this router, process packet
            if (pPacket.DestinationMAC == this.Port[this.incommingPort].MACAddress)
            {
                if (pPacket.DestinationIP == this.Port[0].IPAddress || pPacket.DestinationIP == this.Port[1].IPAddress || pPacket.DestinationIP == this.Port[2].IPAddress)
                {
                    if (pPacket.MessageType == (int)Global.MessageType.ReplyMsg)
                        ActivityLog.AddToLog(DeviceType + " " + DeviceID, "Received ICMP (Ping) reply packet from " + pPacket.SourceIP, Global.ACTIVITY_PING);
                    else
                        ActivityLog.AddToLog(DeviceType + " " + DeviceID, "Received ICMP (Ping) request packet from " + pPacket.SourceIP, Global.ACTIVITY_PING);
                    this.CreatePingReply(pPacket);
                }
                else // since packet is not for this router, route it to the correct route
                {
                    if (pPacket.MessageType == (int)Global.MessageType.ReplyMsg)
                        ActivityLog.AddToLog(DeviceType + " " + DeviceID, "Received ICMP (Ping) reply packet from " + pPacket.SourceIP, Global.ACTIVITY_PING);
                    else
                        ActivityLog.AddToLog(DeviceType + " " + DeviceID, "Received ICMP (Ping) request packet from " + pPacket.SourceIP, Global.ACTIVITY_PING);
                    if (this.CheckRoutingTable(pPacket)) // router found in routing table
                    {
                        string strNextHopIP;
                        if (pPacket.GatewayIP != "")
                            strNextHopIP = pPacket.GatewayIP;
                        else
                            strNextHopIP = pPacket.DestinationIP;

                        // check arp table for dstmac address
                        if (this.CheckARPTable(pPacket, strNextHopIP))
                        {
                            // TTL drops by one per router hop, and a packet whose TTL runs out is
                            // not forwarded.
                            pPacket.TimeToLive = pPacket.TimeToLive - 1;
                            if (pPacket.TimeToLive <= 0)
                                return;
                            pPacket.SourceMAC = Port[this.outgoingPort].MACAddress;
                            ActivityLog.AddToLog(DeviceType + " " + DeviceID, "Forwarding ICMP (Ping) packet through port " + (this.outgoingPort + 1) + Environment.NewLine
                                                        + "ICMP Layer" + Environment.NewLine
                                                        + "Type: 8 (echo request), Code: 0" + Environment.NewLine
                                                        + "IP Layer" + Environment.NewLine
                                                        + "Protocol: 0x01 (ICMP), Header Length: 20" + Environment.NewLine
                                                        + "Header Checksum: " + CustomFunction.GetRandomChecksum() + ", Time To Live: " + pPacket.TimeToLive + Environment.NewLine
                                                        + "Source IP: " + pPacket.SourceIP + Environment.NewLine
                                                        + "Destination IP: " + pPacket.DestinationIP + Environment.NewLine
                                                        + "Ethernet Layer" + Environment.NewLine
                                                        + "Type: 0x0800 (IP)" + Environment.NewLine
                                                        + "Source address: " + pPacket.SourceMAC + Environment.NewLine
                                                        + "Destination address: " + pPacket.DestinationMAC, Global.ACTIVITY_PING);
                            this.DeliveryPacketToNode(pPacket, outgoingPort);
                        }
                        else
                            ActivityLog.AddToLog(this.DeviceType + " " + this.DeviceID, "Unable to determine destination MAC address - " + strNextHopIP, Global.ACTIVITY_NORMAL);
                    }
                    else
                    {
                        pPacket.Success = false;
                        ActivityLog.AddToLog(DeviceType + " " + DeviceID, "Transmission failed!, route not found", Global.ACTIVITY_ERROR);
                    }
                }
            }
        }

        /// <summary>
        /// A port with no cable drops the packet silently. Otherwise the receiver is found by type
        /// name and ID in the matching Global array and its ReceivePacket is called right away,
        /// with this cable's ID as the source cable. A receiver that is off gets only a log line,
        /// and an unknown type name drops the packet with no log.
        /// </summary>
        public void DeliveryPacketToNode(Packet pPacket, int pOutPort)
        {
            if (this.Port[pOutPort].CableID == -1)
                return;

            string strNodeToDeviceType = Global.oCable[this.Port[pOutPort].CableID].NodeToType;
            int iNodeToDeviceID = Global.oCable[this.Port[pOutPort].CableID].NodeToID;

            // check to see if the nodeto is the current router, if so then take nodefrom
            if (strNodeToDeviceType == this.DeviceType && iNodeToDeviceID == this.DeviceID)
            {
                strNodeToDeviceType = Global.oCable[this.Port[pOutPort].CableID].NodeFromType;
                iNodeToDeviceID = Global.oCable[this.Port[pOutPort].CableID].NodeFromID;
            }

            switch (strNodeToDeviceType)
            {
                case "HostPC":
                    if (Global.oHostPC[iNodeToDeviceID].DeviceOn)
                        Global.oHostPC[iNodeToDeviceID].ReceivePacket(pPacket, this.Port[pOutPort].CableID);
                    else
                        ActivityLog.AddToLog(DeviceType + " " + DeviceID, "Transmission failed!, " + Global.oHostPC[iNodeToDeviceID].ComputerName + " is off", Global.ACTIVITY_IMPORTANT);
                    break;
                case "DNSServer":
                    if (Global.oDNSServer[iNodeToDeviceID].DeviceOn)
                        Global.oDNSServer[iNodeToDeviceID].ReceivePacket(pPacket, this.Port[pOutPort].CableID);
                    else
                        ActivityLog.AddToLog(DeviceType + " " + DeviceID, "Transmission failed!, " + Global.oDNSServer[iNodeToDeviceID].ComputerName + " is off", Global.ACTIVITY_IMPORTANT);
                    break;
                case "DHCPServer":
                    if (Global.oDHCPServer[iNodeToDeviceID].DeviceOn)
                        Global.oDHCPServer[iNodeToDeviceID].ReceivePacket(pPacket, this.Port[pOutPort].CableID);
                    else
                        ActivityLog.AddToLog(DeviceType + " " + DeviceID, "Transmission failed!, " + Global.oDHCPServer[iNodeToDeviceID].ComputerName + " is off", Global.ACTIVITY_IMPORTANT);
                    break;
                case "HTTPServer":
                    if (Global.oHTTPServer[iNodeToDeviceID].DeviceOn)
                        Global.oHTTPServer[iNodeToDeviceID].ReceivePacket(pPacket, this.Port[pOutPort].CableID);
                    else
                        ActivityLog.AddToLog(DeviceType + " " + DeviceID, "Transmission failed!, " + Global.oHTTPServer[iNodeToDeviceID].ComputerName + " is off", Global.ACTIVITY_IMPORTANT);
                    break;
                case "SMTPServer":
                    if (Global.oSMTPServer[iNodeToDeviceID].DeviceOn)
                        Global.oSMTPServer[iNodeToDeviceID].ReceivePacket(pPacket, this.Port[pOutPort].CableID);
                    else
                        ActivityLog.AddToLog(DeviceType + " " + DeviceID, "Transmission failed!, " + Global.oSMTPServer[iNodeToDeviceID].ComputerName + " is off", Global.ACTIVITY_IMPORTANT);
                    break;
                case "Switch":
                    if (Global.oSwitch[iNodeToDeviceID].DeviceOn)
                        Global.oSwitch[iNodeToDeviceID].ReceivePacket(pPacket, this.Port[pOutPort].CableID);
                    else
                        ActivityLog.AddToLog(DeviceType + " " + DeviceID, "Transmission failed!, " + Global.oSwitch[iNodeToDeviceID].DeviceType + " " + Global.oSwitch[iNodeToDeviceID].DeviceID + " is off", Global.ACTIVITY_IMPORTANT);
                    break;
                case "Router":
                    if (Global.oRouter[iNodeToDeviceID].DeviceOn)
                        Global.oRouter[iNodeToDeviceID].ReceivePacket(pPacket, this.Port[pOutPort].CableID);
                    else
                        ActivityLog.AddToLog(DeviceType + " " + DeviceID, "Transmission failed!, " + Global.oRouter[iNodeToDeviceID].DeviceType + " " + Global.oRouter[iNodeToDeviceID].DeviceID + " is off", Global.ACTIVITY_IMPORTANT);
                    break;
                case "Proxy":
                    if (Global.oHTTPIntermediaryProxy[iNodeToDeviceID].DeviceOn)
                        Global.oHTTPIntermediaryProxy[iNodeToDeviceID].ReceivePacket(pPacket, this.Port[pOutPort].CableID);
                    else
                        ActivityLog.AddToLog(DeviceType + " " + DeviceID, "Transmission failed!, " + Global.oHTTPIntermediaryProxy[iNodeToDeviceID].ComputerName + " is off", Global.ACTIVITY_IMPORTANT);
                    break;
                case "Gateway":
                    if (Global.oHTTPIntermediaryGateway[iNodeToDeviceID].DeviceOn)
                        Global.oHTTPIntermediaryGateway[iNodeToDeviceID].ReceivePacket(pPacket, this.Port[pOutPort].CableID);
                    else
                        ActivityLog.AddToLog(DeviceType + " " + DeviceID, "Transmission failed!, " + Global.oHTTPIntermediaryGateway[iNodeToDeviceID].ComputerName + " is off", Global.ACTIVITY_IMPORTANT);
                    break;
                case "WirelessRouter":
                    if (Global.oWirelessRouter[iNodeToDeviceID].DeviceOn)
                        Global.oWirelessRouter[iNodeToDeviceID].ReceivePacket(pPacket, this.Port[pOutPort].CableID, "");
                    else
                        ActivityLog.AddToLog(DeviceType + " " + DeviceID, "Transmission failed!, " + Global.oWirelessRouter[iNodeToDeviceID].DeviceType + " " + Global.oWirelessRouter[iNodeToDeviceID].DeviceID + " is off", Global.ACTIVITY_IMPORTANT);
                    break;
                case "Firewall":
                    if (Global.oFirewall[iNodeToDeviceID].DeviceOn)
                        Global.oFirewall[iNodeToDeviceID].ReceivePacket(pPacket, this.Port[pOutPort].CableID);
                    else
                        ActivityLog.AddToLog(DeviceType, "Transmission failed!, Firewall " + Global.oFirewall[iNodeToDeviceID].DeviceID + " is off", Global.ACTIVITY_IMPORTANT);
                    break;
            }
        }

        /// <summary>
        /// The router cannot resolve names. Queries addressed to a port IP are logged and marked
        /// failed, queries passing through are forwarded like any routed packet, and frames for
        /// another MAC are ignored.
        /// </summary>
        public void ProcessDNSQuery(Packet pPacket, int pSourceCable)
        {
            // if packet is for this router, process packet
            if (pPacket.DestinationMAC == this.Port[this.incommingPort].MACAddress)
            {
                if (pPacket.DestinationIP == this.Port[0].IPAddress || pPacket.DestinationIP == this.Port[1].IPAddress || pPacket.DestinationIP == this.Port[2].IPAddress)
                {
                    if (pPacket.MessageType == (int)Global.MessageType.ReplyMsg)
                        ActivityLog.AddToLog(DeviceType + " " + DeviceID, "Received UDP (DNS) reply packet from " + pPacket.SourceIP, Global.ACTIVITY_DNS);
                    else
                        ActivityLog.AddToLog(DeviceType + " " + DeviceID, "Received UDP (DNS) request packet from " + pPacket.SourceIP, Global.ACTIVITY_DNS);
                    ActivityLog.AddToLog(DeviceType + " " + DeviceID, "Discard UDP (DNS) packet - router is unable to resolve hostnames", Global.ACTIVITY_DNS);
                    pPacket.Success = false; // change success to false so the device knows the packet is discarded
                }
                else // since packet is not for this router, route it to the correct route
                {
                    if (this.CheckRoutingTable(pPacket)) // router found in routing table
                    {
                        string strNextHopIP;
                        if (pPacket.GatewayIP != "")
                            strNextHopIP = pPacket.GatewayIP;
                        else
                            strNextHopIP = pPacket.DestinationIP;

                        // check arp table for dstmac address
                        if (this.CheckARPTable(pPacket, strNextHopIP))
                        {
                            pPacket.TimeToLive = pPacket.TimeToLive - 1;
                            if (pPacket.TimeToLive <= 0)
                                return;
                            pPacket.SourceMAC = Port[this.outgoingPort].MACAddress;
                            ActivityLog.AddToLog(DeviceType + " " + DeviceID, "Forwarding UDP (DNS) packet through port " + (this.outgoingPort + 1) + Environment.NewLine
                                                        + "DNS Layer" + Environment.NewLine
                                                        + "Flags: 0x0100" + Environment.NewLine
                                                        + "Queries: " + pPacket.DNSQueryName + Environment.NewLine
                                                        + "UDP Layer" + Environment.NewLine
                                                        + "Source Port: " + pPacket.SourcePort + ", Destination Port = " + pPacket.DestinationPort + Environment.NewLine
                                                        + "Length = " + (40) + ", Checksum = " + CustomFunction.GetRandomChecksum() + Environment.NewLine
                                                        + "IP Layer" + Environment.NewLine
                                                        + "Protocol: 0x11 (UDP), Header Length: 20" + Environment.NewLine
                                                        + "Header Checksum: " + CustomFunction.GetRandomChecksum() + ", Time To Live: " + pPacket.TimeToLive + Environment.NewLine
                                                        + "Source IP: " + pPacket.SourceIP + Environment.NewLine
                                                        + "Destination IP: " + pPacket.DestinationIP + Environment.NewLine
                                                        + "Ethernet Layer" + Environment.NewLine
                                                        + "Type: 0x0800 (IP)" + Environment.NewLine
                                                        + "Source: " + pPacket.SourceMAC + Environment.NewLine
                                                        + "Destination: " + pPacket.DestinationMAC, Global.ACTIVITY_DNS);
                            this.DeliveryPacketToNode(pPacket, outgoingPort);
                        }
                        else
                            ActivityLog.AddToLog(this.DeviceType + " " + this.DeviceID, "Unable to determine destination MAC address - " + strNextHopIP, Global.ACTIVITY_NORMAL);
                    }
                    else
                    {
                        pPacket.Success = false;
                        ActivityLog.AddToLog(DeviceType + " " + DeviceID, "Transmission failed!, route not found", Global.ACTIVITY_ERROR);
                    }
                }
            }
        }

        /// <summary>
        /// Looks up a route by exact string match of network IDs, not by longest prefix. Slots are
        /// scanned in index order and the first hit wins. As a side effect, it sets the packet's
        /// GatewayIP and the outgoingPort field. A false result leaves outgoingPort as it was, so
        /// callers must not forward in that case.
        /// </summary>
        public bool CheckRoutingTable(Packet pPacket)
        {
            bool blnResult = false;
            String strNetworkID;
            // The mask choice depends on the incoming port. If that port uses the mask
            // GetDefaultSubnet gives for its own IP, the destination's network ID is computed with
            // GetDefaultSubnet of the destination. Otherwise the incoming port's own mask is used.
            // So the same destination can match different routes depending on where the packet
            // came in.
            if (CustomFunction.GetDefaultSubnet(this.Port[this.incommingPort].IPAddress) == this.Port[this.incommingPort].SubnetMask)
                strNetworkID = CustomFunction.CalculateNetworkID(pPacket.DestinationIP, CustomFunction.GetDefaultSubnet(pPacket.DestinationIP));
            else
                strNetworkID = CustomFunction.CalculateNetworkID(pPacket.DestinationIP, this.Port[this.incommingPort].SubnetMask);


            // loop through route table until we find match
            for (int i = 0; i < Global.MAX_ROUTE_ENTRIES; i++)
            {
                // if general route found
                if (RouteTable[i].Destination == strNetworkID)
                {
                    ActivityLog.AddToLog(this.DeviceType + " " + this.DeviceID, "Route found in the routing table" + Environment.NewLine 
                                            + RouteTable[i].Destination + " | " + RouteTable[i].Netmask + " | " + RouteTable[i].Gateway + " | " + RouteTable[i].Interface, Global.ACTIVITY_RIP);
                    
                    // if the source and destination ip are not on the same network
                    if (RouteTable[i].Gateway != Port[0].IPAddress && RouteTable[i].Gateway != Port[1].IPAddress && RouteTable[i].Gateway != Port[2].IPAddress)
                        pPacket.GatewayIP = RouteTable[i].Gateway;
                    else
                        pPacket.GatewayIP = "";

                    // Interface holds a port IP, not an index. If no port has that IP,
                    // outgoingPort becomes -1, and the route is not used (see the return).
                    this.outgoingPort = this.GetOutgoingPort(RouteTable[i].Interface);
                    blnResult = true;
                    break;
                }

                // if there are no specific rules, look for any default rules (0.0.0.0). It is
                // taken here only when the second pass would look for this same network ID;
                // otherwise that pass may still find a classful route before the default.
                if (RouteTable[i].Destination == "0.0.0.0" && strNetworkID == CustomFunction.CalculateNetworkID(pPacket.DestinationIP, CustomFunction.GetDefaultSubnet(pPacket.DestinationIP)))
                {
                    ActivityLog.AddToLog(this.DeviceType + " " + this.DeviceID, "Route found in the routing table" + Environment.NewLine
                                            + RouteTable[i].Destination + " | " + RouteTable[i].Netmask + " | " + RouteTable[i].Gateway + " | " + RouteTable[i].Interface, Global.ACTIVITY_RIP);
                    this.outgoingPort = this.GetOutgoingPort(RouteTable[i].Interface);
                    // Default routes always hand their gateway to the packet, with no check
                    // against the router's own port addresses.
                    pPacket.GatewayIP = RouteTable[i].Gateway; // set gateway ip as this will be the next destination hop

                    blnResult = true;
                    break;
                }
            }

            // if no route is found, then try to find default gateway for source ip
            if (!blnResult)
            {
                // The second pass recomputes the network ID with the destination's own default
                // mask. It gives a different result from the first pass only when the incoming
                // port uses a non-default mask.
                strNetworkID = CustomFunction.CalculateNetworkID(pPacket.DestinationIP, CustomFunction.GetDefaultSubnet(pPacket.DestinationIP));
                // loop through route table until we find match
                for (int i = 0; i < Global.MAX_ROUTE_ENTRIES; i++)
                {
                    // if general route found
                    if (RouteTable[i].Destination == strNetworkID)
                    {
                        ActivityLog.AddToLog(this.DeviceType + " " + this.DeviceID, "Route found in the routing table" + Environment.NewLine 
                                                + RouteTable[i].Destination + " | " + RouteTable[i].Netmask + " | " + RouteTable[i].Gateway + " | " + RouteTable[i].Interface, Global.ACTIVITY_RIP);
                        // if the source and destination ip are not on the same network
                        if (RouteTable[i].Gateway != Port[0].IPAddress && RouteTable[i].Gateway != Port[1].IPAddress && RouteTable[i].Gateway != Port[2].IPAddress)
                            pPacket.GatewayIP = RouteTable[i].Gateway;
                        else
                            pPacket.GatewayIP = "";

                        this.outgoingPort = this.GetOutgoingPort(RouteTable[i].Interface);
                        blnResult = true;
                        break;
                    }

                    // if there are no specific rules, look for any default rules (0.0.0.0)
                    if (RouteTable[i].Destination == "0.0.0.0" && RouteTable[i].Destination == "0.0.0.0")
                    {
                        ActivityLog.AddToLog(this.DeviceType + " " + this.DeviceID, "Route found in the routing table" + Environment.NewLine 
                                                + RouteTable[i].Destination + " | " + RouteTable[i].Netmask + " | " + RouteTable[i].Gateway + " | " + RouteTable[i].Interface, Global.ACTIVITY_RIP);
                        this.outgoingPort = this.GetOutgoingPort(RouteTable[i].Interface);
                        pPacket.GatewayIP = RouteTable[i].Gateway; // set gateway ip as this will be the next destination hop

                        blnResult = true;
                        break;
                    }
                }
            }

            // A route whose interface is no longer the address of a port cannot be used.
            return blnResult && this.outgoingPort != -1;
        }

        public void ProcessDHCPPacket(Packet pPacket, int pSourceCable)
        {

        }

        /// <summary>
        /// Handles only ARP packets whose target IP is the incoming port's own address. Everything
        /// else, including ARP for other hosts, is ignored, so the router does not pass ARP between
        /// its ports. Both requests and replies add the sender's IP and MAC to that port's cache.
        /// </summary>
        public void ProcessArpPacket(Packet pPacket, int pSourceCable)
        {
            // if router isn't source of packet
            if (pPacket.DestinationIP == this.Port[this.incommingPort].IPAddress)
            {
                if (pPacket.MessageType == (int)Global.MessageType.ReplyMsg)
                {
                    ActivityLog.AddToLog(DeviceType + " " + DeviceID, "Received ARP_REPLY packet from " + pPacket.SourceIP, Global.ACTIVITY_ARP);
                    this.AddToARPTable(this.incommingPort, pPacket.SourceIP, pPacket.SourceMAC, "dynamic");
                    // Marking the reply successful lets a caller that still holds this packet
                    // object, such as CheckARPTable after its request, see that the request was
                    // answered once delivery returns.
                    pPacket.Success = true;
                }
                else
                {
                    ActivityLog.AddToLog(DeviceType + " " + DeviceID, "Received ARP_REQUEST packet from " + pPacket.SourceIP, Global.ACTIVITY_ARP);
                    this.AddToARPTable(this.incommingPort, pPacket.SourceIP, pPacket.SourceMAC, "dynamic");
                    ActivityLog.AddToLog(DeviceType + " " + DeviceID, "Sending ARP_REPLY" + Environment.NewLine
                                                + "Hard size = 6, Prot Size = 4, Opcode = 2" + Environment.NewLine
                                                + "Hard Type = 1, Prot Type = 0x0800" + Environment.NewLine
                                                + "Source MAC: " + this.Port[this.incommingPort].MACAddress + Environment.NewLine
                                                + "Source IP: " + this.Port[this.incommingPort].IPAddress + Environment.NewLine
                                                + "Destination MAC: FF-FF-FF-FF-FF-FF" + Environment.NewLine
                                                + "Destination IP: " + pPacket.DestinationIP, Global.ACTIVITY_ARP);

                    // The request becomes the reply in place: addresses are swapped, the port's
                    // own IP and MAC become the source, and it goes back out the port it came in
                    // on with no routing lookup.
                    pPacket.DestinationIP = pPacket.SourceIP;
                    pPacket.DestinationMAC = pPacket.SourceMAC;
                    pPacket.SourceIP = this.Port[this.incommingPort].IPAddress;
                    pPacket.SourceMAC = this.Port[this.incommingPort].MACAddress;
                    pPacket.MessageType = (int)Global.MessageType.ReplyMsg;
                    this.DeliveryPacketToNode(pPacket, this.incommingPort);
                }
            }
        }

        /// <summary>
        /// The sender goes into the ARP cache before the mode check, so even a Fixed router learns
        /// neighbours from RIP traffic. In RIP mode, a request is rewritten into a response and
        /// sent back out the incoming port. A reply message is passed to ProcessRIPReponse.
        /// </summary>
        public void ProcessRIPPacket(Packet pPacket, int pSourceCable)
        {
            // Collects one line per advertised network for the response log, built in the same
            // loop that fills the packet.
            string strDetail = "";
            this.AddToARPTable(this.incommingPort, pPacket.SourceIP, pPacket.SourceMAC, "dynamic");

            if (this.routerType == Global.RouterType.RIP)
            {
                // RIP REQUEST
                if (pPacket.MessageType == (int)Global.MessageType.SendMsg)
                {
                    ActivityLog.AddToLog(DeviceType + " " + DeviceID, "Received RIP request packet from " + pPacket.SourceIP, Global.ACTIVITY_RIP);

                    // reset packet 
                    pPacket.TimeToLive = 128;
                    // The response is addressed to the broadcast IP of the incoming port's
                    // network, with the broadcast MAC, so it reaches that whole segment, not only
                    // the router that asked.
                    pPacket.SourceMAC = this.Port[this.incommingPort].MACAddress;
                    pPacket.DestinationMAC = "FF-FF-FF-FF-FF-FF";
                    pPacket.SourceIP = this.Port[this.incommingPort].IPAddress;
                    pPacket.DestinationIP = CustomFunction.CalculateBroadcastIP(this.Port[this.incommingPort].NetworkID);
                    pPacket.MessageType = (int)Global.MessageType.ReplyMsg;


                    // add all local ip address into rip response ('s IP		Cost)
                    for (int i = 0; i < Global.MAX_ROUTE_ENTRIES; i++)
                    {
                        // Empty slots, the network the request came from, loopback and default
                        // routes are left out. Networks directly on a port are advertised with
                        // cost 1 and all others with cost 2, whatever metric the table holds.
                        // Example: ports on networks A, B and C plus a learned route D, with the
                        // request arriving on A, gives B:1, C:1, D:2.
                        if (RouteTable[i].Destination != ""
                            && RouteTable[i].Destination != this.Port[this.incommingPort].NetworkID // remove the source address from packet
                            && RouteTable[i].Destination != "127.0.0.0" // remove loopback network id
                            && RouteTable[i].Destination != "0.0.0.0")   // remove default network id
                        {
                            if (RouteTable[i].Destination == Port[0].NetworkID || RouteTable[i].Destination == Port[1].NetworkID || RouteTable[i].Destination == Port[2].NetworkID)
                                pPacket.AddRIPIP(RouteTable[i].Destination, "1");
                            else
                                pPacket.AddRIPIP(RouteTable[i].Destination, "2");
                            strDetail = strDetail + "IP Address = " + RouteTable[i].Destination + Environment.NewLine;
                        }
                    }

                    // The logged UDP length is 20 per advertised entry plus 12. For example, if
                    // RIPIPSize() returns 3, the log shows 72.
                    ActivityLog.AddToLog(DeviceType + " " + DeviceID, "Sending RIP Response packet" + Environment.NewLine
                                            + "[RIP Layer]" + Environment.NewLine
                                            + "Command = 2 (Response), Version = 1 (RIPv1)" + Environment.NewLine
                                            + strDetail + "[UDP Layer]" + Environment.NewLine
                                            + "Source Port = 520, Destination Port = 520" + Environment.NewLine
                                            + "Length = " + (pPacket.RIPIPSize() * 20 + 12) + ", Checksum = " + CustomFunction.GetRandomChecksum() + Environment.NewLine
                                            + "[IP Layer]" + Environment.NewLine
                                            + "Protocol: 0x11 (UDP), Header Length: 20" + Environment.NewLine
                                            + "Header Checksum: " + CustomFunction.GetRandomChecksum() + ", Time To Live: " + pPacket.TimeToLive + Environment.NewLine
                                            + "Source IP: " + pPacket.SourceIP + Environment.NewLine
                                            + "Destination IP: " + pPacket.DestinationIP + Environment.NewLine
                                            + "[Ethernet Layer]" + Environment.NewLine
                                            + "Type: 0x0800 (IP)" + Environment.NewLine
                                            + "Source: " + pPacket.SourceMAC + Environment.NewLine
                                            + "Destination: " + pPacket.DestinationMAC, Global.ACTIVITY_RIP);
                    this.DeliveryPacketToNode(pPacket, this.incommingPort);
                }
                // RIP RESULT
                else if (pPacket.MessageType == (int)Global.MessageType.ReplyMsg)
                    this.ProcessRIPReponse(pPacket);
            }
            else
                ActivityLog.AddToLog(DeviceType + " " + DeviceID, "RIP-Disabled, unable to process RIP Packet", Global.ACTIVITY_RIP);
        }

        /// <summary>
        /// First clears routes through ports that lost their cable, then merges each advertised
        /// network. Empty entries and networks equal to one of this router's port networks are
        /// skipped. A new network is added with the responder as gateway, the incoming port's IP
        /// and mask, and the advertised cost as metric, with nothing added to it. An existing one
        /// is replaced only when the new cost is strictly lower.
        /// </summary>
        public void ProcessRIPReponse(Packet pPacket)
        {
            int iRouteID = -1;

            ActivityLog.AddToLog(this.DeviceType + " " + this.DeviceID, "Received RIP response packet from " + pPacket.SourceIP, Global.ACTIVITY_RIP);
            // Cleaning up first means a network learned earlier through an unplugged port is
            // treated as new and can be learned again through this port.
            this.UpdateRouteTable();

            // The packet has MAX_RIP_IP entry positions, and unused positions hold an empty
            // string, which the test below skips.
            for (int i = 0; i < Global.MAX_RIP_IP; i++)
            {
                if (pPacket.GetRIPIP(i) != "" && pPacket.GetRIPIP(i) != Port[0].NetworkID && pPacket.GetRIPIP(i) != Port[1].NetworkID && pPacket.GetRIPIP(i) != Port[2].NetworkID)
                {
                    // check to see if the ip already exists
                    for (int j = 0; j < Global.MAX_ROUTE_ENTRIES; j++)
                    {
                        if (RouteTable[j].Destination == pPacket.GetRIPIP(i))
                        {
                            // The search covers every slot, so a match can also be a reserved
                            // slot. The first match found is the one compared and possibly
                            // replaced.
                            iRouteID = j;
                            break;
                        }
                    }
                    ActivityLog.AddToLog(this.DeviceType + " " + this.DeviceID, "New Network found!" + Environment.NewLine + "Insert " + pPacket.GetRIPIP(i) + " into routing table", Global.ACTIVITY_RIP);
                    // Example: network N advertised with cost 2 and not yet in the table is added
                    // with metric 2. A later response with cost 1 replaces that slot, while one
                    // with cost 2 or more leaves it unchanged.
                    if (iRouteID == -1) // if the ip doesn't exist, insert else update
                        AddToRoutingTable(pPacket.GetRIPIP(i), this.Port[this.incommingPort].SubnetMask, pPacket.SourceIP, this.Port[this.incommingPort].IPAddress, pPacket.GetRIPCost(i));
                    else if (pPacket.GetRIPCost(i) < RouteTable[iRouteID].Metric) // if a better route is found, update routing table
                        AddToRoutingTable(iRouteID, pPacket.GetRIPIP(i), this.Port[this.incommingPort].SubnetMask, pPacket.SourceIP, this.Port[this.incommingPort].IPAddress, pPacket.GetRIPCost(i));

                    // Reset for the next entry. Without it, a network not found in the table would
                    // update the slot matched for the previous entry.
                    iRouteID = -1;
                }
            }


        }

        /// <summary>
        /// Sends one request from each port that has an IP, broadcast on that port's network from
        /// port 520 to 520 with TTL 128. Ports without a cable are passed over inside
        /// DeliveryPacketToNode. Any responses come back through ReceivePacket and are merged by
        /// ProcessRIPReponse.
        /// </summary>
        public void SendRIPRequest()
        {
            for (int i = 0; i < Global.MAX_ROUTER_PORTS; i++)
            {
                if (this.Port[i].IPAddress != "")
                {
                    // create new packet
                    Packet packet = new Packet();
                    packet.PacketType = Global.PACKET_RIP;
                    packet.MessageType = (int)Global.MessageType.SendMsg;
                    packet.TimeToLive = 128;
                    packet.DestinationPort = 520;
                    packet.SourcePort = 520;
                    packet.SourceMAC = Port[i].MACAddress;
                    packet.DestinationMAC = "FF-FF-FF-FF-FF-FF";
                    packet.SourceIP = Port[i].IPAddress;
                    // The broadcast address is derived from the port's stored NetworkID, so
                    // SetIPAddress must have filled it in before requests are sent.
                    packet.DestinationIP = CustomFunction.CalculateBroadcastIP(Port[i].NetworkID);
                    ActivityLog.AddToLog(this.DeviceType + " " + this.DeviceID, "Sending RIP Request packet" + Environment.NewLine
                                            + "[RIP Layer]" + Environment.NewLine
                                            + "Command = 1 (Request), Version = 1 (RIPv1)" + Environment.NewLine
                                            + "[UDP Layer]" + Environment.NewLine
                                            + "Source Port = 520, Destination Port = 520" + Environment.NewLine
                                            + "Length = 12, Checksum = " + CustomFunction.GetRandomChecksum() + Environment.NewLine
                                            + "[IP Layer]" + Environment.NewLine
                                            + "Protocol: 0x11 (UDP), Header Length: 20" + Environment.NewLine
                                            + "Header Checksum: " + CustomFunction.GetRandomChecksum() + ", Time To Live: " + packet.TimeToLive + Environment.NewLine
                                            + "Source IP: " + packet.SourceIP + Environment.NewLine
                                            + "Destination IP: " + packet.DestinationIP + Environment.NewLine
                                            + "[Ethernet Layer]" + Environment.NewLine
                                            + "Type: 0x0800 (IP)" + Environment.NewLine
                                            + "Source: " + packet.SourceMAC + Environment.NewLine
                                            + "Destination: " + packet.DestinationMAC, Global.ACTIVITY_RIP);
                    this.DeliveryPacketToNode(packet, i);
                }
            }
        }

        /// <summary>
        /// Clears learned routes whose interface is the IP of a port that no longer has a cable.
        /// Only slots from MAX_ROUTER_PORTS + 1 up are cleared, so the loopback and per-port entries
        /// survive an unplugged cable; a default route (last slot) through that port is cleared too.
        /// </summary>
        public void UpdateRouteTable()
        {
            // check to see if routes have been deleted
            for (int i = 0; i < Global.MAX_ROUTER_PORTS; i++)
            {
                if (this.Port[i].CableID == -1)
                {
                    for (int j = Global.MAX_ROUTER_PORTS + 1; j < Global.MAX_ROUTE_ENTRIES; j++)
                    {
                        // Routes are linked to a port only through Interface holding the port's IP
                        // string, so a route follows the port's address, not its index.
                        if (this.RouteTable[j].Interface == this.Port[i].IPAddress)
                        {
                            RouteTable[j].Destination = "";
                            RouteTable[j].Netmask = "";
                            RouteTable[j].Gateway = "";
                            RouteTable[j].Interface = "";
                            RouteTable[j].Metric = 0;
                        }
                    }
                }
            }
        }
    }
}
