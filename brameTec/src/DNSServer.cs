/*
 * Simulates a DNS server node that stores host records and mail-domain records in two fixed-size
 * string tables, and answers DNS query packets addressed to it. ProcessDNSQuery is the entry point
 * for incoming packets. An e-mail query is first rewritten to a mail host through the MX table,
 * then ResolveHostName looks the host up in the DNS table and puts any answer into
 * DNSResponseName. CreateDNSQueryReply then checks route and ARP reachability and sends either a
 * success or a "no such name" reply. Both tables mark a free row with an empty first column and
 * are kept packed by the delete methods, so InitDNSServer must run before any table is used.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace brameTec
{
    public class DNSServer : Server
    {
        /// <summary>
        /// Settings edited through the properties below. None of them is consulted by the query
        /// path, except zoneName, which ResolveHostName compares against the query's domain.
        /// </summary>
        bool enableDNSService;
        string zoneName;
        bool masterRole;
        string masterServer;
        /// <summary>
        /// Host records, one per row: column 0 name, 1 record type, 2 data returned as the answer,
        /// 3 zone. A row whose name is "" counts as free.
        /// </summary>
        string[,] dnsTable = new string[Global.MAX_DNS_ENTRIES, 4];
        /// <summary>
        /// Mail records, one per row: column 0 mail domain, 1 type, 2 priority, 3 mail host.
        /// Priority is kept as text and is never used to order lookups.
        /// </summary>
        string[,] mxTable = new string[Global.MAX_MX_ENTRIES, 4];

        /// <summary>
        /// Each bitmap is loaded from a resource embedded in the assembly of the brameTec type when
        /// the server object is created.
        /// </summary>
        Bitmap imgDNSServerPC = new Bitmap(typeof(brameTec), "bmpImage.Server.bmp");
        Bitmap imgDNSServerFocus = new Bitmap(typeof(brameTec), "bmpImage.ServerFocus.bmp");
        Bitmap imgDNSServerOff = new Bitmap(typeof(brameTec), "bmpImage.ServerOff.bmp");

        #region Constructor
        /// <summary>
        /// InitDNSServer is called last, so every table cell holds "" rather than null by the time
        /// the constructor returns.
        /// </summary>
        public DNSServer(int pID, int pServerType)
        {
            serverType = pServerType;
            DeviceOnChange += new DeviceOnChangeHandler(DeviceOnChanged);
            DeviceID = pID;
            DeviceType = "DNSServer";
            SetImage();
            InitDNSServer();
        }
        #endregion

        #region Common Methods

        /// <summary>
        /// Restores defaults: service disabled, master role on, names empty, both tables cleared.
        /// Without the table resets, cells would stay null; AddDNSTableEntry would then find no
        /// free row, and the lookups would throw when they call ToLower on a null cell.
        /// </summary>
        public void InitDNSServer()
        {
            enableDNSService = false;
            zoneName = "";
            masterRole = true;
            MasterServer = "";
            DomainName = "";

            ResetDNSTable();
            ResetMXTable();
        }
        #endregion

        #region Submit method
        public bool EnableDNSService
        {
            get { return enableDNSService; }
            set { enableDNSService = value; }
        }

        public string ZoneName
        {
            get { return zoneName; }
            set { zoneName = value; }
        }

        public bool MasterRole
        {
            get { return masterRole; }
            set { masterRole = value; }
        }

        public string MasterServer
        {
            get { return masterServer; }
            set { masterServer = value; }
        }

        /// <summary>
        /// Writes "" into all four columns of every row, which marks the whole table as free.
        /// </summary>
        public void ResetDNSTable()
        {
            for (int i = 0; i < Global.MAX_DNS_ENTRIES; i++)
            {
                dnsTable[i, 0] = "";
                dnsTable[i, 1] = "";
                dnsTable[i, 2] = "";
                dnsTable[i, 3] = "";
            }
        }

        /// <summary>
        /// Fills the first row whose name column is "". If every row is taken, the entry is dropped
        /// without notice. An entry added with an empty name still looks free, so the next add
        /// overwrites it.
        /// </summary>
        public void AddDNSTableEntry(string pName, string pType, string pData, string pZone)
        {
            for (int i = 0; i < Global.MAX_DNS_ENTRIES; i++)
            {
                if (dnsTable[i, 0] == "")
                {
                    dnsTable[i, 0] = pName;
                    dnsTable[i, 1] = pType;
                    dnsTable[i, 2] = pData;
                    dnsTable[i, 3] = pZone;
                    break;
                }
            }
        }

        /// <summary>
        /// Overwrites row pID in place with no free-row check. pID must lie between 0 and
        /// MAX_DNS_ENTRIES - 1, or the array access throws IndexOutOfRangeException.
        /// </summary>
        public void ModifyDNSTableEntry(int pID, string pName, string pType, string pData, string pZone)
        {
            dnsTable[pID, 0] = pName;
            dnsTable[pID, 1] = pType;
            dnsTable[pID, 2] = pData;
            dnsTable[pID, 3] = pZone;
        }

        /// <summary>
        /// The row indexes of later entries drop by one after a delete. For example, deleting row 1
        /// of rows 0..3 moves rows 2 and 3 to 1 and 2, so callers must re-read indexes afterwards.
        /// </summary>
        public void DeleteDNSTableEntry(int pID)
        {
            dnsTable[pID, 0] = "";
            dnsTable[pID, 1] = "";
            dnsTable[pID, 2] = "";
            dnsTable[pID, 3] = "";

            // Shifts later rows up one place to keep the table packed. The last row is then
            // cleared, or after a delete on a full table the final row would appear twice.
            for (int i = pID; i < Global.MAX_DNS_ENTRIES - 1; i++)
            {
                dnsTable[i, 0] = dnsTable[i + 1, 0];
                dnsTable[i, 1] = dnsTable[i + 1, 1];
                dnsTable[i, 2] = dnsTable[i + 1, 2];
                dnsTable[i, 3] = dnsTable[i + 1, 3];
            }
            for (int j = 0; j < 4; j++)
                dnsTable[Global.MAX_DNS_ENTRIES - 1, j] = "";
        }

        /// <summary>
        /// The four getters read one column of row pID. Free rows return "", and an index outside
        /// the table throws.
        /// </summary>
        public string GetDNSTableName(int pID)
        {
            return dnsTable[pID, 0];
        }

        public string GetDNSTableZone(int pID)
        {
            return dnsTable[pID, 3];
        }

        public string GetDNSTableType(int pID)
        {
            return dnsTable[pID, 1];
        }

        public string GetDNSTableData(int pID)
        {
            return dnsTable[pID, 2];
        }

        /// <summary>
        /// Clears the MX table the same way ResetDNSTable clears the host table.
        /// </summary>
        public void ResetMXTable()
        {
            for (int i = 0; i < Global.MAX_MX_ENTRIES; i++)
            {
                mxTable[i, 0] = "";
                mxTable[i, 1] = "";
                mxTable[i, 2] = "";
                mxTable[i, 3] = "";
            }
        }

        /// <summary>
        /// Appends into the first row with an empty domain. As with the DNS table, a full table
        /// silently ignores the new entry.
        /// </summary>
        public void AddMXTableEntry(string pDomain, string pType, string pPriority, string pHost)
        {
            for (int i = 0; i < Global.MAX_MX_ENTRIES; i++)
            {
                if (mxTable[i, 0] == "")
                {
                    mxTable[i, 0] = pDomain;
                    mxTable[i, 1] = pType;
                    mxTable[i, 2] = pPriority;
                    mxTable[i, 3] = pHost;
                    break;
                }
            }
        }

        /// <summary>
        /// pID must be a valid row index. The clearing above is overwritten by the shift for every
        /// row except the last one.
        /// </summary>
        public void DeleteMXTableEntry(int pID)
        {
            mxTable[pID, 0] = "";
            mxTable[pID, 1] = "";
            mxTable[pID, 2] = "";
            mxTable[pID, 3] = "";

            // Same packing shift as the DNS table, and again the last row is cleared after it.
            for (int i = pID; i < Global.MAX_MX_ENTRIES - 1; i++)
            {
                mxTable[i, 0] = mxTable[i + 1, 0];
                mxTable[i, 1] = mxTable[i + 1, 1];
                mxTable[i, 2] = mxTable[i + 1, 2];
                mxTable[i, 3] = mxTable[i + 1, 3];
            }
            for (int j = 0; j < 4; j++)
                mxTable[Global.MAX_MX_ENTRIES - 1, j] = "";
        }

        /// <summary>
        /// The MX getters return one column of row pID. GetMXTableDomain is used by
        /// ResolveEmailAddress and GetMXTableHost supplies the rewritten query name.
        /// </summary>
        public string GetMXTableDomain(int pID)
        {
            return mxTable[pID, 0];
        }

        public string GetMXTableType(int pID)
        {
            return mxTable[pID, 1];
        }

        public string GetMXTablePriority(int pID)
        {
            return mxTable[pID, 2];
        }

        public string GetMXTableHost(int pID)
        {
            return mxTable[pID, 3];
        }

        /// <summary>
        /// Records the querier in the ARP table, then sends the reply only if both the routing
        /// check and the ARP check pass. Each failure is logged and the packet is not sent. The
        /// reply kind depends only on whether DNSResponseName is non-empty, so a name the lookup
        /// left empty produces a "no such name" reply.
        /// </summary>
        public void CreateDNSQueryReply(Packet pPacket)
        {
            AddToARPTable(pPacket.SourceIP, pPacket.SourceMAC, "dynamic");
            ActivityLog.AddToLog(ComputerName, "Received UDP (DNS) packet from " + pPacket.SourceIP, (int)Global.LogType.DNSInfo);
            ActivityLog.AddToLog(ComputerName, "Preparing to send UDP (DNS) reply packet", (int)Global.LogType.DNSInfo);

            //check containment inside routing table
            if (CheckRoutingTable(pPacket))
            {
                string routerIP;
                // The next hop is the gateway when one is set. Otherwise it is the destination
                // itself, meaning the target is reached directly.
                if (pPacket.GatewayIP != "")
                    routerIP = pPacket.GatewayIP;
                else
                    routerIP = pPacket.DestinationIP;

                if (CheckARPTable(pPacket, routerIP))
                {
                    if (pPacket.DNSResponseName != "")
                        QuerySuccessReply(pPacket);
                    else
                        QueryFailReply(pPacket);
                }
                else
                    ActivityLog.AddToLog(ComputerName, "Unable to determine destination MAC address - " + routerIP, (int)Global.LogType.ARPInfo);
            }
            else
                ActivityLog.AddToLog(ComputerName, "Transmission failed! No route to host", (int)Global.LogType.RouteInfo);
        }

        /// <summary>
        /// Turns the query packet itself into the reply, so the caller's packet object is changed
        /// rather than copied.
        /// </summary>
        public void QuerySuccessReply(Packet pPacket)
        {
            pPacket.SetPacketFrom(this);
            // The querier's source port becomes the reply's destination port before the source
            // port is set to 53.
            pPacket.DestinationPort = pPacket.SourcePort;
            pPacket.SourcePort = 53;
            // Each destination field takes the old source value before that source field is
            // replaced with this server's address. Reversing these pairs would address the reply
            // back to the server itself.
            pPacket.DestinationMAC = pPacket.SourceMAC;
            pPacket.DestinationIP = pPacket.SourceIP;
            pPacket.SourceIP = IPAddress;
            pPacket.SourceMAC = MACAddress;
            pPacket.MessageType = (int)Global.MessageType.ReplyMsg;

            // The log text is a fixed description. Length 115 is a constant and both checksums
            // come from CustomFunction.GetRandomChecksum; none of them is computed from the
            // packet.
            ActivityLog.AddToLog(ComputerName, "Sending UDP (DNS) reply packet" + Environment.NewLine +
                                        "DNS Layer" + Environment.NewLine +
                                        "Flags: 0x8180 (No error)" + Environment.NewLine +
                                        "Answers: " + pPacket.DNSResponseName + Environment.NewLine +
                                        "UDP Layer" + Environment.NewLine +
                                        "Source Port = " + pPacket.SourcePort + ", Destination Port = " + pPacket.DestinationPort + Environment.NewLine +
                                        "Length = 115, Checksum = " + CustomFunction.GetRandomChecksum() + Environment.NewLine +
                                        "IP Layer" + Environment.NewLine +
                                        "Protocol: 0x11 (UDP), Header Length: 20" + Environment.NewLine +
                                        "Header Checksum: " + CustomFunction.GetRandomChecksum() + ", Time To Live: " + pPacket.TimeToLive + Environment.NewLine +
                                        "Source IP: " + IPAddress + Environment.NewLine +
                                        "Destination IP: " + pPacket.DestinationIP + Environment.NewLine +
                                        "Ethernet Layer" + Environment.NewLine +
                                        "Type: 0x0800 (IP)" + Environment.NewLine +
                                        "Source: " + MACAddress + Environment.NewLine +
                                        "Destination: " + pPacket.DestinationMAC, (int)Global.LogType.DNSInfo);

            DeliveryPacketToNode(pPacket);
        }

        /// <summary>
        /// Same address swap as QuerySuccessReply. The log shows flags 0x8583, fixed length 103,
        /// and echoes the query name instead of an answer.
        /// </summary>
        public void QueryFailReply(Packet pPacket)
        {
            pPacket.SetPacketFrom(this);
            pPacket.DestinationPort = pPacket.SourcePort;
            pPacket.SourcePort = 53;
            pPacket.DestinationMAC = pPacket.SourceMAC;
            pPacket.DestinationIP = pPacket.SourceIP;
            pPacket.SourceIP = IPAddress;
            pPacket.SourceMAC = MACAddress;
            pPacket.MessageType = (int)Global.MessageType.ReplyMsg;

            ActivityLog.AddToLog(ComputerName, "Sending UDP (DNS) reply packet" + Environment.NewLine +
                                        "DNS Layer" + Environment.NewLine +
                                        "Flags: 0x8583 (No such name)" + Environment.NewLine +
                                        "Queries: " + pPacket.DNSQueryName + Environment.NewLine +
                                        "UDP Layer" + Environment.NewLine +
                                        "Source Port = " + pPacket.SourcePort + ", Destination Port = " + pPacket.DestinationPort + Environment.NewLine +
                                        "Length = 103, Checksum = " + CustomFunction.GetRandomChecksum() + Environment.NewLine +
                                        "IP Layer" + Environment.NewLine +
                                        "Protocol: 0x11 (UDP), Header Length: 20" + Environment.NewLine +
                                        "Header Checksum: " + CustomFunction.GetRandomChecksum() + ", Time To Live: " + pPacket.TimeToLive + Environment.NewLine +
                                        "Source IP: " + IPAddress + Environment.NewLine +
                                        "Destination IP: " + pPacket.DestinationIP + Environment.NewLine +
                                        "Ethernet Layer" + Environment.NewLine +
                                        "Type: 0x0800 (IP)" + Environment.NewLine +
                                        "Source: " + MACAddress + Environment.NewLine +
                                        "Destination: " + pPacket.DestinationMAC, (int)Global.LogType.DNSInfo);

            DeliveryPacketToNode(pPacket);
        }

        /// <summary>
        /// Acts only when both the MAC and IP destinations match this server; other packets are
        /// ignored. A reply packet is just marked successful. A query that is neither a valid
        /// e-mail address nor a valid FQDN gets no reply at all.
        /// </summary>
        public void ProcessDNSQuery(Packet pPacket, int pSourceCable)
        {
            if (pPacket.DestinationMAC == MACAddress && pPacket.DestinationIP == IPAddress)
            {
                if (pPacket.MessageType == (int)Global.MessageType.ReplyMsg)  //process UDP response
                {
                    ActivityLog.AddToLog(ComputerName, "Received UDP (DNS) reply packet from " + pPacket.SourceIP, (int)Global.LogType.DNSInfo);
                    pPacket.Success = true;
                }
                else
                {
                    ActivityLog.AddToLog(ComputerName, "Received UDP (DNS) packet from " + pPacket.SourceIP, (int)Global.LogType.DNSInfo);
                    if (CustomFunction.IsValidEmailAddress(pPacket.DNSQueryName))
                    {
                        //translate email address into host name
                        pPacket = ResolveEmailAddress(pPacket);
                        //translate host name into IP address
                        ResolveHostName(pPacket);
                        //send reply to sender of query
                        CreateDNSQueryReply(pPacket);
                    }
                    else if (CustomFunction.IsValidFQDN(pPacket.DNSQueryName))
                    {
                        //translate host name into IP address
                        ResolveHostName(pPacket);
                        //send reply to sender of query
                        CreateDNSQueryReply(pPacket);
                    }
                }
            }
        }

        public string ExtractDomainName(string pFQDN)
        {
            if (CustomFunction.IsValidFQDN(pFQDN))
            {
                string[] stringFragment = pFQDN.Split('.');
                string tempString = "";

                for (int i = 1; i < stringFragment.Length; i++)
                {
                    tempString += stringFragment[i];
                    if (i != stringFragment.Length - 1)
                        tempString += ".";
                }

                return tempString;
            }
            else
                return "";
        }

        /// <summary>
        /// Stops at the first MX row whose domain matches, in table order. Priority does not affect
        /// the choice. The packet passed in is modified and returned as the same object.
        /// </summary>
        public Packet ResolveEmailAddress(Packet pPacket)
        {
            // Assumes the address passed IsValidEmailAddress, so a part after '@' exists. Both the
            // domain part and the table domain are lowered for comparison.
            string[] stringFragment = pPacket.DNSQueryName.Split('@');
            for (int i = 0; i < Global.MAX_MX_ENTRIES; i++)
            {
                if (stringFragment[1].ToLower() == GetMXTableDomain(i).ToLower())
                {
                    ActivityLog.AddToLog(ComputerName, "DNS Server successfully resolved email address" + Environment.NewLine +
                                                pPacket.DNSQueryName + " -> " + GetMXTableHost(i), (int)Global.LogType.DNSInfo);
                    pPacket.DNSQueryName = GetMXTableHost(i);
                    return pPacket;
                }
            }

            // On failure the query name stays the full e-mail address, and ResolveHostName is
            // still run on it.
            ActivityLog.AddToLog(ComputerName, "DNS Server unable to resolve " + pPacket.DNSQueryName, (int)Global.LogType.DNSInfo);
            return pPacket;
        }

        public void ResolveHostName(Packet pPacket)
        {
            string[] splitString = pPacket.DNSQueryName.Split('.');
            string newDomainName = "";

            for (int i = 1; i < splitString.Length; i++)
                newDomainName = newDomainName + splitString[i] + ".";

            // Drops the trailing dot added by the loop. For a single-label name such as "host" the
            // loop adds nothing and the domain stays empty.
            if (newDomainName != "")
                newDomainName = newDomainName.Remove(newDomainName.Length - 1, 1);

            for (int i = 0; i < Global.MAX_DNS_ENTRIES; i++)
            {
                if (newDomainName != zoneName)
                { //manage sub-domain
                    // The query's domain, table names and zones are lowered for comparison, but
                    // the type must be exactly "Host".
                    if ((newDomainName.ToLower() == GetDNSTableZone(i).ToLower()) && (GetDNSTableName(i).ToLower() == splitString[0].ToLower()) && (GetDNSTableType(i) == "Host"))
                    {
                        pPacket.DNSResponseName = GetDNSTableData(i);
                        ActivityLog.AddToLog(ComputerName, "DNS Server successfully resolved hostname" + Environment.NewLine +
                                                pPacket.DNSQueryName + " -> " + pPacket.DNSResponseName, (int)Global.LogType.DNSInfo);
                        return;
                    }
                }
                else if ((GetDNSTableName(i).ToLower() == splitString[0].ToLower()) && (GetDNSTableType(i) == "Host"))
                {
                    pPacket.DNSResponseName = GetDNSTableData(i);
                    ActivityLog.AddToLog(ComputerName, "DNS Server successfully resolved hostname" + Environment.NewLine +
                                                pPacket.DNSQueryName + " -> " + pPacket.DNSResponseName, (int)Global.LogType.DNSInfo);
                    return;
                }
            }

            ActivityLog.AddToLog(ComputerName, "DNS Server unable to resolve " + pPacket.DNSQueryName, (int)Global.LogType.DNSInfo);
        }
        #endregion
    }
}
