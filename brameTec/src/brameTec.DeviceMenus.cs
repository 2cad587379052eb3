/*
 * Handles the right-click menu actions for devices and cables on the main panel, and keeps cable
 * drawings attached to devices when a device moves. Every handler acts on the shared
 * selectedDevice field, or on selectedCable for cable removal, so that field must be set before
 * the menu item is clicked. Its DeviceID is used as an index into the per-type arrays in Global,
 * which hold the live device objects. Configuration handlers open a settings form for that object
 * with an integer that picks the starting view. Removal goes through RemoveCable first and then
 * takes the control off pnlMain and nulls the device's array slot.
 */
using System;

namespace brameTec {
    partial class brameTec {
        /// <summary>
        /// Moves the drawn ends of every cable attached to a device that has just moved, then
        /// repaints the panel. The device's cable IDs are first gathered into lCableLink, and then
        /// each cable end that belongs to this device is set to the device's centre.
        /// </summary>
        private void UpdateCableLink(NetworkDevice pDeviceMoved) {
            // Up to four cable IDs, where -1 marks an empty slot. For example, a Firewall with
            // only an external cable 3 gives {3, -1, -1, -1}, so only cable 3 is moved.
            int[] lCableLink = { -1, -1, -1, -1 };

            // Get cable ID to device ID

            switch (pDeviceMoved.DeviceType) {
                // Single-cable devices fill only slot 0; a device with no cable leaves it at -1.
                case "HostPC":
                    lCableLink[0] = Global.oHostPC[pDeviceMoved.DeviceID].CableID;
                    break;

                case "SMTPClient":
                    lCableLink[0] = Global.oSMTPClient[pDeviceMoved.DeviceID].CableID;
                    break;

                case "Switch":
                    // A switch can have a cable on any port, so each port's cable ID is copied
                    // into the slot of the same index.
                    for (int i = 0; i < Global.MAX_SWITCH_PORTS; i++) {
                        lCableLink[i] = Global.oSwitch[pDeviceMoved.DeviceID].GetCableID(i);
                    }
                    break;

                case "DNSServer":
                    lCableLink[0] = Global.oDNSServer[pDeviceMoved.DeviceID].CableID;
                    break;

                case "DHCPServer":
                    lCableLink[0] = Global.oDHCPServer[pDeviceMoved.DeviceID].CableID;
                    break;

                case "HTTPServer":
                    lCableLink[0] = Global.oHTTPServer[pDeviceMoved.DeviceID].CableID;
                    break;

                case "SMTPServer":
                    lCableLink[0] = Global.oSMTPServer[pDeviceMoved.DeviceID].CableID;
                    break;

                case "Proxy":
                    lCableLink[0] = Global.oHTTPIntermediaryProxy[pDeviceMoved.DeviceID].CableID;
                    break;

                case "Gateway":
                    lCableLink[0] = Global.oHTTPIntermediaryGateway[pDeviceMoved.DeviceID].CableID;
                    break;

                case "Router":
                    // Router ports are read from the router's own Port array, so the number of
                    // slots filled follows that array's length.
                    for (int i = 0; i < Global.oRouter[pDeviceMoved.DeviceID].Port.Length; i++) {
                        lCableLink[i] = Global.oRouter[pDeviceMoved.DeviceID].Port[i].CableID;
                    }
                    break;

                case "WirelessRouter":
                    // Wireless routers report cable IDs per port, in the same way as the switch
                    // above.
                    for (int i = 0; i < Global.MAX_WIRELESSROUTER_PORTS; i++) {
                        lCableLink[i] = Global.oWirelessRouter[pDeviceMoved.DeviceID].GetCableID(i);
                    }
                    break;

                case "Firewall":
                    // A firewall can hold two cables, one per side, so the external one goes to
                    // slot 0 and the internal one to slot 1.
                    lCableLink[0] = Global.oFirewall[pDeviceMoved.DeviceID].ExternalPortCableId;
                    lCableLink[1] = Global.oFirewall[pDeviceMoved.DeviceID].InternalPortCableId;
                    break;

                default:
                    // Any type not listed leaves every slot at -1, so after this message no cable
                    // end is moved.
                    System.Windows.Forms.MessageBox.Show("Device type unknown");
                    break;
            }

            for (int i = 0; i < lCableLink.Length; i++) {
                // Empty slots are skipped, because -1 is not a valid index into Global.oCable.
                if (lCableLink[i] != -1) {
                    // Cable connection was found.
                    if (Global.oCable[lCableLink[i]].NodeFromType == pDeviceMoved.DeviceType && Global.oCable[lCableLink[i]].NodeFromID == pDeviceMoved.DeviceID) {
                        // Device IDs are only unique within one type, so the type and the ID must
                        // both match. HostPC 0 and Switch 0 share ID 0, and checking only the ID
                        // would move the wrong end. If the From end does not match, the To end is
                        // taken to be this device.
                        Global.oCable[lCableLink[i]].FromPoint = new System.Drawing.Point(pDeviceMoved.DeviceCentreX, pDeviceMoved.DeviceCentreY);
                    } else {
                        Global.oCable[lCableLink[i]].ToPoint = new System.Drawing.Point(pDeviceMoved.DeviceCentreX, pDeviceMoved.DeviceCentreY);
                    }
                }
            }

            // Forces a repaint so the cables are redrawn at their new end points.
            pnlMain.Invalidate();
        }

        #region Right click starting forms

        /// <summary>
        /// Opens a command prompt bound to the selected device. Only the listed types open one; any
        /// other type, such as Switch or Router, matches no case and nothing happens.
        /// </summary>
        private void mnuCommandPrompt_Click(object sender, EventArgs e) {
            CommandPrompt lCommandPrompt;
            switch (selectedDevice.DeviceType) {
                case "HostPC":
                    lCommandPrompt = new CommandPrompt(Global.oHostPC[selectedDevice.DeviceID]);
                    lCommandPrompt.Show();
                    break;
                case "SMTPClient":
                    lCommandPrompt = new CommandPrompt(Global.oSMTPClient[selectedDevice.DeviceID]);
                    lCommandPrompt.Show();
                    break;
                case "DNSServer":
                    lCommandPrompt = new CommandPrompt(Global.oDNSServer[selectedDevice.DeviceID]);
                    lCommandPrompt.Show();
                    break;
                case "DHCPServer":
                    lCommandPrompt = new CommandPrompt(Global.oDHCPServer[selectedDevice.DeviceID]);
                    lCommandPrompt.Show();
                    break;
                case "HTTPServer":
                    lCommandPrompt = new CommandPrompt(Global.oHTTPServer[selectedDevice.DeviceID]);
                    lCommandPrompt.Show();
                    break;
                case "SMTPServer":
                    lCommandPrompt = new CommandPrompt(Global.oSMTPServer[selectedDevice.DeviceID]);
                    lCommandPrompt.Show();
                    break;
                case "Proxy":
                    lCommandPrompt = new CommandPrompt(Global.oHTTPIntermediaryProxy[selectedDevice.DeviceID]);
                    lCommandPrompt.Show();
                    break;
                case "Gateway":
                    lCommandPrompt = new CommandPrompt(Global.oHTTPIntermediaryGateway[selectedDevice.DeviceID]);
                    lCommandPrompt.Show();
                    break;
                case "WirelessWS":
                    lCommandPrompt = new CommandPrompt(Global.oWirelessWS[selectedDevice.DeviceID]);
                    lCommandPrompt.Show();
                    break;
            }
        }

        /// <summary>
        /// Opens host settings at view 0. The IP and routing handlers below open the same form for
        /// the same object at views 1 and 2.
        /// </summary>
        private void mnuConfigureHostpc_Click(object sender, EventArgs e) {
            HostSettings lHostSettings = new HostSettings(Global.oHostPC[selectedDevice.DeviceID], 0);
            lHostSettings.Show();
        }

        /// <summary>
        /// Same pattern as the host PC handlers, applied to the SMTP client array: view 0 here,
        /// with 1 and 2 in the IP and routing handlers.
        /// </summary>
        private void mnuConfSMTPClient_Click(object sender, EventArgs e) {
            SMTPClientSettings lSMTPClientSettings = new SMTPClientSettings(Global.oSMTPClient[selectedDevice.DeviceID], 0);
            lSMTPClientSettings.Show();
        }

        private void mnuConfigureRouting_Click(object sender, EventArgs e) {
            HostSettings lHostSettings = new HostSettings(Global.oHostPC[selectedDevice.DeviceID], 2);
            lHostSettings.Show();
        }

        private void mnuConfSMTPClientRouting_Click(object sender, EventArgs e) {
            SMTPClientSettings lSMTPClientSettings = new SMTPClientSettings(Global.oSMTPClient[selectedDevice.DeviceID], 2);
            lSMTPClientSettings.Show();
        }

        private void mnuConfigureIP_Click(object sender, EventArgs e) {
            HostSettings lHostSettings = new HostSettings(Global.oHostPC[selectedDevice.DeviceID], 1);
            lHostSettings.Show();
        }

        private void mnuConfSMTPClientIP_Click(object sender, EventArgs e) {
            SMTPClientSettings lSMTPClientSettings = new SMTPClientSettings(Global.oSMTPClient[selectedDevice.DeviceID], 1);
            lSMTPClientSettings.Show();
        }

        /// <summary>
        /// Sets DeviceOn on whatever device is selected, whatever its type; the per-type on and off
        /// handlers further down do the same.
        /// </summary>
        private void mnuTurnOnDevice_Click(object sender, EventArgs e) {
            selectedDevice.DeviceOn = true;
        }

        private void mnuTurnOffDevice_Click(object sender, EventArgs e) {
            selectedDevice.DeviceOn = false;
        }

        /// <summary>
        /// DNS server settings use views 0 to 4 across these five handlers, and view 5 in the mail
        /// exchanger handler further down.
        /// </summary>
        private void mnuConfDNSServer_Click(object sender, EventArgs e) {
            DNSSettings lDNSSettings = new DNSSettings(Global.oDNSServer[selectedDevice.DeviceID], 0);
            lDNSSettings.Show();
        }

        private void mnuConfDNSIP_Click(object sender, EventArgs e) {
            DNSSettings lDNSSettings = new DNSSettings(Global.oDNSServer[selectedDevice.DeviceID], 1);
            lDNSSettings.Show();
        }

        private void mnuConfDNSRouting_Click(object sender, EventArgs e) {
            DNSSettings lDNSSettings = new DNSSettings(Global.oDNSServer[selectedDevice.DeviceID], 2);
            lDNSSettings.Show();
        }

        private void mnuConfDNS_Click(object sender, EventArgs e) {
            DNSSettings lDNSSettings = new DNSSettings(Global.oDNSServer[selectedDevice.DeviceID], 3);
            lDNSSettings.Show();
        }

        private void mnuConfDNSTable_Click(object sender, EventArgs e) {
            DNSSettings lDNSSettings = new DNSSettings(Global.oDNSServer[selectedDevice.DeviceID], 4);
            lDNSSettings.Show();
        }

        /// <summary>
        /// The remove handlers pass only the ID; each Remove method knows which global array to
        /// clear.
        /// </summary>
        private void mnuRemoveHostPC_Click(object sender, EventArgs e) {
            RemoveHostPC(selectedDevice.DeviceID);
        }

        private void mnuRemoveSMTPClient_Click(object sender, EventArgs e) {
            RemoveSMTPClient(selectedDevice.DeviceID);
        }

        private void mnuRemoveDNSServer_Click(object sender, EventArgs e) {
            RemoveDNSServer(selectedDevice.DeviceID);
        }

        private void mnuRemoveDHCPServer_Click(object sender, EventArgs e) {
            RemoveDHCPServer(selectedDevice.DeviceID);
        }

        private void mnuRemoveSwitch_Click(object sender, EventArgs e) {
            RemoveSwitch(selectedDevice.DeviceID);
        }

        private void mnuRemoveRouter_Click(object sender, EventArgs e) {
            RemoveRouter(selectedDevice.DeviceID);
        }

        private void mnuRemoveCable_Click(object sender, EventArgs e) {
            // After removal the Global.oCable slot is null, so selectedCable is reset to -1 and no
            // later action uses the freed index.
            RemoveCable(selectedCable);
            selectedCable = -1;

        }

        /// <summary>
        /// Removes a host PC. The cable is removed first because RemoveCable reads
        /// Global.oHostPC[id] to reset its CableID; nulling the slot first would make that read
        /// throw a NullReferenceException.
        /// </summary>
        private void RemoveHostPC(int pDeviceID) {
            if (Global.oHostPC[pDeviceID].CableConnected()) {
                RemoveCable(Global.oHostPC[pDeviceID].CableID);
            }
            // The slot is set to null and the array is not compacted, so the IDs of the other host
            // PCs, which are array indexes, stay valid.
            pnlMain.Controls.Remove(Global.oHostPC[pDeviceID]);
            //Do not decremeant the HostPC ID, else the WirelessWS wont self remove
            Global.oHostPC[pDeviceID] = null;
        }

        /// <summary>
        /// Same order as RemoveHostPC: the cable is detached while the array slot still holds the
        /// device, and then the control and the slot are cleared.
        /// </summary>
        private void RemoveSMTPClient(int pDeviceID) {
            if (Global.oSMTPClient[pDeviceID].CableConnected()) {
                RemoveCable(Global.oSMTPClient[pDeviceID].CableID);
            }
            pnlMain.Controls.Remove(Global.oSMTPClient[pDeviceID]);
            Global.oSMTPClient[pDeviceID] = null;
        }

        /// <summary>
        /// Same cable-first removal for a DNS server.
        /// </summary>
        private void RemoveDNSServer(int pDeviceID) {
            if (Global.oDNSServer[pDeviceID].CableConnected()) {
                RemoveCable(Global.oDNSServer[pDeviceID].CableID);
            }
            pnlMain.Controls.Remove(Global.oDNSServer[pDeviceID]);
            Global.oDNSServer[pDeviceID] = null;
        }

        /// <summary>
        /// Same cable-first removal for a DHCP server.
        /// </summary>
        private void RemoveDHCPServer(int pDeviceID) {
            if (Global.oDHCPServer[pDeviceID].CableConnected()) {
                RemoveCable(Global.oDHCPServer[pDeviceID].CableID);
            }
            pnlMain.Controls.Remove(Global.oDHCPServer[pDeviceID]);
            Global.oDHCPServer[pDeviceID] = null;
        }

        /// <summary>
        /// Same cable-first removal for an HTTP server.
        /// </summary>
        private void RemoveHTTPServer(int pDeviceID) {
            if (Global.oHTTPServer[pDeviceID].CableConnected()) {
                RemoveCable(Global.oHTTPServer[pDeviceID].CableID);
            }
            pnlMain.Controls.Remove(Global.oHTTPServer[pDeviceID]);
            Global.oHTTPServer[pDeviceID] = null;
        }

        /// <summary>
        /// Same cable-first removal for an SMTP server.
        /// </summary>
        private void RemoveSMTPServer(int pDeviceID) {
            if (Global.oSMTPServer[pDeviceID].CableConnected()) {
                RemoveCable(Global.oSMTPServer[pDeviceID].CableID);
            }
            pnlMain.Controls.Remove(Global.oSMTPServer[pDeviceID]);
            Global.oSMTPServer[pDeviceID] = null;
        }

        /// <summary>
        /// Same cable-first removal for a proxy, which is stored in the HTTP intermediary proxy
        /// array.
        /// </summary>
        private void RemoveProxy(int pDeviceID) {
            if (Global.oHTTPIntermediaryProxy[pDeviceID].CableConnected()) {
                RemoveCable(Global.oHTTPIntermediaryProxy[pDeviceID].CableID);
            }
            pnlMain.Controls.Remove(Global.oHTTPIntermediaryProxy[pDeviceID]);
            Global.oHTTPIntermediaryProxy[pDeviceID] = null;
        }

        /// <summary>
        /// Same cable-first removal for a gateway, which is stored in the HTTP intermediary gateway
        /// array.
        /// </summary>
        private void RemoveGateway(int pDeviceID) {
            if (Global.oHTTPIntermediaryGateway[pDeviceID].CableConnected()) {
                RemoveCable(Global.oHTTPIntermediaryGateway[pDeviceID].CableID);
            }
            pnlMain.Controls.Remove(Global.oHTTPIntermediaryGateway[pDeviceID]);
            Global.oHTTPIntermediaryGateway[pDeviceID] = null;
        }

        /// <summary>
        /// A firewall can have a cable on each side, so each cable ID is checked for -1 and removed
        /// on its own before the firewall's slot is cleared.
        /// </summary>
        private void RemoveFirewall(int deviceId) {
            if (Global.oFirewall[deviceId].ExternalPortCableId != -1) {
                RemoveCable(Global.oFirewall[deviceId].ExternalPortCableId);
            }
            if (Global.oFirewall[deviceId].InternalPortCableId != -1) {
                RemoveCable(Global.oFirewall[deviceId].InternalPortCableId);
            }
            pnlMain.Controls.Remove(Global.oFirewall[deviceId]);
            Global.oFirewall[deviceId] = null;
        }

        private void RemoveSwitch(int pDeviceID) {
            // CableConnected gates the port scan. Each port with a cable ID other than -1 has that
            // cable removed, which also clears the other device's end.
            if (Global.oSwitch[pDeviceID].CableConnected()) {
                // Find all cables from this switch

                for (int i = 0; i < Global.MAX_SWITCH_PORTS; i++) {
                    if (Global.oSwitch[pDeviceID].GetCableID(i) != -1) {
                        // The cable ID is read again here and passed to RemoveCable, which calls
                        // DeleteCable on this switch with that same ID.
                        RemoveCable(Global.oSwitch[pDeviceID].GetCableID(i));
                    }
                }
            }
            pnlMain.Controls.Remove(Global.oSwitch[pDeviceID]);
            Global.oSwitch[pDeviceID] = null;
        }

        private void RemoveRouter(int pDeviceID) {
            // Same port scan as the switch, but it runs over the router's Port array rather than a
            // fixed maximum.
            if (Global.oRouter[pDeviceID].CableConnected()) {
                for (int i = 0; i < Global.oRouter[pDeviceID].Port.Length; i++) {
                    if (Global.oRouter[pDeviceID].Port[i].CableID != -1) {
                        RemoveCable(Global.oRouter[pDeviceID].Port[i].CableID);
                    }
                }
            }
            pnlMain.Controls.Remove(Global.oRouter[pDeviceID]);
            Global.oRouter[pDeviceID] = null;
        }

        private void RemoveWirelessRouter(int pDeviceID) {

            WirelessWS[] lWirelessWSArray = new WirelessWS[Global.MAX_WIRELESSWS];

            // Wired cables are removed port by port in the same way as for the switch.
            if (Global.oWirelessRouter[pDeviceID].CableConnected()) {
                for (int i = 0; i < Global.MAX_WIRELESSROUTER_PORTS; i++) {
                    if (Global.oWirelessRouter[pDeviceID].GetCableID(i) != -1) {
                        RemoveCable(Global.oWirelessRouter[pDeviceID].GetCableID(i));
                    }
                }
            }

            if (Global.oWirelessRouter[pDeviceID].IsWirelessConnected() &&
                Global.oWirelessRouter[pDeviceID].ConnectedWirelessWS() != null) {

                lWirelessWSArray = Global.oWirelessRouter[pDeviceID].ConnectedWirelessWS();
            }

            // As with the other device types, the control leaves the panel and the slot is nulled
            // only after the cables are detached.
            pnlMain.Controls.Remove(Global.oWirelessRouter[pDeviceID]);
            Global.oWirelessRouter[pDeviceID] = null;
        }

        /// <summary>
        /// Unlike the other Remove methods, this removes no cable; it only takes the control off
        /// the panel and nulls its slot.
        /// </summary>
        private void RemoveWirelessWS(int pDeviceID) {
            pnlMain.Controls.Remove(Global.oWirelessWS[pDeviceID]);
            Global.oWirelessWS[pDeviceID] = null;
        }

        /// <summary>
        /// Detaches a cable from the devices at both of its ends and then deletes it. Each end is
        /// found by its type string and ID. Single-port devices get CableID = -1, and multi-port
        /// devices (Switch, Router, WirelessRouter, Firewall) get DeleteCable(pCableID) so they can
        /// clear the port holding that ID. For example, if cable 5 runs from HostPC 2 to Switch 0,
        /// then oHostPC[2].CableID becomes -1, oSwitch[0].DeleteCable(5) is called, and oCable[5]
        /// becomes null. Both end devices must still be in their arrays when this runs.
        /// </summary>
        private void RemoveCable(int pCableID) {
            // An end type that matches no branch is left untouched, and the cable is still deleted
            // below.
            if (Global.oCable[pCableID].NodeFromType == "HostPC") {
                Global.oHostPC[Global.oCable[pCableID].NodeFromID].CableID = -1;
            } else if (Global.oCable[pCableID].NodeFromType == "SMTPClient") {
                Global.oSMTPClient[Global.oCable[pCableID].NodeFromID].CableID = -1;
            } else if (Global.oCable[pCableID].NodeFromType == "DNSServer") {
                Global.oDNSServer[Global.oCable[pCableID].NodeFromID].CableID = -1;
            } else if (Global.oCable[pCableID].NodeFromType == "DHCPServer") {
                Global.oDHCPServer[Global.oCable[pCableID].NodeFromID].CableID = -1;
            } else if (Global.oCable[pCableID].NodeFromType == "HTTPServer") {
                Global.oHTTPServer[Global.oCable[pCableID].NodeFromID].CableID = -1;
            } else if (Global.oCable[pCableID].NodeFromType == "SMTPServer") {
                Global.oSMTPServer[Global.oCable[pCableID].NodeFromID].CableID = -1;
            } else if (Global.oCable[pCableID].NodeFromType == "Switch") {
                Global.oSwitch[Global.oCable[pCableID].NodeFromID].DeleteCable(pCableID);
            } else if (Global.oCable[pCableID].NodeFromType == "Proxy") {
                Global.oHTTPIntermediaryProxy[Global.oCable[pCableID].NodeFromID].CableID = -1;
            } else if (Global.oCable[pCableID].NodeFromType == "Gateway") {
                Global.oHTTPIntermediaryGateway[Global.oCable[pCableID].NodeFromID].CableID = -1;
            } else if (Global.oCable[pCableID].NodeFromType == "Tunnel") {
                Global.oHTTPIntermediaryTunnel[Global.oCable[pCableID].NodeFromID].CableID = -1;
            } else if (Global.oCable[pCableID].NodeFromType == "Router") {
                Global.oRouter[Global.oCable[pCableID].NodeFromID].DeleteCable(pCableID);
            } else if (Global.oCable[pCableID].NodeFromType == "WirelessRouter") {
                Global.oWirelessRouter[Global.oCable[pCableID].NodeFromID].DeleteCable(pCableID);
            } else if(Global.oCable[pCableID].NodeFromType == "Firewall") {
                Global.oFirewall[Global.oCable[pCableID].NodeFromID].DeleteCable(pCableID);
            }

            // The To end is handled separately from the From end because a cable joins two
            // devices, and each one keeps its own reference to the cable ID.
            if (Global.oCable[pCableID].NodeToType == "HostPC") {
                Global.oHostPC[Global.oCable[pCableID].NodeToID].CableID = -1;
            } else if (Global.oCable[pCableID].NodeToType == "SMTPClient") {
                Global.oSMTPClient[Global.oCable[pCableID].NodeToID].CableID = -1;
            } else if (Global.oCable[pCableID].NodeToType == "DNSServer") {
                Global.oDNSServer[Global.oCable[pCableID].NodeToID].CableID = -1;
            } else if (Global.oCable[pCableID].NodeToType == "DHCPServer") {
                Global.oDHCPServer[Global.oCable[pCableID].NodeToID].CableID = -1;
            } else if (Global.oCable[pCableID].NodeToType == "HTTPServer") {
                Global.oHTTPServer[Global.oCable[pCableID].NodeToID].CableID = -1;
            } else if (Global.oCable[pCableID].NodeToType == "SMTPServer") {
                Global.oSMTPServer[Global.oCable[pCableID].NodeToID].CableID = -1;
            } else if (Global.oCable[pCableID].NodeToType == "Proxy") {
                Global.oHTTPIntermediaryProxy[Global.oCable[pCableID].NodeToID].CableID = -1;
            } else if(Global.oCable[pCableID].NodeToType == "Gateway") {
                Global.oHTTPIntermediaryGateway[Global.oCable[pCableID].NodeToID].CableID = -1;
            } else if (Global.oCable[pCableID].NodeToType == "Tunnel") {
                Global.oHTTPIntermediaryTunnel[Global.oCable[pCableID].NodeToID].CableID = -1;
            } else if (Global.oCable[pCableID].NodeToType == "Switch") {
                Global.oSwitch[Global.oCable[pCableID].NodeToID].DeleteCable(pCableID);
            } else if (Global.oCable[pCableID].NodeToType == "Router") {
                Global.oRouter[Global.oCable[pCableID].NodeToID].DeleteCable(pCableID);
            } else if (Global.oCable[pCableID].NodeToType == "WirelessRouter") {
                Global.oWirelessRouter[Global.oCable[pCableID].NodeToID].DeleteCable(pCableID);
            } else if (Global.oCable[pCableID].NodeToType == "Firewall") {
                Global.oFirewall[Global.oCable[pCableID].NodeToID].DeleteCable(pCableID);
            }

            // The cable slot is nulled, not reused or compacted, so the IDs of the other cables
            // stay valid, and the repaint removes the line from the panel.
            Global.oCable[pCableID] = null;
            pnlMain.Invalidate();
        }

        #endregion

        #region DHCP Server
        /// <summary>
        /// DHCP server settings: these handlers open views 0 to 4, and the lease table handler in
        /// the router region opens view 5.
        /// </summary>
        private void mnuConfDHCPServer_Click(object sender, EventArgs e) {
            DHCPSettings lDHCPSettings = new DHCPSettings(Global.oDHCPServer[selectedDevice.DeviceID], 0);
            lDHCPSettings.Show();
        }

        private void mnuConfDHCPIP_Click(object sender, EventArgs e) {
            DHCPSettings lDHCPSettings = new DHCPSettings(Global.oDHCPServer[selectedDevice.DeviceID], 1);
            lDHCPSettings.Show();
        }

        private void mnuConfDHCPRouting_Click(object sender, EventArgs e) {
            DHCPSettings lDHCPSettings = new DHCPSettings(Global.oDHCPServer[selectedDevice.DeviceID], 2);
            lDHCPSettings.Show();
        }

        private void mnuConfDHCP_Click(object sender, EventArgs e) {
            DHCPSettings lDHCPSettings = new DHCPSettings(Global.oDHCPServer[selectedDevice.DeviceID], 3);
            lDHCPSettings.Show();
        }

        private void mnuConfDHCPTable_Click(object sender, EventArgs e) {
            DHCPSettings lDHCPSettings = new DHCPSettings(Global.oDHCPServer[selectedDevice.DeviceID], 4);
            lDHCPSettings.Show();
        }
        #endregion

        #region Switch Right Click Actions
        private void mnuViewMACTable_Click(object sender, EventArgs e) {
            // MAC table viewer for the selected switch; the selected device is expected to be a
            // switch, because its ID indexes Global.oSwitch.
            MACMemoryTable lMACMemTable = new MACMemoryTable(Global.oSwitch[selectedDevice.DeviceID]);
            lMACMemTable.Show();
            // Clearing the local variable only drops this reference; the form that was shown stays
            // open.
            lMACMemTable = null;
        }
        #endregion

        #region Router Right Click Actions

        /// <summary>
        /// Router settings: views 0 to 4 are opened by this handler, the three interface handlers
        /// and the routing handler.
        /// </summary>
        private void mnuConfRouter_Click(object sender, EventArgs e) {
            RouterSettings lRouterSettings = new RouterSettings(Global.oRouter[selectedDevice.DeviceID], 0);
            lRouterSettings.Show();
            lRouterSettings = null;
        }

        private void mnuConfInterface1_Click(object sender, EventArgs e) {
            RouterSettings lRouterSettings = new RouterSettings(Global.oRouter[selectedDevice.DeviceID], 1);
            lRouterSettings.Show();
            lRouterSettings = null;
        }

        private void mnuConfInterface2_Click(object sender, EventArgs e) {
            RouterSettings lRouterSettings = new RouterSettings(Global.oRouter[selectedDevice.DeviceID], 2);
            lRouterSettings.Show();
            lRouterSettings = null;
        }

        private void mnuConfInterface3_Click(object sender, EventArgs e) {
            RouterSettings lRouterSettings = new RouterSettings(Global.oRouter[selectedDevice.DeviceID], 3);
            lRouterSettings.Show();
            lRouterSettings = null;
        }

        private void mnuConfRouting_Click(object sender, EventArgs e) {
            RouterSettings lRouterSettings = new RouterSettings(Global.oRouter[selectedDevice.DeviceID], 4);
            lRouterSettings.Show();
            lRouterSettings = null;
        }

        private void mnuRipRequest_Click(object sender, EventArgs e) {
            // Hands the request to the selected router object; nothing is shown here.
            Global.oRouter[selectedDevice.DeviceID].SendRIPRequest();
        }

        private void mnuConfLeaseTable_Click(object sender, EventArgs e) {
            // Opens the DHCP form at view 5 using the selected device's ID as an index into
            // Global.oDHCPServer, so the selected device is expected to be a DHCP server.
            DHCPSettings lDHCPSettings = new DHCPSettings(Global.oDHCPServer[selectedDevice.DeviceID], 5);
            lDHCPSettings.Show();
        }
        #endregion

        #region Firewall Right Click

        /// <summary>
        /// Firewall power toggles work the same way as the generic on and off handlers.
        /// </summary>
        private void mnuFirewallOff_Click(object sender, EventArgs e) {
            selectedDevice.DeviceOn = false;
        }

        private void mnuFirewallOn_Click(object sender, EventArgs e) {
            selectedDevice.DeviceOn = true;
        }
        private void mnuFirewallRemove_Click(object sender, EventArgs e) {
            // Goes through RemoveFirewall so that the cables on both sides are detached first.
            RemoveFirewall(selectedDevice.DeviceID);
        }

        private void mnuFirewallConfigure_Click(object sender, EventArgs e) {
            // Unlike the index-based handlers, this casts the selected device. If it is not a
            // Firewall the cast gives null and nothing opens.
            var firewall = selectedDevice as Firewall;
            if (firewall != null) {
                // Shown as a modal dialog owned by the main form; the using block disposes the
                // form once the dialog closes.
                using (var form = new FirewallSettingsForm(firewall)) {
                    form.ShowDialog(this);
                }
            }
        }
        #endregion

        #region Computer Right Click
        private void FirewallSimulationMenuItem_Click(object sender, EventArgs e) {
            // The simulation form needs a Computer, so any other selected type results in no form
            // being opened.
            var computer = selectedDevice as Computer;
            if (computer != null) {
                var firewallSimulationForm = new FirewallSimulationForm(computer);
                firewallSimulationForm.Show();
            }
        }
        #endregion

        #region HTTP Simulation Menu Action

        private void mnuHTTPSimulation_Click(object sender, EventArgs e) {
            // The selected device must be a host PC, because its ID is used as an index into
            // Global.oHostPC.
            HTTP lHTTPForm = new HTTP(Global.oHostPC[selectedDevice.DeviceID]);
            lHTTPForm.Show();
        }


        #endregion

        #region HTTP Server
        /// <summary>
        /// These on and off toggles set DeviceOn on the selected device directly, just as the
        /// generic handlers do.
        /// </summary>
        private void mnuTurnOffHTTPServer_Click(object sender, EventArgs e) {
            selectedDevice.DeviceOn = false;
        }

        private void mnuTurnOnHTTPServer_Click_1(object sender, EventArgs e) {
            selectedDevice.DeviceOn = true;
        }

        private void mnuRemoveHTTPServer_Click(object sender, EventArgs e) {
            // Goes through RemoveHTTPServer so the cable is detached before the slot is nulled.
            RemoveHTTPServer(selectedDevice.DeviceID);
        }

        private void mnuRemoveSMTPServer_Click(object sender, EventArgs e) {
            // Goes through RemoveSMTPServer, which uses the same cable-first order.
            RemoveSMTPServer(selectedDevice.DeviceID);
        }

        private void mnuTurnOnSMTPServer_Click(object sender, EventArgs e) {
            selectedDevice.DeviceOn = true;
        }

        private void mnuTurnOffSMTPServer_Click(object sender, EventArgs e) {
            selectedDevice.DeviceOn = false;
        }

        #endregion

        #region Proxy
        private void mnuRemoveProxy_Click(object sender, EventArgs e) {
            // Goes through RemoveProxy so the cable is detached before the slot is nulled.
            RemoveProxy(selectedDevice.DeviceID);
        }

        private void mnuTurnOnProxy_Click(object sender, EventArgs e) {
            selectedDevice.DeviceOn = true;
        }

        private void mnuTurnOffProxy_Click(object sender, EventArgs e) {
            selectedDevice.DeviceOn = false;
        }
        #endregion

        #region HTTP Server Actions

        private void mnuConfHTTPIP_Click(object sender, EventArgs e) {
            // HTTP server settings: view 1 here, 0 for general, 2 for routing and 3 for websites.
            HTTPSettings lHTTPSettings = new HTTPSettings(Global.oHTTPServer[selectedDevice.DeviceID], 1);
            lHTTPSettings.Show();
        }

        private void mnuConfHTTPServer_Click(object sender, EventArgs e) {
            HTTPSettings lHTTPSettings = new HTTPSettings(Global.oHTTPServer[selectedDevice.DeviceID], 0);
            lHTTPSettings.Show();
        }

        private void mnuConfHTTPRouting_Click(object sender, EventArgs e) {
            HTTPSettings lHTTPSettings = new HTTPSettings(Global.oHTTPServer[selectedDevice.DeviceID], 2);
            lHTTPSettings.Show();
        }

        private void mnuConfWebsiteTab_Click(object sender, EventArgs e) {
            HTTPSettings lHTTPSettings = new HTTPSettings(Global.oHTTPServer[selectedDevice.DeviceID], 3);
            lHTTPSettings.Show();
        }

        #endregion

        #region SMTP Server
        private void mnuConfSMTPServer_Click(object sender, EventArgs e) {
            // SMTP server settings use views 0 to 3 across these four handlers.
            SMTPSettings lSMTPSettings = new SMTPSettings(Global.oSMTPServer[selectedDevice.DeviceID], 0);
            lSMTPSettings.Show();
        }

        private void mnuConfSMTPIP_Click(object sender, EventArgs e) {
            SMTPSettings lSMTPSettings = new SMTPSettings(Global.oSMTPServer[selectedDevice.DeviceID], 1);
            lSMTPSettings.Show();
        }

        private void mnuConfSMTPRouting_Click(object sender, EventArgs e) {
            SMTPSettings lSMTPSettings = new SMTPSettings(Global.oSMTPServer[selectedDevice.DeviceID], 2);
            lSMTPSettings.Show();
        }

        private void mnuConfSMTPMailboxes_Click(object sender, EventArgs e) {
            SMTPSettings lSMTPSettings = new SMTPSettings(Global.oSMTPServer[selectedDevice.DeviceID], 3);
            lSMTPSettings.Show();            
        }
        #endregion

        #region WirelessRouter
        private void mnuTurnOnWirelessRouter_Click(object sender, EventArgs e) {
            selectedDevice.DeviceOn = true;
        }

        private void mnuTurnOffWirelessRouter_Click(object sender, EventArgs e) {
            selectedDevice.DeviceOn = false;
        }

        private void mnuRemoveWirelessRouter_Click_1(object sender, EventArgs e) {
            // Goes through RemoveWirelessRouter so its wired cables are detached first.
            RemoveWirelessRouter(selectedDevice.DeviceID);
        }

        #endregion                

        #region SMTP Client
        private void mnuConfSMTPClientEmail_Click(object sender, EventArgs e) {
            // Opens SMTP client settings at view 3, after the 0, 1 and 2 views used by the
            // handlers above.
            SMTPClientSettings lSMTPClientSettings = new SMTPClientSettings(Global.oSMTPClient[selectedDevice.DeviceID], 3);
            lSMTPClientSettings.Show();
        }

        private void mnuSMTPClientInbox_Click(object sender, EventArgs e) {
            // An empty email address means the client is not configured, so a message is shown
            // instead of the inbox.
            if (Global.oSMTPClient[selectedDevice.DeviceID].Mailbox.EmailAddress != "") {
                SMTPInbox lSMTPInbox = new SMTPInbox(Global.oSMTPClient[selectedDevice.DeviceID]);
                lSMTPInbox.Show();
            } else {
                System.Windows.Forms.MessageBox.Show("No username and email address entered, please configure the SMTP Client");
            }
        }
        #endregion

        #region WirelessRouter
        private void mnuConfigureWirelessRouter_Click(object sender, EventArgs e) {
            // The starting view comes from the form's own TabIndex enum, cast to the int the
            // constructor takes.
            WirelessRouterInterface lWirelessRouterInterface = new WirelessRouterInterface(Global.oWirelessRouter[selectedDevice.DeviceID], (int)WirelessRouterInterface.TabIndex.General);
            lWirelessRouterInterface.Show();
        }

        private void mnuConfigureWirelessClientMACTable_Click(object sender, EventArgs e) {
            WirelessRouterInterface lWirelessRouterInterface = new WirelessRouterInterface(Global.oWirelessRouter[selectedDevice.DeviceID], (int)WirelessRouterInterface.TabIndex.ClientMACTable);
            lWirelessRouterInterface.Show();
        }
        #endregion

        #region Mail Exchanger Menu Actions
        private void mnuConfMXRRTable_Click(object sender, EventArgs e) {
            // Opens the DNS settings form at view 5, one past the 0 to 4 views used in the DNS
            // handlers above.
            DNSSettings lDNSSettings = new DNSSettings(Global.oDNSServer[selectedDevice.DeviceID], 5);
            lDNSSettings.Show();
        }
        #endregion

        #region HTTP intermediaries

        private void mnuConfProxy_Click(object sender, EventArgs e) {
            // Proxy settings: view 0 here, with 1 and 2 in the proxy IP and routing handlers
            // below.
            HTTPProxySettings lHTTPProxySettings = new HTTPProxySettings(Global.oHTTPIntermediaryProxy[selectedDevice.DeviceID], 0);
            lHTTPProxySettings.Show();
        }

        private void mnuTurnOnGateway_Click(object sender, EventArgs e) {
            selectedDevice.DeviceOn = true;
        }

        private void mnuTurnOffGateway_Click(object sender, EventArgs e) {
            selectedDevice.DeviceOn = false;
        }

        private void mnuRemoveGateway_Click(object sender, EventArgs e) {
            // Goes through RemoveGateway so the cable is detached before the slot is nulled.
            RemoveGateway(selectedDevice.DeviceID);
        }

        private void mnuConfGateway_Click(object sender, EventArgs e) {
            // Gateway settings open only at view 0 from this menu.
            HTTPGatewaySettings lHTTPGatewaySettings = new HTTPGatewaySettings(Global.oHTTPIntermediaryGateway[selectedDevice.DeviceID], 0);
            lHTTPGatewaySettings.Show();
        }

        private void mnuConfProxyIP_Click(object sender, EventArgs e) {
            HTTPProxySettings lHTTPProxySettings = new HTTPProxySettings(Global.oHTTPIntermediaryProxy[selectedDevice.DeviceID], 1);
            lHTTPProxySettings.Show();
        }

        private void mnuConfProxyRouting_Click(object sender, EventArgs e) {
            HTTPProxySettings lHTTPProxySettings = new HTTPProxySettings(Global.oHTTPIntermediaryProxy[selectedDevice.DeviceID], 2);
            lHTTPProxySettings.Show();
        }

        #endregion
    }
}
