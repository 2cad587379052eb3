/*
 * Acts as an HTTP gateway in front of one origin server. ProcessRequest first looks for the URL in
 * the cache table inherited from HTTPIntermediary. On a miss, a GET is passed by ProcessGetRequest
 * to the server in Global.oHTTPServer whose IP address equals OriginServerIP. That server's
 * response message is kept for GetResponseMessage, and a 200 reply adds the URL to the cache. The
 * ARP, ping and TCP handlers accept packets addressed either to the gateway itself or to
 * OriginServerIP, so the gateway handles traffic meant for the origin server. oComputer holds the
 * client of the latest request, so the server sees that client rather than the gateway.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace brameTec
{
    public class HTTPIntermediaryGateway: HTTPIntermediary
    {
        Bitmap imgHTTPIntermediaryGatewayPC = new Bitmap(typeof(brameTec), "bmpImage.GatewayServer.bmp");
        Bitmap imgHTTPIntermediaryGatewayFocus = new Bitmap(typeof(brameTec), "bmpImage.GatewayServerFocus.bmp");
        Bitmap imgHTTPIntermediaryGatewayOff = new Bitmap(typeof(brameTec), "bmpImage.GatewayServerOff.bmp");

        string responseMessage = "";
        /// <summary>
        /// Client of the request being handled. It is set by ProcessRequest and passed on to the
        /// origin server in ProcessGetRequest.
        /// </summary>
        Computer oComputer;

        /// <summary>
        /// Subscribes DeviceOnChanged before drawing, so later power changes redraw the gateway
        /// image. It then clears the origin address and the cache table.
        /// </summary>
        public HTTPIntermediaryGateway(int pID, int pIntermediaryType)
        {
            IntermediaryType = pIntermediaryType;
            DeviceOnChange += DeviceOnChanged;
            DeviceID = pID;
            DeviceType = "Gateway";
            SetImage();

            InitGateway();
        }

        /// <summary>
        /// The reset is needed because AddCacheTableEntry only fills rows whose type is "", and a
        /// new table holds null in every cell.
        /// </summary>
        private void InitGateway()
        {
            OriginServerIP = "";
            ResetCacheTable();
        }

        /// <summary>
        /// Returns 200 on a cache hit. A GET returns the origin server's code, or 404. HEAD,
        /// DELETE, OPTIONS and any other method return 0, since those cases set nothing.
        /// </summary>
        public int ProcessRequest(string requestMethod, string URL, Computer pComputer)
        {
            int responseCode = 0;

            // Each call to this gateway adds two to the global hop count, whether the answer comes
            // from the cache or from the server.
            Global.numberOfHops += 2;

            // oComputer is stored before the cache check, so it is updated even when a hit returns
            // early.
            oComputer = pComputer;
            // Only a server's reply to this request is kept: a cache hit or no origin server leaves none.
            responseMessage = "";

            if (EnableCache)
            {
                // The full table is scanned; free rows, whose type is "", never count as a hit.
                for (int i = 0; i < Global.MAX_CACHE_ENTRIES; i++)
                {
                    if (GetCacheTableType(i) != "" && URL == GetCacheTableData(i))
                    {
                        ActivityLog.AddToLog(this.ComputerName, "Successfully found cached website " + System.Environment.NewLine + "Sending Response Code: 200 OK", (int)ActivityLog.LogType.LOGTYPE_NETWORKLAYER_HTTP);
                        ActivityLog.AddToLog(this.ComputerName, "Sending requested content...", (int)ActivityLog.LogType.LOGTYPE_NETWORKLAYER_HTTP);
                        return 200;
                    }
                }

                ActivityLog.AddToLog(this.ComputerName, "URL not found in Cache", (int)ActivityLog.LogType.LOGTYPE_NETWORKLAYER_HTTP);
            }

            // Method names are compared case-sensitively, so "get" matches no case and yields 0.
            switch(requestMethod)
            {
                case "GET":
                    responseCode = ProcessGetRequest(URL);
                    break;

                case "HEAD":
                    break;

                case "DELETE":
                    break;

                case "OPTIONS":
                    break;
            }

            return responseCode;
        }

        /// <summary>
        /// Uses the first non-null server slot whose IP equals OriginServerIP. If none matches, it
        /// returns 404 and responseMessage stays "".
        /// </summary>
        private int ProcessGetRequest(string requestedURL)
        {
            int responseCode = 0;
   
            for(int i = 0; i < Global.MAX_HTTPSERVER; i++)
            {
                if(Global.oHTTPServer[i] != null)
                {
                    if(OriginServerIP == Global.oHTTPServer[i].IPAddress)
                    {
                        ActivityLog.AddToLog(this.ComputerName, "Forwarding request to HTTP Server...", (int)ActivityLog.LogType.LOGTYPE_NETWORKLAYER_HTTP);
                        // The stored client, not the gateway, is handed to the server as the
                        // requester.
                        responseCode = Global.oHTTPServer[i].ProcessRequest("GET", requestedURL, this.oComputer);
                        // Copied for every reply, error codes included, so GetResponseMessage
                        // reflects the latest forwarded answer.
                        responseMessage = Global.oHTTPServer[i].GetResponseMessage();
                        
                        // Only successful replies are cached. For example, a 404 from the server
                        // leaves the table unchanged, and the next request for that URL is
                        // forwarded again.
                        if(responseCode == 200)
                        {
                            ActivityLog.AddToLog(this.ComputerName, "Forwarding response to client...", (int)ActivityLog.LogType.LOGTYPE_NETWORKLAYER_HTTP);
                            // The entry is added even when EnableCache is off, but it is only
                            // consulted while EnableCache is on. In that case the next request for
                            // this URL is answered 200 from the table without reaching the server.
                            CacheResponse(requestedURL);
                        }

                        return responseCode;
                    }
                }
            }

            return 404;

        }

        /// <summary>
        /// ARP packets addressed to the gateway's IP or to OriginServerIP are handled here; packets
        /// for any other address are ignored. A request is answered with the gateway's own IP and
        /// MAC.
        /// </summary>
        public override void ProcessArpPacket(Packet pPacket, int pSourceCable)
        {
            if (pPacket.DestinationIP == this.IPAddress || pPacket.DestinationIP == this.OriginServerIP)
            {
                if (pPacket.MessageType == (int)Global.MessageType.ReplyMsg)
                {
                    ActivityLog.AddToLog(this.ComputerName, "Received ARP_REPLY packet from " + pPacket.SourceIP, (int)ActivityLog.LogType.LOGTYPE_PHYSICALLAYER);
                    // The sender is learned from both replies and requests, so the gateway can
                    // reach it later without asking again.
                    AddToARPTable(pPacket.SourceIP, pPacket.SourceMAC, "dynamic");
                    pPacket.Success = true;
                }
                else
                {
                    ActivityLog.AddToLog(this.ComputerName, "Received ARP_REQUEST packet from " + pPacket.SourceIP, (int)ActivityLog.LogType.LOGTYPE_PHYSICALLAYER);
                    AddToARPTable(pPacket.SourceIP, pPacket.SourceMAC, "dynamic");

                    // Turns the request into the reply in place. The destination fields are copied
                    // from the source before the source fields are overwritten; otherwise the
                    // requester's addresses would be lost.
                    pPacket.SetPacketFrom(this);
                    pPacket.DestinationIP = pPacket.SourceIP;
                    pPacket.DestinationMAC = pPacket.SourceMAC;
                    pPacket.SourceIP = this.IPAddress;
                    pPacket.SourceMAC = this.MACAddress;
                    pPacket.MessageType = (int)Global.MessageType.ReplyMsg;
                    ActivityLog.AddToLog(this.ComputerName, "Sending ARP_REPLY" + System.Environment.NewLine + "Hard size = 6, Prot Size = 4, Opcode = 2" + System.Environment.NewLine + "Hard Type = 1, Prot Type = 0x0800" + System.Environment.NewLine + "Source MAC: " + pPacket.SourceMAC + System.Environment.NewLine + "Source IP: " + pPacket.SourceIP + System.Environment.NewLine + "Destination MAC: " + pPacket.DestinationMAC + System.Environment.NewLine + "Destination IP: " + pPacket.DestinationIP, (int)ActivityLog.LogType.LOGTYPE_PHYSICALLAYER);

                    DeliveryPacketToNode(pPacket);
                }
            }
        }
        /// <summary>
        /// Echo traffic for this device or for OriginServerIP is answered, or marked successful,
        /// here. Other traffic is sent only when it starts on this device (pSourceCable == -1).
        /// Packets arriving over a cable for other addresses are ignored.
        /// </summary>
        public override void ProcessPingPacket(Packet pPacket, int pSourceCable)
        {
            if ((pPacket.DestinationMAC == this.MACAddress && pPacket.DestinationIP == this.IPAddress) || pPacket.DestinationIP == this.OriginServerIP)
            {
                // if the destination MAC address and destination IP address is same to this computer
                if (pPacket.MessageType == (int)Global.MessageType.ReplyMsg)
                {
                    ActivityLog.AddToLog(this.ComputerName, "Received ICMP (Ping) reply packet from " + pPacket.SourceIP, (int)ActivityLog.LogType.LOGTYPE_NETWORKLAYER_ICMP);
                    pPacket.Success = true;

                }
                else
                {
                    CreatePingReply(pPacket);
                }
            }
            else // if the destination MAC and IP address is not same with this computer
            {
                if (pSourceCable == -1) // if this is the source computer
                {
                    if(CheckRoutingTable(pPacket)){ 

                    // A loopback route finishes the ping locally with success, and nothing is
                    // delivered.
                    if (pPacket.GatewayIP == "127.0.0.1")
                    {
                        pPacket.DestinationIP = "127.0.0.1";
                        ActivityLog.AddToLog(this.ComputerName, "Sending ICMP (Ping) packet to loopback interface", (int)ActivityLog.LogType.LOGTYPE_NETWORKLAYER_ICMP);
                        ActivityLog.AddToLog(this.ComputerName, "Received ICMP (Ping) packet from loopback interface", (int)ActivityLog.LogType.LOGTYPE_NETWORKLAYER_ICMP);
                        pPacket.Success = true;
                    }
                    else
                    {
                        string gatewayIP;
                     
                        // An empty GatewayIP means the destination is reached directly, so the
                        // destination's own IP is the address looked up in the ARP table.
                        if (pPacket.GatewayIP != "")
                            gatewayIP = pPacket.GatewayIP;
                        else
                            gatewayIP = pPacket.DestinationIP;

                        // we check the arp table
                        if (CheckARPTable(pPacket, gatewayIP))
                        {
                            ActivityLog.AddToLog(this.ComputerName, "Sending ICMP (Ping) packet" + System.Environment.NewLine + "ICMP Layer" + System.Environment.NewLine + "Type: 8 (echo request), Code: 0" + System.Environment.NewLine + "IP Layer" + System.Environment.NewLine + "Protocol: 0x01 (ICMP), Header Length: 20" + System.Environment.NewLine + "Header Checksum: " + CustomFunction.GetRandomChecksum() + ", Time To Live: " + pPacket.TimeToLive + System.Environment.NewLine + "Source IP: " + pPacket.SourceIP + System.Environment.NewLine + "Destination IP: " + pPacket.DestinationIP + System.Environment.NewLine + "Ethernet Layer" + System.Environment.NewLine + "Type: 0x0800 (IP)" + System.Environment.NewLine + "Source address: " + pPacket.SourceMAC + System.Environment.NewLine + "Destination address: " + pPacket.DestinationMAC, (int)ActivityLog.LogType.LOGTYPE_NETWORKLAYER_ICMP);
                            DeliveryPacketToNode(pPacket);
                        }
                        else
                            ActivityLog.AddToLog(this.ComputerName, "Unable to determine destination MAC address - " + gatewayIP, (int)ActivityLog.LogType.LOGTYPE_PHYSICALLAYER);
                    }

                    }else{
                        // No route was found, so the packet is marked failed and is not sent.
                        pPacket.Success = false;
                        ActivityLog.AddToLog(this.ComputerName, "Transmission failed!, route not found", (int)ActivityLog.LogType.LOGTYPE_NETWORKLAYER_IP);
                    }
                }
            }

        }

        /// <summary>
        /// Handles a TCP connection addressed to this device or to OriginServerIP, or sends one
        /// that starts here. Packets arriving over a cable for other addresses do nothing.
        /// </summary>
        public override void ProcessTCPConnection(Packet pPacket, int pSourceCable)
        {
            if ((pPacket.DestinationMAC == this.MACAddress && pPacket.DestinationIP == this.IPAddress) || pPacket.DestinationIP == this.OriginServerIP || pSourceCable == -1)
            {
               

                // A connection that this device starts to another address goes to the else
                // branch, which sends it.
                if ((pPacket.DestinationMAC == this.MACAddress && pPacket.DestinationIP == this.IPAddress) || pPacket.DestinationIP == this.OriginServerIP)
                {

                    // The reply is recognised by the reply message type, the same value the
                    // ping path uses.
                    if (pPacket.MessageType == (int)Global.MessageType.ReplyMsg)
                    {
                        ActivityLog.AddToLog(this.ComputerName, String.Format("Received TCP reply from {0}.", pPacket.SourceIP), (int)ActivityLog.LogType.LOGTYPE_TRANSPORTLAYER_TCP);
                        pPacket.Success = true;
                    }
                    else
                    {
                        // Any non-reply connection to this device or to the origin address is
                        // answered and counted as successful.
                        CreateTCPReply(pPacket);
                        pPacket.Success = true;

                        // The logged port is 25 when the device name begins with "SMTPServer", and
                        // 80 otherwise.
                        if (this.ComputerName.StartsWith("SMTPServer"))
                            ActivityLog.AddToLog(this.ComputerName, String.Format("TCP Persistent Connection established between " + System.Environment.NewLine + "{0} and {1} on Port 25", pPacket.SourceIP, pPacket.DestinationIP), (int)ActivityLog.LogType.LOGTYPE_TRANSPORTLAYER_TCP);
                        else
                            ActivityLog.AddToLog(this.ComputerName, String.Format("TCP Persistent Connection established between " + System.Environment.NewLine + "{0} and {1} on Port 80", pPacket.SourceIP, pPacket.DestinationIP), (int)ActivityLog.LogType.LOGTYPE_TRANSPORTLAYER_TCP);
                    }
                }
                else // if the destination MAC and IP address is not same with this computer
                {
                    if (pSourceCable == -1) // if this is the source computer
                    {
                        if (CheckRoutingTable(pPacket))
                        {
                            // On a loopback route, the connection is logged as made and succeeds
                            // without delivering a packet.
                            if (pPacket.GatewayIP == "127.0.0.1")
                            {
                                pPacket.DestinationIP = "127.0.0.1";
                                ActivityLog.AddToLog(this.ComputerName, "Establishing TCP connection to loopback interface", (int)ActivityLog.LogType.LOGTYPE_TRANSPORTLAYER_TCP);
                                ActivityLog.AddToLog(this.ComputerName, "Received TCP request from loopback interface", (int)ActivityLog.LogType.LOGTYPE_TRANSPORTLAYER_TCP);
                                pPacket.Success = true;
                            }
                            else
                            {
                                string gatewayIP;

                                // Same next-hop choice as the ping path: GatewayIP when it is set,
                                // otherwise the destination.
                                if (pPacket.GatewayIP != "")
                                    gatewayIP = pPacket.GatewayIP;
                                else
                                    gatewayIP = pPacket.DestinationIP;

                                // we check the arp table
                                if (CheckARPTable(pPacket, gatewayIP))
                                {
                                    ActivityLog.AddToLog(this.ComputerName, "Sending TCP request" + System.Environment.NewLine + "Source IP: " + pPacket.SourceIP + System.Environment.NewLine + "Destination IP: " + pPacket.DestinationIP + System.Environment.NewLine + "Source address: " + pPacket.SourceMAC + System.Environment.NewLine + "Destination address: " + pPacket.DestinationMAC, (int)ActivityLog.LogType.LOGTYPE_TRANSPORTLAYER_TCP);
                                    DeliveryPacketToNode(pPacket);
                                }
                                else
                                    ActivityLog.AddToLog(this.ComputerName, "Unable to determine destination MAC address - " + gatewayIP, (int)ActivityLog.LogType.LOGTYPE_PHYSICALLAYER);
                            }

                        }
                        else
                        {
                            // No route was found, so the connection fails without being sent.
                            pPacket.Success = false;
                            ActivityLog.AddToLog(this.ComputerName, "Transmission failed!, route not found", (int)ActivityLog.LogType.LOGTYPE_NETWORKLAYER_IP);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the last origin server response copied in ProcessGetRequest. It is "" after a
        /// cache hit or when no server matched.
        /// </summary>
        public string GetResponseMessage()
        {
            return responseMessage;
        }

        /// <summary>
        /// Draws the gateway images. As in the base class, the normal and focus images apply only
        /// while the device is on.
        /// </summary>
        public override void SetImage()
        {
            if (DeviceOn)
                BitmapRegion.CreateControlRegion(this, imgHTTPIntermediaryGatewayPC);
        }

        public override void SetImageFocus()
        {
            if (DeviceOn)
                BitmapRegion.CreateControlRegion(this, imgHTTPIntermediaryGatewayFocus);
        }

        public override void SetImageOff()
        {
            BitmapRegion.CreateControlRegion(this, imgHTTPIntermediaryGatewayOff);
        }
    }
}
