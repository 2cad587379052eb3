/*
 * Carries one simulated network packet as a mutable set of addressing, DNS, DHCP, traceroute and
 * RIP fields, and hands itself to its Computer for delivery. Construction puts most fields in a
 * known start state: strings empty, TTL 128, trace TTL 1, both type codes -1, and the trace and
 * RIP tables blanked. The trace table, reply list and RIP list are fixed-size arrays filled at the
 * first slot holding an empty string, so "" marks a free slot. TransmitPacket needs a Computer,
 * set through the constructor or SetPacketFrom, before it is called.
 */
using System;

namespace brameTec
{
    public class Packet
    {
        /// <summary>
        /// The packet kinds under the names TCPConnection.cs and the protocol firewall rules use. A
        /// TCP connection is answered by ProcessTCPConnection, and OSPF stands for the routing (RIP) packets.
        /// The echo requests are the test packets of the Firewall Simulation window: TCP for the TCP rule
        /// and UDP for the UDP rule, whose name for it reads ICMP (a ping is matched by the ICMP rule).
        /// </summary>
        public enum EPacketType
        {
            /// <summary>
            /// Each member takes its number from Global.PacketType, so a cast between the two enums
            /// keeps the value, and the int PacketType property holds either as the same number.
            /// </summary>
            pDHCP = (int)Global.PacketType.DHCP,
            pDNS = (int)Global.PacketType.DNS_QUERY,
            pICMP_Echo_Req = (int)Global.PacketType.UDP,
            pOSPF = (int)Global.PacketType.RIP,
            pTCP_Echo_Req = (int)Global.PacketType.TCP,
            pTCP = (int)Global.PacketType.TCP_CONNECTION
        }

        /// <summary>
        /// Binds the packet to the Computer that TransmitPacket will deliver it to.
        /// </summary>
        public Packet(Computer pComputer)
        {
            this.oComputer = pComputer;
            InitialisePacket();
        }

        /// <summary>
        /// Leaves the Computer unset, so SetPacketFrom must be called before TransmitPacket.
        /// </summary>
        public Packet()
        {
            InitialisePacket();
        }

        /// <summary>
        /// The trace and RIP arrays cleared here already exist, because field initializers run
        /// before the constructor body.
        /// </summary>
        private void InitialisePacket()
        {
            sourceMAC = "";
            sourceIP = "";
            destinationMAC = "";
            destinationIP = "";
            gatewayMAC = "";
            dnsQueryName = "";
            dnsResponseName = "";
            ssid = "";
            destinationPort = 0;
            sourcePort = 0;
            timeToLive = 128;
            traceTimeToLive = 1;
            packetType = -1;
            messageType = -1;
            // Needed because freshly allocated string arrays hold null, and the slot searches
            // compare with "", so a null slot would never count as free.
            ResetTraceTable();
            dhcpType = "";
            dhcpIPAddress = "";
            dhcpSubnet = "";
            dhcpGateway = "";
            dhcpPrimaryDNS = "";
            dhcpSecondaryDNS = "";
            dhcpLeaseDate = "";
            dhcpExpiryDate = "";
            dhcpDomainName = "";
            dhcpServer = "";
            dhcpClientMAC = "";
            // RIP slots are likewise free only when they hold "", so they must be blanked here.
            ResetRIPIP();
            success = false;
        }

        /// <summary>
        /// Rebinds an existing packet to another Computer, which changes where TransmitPacket
        /// delivers it.
        /// </summary>
        public void SetPacketFrom(Computer pComputer)
        {
            this.oComputer = pComputer;
        }

        /****************************************Packet Varaible Functions**************************************/
        public ushort DestinationPort
        {
            get
            {
                return destinationPort;
            }
            set
            {
                destinationPort = value;
            }
        }

        public ushort SourcePort
        {
            get
            {
                return sourcePort;
            }
            set
            {
                sourcePort = value;
            }
        }

        public string SourceMAC
        {
            get
            {
                return sourceMAC;
            }
            set
            {
                sourceMAC = value;
            }
        }

        public string SourceIP
        {
            get
            {
                return sourceIP;
            }
            set
            {
                sourceIP = value;
            }
        }

        public string DestinationMAC
        {
            get
            {
                return destinationMAC;
            }
            set
            {
                destinationMAC = value;
            }
        }

        public string DestinationIP
        {
            get
            {
                return destinationIP;
            }
            set
            {
                destinationIP = value;
            }
        }

        public string GatewayIP
        {
            get
            {
                return gatewayIP;
            }
            set
            {
                gatewayIP = value;
            }
        }

        public string GatewayMAC
        {
            get
            {
                return gatewayMAC;
            }
            set
            {
                gatewayMAC = value;
            }
        }

        public string DNSQueryName
        {
            get
            {
                return dnsQueryName;
            }
            set
            {
                dnsQueryName = value;
            }
        }

        public string DNSResponseName
        {
            get
            {
                return dnsResponseName;
            }
            set
            {
                dnsResponseName = value;
            }
        }

        public int TimeToLive
        {
            get
            {
                return timeToLive;
            }
            set
            {
                timeToLive = value;
            }
        }

        public int TraceTimeToLive
        {
            get
            {
                return traceTimeToLive;
            }
            set
            {
                traceTimeToLive = value;
            }
        }

        public string DHCPType
        {
            get
            {
                return dhcpType;
            }
            set
            {
                dhcpType = value;
            }
        }

        public string DHCPIPAddress
        {
            get
            {
                return dhcpIPAddress;
            }
            set
            {
                dhcpIPAddress = value;
            }
        }

        public string DHCPSubnet
        {
            get
            {
                return dhcpSubnet;
            }
            set
            {
                dhcpSubnet = value;
            }
        }

        public string DHCPGateway
        {
            get
            {
                return dhcpGateway;
            }
            set
            {
                dhcpGateway = value;
            }
        }

        public string DHCPPrimaryDNS
        {
            get
            {
                return dhcpPrimaryDNS;
            }
            set
            {
                dhcpPrimaryDNS = value;
            }
        }

        public string DHCPSecondaryDNS
        {
            get
            {
                return dhcpSecondaryDNS;
            }
            set
            {
                dhcpSecondaryDNS = value;
            }
        }

        public string DHCPDomainName
        {
            get
            {
                return dhcpDomainName;
            }
            set
            {
                dhcpDomainName = value;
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

        public string DHCPServer
        {
            get
            {
                return dhcpServer;
            }
            set
            {
                dhcpServer = value;
            }
        }

        public string DHCPClientMAC
        {
            get
            {
                return dhcpClientMAC;
            }
            set
            {
                dhcpClientMAC = value;
            }
        }

        public int PacketType
        {
            get
            {
                return packetType;
            }
            set
            {
                packetType = value;
            }
        }

        public int MessageType
        {
            get
            {
                return messageType;
            }
            set
            {
                messageType = value;
            }
        }

        public bool Success
        {
            get
            {
                return success;
            }
            set
            {
                success = value;
            }
        }

        public string SSID
        {
            get
            {
                return ssid;
            }
            set
            {
                ssid = value;
            }
        }

        /// <summary>
        /// Blanks one slot without shifting later entries. A hole in the middle therefore ends
        /// GetTraceTableCount there: with hops in slots 0-2, deleting 1 makes the count 1, and
        /// AddToTraceTable refills slot 1 next.
        /// </summary>
        public void DeleteFromTraceTable(int i)
        {
            traceTable[i, 0] = "";
            traceTable[i, 1] = "";
        }

        /// <summary>
        /// Counts hops up to the first empty IP; a full table counts MAX_TRACE_HOPS.
        /// </summary>
        public int GetTraceTableCount()
        {
            int count = Global.MAX_TRACE_HOPS;
            // Example: with hops in slots 0, 1 and 2, the loop stops at i = 3 and returns 3.
            for (int i = 0; i < Global.MAX_TRACE_HOPS; i++)
                if (traceTable[i, 0] == "")
                {
                    count = i;
                    break;
                }

            return count;
        }

        /// <summary>
        /// Has the same rule as the trace table count: it returns MAX_TRACE_HOPS when every reply
        /// slot is filled.
        /// </summary>
        public int GetTraceReplyCount()
        {
            int count = Global.MAX_TRACE_HOPS;
            // The reply list is filled only by AddToTraceReply, apart from the trace table, so
            // this count need not match GetTraceTableCount.
            for (int i = 0; i < Global.MAX_TRACE_HOPS; i++)
                if (traceReply[i] == "")
                {
                    count = i;
                    break;
                }

            return count;
        }

        /// <summary>
        /// Overwrites only the IP column and keeps the host name. Writing "" here makes the slot
        /// look free to the count and to AddToTraceTable.
        /// </summary>
        public void ModifyTraceTable(int pIndex, string pIP)
        {
            traceTable[pIndex, 0] = pIP;
        }

        /// <summary>
        /// Fills the first slot whose IP is empty. When all MAX_TRACE_HOPS slots hold an IP, the
        /// hop is not recorded.
        /// </summary>
        public void AddToTraceTable(string pIP, string pHostName)
        {
            for (int i = 0; i < Global.MAX_TRACE_HOPS; i++)
            {
                //Find 1st position empty and add name
                if (traceTable[i, 0] == "")
                {           //Found
                    traceTable[i, 0] = pIP;
                    traceTable[i, 1] = pHostName;
                    break;
                }
            }
        }

        /// <summary>
        /// Appends to the first empty reply slot; a full list drops the name.
        /// </summary>
        public void AddToTraceReply(string pHostName)
        {
            for (int i = 0; i < Global.MAX_TRACE_HOPS; i++)
            {
                //Find 1st position empty and add name
                if (traceReply[i] == "")
                {			//Found
                    traceReply[i] = pHostName;
                    break;
                }
            }
        }

        /// <summary>
        /// Indexes straight into the table: i must lie in 0 to MAX_TRACE_HOPS - 1 or an
        /// IndexOutOfRangeException is thrown, and unused slots return "".
        /// </summary>
        public string GetTraceTableIP(int i)
        {
            return traceTable[i, 0];
        }

        public string GetTraceTableHostName(int i)
        {
            return traceTable[i, 1];
        }

        public string GetTraceReplyHostName(int i)
        {
            return traceReply[i];
        }

        /// <summary>
        /// Clears hops and replies together, so both counts drop to 0.
        /// </summary>
        public void ResetTraceTable()
        {
            for (int i = 0; i < Global.MAX_TRACE_HOPS; i++)
            {
                traceTable[i, 0] = "";
                traceTable[i, 1] = "";
                traceReply[i] = "";
            }
        }

        /// <summary>
        /// pCost is stored as text and converted back only by GetRIPCost. When all MAX_RIP_IP slots
        /// are used, the entry is not added.
        /// </summary>
        public void AddRIPIP(string pNetworkIP, string pCost)
        {
            for (int i = 0; i < Global.MAX_RIP_IP; i++)
            {
                if (ripNetworkIP[i, 0] == "")
                {       //Found empty space
                    ripNetworkIP[i, 0] = pNetworkIP;
                    ripNetworkIP[i, 1] = pCost;
                    break;
                }
            }
        }
        public void ResetRIPIP()
        {
            for (int i = 0; i < Global.MAX_RIP_IP; i++)
            {
                ripNetworkIP[i, 0] = "";
                ripNetworkIP[i, 1] = "";
            }
        }

        /// <summary>
        /// Unlike the trace counts, this counts every non-empty slot rather than only the leading
        /// ones. AddRIPIP and ResetRIPIP, the only writers here, keep used slots at the front, so
        /// the two ways give the same number.
        /// </summary>
        public int RIPIPSize()
        {
            int count = 0;
            for (int i = 0; i < Global.MAX_RIP_IP; i++)
            {
                if (ripNetworkIP[i, 0] != "")
                    count++;
            }
            return count;
        }

        /// <summary>
        /// Loop i from 0 to RIPIPSize() - 1 to read only filled slots, because used slots sit at
        /// the front; an unfilled slot returns "".
        /// </summary>
        public string GetRIPIP(int i)
        {
            return ripNetworkIP[i, 0];
        }

        /// <summary>
        /// Convert.ToInt32 parses the stored cost text. An empty slot's "" throws FormatException,
        /// and so does any non-numeric cost passed to AddRIPIP.
        /// </summary>
        public int GetRIPCost(int i)
        {
            return Convert.ToInt32(ripNetworkIP[i, 1]);
        }

        /****************************************Packet Send Function**************************************/
        public void TransmitPacket()
        {
            // Delivery is a direct call into the Computer's ReceivePacket with this same object, a
            // reference and not a copy, so fields the receiver changes are visible to the sender.
            // Throws NullReferenceException when no Computer was set.
            oComputer.ReceivePacket(this, -1);
        }

        /****************************************Packet Variables**************************************/
        private ushort sourcePort;		/* Source Port */
        private ushort destinationPort;	/* Destination Port */
        private string sourceMAC;			/* Source MAC */
        private string destinationMAC;		/* Destination MAC */
        private string sourceIP;			/* Source IP */
        private string destinationIP;		/* Destination IP */
        private string gatewayIP;			/* Gateway IP */
        private string gatewayMAC;			/* Gateway MAC */
        private string dnsQueryName;		/* DNS query Name */
        private string dnsResponseName;	/* DNS response Name */
        private string ssid;
        private int timeToLive;			/* Time to Live (TTL) */
        private int traceTimeToLive;		/* Time to Live (TTL) - Traceroute */
        /// <summary>
        /// Column 0 holds a hop's IP and column 1 its host name; an empty IP marks a free slot.
        /// </summary>
        private string[,] traceTable = new string[Global.MAX_TRACE_HOPS, 2];
        /// <summary>
        /// Host names of trace replies, filled in order by AddToTraceReply.
        /// </summary>
        private string[] traceReply = new string[Global.MAX_TRACE_HOPS];
        private string dhcpType;			/* DHCP Packet type: Discover/Offer/Request/ACK/NACK */
        private string dhcpIPAddress;		/* Offered IP Address */
        private string dhcpSubnet;			/* Offered Subnet */
        private string dhcpGateway;		/* Offered Gateway */
        private string dhcpPrimaryDNS;		/* Offered Primary DNS */
        private string dhcpSecondaryDNS;	/* Offered Secondary DNS */
        private string dhcpLeaseDate;		/* Offered Lease Date */
        private string dhcpExpiryDate;		/* Offered Expiry Date */
        private string dhcpDomainName;		/* Offered Domain Name */
        private string dhcpServer;			/* Offered DHCP Server */
        private string dhcpClientMAC;		/* Client MAC */
        /// <summary>
        /// Column 0 holds a network IP and column 1 its cost as text.
        /// </summary>
        private string[,] ripNetworkIP = new string[Global.MAX_RIP_IP, 2]; /* RIP */
        private int packetType;
        private int messageType;
        private bool success;
        /// <summary>
        /// Target of TransmitPacket; it is null when the parameterless constructor was used and
        /// SetPacketFrom was not called.
        /// </summary>
        private Computer oComputer;
    }
}
