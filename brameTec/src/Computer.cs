/*
 * Models a simulated network host: its addresses, a fixed-size routing table, an ARP cache, and
 * the handling of each packet type. ReceivePacket dispatches by type. A handler answers packets
 * addressed here. For packets this host originated (source cable -1) it runs CheckRoutingTable,
 * then CheckARPTable for the next hop's MAC, then DeliveryPacketToNode. Devices call each other
 * directly, so a send returns only after the whole exchange, and results such as Success are read
 * from the same packet object. SetIPAddress should run before the GatewayAddress setter, since the
 * default route copies the current IP as its interface.
 */
using System;
using System.Windows.Forms;

namespace brameTec
{
    /// <summary>
    /// A Computer can stand for several device kinds. DeviceType, inherited from NetworkDevice,
    /// decides whether DHCP and DNS work is handed to the matching object in the Global arrays, and
    /// whether sending without a cable goes through a wireless router. The lookups into
    /// Global.oDHCPServer, oDNSServer, oWirelessRouter and oWirelessWS use this object's own
    /// DeviceID, so those arrays must hold an entry at the same index.
    /// </summary>
    public class Computer : NetworkDevice
    {
        #region Private properties
        /// <summary>
        /// Used as the source name on every activity-log entry written by this class. Its prefix
        /// also selects the port shown in TCP logs: a name starting with "SMTPServer" shows port
        /// 25, and any other name shows port 80.
        /// </summary>
        private string computerName;
        private string domainName;
        /// <summary>
        /// Compared with DestinationMAC to decide whether a unicast packet is for this host, and
        /// copied into SourceMAC when this host builds or answers a packet. CheckARPTable returns
        /// it as the MAC for our own IP.
        /// </summary>
        private string macAddress;
        /// <summary>
        /// Index into Global.oCable that DeliveryPacketToNode uses to find the device at the other
        /// end of this host's single cable.
        /// </summary>
        private int cableID;
        private bool enableIPDHCP;
        /// <summary>
        /// An empty string means no address is configured: SetIPAddress then skips the connected
        /// route, and the tooltip shows only name and MAC. Outgoing packets, ARP requests and ARP
        /// replies take their SourceIP from here.
        /// </summary>
        private string ipAddress;
        private string subnetMask;
        private string gatewayAddress;
        /// <summary>
        /// Holds the network ID computed by the last SetIPAddress call with a non-empty IP. It is
        /// not recalculated when the IP is cleared, so it can outlast the address it came from.
        /// </summary>
        private string networkID;
        private bool enableDNSDHCP;
        private string primaryDNS;
        private string secondaryDNS;
        private string dhcpServerIP;
        /// <summary>
        /// These two and domainName are not set in the constructor, so their properties return null
        /// until something assigns them. No code in this class reads or parses them.
        /// </summary>
        private string dhcpLeaseDate;
        private string dhcpExpiryDate;
        #endregion

        #region Public properties

        /// <summary>
        /// Fixed-size route store. Slot 0 holds the loopback route written by the constructor, slot
        /// 1 the connected-network route written by SetIPAddress, and the last slot the default
        /// route written by the GatewayAddress setter. The remaining slots are filled by the
        /// first-free AddToRoutingTable overload. An empty Destination marks a free slot.
        /// </summary>
        public RoutingTable[] RouteTable = new RoutingTable[Global.MAX_ROUTE_ENTRIES];
        /// <summary>
        /// Fixed-size ARP cache searched in index order by CheckARPTable, AddToARPTable and
        /// RemoveFromARPTable. An empty IPAddress marks a free slot. Type holds the string passed
        /// to AddToARPTable, which is "dynamic" for entries learned from ARP traffic.
        /// </summary>
        public ARPTable[] ArpTable = new ARPTable[Global.MAX_ARP_ENTRIES];

        #endregion

        /// <summary>
        /// One ToolTip instance per Computer; Computer_MouseEnter replaces its text for this
        /// control on each hover.
        /// </summary>
        private ToolTip tooltip = new ToolTip();

        /// <summary>
        /// Apart from domainName, the DHCP date strings and the two DHCP flags, fields start as an
        /// empty string or -1; the flags start false. After construction the host has no cable, no
        /// address and one route, the loopback entry in slot 0.
        /// </summary>
        public Computer()
        {
            // The tooltip text is rebuilt on every hover, so later address changes show without
            // any refresh.
            MouseEnter += new EventHandler(Computer_MouseEnter);

            computerName = "";
            macAddress = "";
            // A cableID of -1 means no cable is attached. CableConnected, SparePort and
            // DeleteCable all rely on this sentinel.
            cableID = -1;
            ipAddress = "";
            subnetMask = "";
            gatewayAddress = "";
            networkID = "";
            primaryDNS = "";
            secondaryDNS = "";
            dhcpServerIP = "";

            // The tables are cleared before the loopback route is written, so the loopback entry
            // survives construction. RouteTable elements are assigned field by field, which
            // requires RoutingTable and ARPTable to be value types.
            ResetRoutingTable();
            ResetARPTable();

            // add loopback interface,so that host will accept ping to 127.0.0.1
            AddToRoutingTable(0, "127.0.0.0", "255.0.0.0", "127.0.0.1", "127.0.0.1");
        }

        /// <summary>
        /// A host has a single port, so being connected and having a spare port are opposites. Both
        /// methods read only the -1 sentinel.
        /// </summary>
        public override bool CableConnected()
        {
            if (cableID == -1)
                return false;
            else
                return true;
        }

        public override bool SparePort()
        {
            if (cableID == -1)
                return true;
            else
                return false;
        }

        // CableID
        public int CableID
        {
            get
            {
                return cableID;
            }
            // No check is made here. Any value other than -1 counts as connected, and
            // DeliveryPacketToNode uses the value directly as an index into Global.oCable, so it
            // must name an existing cable.
            set
            {
                cableID = value;
            }
        }

        // ComputerName
        public string ComputerName
        {
            get
            {
                return computerName;
            }
            set
            {
                computerName = value;
            }
        }

        // MACAddress
        public string MACAddress
        {
            get
            {
                return macAddress;
            }
            set
            {
                macAddress = value;
            }
        }

        // EnableIPDHCP
        public bool EnableIPDHCP
        {
            get
            {
                return enableIPDHCP;
            }
            set
            {
                enableIPDHCP = value;
            }
        }

        public void SetIPAddress(string pIP, string pSubnetMask)
        {
            ipAddress = pIP;
            subnetMask = pSubnetMask;

            // An empty IP leaves the slot-1 route as it was. Clearing the address therefore does
            // not remove the old connected route.
            if (ipAddress != "")
            {
                // CheckRoutingTable passes a packet's address and the same subnetMask to
                // CalculateNetworkID and compares the result with this route's Destination string.
                // The two values must therefore be produced the same way for the connected route
                // to match.
                networkID = CustomFunction.CalculateNetworkID(ipAddress, subnetMask);

                // The gateway here is our own IP. CheckRoutingTable uses that to mark a direct
                // delivery with no next hop.
                AddToRoutingTable(1, networkID, subnetMask, ipAddress, ipAddress);
            }
        }

        /// <summary>
        /// There is no setter: the address changes only through SetIPAddress, which keeps the
        /// slot-1 route in step with it.
        /// </summary>
        public string IPAddress
        {
            get
            {
                return ipAddress;
            }
        }

        public string SubnetMask
        {
            get
            {
                return subnetMask;
            }
        }

        public string GatewayAddress
        {
            get
            {
                return gatewayAddress;
            }
            set
            {
                // Assigning the same value again rewrites the default route with the current
                // ipAddress. That is how a later IP change can be carried into the default route's
                // interface.
                gatewayAddress = value;

                // The default route uses ipAddress as its interface at the moment it is set.
                // Setting the gateway before the IP leaves that interface empty.
                if (gatewayAddress != "")
                    AddToRoutingTable(Global.MAX_ROUTE_ENTRIES - 1, "0.0.0.0", "0.0.0.0", gatewayAddress, ipAddress);
                else
                    RemoveFromRoutingTable(Global.MAX_ROUTE_ENTRIES - 1);
            }
        }

        public string NetworkID
        {
            get
            {
                return networkID;
            }
        }

        /// <summary>
        /// Only stored here; no method in this class sends to this address.
        /// </summary>
        public string DHCPServerIP
        {
            get
            {
                return dhcpServerIP;
            }
            set
            {
                dhcpServerIP = value;
            }
        }

        /// <summary>
        /// Like EnableIPDHCP, this flag is only stored; no method in this class reads it to change
        /// its behaviour.
        /// </summary>
        public bool EnableDNSDHCP
        {
            get
            {
                return enableDNSDHCP;
            }
            set
            {
                enableDNSDHCP = value;
            }
        }

        public string PrimaryDNS
        {
            get
            {
                return primaryDNS;
            }
            set
            {
                primaryDNS = value;
            }
        }

        public string SecondaryDNS
        {
            get
            {
                return secondaryDNS;
            }
            set
            {
                secondaryDNS = value;
            }
        }

        public string DomainName
        {
            get
            {
                return domainName;
            }
            set
            {
                domainName = value;
            }
        }

        public string DHCPLeaseDate
        {
            get
            {
                return dhcpLeaseDate;
            }
            set
            {
                dhcpLeaseDate = value;
            }
        }

        public string DHCPExpiryDate
        {
            get
            {
                return dhcpExpiryDate;
            }
            set
            {
                dhcpExpiryDate = value;
            }
        }

        /// <summary>
        /// Only this host's side is cleared; the Global.oCable entry that cableID pointed to is not
        /// touched here. After this call, CableConnected returns false and DeliveryPacketToNode
        /// takes the no-cable path.
        /// </summary>
        public void DeleteCable()
        {
            cableID = -1;
        }

        // Reset the entries in the routing table
        public void ResetRoutingTable()
        {
            for (int i = 0; i < Global.MAX_ROUTE_ENTRIES; i++)
            {
                RouteTable[i].Destination = "";
                RouteTable[i].Netmask = "";
                RouteTable[i].Gateway = "";
                RouteTable[i].Interface = "";
            }
        }

        /// <summary>
        /// Overwrites the slot at pRouteID without checking what it held. pRouteID must lie between
        /// 0 and MAX_ROUTE_ENTRIES - 1; any other value throws IndexOutOfRangeException. The
        /// reserved slots 0, 1 and MAX_ROUTE_ENTRIES - 1 are written through this overload.
        /// </summary>
        public void AddToRoutingTable(int pRouteID, string pDestination, string pNetmask, string pGateway, string pInterface)
        {
            RouteTable[pRouteID].Destination = pDestination;
            RouteTable[pRouteID].Netmask = pNetmask;
            RouteTable[pRouteID].Gateway = pGateway;
            RouteTable[pRouteID].Interface = pInterface;
        }

        /// <summary>
        /// Fills the first slot whose Destination is empty. When all slots are taken, the route is
        /// discarded without notice. Duplicates are not checked, and a lower slot shadows a higher
        /// one during lookup.
        /// </summary>
        public void AddToRoutingTable(string pDestination, string pNetmask, string pGateway, string pInterface)
        {
            int i;

            // Slot 1 and the last slot stay empty until SetIPAddress and the GatewayAddress setter
            // fill them. A route added here before those calls can therefore land in one of them
            // and later be overwritten.
            for (i = 0; i < Global.MAX_ROUTE_ENTRIES; i++)
            {
                if (RouteTable[i].Destination == "")
                {
                    RouteTable[i].Destination = pDestination;
                    RouteTable[i].Netmask = pNetmask;
                    RouteTable[i].Gateway = pGateway;
                    RouteTable[i].Interface = pInterface;
                    break;
                }
            }
        }

        /// <summary>
        /// Clears the slot so the first-free overload can reuse it. The GatewayAddress setter calls
        /// this with the last index when the gateway is set to the empty string.
        /// </summary>
        public void RemoveFromRoutingTable(int pRouteID)
        {
            RouteTable[pRouteID].Destination = "";
            RouteTable[pRouteID].Netmask = "";
            RouteTable[pRouteID].Gateway = "";
            RouteTable[pRouteID].Interface = "";
        }

        // Reset the entries in the ARP table
        public void ResetARPTable()
        {
            // Drops every cached mapping, whatever its Type. The next send to each next hop then
            // triggers a fresh ARP request through CheckARPTable.
            for (int i = 0; i < Global.MAX_ARP_ENTRIES; i++)
            {
                ArpTable[i].IPAddress = "";
                ArpTable[i].MACAddress = "";
                ArpTable[i].Type = "";
            }
        }

        /// <summary>
        /// Our own IP is never cached. An IP already present keeps its old MAC, because existing
        /// entries are not refreshed. When the table is full, the new entry is dropped after the
        /// "Adding" message has already been logged.
        /// </summary>
        public void AddToARPTable(string pIP, string pMAC, string pARPType)
        {
            int i;
            bool ipFound = false;

            if (pIP != ipAddress)
            {
                // Duplicate scan over the whole table. Empty slots hold "", so a call with an
                // empty pIP matches a free slot here and adds nothing.
                for (i = 0; i < Global.MAX_ARP_ENTRIES; i++)
                {
                    if (ArpTable[i].IPAddress == pIP)
                    {
                        ipFound = true;
                        break;
                    }
                }

                if (ipFound == false)
                {
                    ActivityLog.AddToLog(computerName, "IP does not exists in " +
                        "ARP cache" + Environment.NewLine + "Adding " + pIP + " : " +
                        pMAC + " to ARP cache", (int)ActivityLogType.LT_ARP);

                    // The scan starts at index 0, so slots freed by RemoveFromARPTable are reused
                    // before later empty slots.
                    for (i = 0; i < Global.MAX_ARP_ENTRIES; i++)
                    {
                        if (ArpTable[i].IPAddress == "")
                        {
                            ArpTable[i].IPAddress = pIP;
                            ArpTable[i].MACAddress = pMAC;
                            ArpTable[i].Type = pARPType;
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Clears only the first entry matching the IP and returns whether one was found.
        /// </summary>
        public bool RemoveFromARPTable(string pIP)
        {
            int i;

            // Stops at the first match. AddToARPTable does not add an IP that is already present,
            // so entries made through it are unique. An empty pIP matches the first free slot and
            // returns true while removing nothing.
            for (i = 0; i < Global.MAX_ARP_ENTRIES; i++)
            {
                if (ArpTable[i].IPAddress == pIP)
                {
                    ArpTable[i].IPAddress = "";
                    ArpTable[i].MACAddress = "";
                    ArpTable[i].Type = "";

                    return true;
                }
            }

            return false;
        }

        private void Computer_MouseEnter(object sender, EventArgs e)
        {
            // Three layouts, chosen by how far the host is configured: name and MAC with no IP;
            // then address and mask; then address, mask and gateway. A gateway without an IP still
            // gives the shortest form, because the IP test comes first.
            if (ipAddress == "")
                tooltip.SetToolTip(this, computerName + Environment.NewLine +
                    "MAC: " + macAddress);
            else if (gatewayAddress == "")
                tooltip.SetToolTip(this, computerName + Environment.NewLine +
                    "MAC: " + macAddress + Environment.NewLine + "IP: " +
                    ipAddress + Environment.NewLine + "Mask: " + subnetMask);
            else
                tooltip.SetToolTip(this, computerName + Environment.NewLine +
                    "MAC: " + macAddress + Environment.NewLine + "IP: " +
                    ipAddress + Environment.NewLine + "Subnet: " +
                    subnetMask + Environment.NewLine + "Gateway: " +
                    gatewayAddress);
        }

        /// <summary>
        /// Packet types not listed here are ignored. A source cable of -1 marks a packet originated
        /// by this host, while any other value is the cable it arrived on.
        /// </summary>
        public void ReceivePacket(Packet pPacket, int pSourceCable)
        {
            // Route Packet -> Where to?
            switch (pPacket.PacketType)
            {
                // ARP is dispatched before any address check. ProcessArpPacket matches on IP
                // alone, since a request arrives with the broadcast MAC.
                case (int)Global.PacketType.ARP: // ARP Packet Type
                    ProcessArpPacket(pPacket, pSourceCable);
                    break;
                case (int)Global.PacketType.PING: // ICMP Ping Packet Type
                    ProcessPingPacket(pPacket, pSourceCable);
                    break;
                case (int)Global.PacketType.DNS_QUERY: // DNS Query Type
                    ProcessDNSQuery(pPacket, pSourceCable);
                    break;
                // This is the one type whose handler makes no address check; ProcessDHCPPacket
                // chooses by DeviceType instead.
                case (int)Global.PacketType.DHCP: // DHCP Discover Type
                    ProcessDHCPPacket(pPacket, pSourceCable);
                    break;
                case (int)Global.PacketType.TRACERT: // ICMP Tracert Packet Type
                    ProcessTracertPacket(pPacket, pSourceCable);
                    break;
                // TCP_CONNECTION carries a request/reply exchange that ends in a logged persistent
                // connection. Plain TCP further down is one-way and is only logged by the
                // receiver.
                case (int)Global.PacketType.TCP_CONNECTION: // TCP Packet
                    ProcessTCPConnection(pPacket, pSourceCable);
                    break;
                case (int)Global.PacketType.ICMP_UNREACHABLE: // ICMP UNREACHABLE
                    ProcessICMPUnreachablePacket(pPacket, pSourceCable);
                    break;
                case (int)Global.PacketType.TCP: // TCP Packet Type
                    ProcessTCPPacket(pPacket, pSourceCable);
                    break;
                case (int)Global.PacketType.UDP: // UDP Packet Type
                    ProcessUDPPacket(pPacket, pSourceCable);
                    break;
            }
        }

        // ICMP UNREACHABLE
        public virtual void ProcessICMPUnreachablePacket(Packet packet, int sourceCableId)
        {
            // Both the MAC and the IP must match. Anything else is dropped without a log entry.
            if (packet.DestinationMAC == macAddress && packet.DestinationIP == ipAddress)
            {
                // Nothing is answered and Success is left alone; the only effect is this log line.
                // Such a packet meant for another host, whether it came from a cable or was
                // originated here, is ignored.
                ActivityLog.AddToLog(
                    computerName,
                    string.Format("Received ICMP (Destination Unreachable) packet from {0}.", packet.SourceIP),
                    (int)ActivityLogType.LT_GENERAL);
            }
        }

        // TCP Connection
        public virtual void ProcessTCPConnection(Packet pPacket, int pSourceCable)
        {
            // Three cases. A packet addressed here is either a reply to finish or a request to
            // answer. A packet this host originated is routed and sent. Anything else, such as a
            // packet on a cable meant for another host, is dropped without a log entry.
            string nodeAddress;

            // Am I the Destination computer for the message?
            if (pPacket.DestinationMAC == macAddress && pPacket.DestinationIP == ipAddress)
            {
                // In the request branch below, CreateTCPReply sends the reply synchronously. When
                // the reply reaches the requester, that host's reply branch sets Success on the
                // same packet object. The Success test after CreateTCPReply therefore shows
                // whether the reply got through before the connection is logged.
                if (pPacket.MessageType == (int)Global.MessageType.ReplyMsg)
                {
                    // Reply to request
                    ActivityLog.AddToLog(computerName, string.Format("Received TCP reply from {0}.", pPacket.SourceIP),(int)ActivityLogType.LT_TCP);
                    pPacket.Success = true;
                }
                else
                {
                    // send TCP reply
                    CreateTCPReply(pPacket);

                    // after TCP request received, we establish persistent connection
                    if (pPacket.Success)
                    {
                        // The port shown is chosen only by the host name prefix: "SMTPServer"
                        // names log port 25 and every other name logs port 80.
                        if (computerName.StartsWith("SMTPServer"))
                            ActivityLog.AddToLog(computerName, "TCP Persistent Connection established between " +
                                Environment.NewLine + pPacket.SourceIP + " and " + pPacket.DestinationIP +
                                " on Port 25", (int)ActivityLogType.LT_TCP);
                        else
                            ActivityLog.AddToLog(computerName, "TCP Persistent Connection established between " +
                                Environment.NewLine + pPacket.SourceIP + " and " + pPacket.DestinationIP +
                                " on Port 80", (int)ActivityLogType.LT_TCP);
                    }
                }
            }
            else if (pSourceCable == -1)
            {
                if (CheckRoutingTable(pPacket))
                {
                    if (pPacket.GatewayIP == "127.0.0.1") // loopback interface
                    {
                        pPacket.DestinationIP = "127.0.0.1";

                        ActivityLog.AddToLog(computerName, "Establishing TCP connection to loopback interface", (int)ActivityLogType.LT_TCP);
                        ActivityLog.AddToLog(computerName, "Received TCP request from loopback interface", (int)ActivityLogType.LT_TCP);

                        pPacket.Success = true;
                    }
                    else
                    {
                        // The next hop is the gateway from the route when there is one; otherwise
                        // it is the destination itself, which is on the connected network.
                        if (pPacket.GatewayIP != "")
                            nodeAddress = pPacket.GatewayIP;
                        else
                            nodeAddress = pPacket.DestinationIP;

                        // On success, CheckARPTable has written the next hop's MAC into
                        // DestinationMAC, possibly after a full ARP request and reply.
                        // DestinationIP still holds the final target.
                        if (CheckARPTable(pPacket, nodeAddress))
                        {
                            ActivityLog.AddToLog(computerName, "Sending TCP request" + Environment.NewLine +
                                "Source IP: " + pPacket.SourceIP + Environment.NewLine +
                                "Destination IP: " + pPacket.DestinationIP + Environment.NewLine +
                                "Source address: " + pPacket.SourceMAC + Environment.NewLine +
                                "Destination address: " + pPacket.DestinationMAC,
                                (int)ActivityLogType.LT_TCP);

                            DeliveryPacketToNode(pPacket);
                        }
                        else
                            ActivityLog.AddToLog(computerName, "Unable to determine destination MAC address - " +
                                nodeAddress, (int)ActivityLogType.LT_ARP);
                    }
                }
                else
                {
                    // Success is set to false only when no route is found. An ARP failure above
                    // leaves Success as it was and only logs.
                    pPacket.Success = false;

                    ActivityLog.AddToLog(computerName, "Transmission failed!, route not found",
                        (int)ActivityLogType.LT_SUBPROCESS);
                }
            }
        }

        // TCP Packet
        public virtual void ProcessTCPPacket(Packet packet, int sourceCableId)
        {
            // Plain TCP has no reply step. The receiving host only logs the packet, so a remote
            // delivery leaves the sender's Success untouched.
            if (packet.DestinationMAC == macAddress && packet.DestinationIP == ipAddress)
            {
                ActivityLog.AddToLog(computerName, string.Format("Received TCP request from {0}.", packet.SourceIP),
                    (int)ActivityLogType.LT_GENERAL);
            }
            else if (sourceCableId == -1 && CheckRoutingTable(packet))
            {
                if (packet.GatewayIP == "127.0.0.1")
                {
                    packet.DestinationIP = "127.0.0.1";

                    ActivityLog.AddToLog(computerName, "Sending TCP packet to loopback interface.",
                        (int)ActivityLogType.LT_GENERAL);
                    ActivityLog.AddToLog(computerName, "Received TCP packet from loopback interface.",
                        (int)ActivityLogType.LT_GENERAL);

                    packet.Success = true;
                }
                else
                {
                    string nodeAddress;

                    // Unlike the other handlers, this reads GatewayIP.Length. That is safe because
                    // CheckRoutingTable has just set GatewayIP to "" or a route gateway.
                    if (packet.GatewayIP.Length != 0) // if gateway was set
                        nodeAddress = packet.GatewayIP;
                    else
                        nodeAddress = packet.DestinationIP;

                    if (CheckARPTable(packet, nodeAddress))
                    {
                        ActivityLog.AddToLog(computerName, string.Format("Sending TCP packet to {0}.", packet.DestinationIP),
                            (int)ActivityLogType.LT_GENERAL);

                        // Send TCP data
                        DeliveryPacketToNode(packet);
                    }
                    else
                        ActivityLog.AddToLog(computerName, "Unable to determine destination MAC address - " +
                            nodeAddress, (int)ActivityLogType.LT_ARP);
                }
            }
            else
            {
                // This branch also takes packets that arrived on a cable without being addressed
                // to this host, because the cable test and the route lookup share one condition.
                // Those packets are logged as a route failure too.
                packet.Success = false;
                ActivityLog.AddToLog(computerName, "Transmission failed! Route not found.", (int)ActivityLogType.LT_SUBPROCESS);
            }
        }

        // UDP Packet
        public virtual void ProcessUDPPacket(Packet packet, int sourceCableId)
        {
            // Same flow as ProcessTCPPacket, including the one-way delivery and the shared final
            // branch, with UDP wording in the log.
            if (packet.DestinationMAC == macAddress && packet.DestinationIP == ipAddress)
            {
                ActivityLog.AddToLog(computerName, string.Format("Received UDP packet from {0}.", packet.SourceIP),
                    (int)ActivityLogType.LT_GENERAL);
            }
            else if (sourceCableId == -1 && CheckRoutingTable(packet))
            {
                if (packet.GatewayIP == "127.0.0.1")
                {
                    packet.DestinationIP = "127.0.0.1";

                    ActivityLog.AddToLog(computerName, "Sending UDP packet to loopback interface.",
                        (int)ActivityLogType.LT_GENERAL);
                    ActivityLog.AddToLog(computerName, "Received UDP packet from loopback interface.",
                        (int)ActivityLogType.LT_GENERAL);

                    packet.Success = true;
                }
                else
                {
                    string nodeAddress;

                    if (packet.GatewayIP.Length != 0) // if gateway was set
                        nodeAddress = packet.GatewayIP;
                    else
                        nodeAddress = packet.DestinationIP;

                    if (CheckARPTable(packet, nodeAddress))
                    {
                        ActivityLog.AddToLog(computerName, string.Format("Sending UDP packet to {0}.", packet.DestinationIP),
                            (int)ActivityLogType.LT_GENERAL);

                        // Send UDP Packet
                        DeliveryPacketToNode(packet);
                    }
                    else
                        ActivityLog.AddToLog(computerName, "Unable to determine destination MAC address - " +
                            nodeAddress, (int)ActivityLogType.LT_ARP);
                }
            }
            else
            {
                packet.Success = false;
                ActivityLog.AddToLog(computerName, "Transmission failed! Route not found.", (int)ActivityLogType.LT_SUBPROCESS);
            }
        }

        // ICMP Tracert Packet
        public virtual void ProcessTracertPacket(Packet pPacket, int pSourceCable)
        {
            // Am I the Destination computer for the message?
            if (pPacket.DestinationMAC == macAddress && pPacket.DestinationIP == ipAddress)
            {
                // A tracert request that reaches its target is answered. A reply that comes back
                // to the originator only marks Success and logs.
                if (pPacket.MessageType == (int)Global.MessageType.ReplyMsg)
                {
                    // Received an ICMP (Tracert) reply
                    ActivityLog.AddToLog(computerName, "Received ICMP (Tracert) reply packet from " +
                        pPacket.SourceIP, (int)ActivityLogType.LT_ICMP);

                    pPacket.Success = true;
                }
                else
                {
                    // create packet for traceroute reply
                    pPacket.AddToTraceTable(ipAddress, computerName);

                    // The target records itself with AddToTraceTable before the packet is turned
                    // into the reply, so its address and name are added while the packet is still
                    // a request.
                    CreateTracertReply(pPacket);
                }
            }
            else if (pSourceCable == -1) // Check routing table
            {
                if (CheckRoutingTable(pPacket))
                {
                    if (pPacket.GatewayIP == "127.0.0.1") // loopback interface
                    {
                        pPacket.DestinationIP = "127.0.0.1";

                        ActivityLog.AddToLog(computerName, "Sending ICMP (Tracert) packet to loopback interface",
                            (int)ActivityLogType.LT_ICMP);
                        ActivityLog.AddToLog(computerName, "Received ICMP (Tracert) packet from loopback interface",
                            (int)ActivityLogType.LT_ICMP);

                        pPacket.Success = true;
                    }
                    else
                    {
                        string nodeAddress;

                        if (pPacket.GatewayIP != "")
                            nodeAddress = pPacket.GatewayIP;
                        else
                            nodeAddress = pPacket.DestinationIP;

                        if (CheckARPTable(pPacket, nodeAddress))
                        {
                            // The log shows TraceTimeToLive rather than TimeToLive. The checksum
                            // is generated anew by CustomFunction.GetRandomChecksum for each log
                            // entry.
                            ActivityLog.AddToLog(computerName, "Sending ICMP (Tracert) packet" + Environment.NewLine +
                                "ICMP Layer" + Environment.NewLine + "Type: 8 (echo request), Code: 0" +
                                Environment.NewLine + "IP Layer" + Environment.NewLine +
                                "Protocol: 0x01 (ICMP), Header Length: 20" + Environment.NewLine +
                                "Header Checksum: " + CustomFunction.GetRandomChecksum() + ", Time To Live: " +
                                pPacket.TraceTimeToLive + Environment.NewLine + "Source IP: " + pPacket.SourceIP +
                                Environment.NewLine + "Destination IP: " + pPacket.DestinationIP +
                                Environment.NewLine + "Ethernet Layer" + Environment.NewLine +
                                "Type: 0x0800 (IP)" + Environment.NewLine + "Source address: " + pPacket.SourceMAC +
                                Environment.NewLine + "Destination address: " + pPacket.DestinationMAC,
                                (int)ActivityLogType.LT_ICMP);

                            DeliveryPacketToNode(pPacket);
                        }
                        else
                            ActivityLog.AddToLog(computerName, "Unable to determine destination MAC address - " +
                                nodeAddress, (int)ActivityLogType.LT_ARP);
                    }
                }
                else
                {
                    pPacket.Success = false;

                    ActivityLog.AddToLog(computerName, "Transmission failed!, route not found",
                        (int)ActivityLogType.LT_SUBPROCESS);
                }
            }
        }

        // Create tracert reply packet
        public void CreateTracertReply(Packet pPacket)
        {
            // Turns the received request into the reply in place. It marks the packet as a reply,
            // makes the requester the destination, finds a route and next-hop MAC, records this
            // host in the trace reply, rewrites the source and delivers it back. If routing or ARP
            // fails, the reply is dropped after a log line and the requester's Success is not set.
            ActivityLog.AddToLog(computerName, "Received ICMP (Tracert) packet from " + pPacket.SourceIP,
                (int)ActivityLogType.LT_ICMP);
            ActivityLog.AddToLog(computerName, "Preparing to send ICMP (Tracert) reply packet",
                (int)ActivityLogType.LT_ICMP);

            // switch the destination and source values
            pPacket.MessageType = (int)Global.MessageType.ReplyMsg;
            // The reply reuses the incoming packet object. Only the destination is swapped here;
            // the source is rewritten after the ARP lookup so that the lookup still sees the
            // requester's source fields.
            pPacket.DestinationIP = pPacket.SourceIP;
            pPacket.DestinationMAC = pPacket.SourceMAC;

            // MessageType is already ReplyMsg, so CheckRoutingTable derives the network ID from
            // SourceIP. At this point SourceIP is still the requester's address and equal to the
            // new DestinationIP.
            if (CheckRoutingTable(pPacket))
            {
                string nodeAddress;

                if (pPacket.GatewayIP != "")
                    nodeAddress = pPacket.GatewayIP;
                else
                    nodeAddress = pPacket.DestinationIP;

                // On success, this overwrites DestinationMAC, which was just copied from the
                // requester's SourceMAC, with the next hop's MAC. For a requester behind a router,
                // that is the router's MAC.
                if (CheckARPTable(pPacket, nodeAddress))
                {
                    ActivityLog.AddToLog(computerName, "Send ICMP (Tracert) reply packet" + Environment.NewLine +
                        "ICMP Layer" + Environment.NewLine + "Type: 8 (echo reply), Code: 0" +
                        Environment.NewLine + "IP Layer" + Environment.NewLine +
                        "Protocol: 0x01 (ICMP), Header Length: 20" + Environment.NewLine +
                        "Header Checksum: " + CustomFunction.GetRandomChecksum() + ", Time To Live: " +
                        pPacket.TraceTimeToLive + Environment.NewLine + "Source IP: " + ipAddress +
                        Environment.NewLine + "Destination IP: " + pPacket.SourceIP +
                        Environment.NewLine + "Ethernet Layer" + Environment.NewLine +
                        "Type: 0x0800 (IP)" + Environment.NewLine + "Source: " + macAddress +
                        Environment.NewLine + "Destination: " + pPacket.SourceMAC,
                        (int)ActivityLogType.LT_ICMP);

                    // SourceIP still holds the requester's address at this point. The log above
                    // reads it as the reply's destination for that reason.
                    pPacket.AddToTraceReply(computerName);
                    // SetPacketFrom runs before SourceIP and SourceMAC are overwritten, so those
                    // two fields end up as this host's address whatever SetPacketFrom does to
                    // them.
                    pPacket.SetPacketFrom(this);
                    pPacket.SourceIP = ipAddress;
                    pPacket.SourceMAC = macAddress;

                    DeliveryPacketToNode(pPacket);
                }
                else
                    ActivityLog.AddToLog(computerName, "Unable to determine destination MAC address - " +
                        nodeAddress, (int)ActivityLogType.LT_ARP);
            }
            else
            {
                ActivityLog.AddToLog(computerName, "Transmission failed! No route to host",
                    (int)ActivityLogType.LT_SUBPROCESS);
            }
        }

        // DHCP Packet
        public virtual void ProcessDHCPPacket(Packet pPacket, int pSourceCable)
        {
            // A DHCP packet is passed to the server or router object that shares this device's ID.
            // A plain host only forwards packets it originated and drops any that arrive from a
            // cable.
            if (DeviceType == "DHCPServer")
                Global.oDHCPServer[DeviceID].ProcessDHCPPacket(pPacket, pSourceCable);
            else if (DeviceType == "WirelessRouter")
                Global.oWirelessRouter[DeviceID].ProcessDHCPPacket(pPacket, pSourceCable);
            else if (pSourceCable == -1)
                DeliveryPacketToNode(pPacket);
        }

        // DNS Query Packet
        public virtual void ProcessDNSQuery(Packet pPacket, int pSourceCable)
        {
            // Am I the Destination computer for the message?
            if (pPacket.DestinationMAC == macAddress && pPacket.DestinationIP == ipAddress)
            {
                // A reply addressed here completes a lookup this host sent. A query addressed here
                // is answered only when this host is a DNSServer, by the Global.oDNSServer object
                // with the same DeviceID; any other host drops it without logging.
                if (pPacket.MessageType == (int)Global.MessageType.ReplyMsg)
                {
                    // Received an DNS reply packet
                    ActivityLog.AddToLog(computerName, "Received UDP (DNS) reply packet from " + pPacket.SourceIP,
                        (int)ActivityLogType.LT_DNS);
                    pPacket.Success = true;
                }
                else if (DeviceType == "DNSServer")
                    Global.oDNSServer[DeviceID].ProcessDNSQuery(pPacket, pSourceCable);
            }
            else if (pSourceCable == -1) // Check routing table
            {
                if (CheckRoutingTable(pPacket))
                {
                    // DNS to loopback always fails, since no DNS service exists there.
                    if (pPacket.GatewayIP == "127.0.0.1") // loopback interface
                    {
                        ActivityLog.AddToLog(computerName, "Sending UDP (DNS) packet to loopback interface",
                            (int)ActivityLogType.LT_DNS);
                        ActivityLog.AddToLog(computerName, "DNS packet ignored, no DNS Server Service running on loopback address",
                            (int)ActivityLogType.LT_DNS);
                        pPacket.Success = false;
                    }
                    else
                    {
                        string nodeAddress;

                        if (pPacket.GatewayIP != "")
                            nodeAddress = pPacket.GatewayIP;
                        else
                            nodeAddress = pPacket.DestinationIP;

                        if (CheckARPTable(pPacket, nodeAddress))
                        {
                            // Ports, query name and TTL come from the packet as its creator filled
                            // them. The length 40 and the flags are fixed text, and both checksums
                            // are random.
                            ActivityLog.AddToLog(computerName, "Sending UDP (DNS) packet" + Environment.NewLine +
                                "DNS Layer" + Environment.NewLine + "Flags: 0x0100" + Environment.NewLine +
                                "Queries: " + pPacket.DNSQueryName + Environment.NewLine + "UDP Layer" +
                                Environment.NewLine + "Source Port: " + pPacket.SourcePort +
                                ", Destination Port = " + pPacket.DestinationPort + Environment.NewLine +
                                "Length = 40, Checksum = " + CustomFunction.GetRandomChecksum() + Environment.NewLine +
                                "IP Layer" + Environment.NewLine + "Protocol: 0x11 (UDP), Header Length: 20" +
                                Environment.NewLine + "Header Checksum: " + CustomFunction.GetRandomChecksum() +
                                ", Time To Live: " + pPacket.TimeToLive + Environment.NewLine +
                                "Source IP: " + pPacket.SourceIP + Environment.NewLine +
                                "Destination IP: " + pPacket.DestinationIP + Environment.NewLine +
                                "Ethernet Layer" + Environment.NewLine + "Type: 0x0800 (IP)" +
                                Environment.NewLine + "Source: " + pPacket.SourceMAC +
                                Environment.NewLine + "Destination: " + pPacket.DestinationMAC,
                                (int)ActivityLogType.LT_DNS);

                            DeliveryPacketToNode(pPacket);
                        }
                        else
                            ActivityLog.AddToLog(computerName, "Unable to determine destination MAC address - " +
                                nodeAddress, (int)ActivityLogType.LT_ARP);
                    }
                }
                else
                {
                    pPacket.Success = false;

                    ActivityLog.AddToLog(computerName, "Transmission failed!, route not found",
                        (int)ActivityLogType.LT_SUBPROCESS);
                }
            }
        }

        // ARP Packet
        public virtual void ProcessArpPacket(Packet pPacket, int pSourceCable)
        {
            // Am I the Destination computer for the message?
            if (pPacket.DestinationIP == ipAddress)
            {
                // Only DestinationIP is compared, because an ARP request carries the broadcast MAC
                // FF-FF-FF-FF-FF-FF. Hosts with a different IP ignore the request without logging.
                // The requester's mapping is cached from the request itself.
                if (pPacket.MessageType == (int)Global.MessageType.ReplyMsg)
                {
                    // Received an ARP Reply
                    ActivityLog.AddToLog(computerName, "Received ARP_REPLY packet from " + pPacket.SourceIP,
                        (int)ActivityLogType.LT_ARP);

                    // add IP address to my ARP table
                    AddToARPTable(pPacket.SourceIP, pPacket.SourceMAC, "dynamic");

                    // This is the flag CheckARPTable reads on its request packet after
                    // DeliveryPacketToNode returns. The replier's MAC is in SourceMAC at this
                    // point.
                    pPacket.Success = true;
                }
                else
                {
                    // Received an ARP Request
                    ActivityLog.AddToLog(computerName, "Received ARP_REQUEST packet from " + pPacket.SourceIP,
                        (int)ActivityLogType.LT_ARP);

                    // send ARP reply
                    AddToARPTable(pPacket.SourceIP, pPacket.SourceMAC, "dynamic");

                    // The request packet object is turned into the reply. The waiting sender in
                    // CheckARPTable reads Success and SourceMAC from this same object.
                    pPacket.SetPacketFrom(this);
                    // The destination fields are copied from the requester's source fields before
                    // those are overwritten with this host's address. In the reverse order, the
                    // reply would be addressed to this host itself.
                    pPacket.DestinationIP = pPacket.SourceIP;
                    pPacket.DestinationMAC = pPacket.SourceMAC;
                    pPacket.SourceIP = ipAddress;
                    pPacket.SourceMAC = macAddress;
                    pPacket.MessageType = (int)Global.MessageType.ReplyMsg;

                    ActivityLog.AddToLog(computerName, "Sending ARP_REPLY" + Environment.NewLine +
                        "Hard size = 6, Prot Size = 4, Opcode = 2" + Environment.NewLine +
                        "Hard Type = 1, Prot Type = 0x0800" + Environment.NewLine +
                        "Source MAC: " + pPacket.SourceMAC + Environment.NewLine + "Source IP: " +
                        pPacket.SourceIP + Environment.NewLine + "Destination MAC: " +
                        pPacket.DestinationMAC + Environment.NewLine + "Destination IP: " +
                        pPacket.DestinationIP,
                        (int)ActivityLogType.LT_ARP);

                    // The reply goes straight to DeliveryPacketToNode without a route or ARP
                    // lookup, since the requester's MAC is already in DestinationMAC. If the reply
                    // cannot get back, the requester's Success stays as it was and CheckARPTable
                    // reports failure.
                    DeliveryPacketToNode(pPacket);
                }
            }
        }

        // Create TCP Reply Packet
        public void CreateTCPReply(Packet pPacket)
        {
            // Follows the same in-place reply pattern as CreateTracertReply, without the trace
            // bookkeeping, and also resets TimeToLive. ComputerName and computerName read the same
            // field.
            ActivityLog.AddToLog(computerName, "Received TCP request from " + pPacket.SourceIP,
                (int)ActivityLogType.LT_TCP);

            if (ComputerName.StartsWith("SMTPServer"))
                ActivityLog.AddToLog(computerName, "Preparing to establish TCP connection on Port 25",
                    (int)ActivityLogType.LT_TCP);
            else
                ActivityLog.AddToLog(computerName, "Preparing to establish TCP connection on Port 80",
                    (int)ActivityLogType.LT_TCP);

            // Create TCP Connection Reply
            pPacket.MessageType = (int)Global.MessageType.ReplyMsg;
            // The destination fields are swapped now, but SourceIP keeps the requester's address
            // until after the ARP lookup, since CheckRoutingTable routes replies by SourceIP.
            pPacket.DestinationIP = pPacket.SourceIP;
            pPacket.DestinationMAC = pPacket.SourceMAC;
            // TTL is reset to 128 for every reply.
            pPacket.TimeToLive = 128;

            // Check routing table
            if (CheckRoutingTable(pPacket))
            {
                string nodeAddress;

                if (pPacket.GatewayIP != "")
                    nodeAddress = pPacket.GatewayIP;
                else
                    nodeAddress = pPacket.DestinationIP;

                // Check ARP table
                if (CheckARPTable(pPacket, nodeAddress))
                {
                    ActivityLog.AddToLog(computerName, "Sending TCP reply to " +
                        pPacket.DestinationIP + " from " + ipAddress,
                        (int)ActivityLogType.LT_TCP);

                    // The packet takes this host as its source only after a MAC is found. On a
                    // failure it keeps its mixed request/reply fields and is not sent.
                    pPacket.SetPacketFrom(this);
                    pPacket.SourceIP = ipAddress;
                    pPacket.SourceMAC = macAddress;

                    // Send TCP Packet
                    DeliveryPacketToNode(pPacket);
                }
                else
                    ActivityLog.AddToLog(computerName, "Unable to determine destination MAC address - " +
                        nodeAddress, (int)ActivityLogType.LT_ARP);
            }
            else
            {
                // With no route, the reply is abandoned. ProcessTCPConnection, which called this,
                // then finds Success unchanged and logs no persistent connection.
                ActivityLog.AddToLog(computerName, "Transmission failed! No route to host",
                    (int)ActivityLogType.LT_SUBPROCESS);
            }
        }

        // Create Ping Reply Packet
        public void CreatePingReply(Packet pPacket)
        {
            // Builds the ping reply in place in the same order as CreateTCPReply: swap the
            // destination, reset the TTL, route by the unchanged SourceIP, resolve the next hop,
            // then take this host as the source and deliver.
            ActivityLog.AddToLog(computerName, "Received ICMP (Ping) packet from " + pPacket.SourceIP,
                (int)ActivityLogType.LT_ICMP);
            ActivityLog.AddToLog(computerName, "Preparing to send ICMP (Ping) reply packet",
                (int)ActivityLogType.LT_ICMP);

            // Create ICMP Reply
            pPacket.MessageType = (int)Global.MessageType.ReplyMsg;
            pPacket.DestinationIP = pPacket.SourceIP;
            pPacket.DestinationMAC = pPacket.SourceMAC;
            // TTL is reset to 128 for every reply.
            pPacket.TimeToLive = 128;

            // Check routing table
            if (CheckRoutingTable(pPacket))
            {
                string nodeAddress;

                if (pPacket.GatewayIP != "")
                    nodeAddress = pPacket.GatewayIP;
                else
                    nodeAddress = pPacket.DestinationIP;

                // Check ARP table
                if (CheckARPTable(pPacket, nodeAddress))
                {
                    // The destination IP and MAC in this log are read from SourceIP and SourceMAC,
                    // which still hold the requester's values before the rewrite below.
                    ActivityLog.AddToLog(computerName, "Send ICMP (Ping) reply packet" + Environment.NewLine +
                        "ICMP Layer" + Environment.NewLine + "Type: 8 (echo reply), Code: 0" +
                        Environment.NewLine + "IP Layer" + Environment.NewLine +
                        "Protocol: 0x01 (ICMP), Header Length: 20" + Environment.NewLine +
                        "Header Checksum: " + CustomFunction.GetRandomChecksum() + ", Time To Live: " +
                        pPacket.TimeToLive + Environment.NewLine + "Source IP: " + ipAddress +
                        Environment.NewLine + "Destination IP: " + pPacket.SourceIP +
                        Environment.NewLine + "Ethernet Layer" + Environment.NewLine +
                        "Type: 0x0800 (IP)" + Environment.NewLine + "Source: " + macAddress +
                        Environment.NewLine + "Destination: " + pPacket.SourceMAC,
                        (int)ActivityLogType.LT_ICMP);

                    pPacket.SetPacketFrom(this);
                    pPacket.SourceIP = ipAddress;
                    pPacket.SourceMAC = macAddress;

                    // Send ICMP Ping
                    DeliveryPacketToNode(pPacket);
                }
                else
                    ActivityLog.AddToLog(computerName, "Unable to determine destination MAC address - " +
                        nodeAddress, (int)ActivityLogType.LT_ARP);
            }
            else
            {
                ActivityLog.AddToLog(computerName, "Transmission failed! No route to host",
                    (int)ActivityLogType.LT_SUBPROCESS);
            }
        }

        // ICMP Ping Packet
        public virtual void ProcessPingPacket(Packet pPacket, int pSourceCable)
        {
            // Am I the Destination computer for the message?
            if (pPacket.DestinationMAC == macAddress && pPacket.DestinationIP == ipAddress)
            {
                if (pPacket.MessageType == (int)Global.MessageType.ReplyMsg)
                {
                    // Received an ICMP (ping) reply
                    ActivityLog.AddToLog(computerName, "Received ICMP (Ping) reply packet from " + pPacket.SourceIP,
                        (int)ActivityLogType.LT_ICMP);
                    // For a remote target, Success becomes true here, when the reply reaches its
                    // originator. For 127.x.x.x targets, the loopback branch below sets it without
                    // any packet moving.
                    pPacket.Success = true;
                }
                else
                    CreatePingReply(pPacket);
            }
            else if (pSourceCable == -1) // Check routing table
            {
                if (CheckRoutingTable(pPacket))
                {
                    if (pPacket.GatewayIP == "127.0.0.1") // loopback interface
                    {
                        pPacket.DestinationIP = "127.0.0.1";

                        ActivityLog.AddToLog(computerName, "Sending ICMP (Ping) packet to loopback interface",
                            (int)ActivityLogType.LT_ICMP);
                        ActivityLog.AddToLog(computerName, "Received ICMP (Ping) packet from loopback interface",
                            (int)ActivityLogType.LT_ICMP);

                        pPacket.Success = true;
                    }
                    else
                    {
                        string nodeAddress;

                        if (pPacket.GatewayIP != "")
                            nodeAddress = pPacket.GatewayIP;
                        else
                            nodeAddress = pPacket.DestinationIP;

                        if (CheckARPTable(pPacket, nodeAddress))
                        {
                            ActivityLog.AddToLog(computerName, "Sending ICMP (Ping) packet" + Environment.NewLine +
                                "ICMP Layer" + Environment.NewLine + "Type: 8 (echo request), Code: 0" +
                                Environment.NewLine + "IP Layer" + Environment.NewLine +
                                "Protocol: 0x01 (ICMP), Header Length: 20" + Environment.NewLine +
                                "Header Checksum: " + CustomFunction.GetRandomChecksum() + ", Time To Live: " +
                                pPacket.TimeToLive + Environment.NewLine + "Source IP: " + pPacket.SourceIP +
                                Environment.NewLine + "Destination IP: " + pPacket.DestinationIP +
                                Environment.NewLine + "Ethernet Layer" + Environment.NewLine +
                                "Type: 0x0800 (IP)" + Environment.NewLine + "Source address: " + pPacket.SourceMAC +
                                Environment.NewLine + "Destination address: " + pPacket.DestinationMAC,
                                (int)ActivityLogType.LT_ICMP);

                            DeliveryPacketToNode(pPacket);
                        }
                        else
                            ActivityLog.AddToLog(computerName, "Unable to determine destination MAC address - " +
                                nodeAddress, (int)ActivityLogType.LT_ARP);
                    }
                }
                else
                {
                    pPacket.Success = false;

                    ActivityLog.AddToLog(computerName, "Transmission failed!, route not found",
                        (int)ActivityLogType.LT_SUBPROCESS);
                }
            }
        }

        // Deliver a packet to the next node
        public virtual void DeliveryPacketToNode(Packet pPacket)
        {
            // A packet addressed to this host's own IP is handed straight back to ReceivePacket
            // with source cable -1, so it is treated as locally originated and never touches a
            // cable.
            if (pPacket.DestinationIP == ipAddress)
            {
                // For example, take a ping whose source and destination are both this host's
                // 192.168.1.5. It matches the slot-1 route, whose gateway equals our IP, so
                // GatewayIP stays empty, and CheckARPTable returns our own MAC. This call then
                // runs ProcessPingPacket, which finds both addresses matching and builds a reply.
                // The reply comes back here the same way and sets Success.
                ReceivePacket(pPacket, -1);
            }
            else if (!CableConnected())
            {
                // wireless workstation trying to send a packet
                if (DeviceType == "WirelessWS")
                {
                    // Without a cable, a wireless workstation sends through the router it is
                    // associated with. When WirelessRouterConnected returns -1, the packet is
                    // dropped and nothing is logged.
                    int wirelessRouterID = Global.oWirelessWS[DeviceID].WirelessRouterConnected();

                    if (wirelessRouterID != -1)
                        Global.oWirelessRouter[wirelessRouterID].ReceivePacket(pPacket, -1, "");
                }
                else
                    ActivityLog.AddToLog(ComputerName, "Transmission failed!, no cable connection found on host", 
                        (int)ActivityLogType.LT_GENERAL);
            }
            else
            {
                // Get nex node type and ID from cable
                string nodeType = Global.oCable[cableID].NodeToType;
                // A cable records two ends, and whichever end is not this device is the next node.
                // The comparison needs both type and ID, because IDs are per-type indexes into
                // separate Global arrays.
                int nodeID = Global.oCable[cableID].NodeToID;

                // avoid receiving packet back from switch
                if (nodeType == DeviceType && nodeID == DeviceID)
                {
                    nodeType = Global.oCable[cableID].NodeFromType;
                    nodeID = Global.oCable[cableID].NodeFromID;
                }

                // Node types not listed here fall through, and the packet is dropped silently.
                switch (nodeType)
                {
                    // Each case checks DeviceOn before delivering and passes this cable's index as
                    // the source cable. When the far device is off, the packet is dropped after a
                    // log line and its Success is left as it was.
                    case "HostPC":
                        if (Global.oHostPC[nodeID].DeviceOn)
                            Global.oHostPC[nodeID].ReceivePacket(pPacket, cableID);
                        else
                            ActivityLog.AddToLog(ComputerName, "Transmission failed!, " + computerName + " is off",
                                (int)ActivityLogType.LT_GENERAL);
                        break;
                    case "DNSServer":
                        if (Global.oDNSServer[nodeID].DeviceOn)
                            Global.oDNSServer[nodeID].ReceivePacket(pPacket, cableID);
                        else
                            ActivityLog.AddToLog(ComputerName, "Transmission failed!, " + computerName + " is off",
                                (int)ActivityLogType.LT_GENERAL);
                        break;
                    case "DHCPServer":
                        if (Global.oDHCPServer[nodeID].DeviceOn)
                            Global.oDHCPServer[nodeID].ReceivePacket(pPacket, cableID);
                        else
                            ActivityLog.AddToLog(ComputerName, "Transmission failed!, " + computerName + " is off",
                                (int)ActivityLogType.LT_GENERAL);
                        break;
                    case "HTTPServer":
                        if (Global.oHTTPServer[nodeID].DeviceOn)
                            Global.oHTTPServer[nodeID].ReceivePacket(pPacket, cableID);
                        else
                            ActivityLog.AddToLog(ComputerName, "Transmission failed!, " + computerName + " is off",
                                (int)ActivityLogType.LT_GENERAL);
                        break;
                    case "SMTPServer":
                        if (Global.oSMTPServer[nodeID].DeviceOn)
                            Global.oSMTPServer[nodeID].ReceivePacket(pPacket, cableID);
                        else
                            ActivityLog.AddToLog(ComputerName, "Transmission failed!, " + computerName + " is off",
                                (int)ActivityLogType.LT_GENERAL);
                        break;
                    // For a switch or router that is off, the log names that device's type and ID,
                    // read from its own Global entry.
                    case "Switch":
                        if (Global.oSwitch[nodeID].DeviceOn)
                            Global.oSwitch[nodeID].ReceivePacket(pPacket, cableID);
                        else
                            ActivityLog.AddToLog(ComputerName, "Transmission failed!, " + Global.oSwitch[nodeID].DeviceType +
                                " " + Global.oSwitch[nodeID].DeviceID + " is off",
                                (int)ActivityLogType.LT_GENERAL);
                        break;
                    case "Proxy":
                        if (Global.oHTTPIntermediaryProxy[nodeID].DeviceOn)
                            Global.oHTTPIntermediaryProxy[nodeID].ReceivePacket(pPacket, cableID);
                        else
                            ActivityLog.AddToLog(ComputerName, "Transmission failed!, " + computerName + " is off",
                                (int)ActivityLogType.LT_GENERAL);
                        break;
                    case "Gateway":
                        if (Global.oHTTPIntermediaryGateway[nodeID].DeviceOn)
                            Global.oHTTPIntermediaryGateway[nodeID].ReceivePacket(pPacket, cableID);
                        else
                            ActivityLog.AddToLog(ComputerName, "Transmission failed!, " + computerName + " is off",
                                (int)ActivityLogType.LT_GENERAL);
                        break;
                    case "Tunnel":
                        if (Global.oHTTPIntermediaryTunnel[nodeID].DeviceOn)
                            Global.oHTTPIntermediaryTunnel[nodeID].ReceivePacket(pPacket, cableID);
                        else
                            ActivityLog.AddToLog(ComputerName, "Transmission failed!, " + computerName + " is off",
                                (int)ActivityLogType.LT_GENERAL);
                        break;
                    case "Router":
                        if (Global.oRouter[nodeID].DeviceOn)
                            Global.oRouter[nodeID].ReceivePacket(pPacket, cableID);
                        else
                            ActivityLog.AddToLog(ComputerName, "Transmission failed!, " + Global.oRouter[nodeID].DeviceType +
                                " " + Global.oRouter[nodeID].DeviceID + " is off",
                                (int)ActivityLogType.LT_GENERAL);
                        break;
                    // WirelessRouter.ReceivePacket takes a third string argument, passed as ""
                    // here and on the wireless path above.
                    case "WirelessRouter":
                        if (Global.oWirelessRouter[nodeID].DeviceOn)
                            Global.oWirelessRouter[nodeID].ReceivePacket(pPacket, cableID, "");
                        else
                            ActivityLog.AddToLog(ComputerName, "Transmission failed!, " + Global.oWirelessRouter[nodeID].DeviceType +
                                " " + Global.oWirelessRouter[nodeID].DeviceID + " is off",
                                (int)ActivityLogType.LT_GENERAL);
                        break;
                    // Firewall receives CableID, the property over the same cableID field that the
                    // other cases pass.
                    case "Firewall":
                        if (Global.oFirewall[nodeID].DeviceOn)
                            Global.oFirewall[nodeID].ReceivePacket(pPacket, CableID);
                        else
                            ActivityLog.AddToLog(ComputerName, "Transmission failed!, Firewall " +
                                Global.oFirewall[nodeID].DeviceID + " is off", 
                                (int)ActivityLogType.LT_GENERAL);
                        break;
                }
            }
        } // DeliveryPacketToNode

        // Check routing table
        public bool CheckRoutingTable(Packet pPacket)
        {
            // Returns whether a route exists and leaves the chosen next hop in GatewayIP. Matching
            // is exact string equality between a computed network ID and each slot's Destination;
            // no prefix lengths are compared.
            bool success = false;
            bool loopback = false;

            // GatewayIP is cleared first so a value left from an earlier lookup cannot steer this
            // one. Callers read an empty GatewayIP as "deliver directly".
            pPacket.GatewayIP = "";

            // check if destination IP is 127.x.x.x (loop back address range)
            if (pPacket.DestinationIP.Substring(0, 4) == "127.")
                loopback = true;

            string networkID;

            if (loopback == true)
                networkID = "127.0.0.0";
            else if (pPacket.MessageType == (int)Global.MessageType.SendMsg)
                networkID = CustomFunction.CalculateNetworkID(pPacket.DestinationIP, subnetMask);
            else
                networkID = CustomFunction.CalculateNetworkID(pPacket.SourceIP, subnetMask);

            for (int i = 0; i < Global.MAX_ROUTE_ENTRIES; i++)
            {
                if (RouteTable[i].Destination == networkID)
                {
                    ActivityLog.AddToLog(computerName, "Route found in the routing table" + Environment.NewLine +
                        RouteTable[i].Destination + " | " + RouteTable[i].Netmask + " | " + RouteTable[i].Gateway + " | " + RouteTable[i].Interface,
                        (int)ActivityLogType.LT_SUBPROCESS);

                    // A gateway equal to our own address marks a directly connected network, and
                    // GatewayIP stays empty. Callers then ARP for the destination itself instead
                    // of a next hop.
                    if (RouteTable[i].Gateway != ipAddress)
                        pPacket.GatewayIP = RouteTable[i].Gateway;

                    success = true;
                    break;
                }
                else
                {
                    if (RouteTable[i].Destination == "0.0.0.0" && RouteTable[i].Netmask == "0.0.0.0")
                    {
                        ActivityLog.AddToLog(computerName, "Route found in the routing table" + Environment.NewLine +
                            RouteTable[i].Destination + " | " + RouteTable[i].Netmask + " | " + RouteTable[i].Gateway + " | " + RouteTable[i].Interface,
                            (int)ActivityLogType.LT_SUBPROCESS);

                        // Unlike the exact-match case, the default gateway is copied without
                        // comparing it with our own IP.
                        pPacket.GatewayIP = RouteTable[i].Gateway;
                        success = true;
                        break;
                    }
                }
            }
            // False leaves GatewayIP as "". Every caller in this class then logs a route failure
            // or "No route to host" without sending.
            return success;
        }

        // Check ARP table
        public bool CheckARPTable(Packet pPacket, string pDestinationIP)
        {
            // Resolves pDestinationIP, which is the next hop and not always the final target, to a
            // MAC and writes it into pPacket.DestinationMAC. The lookup order is our own IP, then
            // the cache, then a live ARP exchange.
            bool success = false;

            // A next hop that is this host resolves to our own MAC without ARP traffic.
            // DeliveryPacketToNode then loops the packet back through ReceivePacket.
            if (pDestinationIP == ipAddress)
            {
                success = true;
                pPacket.DestinationMAC = macAddress;
            }
            else
            {
                // The first slot holding the IP wins. Type is not consulted, so static and dynamic
                // entries are treated alike.
                for (int i = 0; i < Global.MAX_ARP_ENTRIES; i++)
                {
                    // if matched with one of the entries in ARP table
                    if (ArpTable[i].IPAddress == pDestinationIP)
                    {
                        ActivityLog.AddToLog(computerName, "Found MAC adddress in the ARP Cache for IP" +
                            Environment.NewLine + pDestinationIP + " -> " + ArpTable[i].MACAddress,
                            (int)ActivityLogType.LT_ARP);

                        success = true;

                        pPacket.DestinationMAC = ArpTable[i].MACAddress;
                        break;
                    }
                }
            }

            // if MAC address wasn't found in the ARP cache, send an ARP request
            if (success == false)
            {
                ActivityLog.AddToLog(computerName, "Unable to find MAC Address in ARP Cache for " +
                    pDestinationIP, (int)ActivityLogType.LT_ARP);

                ActivityLog.AddToLog(computerName, "Sending ARP_REQUEST" + Environment.NewLine +
                    "Arp Layer" + Environment.NewLine + "Hard size = 6, Prot Size = 4, Opcode = 1" +
                    Environment.NewLine + "Hard Type = 1, Prot Type = 0x0800" + Environment.NewLine +
                    "Source IP: " + pPacket.SourceIP + Environment.NewLine + "Source MAC: " +
                    pPacket.SourceMAC + Environment.NewLine + "Destination IP: " + pPacket.DestinationIP +
                    Environment.NewLine + "Destination MAC: 00-00-00-00-00-00" + Environment.NewLine +
                    "Ethernet Layer" + Environment.NewLine + "Type: 0x0806 (ARP)" + Environment.NewLine +
                    "Source: " + pPacket.SourceMAC + Environment.NewLine +
                    "Destination: FF-FF-FF-FF-FF-FF (Broadcast)",
                    (int)ActivityLogType.LT_ARP);

                // The ARP request is delivered synchronously. By the time DeliveryPacketToNode
                // returns, the reply has travelled back and set Success and SourceMAC on this same
                // object, which is why the result can be read right after the call.
                Packet ARPRequestPacket = new Packet(this);

                // The request is a new packet built from this host, so the exchange does not alter
                // the caller's packet; its DestinationMAC changes only on success below.
                ARPRequestPacket.PacketType = (int)Global.PacketType.ARP;
                ARPRequestPacket.MessageType = (int)Global.MessageType.SendMsg;
                ARPRequestPacket.SourceIP = ipAddress;
                ARPRequestPacket.SourceMAC = macAddress;
                // The request asks for the next hop, not pPacket's final destination; for a remote
                // target, that is the router's address.
                ARPRequestPacket.DestinationIP = pDestinationIP;
                ARPRequestPacket.DestinationMAC = "FF-FF-FF-FF-FF-FF"; // broadcast

                // This SSID value is set only for requests sent from a wireless workstation.
                if (DeviceType == "WirelessWS")
                    ARPRequestPacket.SSID = "WirelessWS";

                // send ARP request packet
                DeliveryPacketToNode(ARPRequestPacket);

                // Did computer receive MAC address of destination IP?
                if (ARPRequestPacket.Success)
                {
                    // The replier's mapping is also in this host's ARP cache now, because
                    // ProcessArpPacket added it when the reply arrived, unless the table was full.
                    // The next send to this hop is then served from the cache.
                    success = true;
                    // The replier rewrote SourceMAC to its own MAC before answering, so this is
                    // the resolved address of the next hop.
                    pPacket.DestinationMAC = ARPRequestPacket.SourceMAC;
                }
            }
            // False means no reply came back, for example when there is no cable or the far device
            // is off. DestinationMAC then keeps whatever it held before.
            return success;
        }
    }
}
