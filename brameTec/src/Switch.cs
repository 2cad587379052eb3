/*
 * Simulates a learning switch: each port holds a cable ID, and a memory table maps source MAC
 * addresses to the port they arrived on. ReceivePacket records the sender's port, then
 * ProcessPacket either sends the packet straight to the learned port or floods it to every other
 * occupied port. DeliveryPacketToNode finds the far end of a cable through Global.oCable and calls
 * that device's receive method. The HTTP-server and SMTP-server lookups scan the ports the same
 * way. Turning the device off clears the memory table, and the sendPort and fromPort fields carry
 * a result from one lookup step to the next.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Media;
using syneTix;

namespace brameTec
{
    public class Switch : NetworkDevice
    {

        /// <summary>
        /// One tooltip, whose text is set on each mouse enter so it shows the current type and ID,
        /// e.g. "Switch 3".
        /// </summary>
        ToolTip tooltip = new ToolTip();
        
        
        /// <summary>
        /// Three appearance bitmaps loaded as manifest resources through the Bitmap(Type, string)
        /// constructor; SetImage, SetImageFocus and SetImageOff choose between them.
        /// </summary>
        Bitmap imgSwitchPC = new Bitmap(typeof(brameTec), "bmpImage.Switch.bmp");
        Bitmap imgSwitchFocus = new Bitmap(typeof(brameTec), "bmpImage.SwitchFocus.bmp");
        Bitmap imgSwitchOff = new Bitmap(typeof(brameTec), "bmpImage.SwitchOff.bmp");

        //------------------------------------------------------
        //Private Variables
        //------------------------------------------------------
        private int sendPort;
        /// <summary>
        /// sendPort and fromPort are scratch results: GetSendPort and GetFromPort write them and
        /// the next step reads them, so each lookup must run just before its use. Both start at -1
        /// and are not reset between packets.
        /// </summary>
        private int fromPort;

        /// <summary>
        /// Port table indexed by zero-based port number; each slot holds the ID of the cable
        /// plugged in there, used as an index into Global.oCable, or -1 when the port is free.
        /// </summary>
        private int[] cableID = new int[Global.MAX_SWITCH_PORTS];

        /// <summary>
        /// Learned table: column 0 is the zero-based port as a string, column 1 the MAC. A slot
        /// whose port column is "" counts as free; the table has a fixed size and never grows.
        /// </summary>
        private string[,] memoryTable = new string[Global.MAX_SWITCH_MEMORY_ENTRIES, 2];
        //------------------------------------------------------
        //Constructor
        //------------------------------------------------------
        public Switch(int pID)
        {
            // Wires the tooltip and power-change handlers, then sets identity; SetImage draws only
            // if DeviceOn is already true, and the port and memory tables start empty.
            this.MouseEnter += new EventHandler(Switch_MouseEnter);
            this.DeviceOnChange += new NetworkDevice.DeviceOnChangeHandler(DeviceOnChanged);

            this.DeviceID = pID;
            this.DeviceType = "Switch";

            this.SetImage();

            sendPort = -1;
            fromPort = -1;

            this.RemoveAllCable();
            this.ResetMemoryTable();
        }

        /// <summary>
        /// Marks every port free without touching the memory table; DeleteCable is the path that
        /// also drops learned entries.
        /// </summary>
        public void RemoveAllCable()
        {
            for (int i = 0; i < Global.MAX_SWITCH_PORTS; i++)
                cableID[i] = -1;
        }

        /// <summary>
        /// Clears both columns of every slot; ExistInMemoryTable and AddToMemoryTable treat a ""
        /// port column as unused.
        /// </summary>
        public void ResetMemoryTable()
        {
            for (int i = 0; i < Global.MAX_SWITCH_MEMORY_ENTRIES; i++)
            {
                memoryTable[i, 0] = "";
                memoryTable[i, 1] = "";
            }
        }

        /// <summary>
        /// True as soon as one port holds -1, false only when all ports are occupied.
        /// </summary>
        public override bool SparePort()
        {
            bool spare = false;
            for (int i = 0; i < Global.MAX_SWITCH_PORTS; i++)
            {
                if (cableID[i] == -1)
                {
                    spare = true;
                    break; //exit For Loop
                }

            }
            return spare;
        }

        /// <summary>
        /// Opposite test to SparePort: true when at least one port holds a cable ID.
        /// </summary>
        public override bool CableConnected()
        {
            bool status = false;
            for (int i = 0; i < Global.MAX_SWITCH_PORTS; i++)
            {
                if (cableID[i] != -1)
                {
                    status = true;
                    break; //exit For Loop
                }

            }
            return status;
        }

        //------------------------------------------------------
        //Event handler of this object
        //------------------------------------------------------
        private void Switch_MouseEnter(object sender, EventArgs e)
        {
            tooltip.SetToolTip(this, this.DeviceType + " " + this.DeviceID);
        }

        /// <summary>
        /// Writes the cable ID at the given port directly, overwriting whatever was there; pPort
        /// must lie in 0..MAX_SWITCH_PORTS-1 or the array access throws.
        /// </summary>
        public void SetCableID(int pPort, int pCableID)
        {
            cableID[pPort] = pCableID;
        }

        /// <summary>
        /// Puts the cable in the lowest-numbered free port; when every port is taken the call does
        /// nothing and reports nothing, so callers can check SparePort first.
        /// </summary>
        public void SetCableID(int pCableID)
        {
            for (int i = 0; i < Global.MAX_SWITCH_PORTS; i++)
            {
                if (cableID[i] == -1)
                {
                    cableID[i] = pCableID;
                    break; //exit For Loop
                }

            }
        }

        public int GetCableID(int pPort)
        {
            return cableID[pPort];
        }

        /// <summary>
        /// Returns the port column as stored, i.e. a zero-based number as a string, or "" for a
        /// free slot.
        /// </summary>
        public string GetMemoryTablePort(int pIndex)
        {
            return memoryTable[pIndex, 0];
        }

        public string GetMemoryTableMAC(int pIndex)
        {
            return memoryTable[pIndex, 1];
        }

        /// <summary>
        /// Learns only non-broadcast MACs not already present anywhere in the table, so a MAC seen
        /// again keeps the port from its first entry. The pair goes in the first slot with an empty
        /// port column. The log shows the port one-based, so port index 2 is stored as "2" and
        /// logged as "Port 3". With a full table the MAC is dropped without a log entry.
        /// </summary>
        public void AddToMemoryTable(int pPort, string pMAC)
        {
            if (pMAC != "FF-FF-FF-FF-FF-FF" && !this.ExistInMemoryTable(pMAC))
            {
                for (int i = 0; i < Global.MAX_SWITCH_MEMORY_ENTRIES; i++)
                {
                    if (memoryTable[i, 0] == "")
                    {
                        ActivityLog.AddToLog(this.DeviceType + " " + this.DeviceID, "Adding new Port-MAC mapping to Memory Table" + System.Environment.NewLine + pMAC + " -> Port " + (pPort + 1), (int)ActivityLog.LogCategory.SwitchRouterLog);
                        memoryTable[i, 0] = pPort.ToString(); //converts port integer to String
                        memoryTable[i, 1] = pMAC;
                        break; //exit For Loop
                    }

                }
            }
        }

        /// <summary>
        /// Clears every entry learned on the port, not just the first, since the loop has no break;
        /// the port is compared in its string form.
        /// </summary>
        private void RemoveFromMemoryTable(int pPort)
        {
            for (int i = 0; i < Global.MAX_SWITCH_MEMORY_ENTRIES; i++)
            {
                if ((memoryTable[i, 0] == pPort.ToString()))
                {
                    memoryTable[i, 0] = "";
                    memoryTable[i, 1] = "";
                }

            }
        }

        /// <summary>
        /// Frees the first port holding this cable and forgets the MACs learned on that port, so
        /// later packets for them are flooded until they are learned again.
        /// </summary>
        public void DeleteCable(int pCableID)
        {
            for (int i = 0; i < Global.MAX_SWITCH_MEMORY_ENTRIES; i++)
            {
                if (cableID[i] == pCableID)
                {
                    cableID[i] = -1;
                    this.RemoveFromMemoryTable(i);
                    break; //exit For Loop
                }

            }
        }

        /// <summary>
        /// Handler for DeviceOnChange. Switching off loses all learned mappings, so after power
        /// returns unicast traffic is flooded until ports are learned again; switching on only
        /// redraws.
        /// </summary>
        public void DeviceOnChanged(bool pDeviceOn)
        {
            if (pDeviceOn)
            {
                this.SetImage();
            }
            else
            {
                ActivityLog.AddToLog(this.DeviceType + " " + this.DeviceID, "Switch turned off, memory table is loss", (int)ActivityLog.LogCategory.SwitchRouterLog);
                this.ResetMemoryTable();
                this.SetImageOff();
            }
        }

        /// <summary>
        /// Both normal and focus images are suppressed while the device is off, so the off image
        /// set by DeviceOnChanged stays visible.
        /// </summary>
        public override void SetImage()
        {
            if (this.DeviceOn) BitmapRegion.CreateControlRegion(this, imgSwitchPC);
        }

        public override void SetImageFocus()
        {
            if (this.DeviceOn) BitmapRegion.CreateControlRegion(this, imgSwitchFocus);
        }

        public override void SetImageOff()
        {
            BitmapRegion.CreateControlRegion(this, imgSwitchOff);
        }
        //------------------------------------------------------
        //Function to receive packet
        //------------------------------------------------------
        public void ReceivePacket(Packet pPacket, int pSourceCable)
        {
            // Order matters: GetFromPort sets fromPort, which AddToMemoryTable reads to record the
            // sender's MAC before ProcessPacket forwards. If no port holds pSourceCable, fromPort
            // keeps its value from the previous call.
            this.GetFromPort(pSourceCable);
            this.AddToMemoryTable(fromPort, pPacket.SourceMAC);
            this.ProcessPacket(pPacket, pSourceCable);
        }

        /// <summary>
        /// Scans every occupied port except the one the request came in on, checking both ends of
        /// each cable for an HTTPServer; the first powered-on server's IP address is returned. A
        /// server that is off is logged and the scan continues, and "" comes back when none
        /// qualifies. With the source on port 0 and an HTTPServer on port 3, for example, that
        /// server's IP is returned.
        /// </summary>
        public string LocateOriginServer(int pSourceCable)
        {
            string nodeToType = "";
            string nodeFromType = "";

            int nodeToID = 0;
            int nodeFromID = 0;

            for (int i = 0; i < Global.MAX_SWITCH_PORTS; i++)
            {
                if (cableID[i] != pSourceCable && cableID[i] != -1)
                {
                    nodeToType = Global.oCable[cableID[i]].NodeToType;
                    nodeToID = Global.oCable[cableID[i]].NodeToID;
                    
                    nodeFromType = Global.oCable[cableID[i]].NodeFromType;
                    nodeFromID = Global.oCable[cableID[i]].NodeFromID;

                    // The "to" end is tested first; only when it is not an HTTPServer is the
                    // "from" end used, which covers cables attached either way round.
                    if (Global.oCable[cableID[i]].NodeToType == "HTTPServer")
                    {
                        if (Global.oHTTPServer[nodeToID].DeviceOn)
                        {
                            return Global.oHTTPServer[nodeToID].IPAddress;
                        }
                        else
                        {
                            ActivityLog.AddToLog(this.DeviceType + " " + this.DeviceID, "Transmission failed!, " + Global.oHTTPServer[nodeToID].ComputerName + " is off", (int)ActivityLog.LogCategory.SwitchProcessPacketLog);
                        }
                    }
                    else if (Global.oCable[cableID[i]].NodeFromType == "HTTPServer")
                    {
                        if (Global.oHTTPServer[nodeFromID].DeviceOn)
                        {
                            return Global.oHTTPServer[nodeFromID].IPAddress;
                        }
                        else
                        {
                            ActivityLog.AddToLog(this.DeviceType + " " + this.DeviceID, "Transmission failed!, " + Global.oHTTPServer[nodeFromID].ComputerName + " is off", (int)ActivityLog.LogCategory.SwitchProcessPacketLog);
                        }
                    }
                }
                
            }
            ActivityLog.AddToLog(this.DeviceType + " " + this.DeviceID, "No HTTP Server found", (int)ActivityLog.LogCategory.SwitchProcessPacketLog);
            return "";
        }

        /// <summary>
        /// Thin wrapper: true exactly when DeliverSMTPMessageToSMTPServer handed the message to a
        /// server.
        /// </summary>
        public Boolean ReceiveSMTPMessage(SMTPMessage smtpMessage, int pSourceCable)
        {
            if (this.DeliverSMTPMessageToSMTPServer(smtpMessage, pSourceCable))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Finds the first port, other than the incoming cable, whose cable has a powered-on
        /// SMTPServer at either end, and passes the message straight to that server's
        /// ReceiveSMTPMessage rather than as a packet. Servers that are off are logged and skipped;
        /// false means no powered server was reached.
        /// </summary>
        public Boolean DeliverSMTPMessageToSMTPServer(SMTPMessage smtpMessage, int pSourceCable)
        {
            string nodeToType = "";
            int nodeToID = 0;

            for (int i = 0; i < Global.MAX_SWITCH_PORTS; i++)
            {
                if (cableID[i] != pSourceCable && cableID[i] != -1)
                {
                    nodeToType = Global.oCable[cableID[i]].NodeToType;
                    nodeToID = Global.oCable[cableID[i]].NodeToID;

                    if (Global.oCable[cableID[i]].NodeToType == "SMTPServer" || Global.oCable[cableID[i]].NodeFromType == "SMTPServer")
                    {
                        // nodeToID was read from the "to" end; if the SMTP server sits on the
                        // "from" end, its ID replaces it.
                        if (Global.oCable[cableID[i]].NodeToType != "SMTPServer")
                            nodeToID = Global.oCable[cableID[i]].NodeFromID;

                        if (Global.oSMTPServer[nodeToID].DeviceOn)
                        {
                             Global.oSMTPServer[nodeToID].ReceiveSMTPMessage(smtpMessage);
                            return true;
                        }
                        else
                        {
                            ActivityLog.AddToLog(this.DeviceType + " " + this.DeviceID, "Transmission failed!, " + Global.oSMTPServer[nodeToID].ComputerName + " is off", (int)ActivityLog.LogCategory.SwitchProcessPacketLog);
                        }
                    }
                }

            }
            ActivityLog.AddToLog(this.DeviceType + " " + this.DeviceID, "No SMTP Server found", (int)ActivityLog.LogCategory.SwitchProcessPacketLog);
            return false;
        }

        /// <summary>
        /// Known unicast destinations go only to the learned port; unknown unicast and the
        /// broadcast address FF-FF-FF-FF-FF-FF are flooded. If the table maps a MAC to "1", for
        /// instance, the packet goes to port index 1 and the log says port 2.
        /// </summary>
        private void ProcessPacket(Packet pPacket, int pSourceCable)
        {
            if (pPacket.DestinationMAC != "FF-FF-FF-FF-FF-FF")
            {
                if (this.ExistInMemoryTable(pPacket.DestinationMAC))
                {
                         // Must run after ExistInMemoryTable succeeded, since GetSendPort sets
                         // sendPort only on a match and DeliveryPacketToNode reads sendPort next.
                         this.GetSendPort(pPacket.DestinationMAC);
                         ActivityLog.AddToLog(this.DeviceType + " " + this.DeviceID, "Located destination MAC Address in memory table" + System.Environment.NewLine + "Directly send packet to port: " + (sendPort + 1), (int)ActivityLog.LogCategory.SwitchRouterLog );
                         this.DeliveryPacketToNode(pPacket, sendPort);
                }
                else
                {
                        this.SendToAllPorts(pPacket, pSourceCable);
                }
            }
            else
            {
                    this.SendToAllPorts(pPacket, pSourceCable);
            }
        }

        /// <summary>
        /// Maps a cable ID back to the lowest port holding it and stores that in fromPort.
        /// </summary>
        private void GetFromPort(int pSourceCable)
        {
            for (int i = 0; i < Global.MAX_SWITCH_PORTS; i++)
            {
                if (cableID[i] == pSourceCable)
                {
                    fromPort = i;
                    break; //exit for loop
                }

            }
        }

        /// <summary>
        /// Only the log text depends on broadcast versus unknown destination; in both cases the
        /// packet goes, in port order, to each occupied port whose cable differs from the incoming
        /// one.
        /// </summary>
        private void SendToAllPorts(Packet pPacket, int pSourceCable)
        {
            if (pPacket.DestinationMAC != "FF-FF-FF-FF-FF-FF")
            {
                ActivityLog.AddToLog(this.DeviceType + " " + this.DeviceID, "Unable to locate destination MAC Address in memory table" + System.Environment.NewLine + "forward packet to all ports", (int)ActivityLog.LogCategory.SwitchRouterLog);
            }
            else
            {
                ActivityLog.AddToLog(this.DeviceType + " " + this.DeviceID, "Broadcast detected, forward packet to all ports", (int)ActivityLog.LogCategory.SwitchRouterLog);
            }

            for (int i = 0; i < Global.MAX_SWITCH_PORTS; i++)
            {
                if (cableID[i] != pSourceCable && cableID[i] != -1)
                {
                    this.DeliveryPacketToNode(pPacket, i);
                 }
            }
        }

        //----------------------------------------
        //Function to delivery packet to devices
        //----------------------------------------

        public void DeliveryPacketToNode(Packet pPacket, int pSendPort)
        {
            // Resolves the device at the far end of the cable on pSendPort and hands it the packet
            // together with that cable's ID, so the receiver can tell which cable it arrived on.
            // Every branch checks DeviceOn and logs a failure instead of delivering; a device type
            // with no case is ignored.
            int deviceID;
            string deviceType;

            // Cables record two ends with no fixed direction, so if the "to" end is this switch
            // itself, the "from" end is the neighbour.
            deviceType = Global.oCable[cableID[pSendPort]].NodeToType;
            deviceID = Global.oCable[cableID[pSendPort]].NodeToID;

            //avoid sending back to itself
            if (deviceType == this.DeviceType && deviceID == this.DeviceID)
            {
                deviceType = Global.oCable[cableID[pSendPort]].NodeFromType;
                deviceID = Global.oCable[cableID[pSendPort]].NodeFromID;
            }

            switch (deviceType)
            {
                case "HostPC":
                    if (Global.oHostPC[deviceID].DeviceOn)
                    {
                        Global.oHostPC[deviceID].ReceivePacket(pPacket, cableID[pSendPort]);
                    }
                    else
                    {
                        ActivityLog.AddToLog(this.DeviceType + " " + this.DeviceID, "Transmission failed!, " + Global.oHostPC[deviceID].ComputerName + " is off", (int)ActivityLog.LogCategory.SwitchProcessPacketLog);
                    }
                    break;

                case "DNSServer":
                    if (Global.oDNSServer[deviceID].DeviceOn)
                    {
                        Global.oDNSServer[deviceID].ReceivePacket(pPacket, cableID[pSendPort]);
                    }
                    else
                    {
                        ActivityLog.AddToLog(this.DeviceType + " " + this.DeviceID, "Transmission failed!, " + Global.oDNSServer[deviceID].ComputerName + " is off", (int)ActivityLog.LogCategory.SwitchProcessPacketLog);
                    }
                    break;

                case "DHCPServer":
                    if (Global.oDHCPServer[deviceID].DeviceOn)
                    {
                        Global.oDHCPServer[deviceID].ReceivePacket(pPacket, cableID[pSendPort]);
                    }
                    else
                    {
                        ActivityLog.AddToLog(this.DeviceType + " " + this.DeviceID, "Transmission failed!, " + Global.oDHCPServer[deviceID].ComputerName + " is off", (int)ActivityLog.LogCategory.SwitchProcessPacketLog);
                    }
                    break;

                case "HTTPServer":
                    // Requests for an HTTP server are diverted when any port leads to a Proxy,
                    // Gateway or Tunnel: the packet is sent again to that port, whose own case
                    // then delivers it to the intermediary. The check does not consider which port
                    // the packet came in on.
                    int intermediaryPort = CheckForIntermediary();
                    if (intermediaryPort != -1)
                    {
                        ActivityLog.AddToLog(this.DeviceType + " " + this.DeviceID, "Gateway Server detected..." + System.Environment.NewLine + "Sending request to Gateway Server", (int)ActivityLog.LogCategory.SwitchProcessPacketLog);
                        this.DeliveryPacketToNode(pPacket, intermediaryPort);
                    }
                    else
                    {
                        if (Global.oHTTPServer[deviceID].DeviceOn)
                        {
                            Global.oHTTPServer[deviceID].ReceivePacket(pPacket, cableID[pSendPort]);
                        }
                        else
                        {
                            ActivityLog.AddToLog(this.DeviceType + " " + this.DeviceID, "Transmission failed!, " + Global.oHTTPServer[deviceID].ComputerName + " is off", (int)ActivityLog.LogCategory.SwitchProcessPacketLog);
                        }
                    }
                    break;

                case "SMTPServer":
                    if (Global.oSMTPServer[deviceID].DeviceOn)
                    {
                        Global.oSMTPServer[deviceID].ReceivePacket(pPacket, cableID[pSendPort]);
                    }
                    else
                    {
                        ActivityLog.AddToLog(this.DeviceType + " " + this.DeviceID, "Transmission failed!, " + Global.oSMTPServer[deviceID].ComputerName + " is off", (int)ActivityLog.LogCategory.SwitchProcessPacketLog);
                    }
                    break;
                case "Proxy":
                    if (Global.oHTTPIntermediaryProxy[deviceID].DeviceOn)
                    {
                        Global.oHTTPIntermediaryProxy[deviceID].ReceivePacket(pPacket, cableID[pSendPort]);
                    }
                    else
                    {
                        ActivityLog.AddToLog(this.DeviceType + " " + this.DeviceID, "Transmission failed!, " + Global.oHTTPIntermediaryProxy[deviceID].ComputerName + " is off", (int)ActivityLog.LogCategory.SwitchProcessPacketLog);
                    }
                    break;
                case "Gateway":
                    if (Global.oHTTPIntermediaryGateway[deviceID].DeviceOn)
                    {
                        Global.oHTTPIntermediaryGateway[deviceID].ReceivePacket(pPacket, cableID[pSendPort]);
                    }
                    else
                    {
                        ActivityLog.AddToLog(this.DeviceType + " " + this.DeviceID, "Transmission failed!, " + Global.oHTTPIntermediaryGateway[deviceID].ComputerName + " is off", (int)ActivityLog.LogCategory.SwitchProcessPacketLog);
                    }
                    break;
                case "Tunnel":
                    if (Global.oHTTPIntermediaryTunnel[deviceID].DeviceOn)
                    {
                        Global.oHTTPIntermediaryTunnel[deviceID].ReceivePacket(pPacket, cableID[pSendPort]);
                    }
                    else
                    {
                        ActivityLog.AddToLog(this.DeviceType + " " + this.DeviceID, "Transmission failed!, " + Global.oHTTPIntermediaryTunnel[deviceID].ComputerName + " is off", (int)ActivityLog.LogCategory.SwitchProcessPacketLog);
                    }
                    break;
                case "Switch":
                    if (Global.oSwitch[deviceID].DeviceOn)
                    {
                        Global.oSwitch[deviceID].ReceivePacket(pPacket, cableID[pSendPort]);
                    }
                    else
                    {
                        ActivityLog.AddToLog(this.DeviceType + " " + this.DeviceID, "Transmission failed!, " + Global.oSwitch[deviceID].DeviceType + " " + Global.oSwitch[deviceID].DeviceID + " is off", (int)ActivityLog.LogCategory.SwitchProcessPacketLog);
                    }
                    break;
                case "Router":
                    if (Global.oRouter[deviceID].DeviceOn)
                    {
                        Global.oRouter[deviceID].ReceivePacket(pPacket, cableID[pSendPort]);
                    }
                    else
                    {
                        ActivityLog.AddToLog(this.DeviceType + " " + this.DeviceID, "Transmission failed!, " + Global.oRouter[deviceID].DeviceType + " " + Global.oRouter[deviceID].DeviceID + " is off", (int)ActivityLog.LogCategory.SwitchProcessPacketLog);
                    }
                    break;
                case "WirelessRouter":
                    if (Global.oWirelessRouter[deviceID].DeviceOn)
                    {
                        // The wireless router's receive method takes a third argument, passed here
                        // as "".
                        Global.oWirelessRouter[deviceID].ReceivePacket(pPacket, cableID[pSendPort],"");
                    }
                    else
                    {
                        ActivityLog.AddToLog(this.DeviceType + " " + this.DeviceID, "Transmission failed!, " + Global.oWirelessRouter[deviceID].DeviceType + " " + Global.oWirelessRouter[deviceID].DeviceID + " is off", (int)ActivityLog.LogCategory.SwitchProcessPacketLog);
                    }
                    break;
                case "Firewall":
                    if (Global.oFirewall[deviceID].DeviceOn)
                    {
                        Global.oFirewall[deviceID].ReceivePacket(pPacket, cableID[pSendPort]);
                    }
                    else
                    {
                        ActivityLog.AddToLog(this.DeviceType, "Transmission failed!, Firewall " + Global.oFirewall[deviceID].DeviceID + " is off", (int)ActivityLog.LogCategory.SwitchProcessPacketLog);
                    }
                    break;
            }
        }

        /// <summary>
        /// Returns the lowest port whose cable has a Proxy, Gateway or Tunnel at either end, or -1.
        /// With a HostPC on port 0 and a Gateway on port 2, for example, the result is 2.
        /// </summary>
        public int CheckForIntermediary()
        {
            string nodeToType = "";
            string nodeFromType = "";
            
            for (int i = 0; i < Global.MAX_SWITCH_PORTS; i++)
            {
                if (cableID[i] != -1)
                {
                    nodeToType = Global.oCable[cableID[i]].NodeToType;
                    nodeFromType = Global.oCable[cableID[i]].NodeFromType;
                    switch (nodeToType)
                    {
                        case "Proxy":
                        case "Gateway":
                        case "Tunnel":
                            return i;
                    }
                    
                    switch (nodeFromType)
                    {
                        case "Proxy":
                        case "Gateway":
                        case "Tunnel":
                            return i;
                    }
                }
            }

            return -1;
        }

        /// <summary>
        /// Matches only slots whose port column is non-empty, so cleared slots never count as hits.
        /// </summary>
        private Boolean ExistInMemoryTable(string pDstMAC)
        {
            for (int i = 0; i < Global.MAX_SWITCH_MEMORY_ENTRIES; i++)
            {
                if ((this.GetMemoryTablePort(i) != "") && (this.GetMemoryTableMAC(i) == pDstMAC))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Takes the first slot whose MAC matches; AddToMemoryTable adds a MAC only when it is not
        /// already present. The stored string is parsed back to a zero-based port.
        /// </summary>
        private void GetSendPort(string pDstMAC)
        {
            for (int i = 0; i < Global.MAX_SWITCH_MEMORY_ENTRIES; i++)
            {
                if (this.GetMemoryTableMAC(i) == pDstMAC)
                {
                    sendPort = Convert.ToInt32(this.GetMemoryTablePort(i));
                    break; //exit For Loop
                }

            }
        }
    }
}
