using System;
using System.Drawing;

namespace brameTec
{
	///*************** DHCP SERVER CLASS DECLERATION ***************///
	public class DHCPServer : Server
	{
        //-----declerations: dhcp properties
		private bool enableDHCPService;
		private string dhcpStartIP;
		private string dhcpEndIP;
		private string dhcpSubnet;
		private string dhcpGateway;
		private string dhcpPrimaryDNS;
		private string dhcpSecondaryDNS;
		private string dhcpDomainName;
        //-----declerations: ip lease table
        private string[,] leaseTable = new string[Global.MAX_DHCP_LEASE_ENTRIES, 4];
		//-----declerations: DHCP reserve table
		private string[,] reserveTable = new string[Global.MAX_DHCP_RESERVE_ENTRIES, 3];

        //-----images
        private Bitmap imgDHCPServerPC = new Bitmap(typeof(brameTec), "bmpImage.Server.bmp");
		private Bitmap imgDHCPServerFocus = new Bitmap(typeof(brameTec), "bmpImage.ServerFocus.bmp");
		private Bitmap imgDHCPServerOff = new Bitmap(typeof(brameTec), "bmpImage.ServerOff.bmp");

        //-----class constructer
        public DHCPServer(int pID, int pServerType)
        {
            serverType = pServerType;
            // The handler is hooked before SetImage, so later power changes update the image and
            // clear ARP.
            DeviceOnChange += new NetworkDevice.DeviceOnChangeHandler(DeviceOnChanged);
            DeviceID = pID;
            DeviceType = "DHCPServer";
            SetImage();
            // This starts with empty settings and tables. The service flag is left at its default
            // of false, so no packets are processed until it is enabled.
            InitDHCPServer();
        }

        /// <summary>
        /// This function initialises the DHCP server.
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
            ResetReserveTable();
        }

        public bool EnableDHCPService
		{
			get { return enableDHCPService; }
			set { enableDHCPService = value; }
		}
		public string DHCPStartIP
		{
			get { return dhcpStartIP; }
			set { dhcpStartIP = value; }
		}
		public string DHCPEndIP
		{
			get { return dhcpEndIP; }
			set { dhcpEndIP = value; }
		}
		public string DHCPSubnet
		{
			get { return dhcpSubnet; }
			set { dhcpSubnet = value; }
		}
		public string DHCPGateway
		{
			get { return dhcpGateway; }
			set { dhcpGateway = value; }
		}
		public string DHCPPrimaryDNS
		{
			get { return dhcpPrimaryDNS; }
			set { dhcpPrimaryDNS = value; }
		}
		public string DHCPSecondaryDNS
		{
			get { return dhcpSecondaryDNS; }
			set { dhcpSecondaryDNS = value; }
		}
		public string DHCPDomainName
		{
			get { return dhcpDomainName; }
			set { dhcpDomainName = value; }
		}

        /// <summary>
        /// This function adds an entry to the reserve table.
        /// </summary>
        /// <param name="pName">Client's name</param>
        /// <param name="pIP">Client's IP address</param>
        /// <param name="pMAC">Client's MAC address</param>
        public void AddReserveTableEntry(string pName, string pIP, string pMAC)
        {
            for (int i = 0; i < Global.MAX_DHCP_RESERVE_ENTRIES; i++)
            {
                // An empty name marks a free slot, and the first free slot is taken. If the table
                // is full the entry is silently dropped.
                if (reserveTable[i,0] == "")
                {
                    reserveTable[i,0] = pName;
                    reserveTable[i,1] = pIP;
                    reserveTable[i,2] = pMAC;
                    break;
                }
            }
        }

        /// <summary>
        /// This function modifies an entry in the reserve table.
        /// </summary>
        /// <param name="pID">Entry ID</param>
        /// <param name="pName">Client's name</param>
        /// <param name="pIP">Client's IP address</param>
        /// <param name="pMAC">Client's MAC address</param>
        public void ModifyReserveTableEntry(int pID, string pName, string pIP, string pMAC)
        {
            // pID indexes the table directly, and a value outside 0..MAX_DHCP_RESERVE_ENTRIES-1
            // throws.
            reserveTable[pID, 0] = pName;
            reserveTable[pID, 1] = pIP;
            reserveTable[pID, 2] = pMAC;
        }

        /// <summary>
        /// This function deletes an entry in the reserve table.
        /// </summary>
        /// <param name="pID">Entry ID</param>
        public void DeleteReserveTableEntry(int pID)
        {
            reserveTable[pID, 0] = "";
            reserveTable[pID, 1] = "";
            reserveTable[pID, 2] = "";
        }
        /// <summary>
        /// This function returns a name in the reserve table.
        /// </summary>
        /// <param name="pID">Entry ID</param>
        /// <returns>Client's name</returns>
        public string GetReserveTableName(int pID)
        {
            return reserveTable[pID, 0];
        }
        /// <summary>
        /// This function returns a IP address in the reserve table.
        /// </summary>
        /// <param name="pID">Entry ID</param>
        /// <returns>Client's IP address</returns>
        public string GetReserveTableIP(int pID)
        {
            return reserveTable[pID, 1];
        }
        /// <summary>
        /// This function returns a MAC address in the reserve table.
        /// </summary>
        /// <param name="pID">Entry ID</param>
        /// <returns>Client's MAC address</returns>
        public string GetReserveTableMAC(int pID)
        {
            return reserveTable[pID, 2];
        }
        /// <summary>
        /// This function deletes all entries in the reserve table.
        /// </summary>
        public void ResetReserveTable()
        {
            for (int i = 0; i < Global.MAX_DHCP_RESERVE_ENTRIES; i++)
            {
                reserveTable[i, 0] = "";
                reserveTable[i, 1] = "";
                reserveTable[i, 2] = "";
            }
        }

        /// <summary>
        /// This function adds an entry to the IP lease table.
        /// </summary>
        /// <param name="pIP">IP address</param>
		/// <param name="pMAC">MAC address</param>
		/// <param name="pDate">The date the lease was released</param>
		/// <param name="pExpiry">The expiry date of the lease</param>
        public void AddLeaseTableEntry(string pIP, string pMAC, string pDate, string pExpiry)
        {
            for (int i = 0; i < Global.MAX_DHCP_LEASE_ENTRIES; i++)
            {
                // An empty IP string marks a free lease slot. If every slot is used, the lease is
                // not recorded.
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
        /// This function modifies an entry in the IP lease table.
        /// </summary>
        /// <param name="pID">Entry ID</param>
        /// <param name="pIP">IP address</param>
        /// <param name="pMAC">MAC address</param>
        /// <param name="pDate">The date the lease was released</param>
        /// <param name="pExpiry">The expiry date of the lease</param>
		public void ModifyLeaseTableEntry(int pID, string pIP, string pMAC, string pDate, string pExpiry)
        {
            leaseTable[pID, 0] = pIP;
            leaseTable[pID, 1] = pMAC;
            leaseTable[pID, 2] = pDate;
			leaseTable[pID, 3] = pExpiry;
        }

        /// <summary>
        /// This function deletes an entry in the IP lease table.
        /// </summary>
        /// <param name="pID">Entry ID</param>
		public void DeleteLeaseTableEntry(int pID)
        {
            leaseTable[pID, 0] = "";
            leaseTable[pID, 1] = "";
			leaseTable[pID, 2] = "";
			leaseTable[pID, 3] = "";
        }

        /// <summary>
        /// This function returns an IP address in the lease table.
        /// </summary>
        /// <param name="pID">Entry ID</param>
        /// <returns>IP address</returns>
        public string GetLeaseTableIP(int pID)
        {
            return leaseTable[pID, 0];
        }
        /// <summary>
        /// This function returns a MAC address in the lease table.
        /// </summary>
        /// <param name="pID">Entry ID</param>
        /// <returns>MAC address</returns>
        public string GetLeaseTableMAC(int pID)
        {
            return leaseTable[pID, 1];
        }
        /// <summary>
        /// This function returns the lease date in the lease table.
        /// </summary>
        /// <param name="pID">Entry ID</param>
        /// <returns>Lease date</returns>
        public string GetLeaseTableDate(int pID)
        {
            return leaseTable[pID, 2];
        }
        /// <summary>
        /// This function returns the lease expiry date in the lease table.
        /// </summary>
        /// <param name="pID">Entry ID</param>
        /// <returns>Lease expiry date</returns>
        public string GetLeaseTableExpiry(int pID)
        {
            return leaseTable[pID, 3];
        }

        /// <summary>
        /// This function deletes all entries in the IP lease table.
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
		/// This function processes the received DHCP packets.
		/// </summary>
		/// <param name="pPacket">DHCP packet</param>
		/// <param name="pSourceCable">The source cable</param>
		public void ProcessDHCPPacket(Packet pPacket, int pSourceCable)
		{
            // Packets are ignored unless the service is enabled and this server was created with
            // the DHCP server type.
            if (enableDHCPService && serverType == (int)Global.ServerType.DHCP)
            {
                if (pPacket.DHCPType == "DHCP_DISCOVER")
                {
                    ActivityLog.AddToLog(ComputerName, "DHCP Discover broadcast packet received", (int)ActivityColor.PROCESSING);
                    // This fills in the offered address and options before the log line reads them
                    // from the packet.
                    RetreiveDHCPIP(pPacket);

                    //-----log info
                    ActivityLog.AddToLog(ComputerName, "Sending DHCP Offer packet" + Environment.NewLine +
                        "Bootstrap Layer" + Environment.NewLine +
                        "Opcode: 2 (Boot Reply)" + Environment.NewLine +
                        "Client IP Address: 0.0.0.0" + Environment.NewLine +
                        "Client Hardware: " + pPacket.DHCPClientMAC + Environment.NewLine +
                        "Your IP Address: " + pPacket.DHCPIPAddress + Environment.NewLine +
                        "Option -> SubnetMask: " + pPacket.DHCPSubnet + Environment.NewLine +
                        "Option -> Router: " + pPacket.DHCPGateway + Environment.NewLine +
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
                        "Destination: FF-FF-FF-FF-FF-FF", (int)ActivityColor.PROCESSING);

                    // The reply is broadcast to all hosts because the client has no address yet.
                    pPacket.SourceMAC = MACAddress;
                    pPacket.SourceIP = IPAddress;
                    pPacket.DestinationMAC = "FF-FF-FF-FF-FF-FF";
                    pPacket.DestinationIP = "255.255.255.255";
                    pPacket.MessageType = (int)Global.MessageType.ReplyMsg;
                    pPacket.Success = true;

                    DeliveryPacketToNode(pPacket);
                }
                else if (pPacket.DHCPType == "DHCP_REQUEST")
                {
                    ActivityLog.AddToLog(ComputerName, "DHCP Request broadcast packet received", (int)ActivityColor.PROCESSING);
                    //-----send DHCP ack to the client
                    ActivityLog.AddToLog(ComputerName, "Sending DHCP Ack packet" + Environment.NewLine +
                        "Bootstrap Layer" + Environment.NewLine +
                        "Opcode: 2 (Boot Reply)" + Environment.NewLine +
                        "Client IP Address: 0.0.0.0" + Environment.NewLine +
                        "Client Hardware: " + pPacket.DHCPClientMAC + Environment.NewLine +
                        "Your IP Address: " + pPacket.DHCPIPAddress + Environment.NewLine +
                        "Option -> SubnetMask: " + pPacket.DHCPSubnet + Environment.NewLine +
                        "Option -> Router: " + pPacket.DHCPGateway + Environment.NewLine +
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
                        "Destination: FF-FF-FF-FF-FF-FF", (int)ActivityColor.PROCESSING);

                    //-----save the assumed ip in the lease table
                    RecordIPLease(pPacket);

                    pPacket.SourceMAC = MACAddress;
                    pPacket.SourceIP = IPAddress;
                    pPacket.DestinationMAC = "FF-FF-FF-FF-FF-FF";
                    pPacket.DestinationIP = "255.255.255.255";
                    // The acknowledgement is sent as a reply, as the offer is, so the two replies
                    // differ only in their logged text.
                    pPacket.MessageType = (int)Global.MessageType.ReplyMsg;
                    pPacket.Success = true;

                    DeliveryPacketToNode(pPacket);
                }
            }
		}

		/// <summary>
		/// This function records a entry into the IP lease table.
		/// </summary>
		/// <param name="pPacket">Packet carrying a DHCP message</param>
		private void RecordIPLease(Packet pPacket)
		{
			bool bFound = false;
			//-----check for a clients ip lease entry in the ip lease table
			for (int i = 0; i < Global.MAX_DHCP_LEASE_ENTRIES; i++)
			{
                // A lease matches only on the same IP and MAC pair. On a match it is refreshed
                // with the new dates instead of being duplicated.
                if (GetLeaseTableIP(i) == pPacket.DHCPIPAddress && GetLeaseTableMAC(i) == pPacket.DHCPClientMAC)
				{
					bFound = true;
                    ModifyLeaseTableEntry(i, pPacket.DHCPIPAddress, pPacket.DHCPClientMAC, pPacket.DHCPLeaseDate, pPacket.DHCPExpiryDate);
					break;
				}
			}
			//-----record a new ip lease if not found
			if(bFound == false)
                AddLeaseTableEntry(pPacket.DHCPIPAddress, pPacket.DHCPClientMAC, pPacket.DHCPLeaseDate, pPacket.DHCPExpiryDate);
		}

		///<summary>
		///This function retreives a unique ip address from the ip address pool
		///and updates the DHCP packet.
		///</summary>
		private void RetreiveDHCPIP(Packet pPacket)
		{
			string[] strOctets;
			int iStart, iEnd;
			string sStartIP;
			string sAvailableIP = "";
			DateTime dtDate = DateTime.Now;
			string sLeaseDate = dtDate.ToLongDateString() + " " + dtDate.ToLongTimeString();
			dtDate = dtDate.AddDays(7);
			string sExpiry = dtDate.ToLongDateString() + " " + dtDate.ToLongTimeString();

			//-----work out the ip address and the int for the start scope
			strOctets = DHCPStartIP.Split('.');
			iStart = Convert.ToInt32(strOctets[3]);
			//-----work out the int for the end scope
			strOctets = DHCPEndIP.Split('.');
			iEnd = Convert.ToInt32(strOctets[3]);
			//-----work out the ip address without the last octet
			sStartIP = strOctets[0] + "." + strOctets[1] + "." + strOctets[2] + ".";
			//-----find a available ip
			for (int i = iStart; i <= iEnd; i++)
			{
				sAvailableIP = sStartIP + i;
				// An address is free when it is unleased or already leased to this same MAC, so a
				// returning client is offered its previous address.
				if (CheckIPTaken(sAvailableIP, pPacket.SourceMAC) == false)
				{
					pPacket.DHCPIPAddress = sAvailableIP;
					break;
				}
			}
			//-----a reservation for the client's MAC address wins over the pool
			for (int i = 0; i < Global.MAX_DHCP_RESERVE_ENTRIES; i++)
				if (GetReserveTableName(i) != "" && GetReserveTableMAC(i).ToUpper() == pPacket.DHCPClientMAC.ToUpper())
					pPacket.DHCPIPAddress = GetReserveTableIP(i);
			//-----check if the pool is full
			if(pPacket.DHCPIPAddress == "")
			{
				ActivityLog.AddToLog(ComputerName, "No more IP addresses are free for leasing", (int)ActivityColor.PROCESSING);
				pPacket.DHCPIPAddress = "0.0.0.0";
			}

			//-----read config info to DHCP packet
			pPacket.DHCPSubnet = DHCPSubnet;
			pPacket.DHCPGateway = DHCPGateway;
			pPacket.DHCPPrimaryDNS = DHCPPrimaryDNS;
			pPacket.DHCPSecondaryDNS = DHCPSecondaryDNS;
			pPacket.DHCPDomainName = DHCPDomainName;
			pPacket.DHCPServer = IPAddress;
			pPacket.DHCPLeaseDate = sLeaseDate;
			pPacket.DHCPExpiryDate = sExpiry;
		}

		/// <summary>
		/// This function checks whether an IP address has been taken in the IP lease table.
		/// </summary>
		/// <param name="pIP">IP address</param>
		/// <param name="pMAC">MAC address</param>
		/// <returns>True/False</returns>
		private bool CheckIPTaken(string pIP, string pMAC)
		{
			for (int i = 0; i < Global.MAX_DHCP_LEASE_ENTRIES; i++)
			{
                // An address counts as taken only when it is leased to a different MAC.
                if (GetLeaseTableIP(i) == pIP && GetLeaseTableMAC(i) != pMAC)
					return true;
			}
			return false;
		}
	}
}
