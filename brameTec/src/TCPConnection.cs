/*
 * Turns a destination string into an IP address and then checks that the address is reachable, by
 * sending one simulated TCP packet to it. PingNode chooses how to resolve the string from its
 * form: an IP literal, an email address, this computer's own name, or a host name. Names are
 * resolved by ContactDNSServer, which sends a DNS packet, and every resolved address goes to
 * PingDestination. Success and failure are written to the activity log, and the IP that answered
 * is returned to the caller.
 */
using System;
using syneTix;

namespace brameTec
{
    /// <summary>
    /// Resolves a destination to an IP, through DNS if needed, and then sends one simulated TCP
    /// packet to it. The Computer given to the constructor is used only for log entries.
    /// </summary>
    public class TCPConnection
    {
        /// <summary>
        /// Only the success, failure and error messages log under this computer's name. PingNode
        /// and PingDestination log under the pComputer argument, so two different names can appear
        /// if the two objects differ.
        /// </summary>
        private Computer oComputer;

        public TCPConnection(Computer pComputer)
        {
            this.oComputer = pComputer;
        }

        /// <summary>
        /// The destination can be an IP literal, an email address, the computer's own name or FQDN,
        /// or a host name. The method returns the replying IP on success and null on any failure.
        /// </summary>
        public string PingNode(Computer pComputer, string pDestination, int port)
        {
            // For an IP literal this stays "", because no DNS lookup happens. After a lookup, ""
            // means the name was not resolved.
            string destinationIP = "";
            string nodeIP;

            if (CustomFunction.IsValidIP(pDestination))
            {
                //Check Destination IP address
                nodeIP = this.PingDestination(pComputer, pDestination, "",port);
                // PingDestination returns null on failure. The code then falls through to the
                // final return null and does not try another route.
                if (nodeIP != null)
                {
                    return nodeIP;
                }
            }
            else if (CustomFunction.IsValidEmailAddress(pDestination))
            {
                //Check email address
                ActivityLog.AddToLog(pComputer.ComputerName, "Attempt to resolve email address: " + pDestination, (int)ActivityLog.LogCategory.PCPingLog);
                //resolve from Primary DNS
                if (pComputer.PrimaryDNS != "")
                {
                    ActivityLog.AddToLog(pComputer.ComputerName, "Contacting Primary DNS Server: " + pComputer.PrimaryDNS, (int)ActivityLog.LogCategory.PCPingLog);
                    // The secondary DNS is tried only when the primary fails to resolve. A name
                    // that resolves but then fails to connect is not retried through the
                    // secondary.
                    destinationIP = this.ContactDNSServer(pComputer, pComputer.PrimaryDNS, pDestination);
                    // ContactDNSServer reports a failed lookup as "", not null. This test is what
                    // decides whether the secondary server is tried.
                    if (destinationIP != "")
                    {

                        ActivityLog.AddToLog(pComputer.ComputerName, "Successfully resolved " + pDestination + System.Environment.NewLine + "to " + destinationIP + " using Primary DNS Server", (int)ActivityLog.LogCategory.PCPingLog);
                        // The original name goes in as the host name argument, while the address
                        // that was actually pinged is the resolved IP.
                        nodeIP = this.PingDestination(pComputer, destinationIP, pDestination,port);
                        if (nodeIP != null)
                        {
                            return nodeIP;
                        }
                    }
                    else
                    {
                        //resolve from Secondary DNS
                        if (pComputer.SecondaryDNS != "")
                        {
                            ActivityLog.AddToLog(pComputer.ComputerName, "Contacting Secondary DNS Server: " + pComputer.SecondaryDNS, (int)ActivityLog.LogCategory.PCPingLog);
                            destinationIP = this.ContactDNSServer(pComputer, pComputer.SecondaryDNS, pDestination);
                            if (destinationIP != "")
                            {
                                ActivityLog.AddToLog(pComputer.ComputerName, "Successfully resolved " + pDestination + System.Environment.NewLine + "to " + destinationIP + " using Secondary DNS Server", (int)ActivityLog.LogCategory.PCPingLog);
                                nodeIP = this.PingDestination(pComputer, destinationIP, pDestination, port);
                                if (nodeIP != null)
                                {
                                    return nodeIP;
                                }
                            }
                        }
                        else
                        {
                            // This entry is written only when no secondary server is set. If the
                            // secondary is set but also fails to resolve, this method adds no log
                            // entry of its own.
                            ActivityLog.AddToLog(pComputer.ComputerName, "Unable to resolve: " + pDestination, (int)ActivityLog.LogCategory.PCPingLog);
                        }
                    }
                }
                else
                {
                    // With no primary DNS configured, the secondary is never tried, even if it is
                    // set.
                    ActivityLog.AddToLog(pComputer.ComputerName, "Unable to resolve: " + pDestination + ", no DNS Server specified", (int)ActivityLog.LogCategory.PCPingLog);
                }
            }
            else if (pComputer.ComputerName.ToLower() == pDestination.ToLower() || pComputer.ComputerName.ToLower() + "." + pComputer.DomainName.ToLower() == pDestination.ToLower())
            {
                //ping self
                destinationIP = pComputer.IPAddress;
                // The own-name check ignores case. With ComputerName "PC1" and DomainName
                // "lab.local", both "pc1" and "PC1.LAB.local" match. DNS is skipped and the
                // computer's own IP is pinged.
                nodeIP = this.PingDestination(pComputer, destinationIP, pDestination, port);
                if (nodeIP != null)
                {
                    return nodeIP;
                }
            }
            else
            {
                //Check host name
                ActivityLog.AddToLog(pComputer.ComputerName, "Attempt to resolve: " + pDestination, (int)ActivityLog.LogCategory.PCPingLog);
                //resolve from Primary DNS
                if (pComputer.PrimaryDNS != "")
                {
                    // This branch repeats the email branch step for step: primary DNS, then the
                    // secondary only if the primary returns "".
                    ActivityLog.AddToLog(pComputer.ComputerName, "Contacting Primary DNS Server: " + pComputer.PrimaryDNS, (int)ActivityLog.LogCategory.PCPingLog);
                    // A name with no dot, such as "www", has the computer's domain appended in
                    // ContactDNSServer before the query is sent.
                    destinationIP = this.ContactDNSServer(pComputer, pComputer.PrimaryDNS, pDestination);
                    if (destinationIP != "")
                    {

                        ActivityLog.AddToLog(pComputer.ComputerName, "Successfully resolved " + pDestination + System.Environment.NewLine +"to " + destinationIP + " using Primary DNS Server", (int)ActivityLog.LogCategory.PCPingLog);
                        nodeIP = this.PingDestination(pComputer, destinationIP, pDestination, port);
                        if (nodeIP != null)
                        {
                            return nodeIP;
                        }
                    }
                    else
                    {
                        //resolve from Secondary DNS
                        if (pComputer.SecondaryDNS != "")
                        {
                            ActivityLog.AddToLog(pComputer.ComputerName, "Contacting Secondary DNS Server: " + pComputer.SecondaryDNS, (int)ActivityLog.LogCategory.PCPingLog);
                            destinationIP = this.ContactDNSServer(pComputer, pComputer.SecondaryDNS, pDestination);
                            if (destinationIP != "")
                            {
                                ActivityLog.AddToLog(pComputer.ComputerName, "Successfully resolved " + pDestination + System.Environment.NewLine + "to " + destinationIP + " using Secondary DNS Server", (int)ActivityLog.LogCategory.PCPingLog);
                                nodeIP = this.PingDestination(pComputer, destinationIP, pDestination, port);
                                if (nodeIP != null)
                                {
                                    return nodeIP;
                                }
                            }
                         }
                        else
                        {
                            ActivityLog.AddToLog(pComputer.ComputerName, "Unable to resolve: " + pDestination, (int)ActivityLog.LogCategory.PCPingLog);
                        }
                    }
                }
                else
                {
                    ActivityLog.AddToLog(pComputer.ComputerName, "Unable to resolve: " + pDestination + ", no DNS Server specified", (int)ActivityLog.LogCategory.PCPingLog);
                }
            }
            
            // Every failure path ends here: a failed connect, a failed resolution, or no DNS
            // server. Callers tell failure apart from success by the null.
            return null;
        }
        
//----------------------------------------
//Contact DNS Server Functions
//----------------------------------------
        private string ContactDNSServer(Computer pComputer, string pDNSServer, string pQueryName)
        {
            // The value stays "" unless the transmitted query reports success.
            string resolvedIP = "";
            Packet packet;

            if (pQueryName.Split('.').Length == 1) pQueryName = pQueryName + "." + pComputer.DomainName;

            //----------------------------------------
            //Preparing packet
            //----------------------------------------
            packet = new Packet(pComputer);
            // The packet type marks this as a DNS query. The DNS server named by pDNSServer is the
            // destination IP, and the name to look up goes in DNSQueryName.
            packet.PacketType = (int)Packet.EPacketType.pDNS;
            packet.MessageType = (int)Global.MessageType.SendMsg;
            // The source IP and MAC come from the querying computer, so the reply can be addressed
            // back to it.
            packet.SourceIP = pComputer.IPAddress;
            packet.SourceMAC = pComputer.MACAddress;
            packet.DestinationIP = pDNSServer;
            packet.DNSQueryName = pQueryName;
            packet.SourcePort = CustomFunction.GetRandomPortNumber();
            // Port 53 is the standard DNS port. The source port is random for each query.
            packet.DestinationPort = 53;

            //----------------------------------------
            //Transmit packet
            //----------------------------------------
            packet.TransmitPacket();

            //----------------------------------------
            //Receive response
            //----------------------------------------
            if (packet.Success) resolvedIP = packet.DNSResponseName;

            //Discard Packet obj.
            packet = null;

            // Returns "" when the query fails, and callers test for "" rather than null.
            return resolvedIP;
        }

 //----------------------------------------
 //Ping Functions
 //----------------------------------------
        private string PingDestination(Computer pComputer, string pDstIP, string pDstHostName, int port)
        {
            // PingDestination is called for every resolved or literal address, so each attempt
            // starts with this entry.
            ActivityLog.AddToLog(pComputer.ComputerName, "Preparing to establish TCP connection" , (int)ActivityLog.LogCategory.TCPPingLog);
            //----------------------------------------
            //Preparing packet
            //----------------------------------------
            Packet packet = new Packet(pComputer);

            // Unlike the DNS query, this packet carries no query name. Only the addresses and
            // ports below are set.
            packet.PacketType = (int)Packet.EPacketType.pTCP;
            packet.MessageType = (int)Global.MessageType.SendMsg;
            packet.SourceIP = pComputer.IPAddress;
            packet.SourceMAC = pComputer.MACAddress;
            // pDstIP is either the literal from PingNode, a DNS answer, or the computer's own IP.
            packet.DestinationIP = pDstIP;
            // The same port number is used as both source and destination. The cast to ushort
            // keeps only the low 16 bits, so values above 65535 wrap around.
            packet.DestinationPort = (ushort)port;
            // A port of 80 therefore gives 80 on both sides, unlike the DNS query, which uses a
            // random source port.
            packet.SourcePort =(ushort) port;
            //----------------------------------------
            //Transmit packet
            //----------------------------------------
            packet.TransmitPacket();

            // Success is read right after TransmitPacket returns, so the whole exchange has to
            // finish inside that call.
            if (packet.Success)
            {

                // The success message shows the packet's SourceIP as read after transmission, and
                // that same value is what the method returns.
                this.TCPConnectionSuccess(packet.SourceIP, pDstHostName, packet.TimeToLive, port);
                // This returns SourceIP after transmission. The host returned to callers is the
                // one the packet reports, not necessarily pDstIP.
                return packet.SourceIP;
            }
            else
            {

                // The failure message shows the address that was requested, because no reply
                // address exists.
                this.TCPConnectionFail(pDstIP, pDstHostName, port);
                packet = null;
                return null;
            }

        }

        private void TCPConnectionSuccess(string pDstIP, string pDstHostName, int pTTL, int port)
        {
            // Both branches write the same text: the IP and port under oComputer's name.
            if (pDstHostName == "")
            {
                ActivityLog.AddToLog(oComputer.ComputerName, "TCP Persistent Connection Established with " + pDstIP + " on port "  + port, (int)ActivityLog.LogCategory.TCPPingLog);
            }
            else
            {
                ActivityLog.AddToLog(oComputer.ComputerName, "TCP Persistent Connection Established with " + pDstIP + " on port " + port, (int)ActivityLog.LogCategory.TCPPingLog);
            }
        }

        private void TCPConnectionFail(string pDstIP, string pDstHostName, int port)
        {
            // As with success, both branches log the same message, giving the requested IP and
            // port.
            if (pDstHostName == "")
            {
                ActivityLog.AddToLog(oComputer.ComputerName, "TCP Connection Failed to " + pDstIP + " on port " + port, (int)ActivityLog.LogCategory.TCPPingLog);
            }
            else
            {
                ActivityLog.AddToLog(oComputer.ComputerName, "TCP Connection Failed to " + pDstIP + " on port " + port, (int)ActivityLog.LogCategory.TCPPingLog);
            }
        }

        /// <summary>
        /// Writes a general TCP error entry under the constructor's computer name. Nothing else
        /// happens: no packet is sent and no state changes.
        /// </summary>
        public void DisplayError()
        {
            ActivityLog.AddToLog(oComputer.ComputerName, "Error establishing TCP connection", (int)ActivityLog.LogCategory.TCPPingLog);
        }
    }
}
