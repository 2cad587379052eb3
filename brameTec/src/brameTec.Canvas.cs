/*
 * Runs the simulator's drawing canvas, pnlMain, where network devices are placed, dragged, cabled
 * together and given context menus. A component dropped from the list creates a device at the drop
 * point. Each device's mouse events highlight it, move it or end a cable. The handlers take the
 * device from sender, so one set serves every device control they are attached to. They share
 * state through form fields: selectedDevice is the device last entered or pressed, nodeFrom and
 * nodeTo are the two cable ends, drawCable and draggingDevice decide what a press or move means,
 * and cursorX and cursorY hold the last point recorded. A cable needs this order: a device menu's
 * connect item claims a free Global.oCable slot and starts draw mode, pnlMain_MouseMove follows
 * the cursor, and the next device press in device_MouseDown builds the Cable and records its slot
 * on both devices.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace brameTec
{
    public partial class brameTec : Form
  {
        /// <summary>
        /// Connects the wireless workstation at Global.oWirelessWS[pID] to the canvas. It gets the
        /// same mouse handlers as the other devices and its own context menu. It is then added to
        /// pnlMain, which makes pnlMain its Parent. device_MouseMove reads Parent.ClientRectangle,
        /// so the control must be added before it is dragged. The slot must already hold a control.
        /// Calling this twice for one pID attaches each handler twice, since += adds a delegate
        /// each time.
        /// </summary>
        public void InitialiseWirelessWS(int pID)
        {
            Global.oWirelessWS[pID].MouseUp += new MouseEventHandler(device_MouseUp);
            Global.oWirelessWS[pID].MouseMove += new MouseEventHandler(device_MouseMove);
            Global.oWirelessWS[pID].MouseDown += new MouseEventHandler(device_MouseDown);
            Global.oWirelessWS[pID].MouseEnter += new System.EventHandler(device_MouseEnter);//add event handler for mouse enter
            Global.oWirelessWS[pID].MouseLeave += new System.EventHandler(device_MouseLeave);//add event handler for mouse exit
            Global.oWirelessWS[pID].ContextMenu = mnuWirelessWS;
            pnlMain.Controls.Add(Global.oWirelessWS[pID]);
        }

        #region "Menu manipulation functions"

        /// <summary>
        /// Sets the host PC menu for a powered-off device: only "turn on" stays enabled. The
        /// configuration and simulation items are disabled whatever the IP address.
        /// device_MouseEnter uses it for both HostPC and SMTPClient devices.
        /// </summary>
        private void HostPCOffMenu()
        {
            //turning off
            //disable menu items that are not valid when off
            mnuTurnOffHostPC.Enabled = false;

            mnuTurnOnHostPC.Enabled = true;
            mnuConfigureHostpc.Enabled = false;
            mnuConfigureIP.Enabled = false;
            mnuConfigureRouting.Enabled = false;
            mnuHostPCDOS.Enabled = false;
            this.HostPCFirewallSimulationMenuItem.Enabled = false;
            mnuHTTPSimulation.Enabled = false;
        }

        /// <summary>
        /// Sets the host PC menu for a powered-on device. The power and configuration items are
        /// enabled unconditionally. The DOS, firewall simulation and HTTP simulation items also
        /// need an IP address, as judged by CheckIPAddressAssigned. These menu items are form-level
        /// and shared by every device of the type, so both branches set the three items; otherwise
        /// a value left from the last device hovered would remain. Example: a PC that is on with
        /// IPAddress "" gets configure IP enabled but HTTP simulation disabled.
        /// </summary>
        private void HostPCOnMenu(Computer selectedDevice)
        {
            //turning on
            //enable menu items that are valid when on
            mnuTurnOnHostPC.Enabled = false;
            mnuTurnOffHostPC.Enabled = true;
            mnuConfigureHostpc.Enabled = true;
            mnuConfigureIP.Enabled = true;
            mnuConfigureRouting.Enabled = true;

            if (CheckIPAddressAssigned(selectedDevice))
            {
                mnuHostPCDOS.Enabled = true;
                this.HostPCFirewallSimulationMenuItem.Enabled = true;
                mnuHTTPSimulation.Enabled = true;
            }
            else
            {
                mnuHostPCDOS.Enabled = false;
                this.HostPCFirewallSimulationMenuItem.Enabled = false;
                mnuHTTPSimulation.Enabled = false;
            }
        }


        /// <summary>
        /// Switch menus only toggle power and the MAC table view. Neither method takes a device,
        /// because no switch item depends on an IP address.
        /// </summary>
        private void SwitchOffMenu()
        {
            mnuTurnOffSwitch.Enabled = false;
            mnuTurnOnSwitch.Enabled = true;
            mnuViewMACTable.Enabled = false;
        }

        private void SwitchOnMenu()
        {
            mnuTurnOffSwitch.Enabled = true;
            mnuTurnOnSwitch.Enabled = false;
            mnuViewMACTable.Enabled = true;
        }

        /// <summary>
        /// DNS server on: the power and configuration items, including the DNS table, are enabled.
        /// The DOS and firewall simulation items are set in both branches from
        /// CheckIPAddressAssigned, so they follow the device being hovered.
        /// </summary>
        private void DNSServerOnMenu(Computer selectedDevice)
        {
            //turning on
            mnuTurnOnDNSServer.Enabled = false;
            mnuTurnOffDNSServer.Enabled = true;
            mnuConfDNSServer.Enabled = true;
            mnuConfDNSIP.Enabled = true;
            mnuConfDNSRouting.Enabled = true;
            mnuConfDNSTable.Enabled = true;
            mnuConfDNS.Enabled = true;
            if (CheckIPAddressAssigned(selectedDevice))
            {
                mnuDNSServerDOS.Enabled = true;
                DNSServerFirewallSimulationMenuItem.Enabled = true;
            }
            else
            {
                mnuDNSServerDOS.Enabled = false;
                DNSServerFirewallSimulationMenuItem.Enabled = false;
            }
        }

        /// <summary>
        /// DHCP server on: the configuration items, DHCP table and lease table are enabled. As with
        /// the other servers, the DOS and firewall simulation items depend on the device having an
        /// IP address.
        /// </summary>
        private void DHCPServerOnMenu(Computer selectedDevice)
        {
            //turning on
            mnuTurnOnDHCP.Enabled = false;
            mnuTurnOffDHCP.Enabled = true;
            mnuConfDHCPServer.Enabled = true;
            mnuConfDHCPIP.Enabled = true;
            mnuConfDHCPRouting.Enabled = true;
            mnuConfDHCPIP.Enabled = true;
            mnuConfDHCP.Enabled = true;
            mnuConfDHCPTable.Enabled = true;
            mnuConfLeaseTable.Enabled = true;
            if (CheckIPAddressAssigned(selectedDevice))
            {
                mnuDHCPDOS.Enabled = true;
                DHCPServerFirewallSimulationMenuItem.Enabled = true;
            }
            else
            {
                mnuDHCPDOS.Enabled = false;
                DHCPServerFirewallSimulationMenuItem.Enabled = false;
            }
        }

        /// <summary>
        /// HTTP server on: the configuration items and website table are enabled. The DOS and
        /// firewall items are enabled only when CheckIPAddressAssigned reports an address.
        /// </summary>
        private void HTTPServerOnMenu(Computer selectedDevice)
        {
            //turning on
            mnuTurnOnHTTPServer.Enabled = false;
            mnuTurnOffHTTPServer.Enabled = true;
            mnuConfHTTPServer.Enabled = true;
            mnuConfHTTPIP.Enabled = true;
            mnuConfHTTPRouting.Enabled = true;
            mnuConfWebsiteTab.Enabled = true;
            if (CheckIPAddressAssigned(selectedDevice))
            {
                mnuHTTPServerDOS.Enabled = true;
                mnuHTTPServerFirewall.Enabled = true;
            }
            else
            {
                mnuHTTPServerDOS.Enabled = false;
                mnuHTTPServerFirewall.Enabled = false;
            }

        }

        /// <summary>
        /// SMTP server on: the configuration and mailbox items are enabled. The DOS and firewall
        /// items are gated on the IP address in both branches.
        /// </summary>
        private void SMTPServerOnMenu(Computer selectedDevice)
        {
            //turning on
            mnuTurnOnSMTPServer.Enabled = false;
            mnuTurnOffSMTPServer.Enabled = true;
            mnuConfSMTPServer.Enabled = true;
            mnuConfSMTPIP.Enabled = true;
            mnuConfSMTPRouting.Enabled = true;
            mnuConfSMTPMailboxes.Enabled = true;
            if (CheckIPAddressAssigned(selectedDevice))
            {
                mnuSMTPServerDOS.Enabled = true;
                mnuSMTPFirewall.Enabled = true;
            }
            else
            {
                mnuSMTPServerDOS.Enabled = false;
                mnuSMTPFirewall.Enabled = false;
            }
        }

        /// <summary>
        /// Proxy on: only the DOS item depends on an IP address. This method sets no firewall item.
        /// </summary>
        private void ProxyOnMenu(Computer selectedDevice)
        {
            //turning on
            mnuTurnOnProxy.Enabled = false;
            mnuTurnOffProxy.Enabled = true;
            mnuConfProxy.Enabled = true;
            mnuConfProxyIP.Enabled = true;
            mnuConfProxyRouting.Enabled = true;
            mnuConfProxyCache.Enabled = true;
            if (CheckIPAddressAssigned(selectedDevice))
                mnuProxyDOS.Enabled = true;
            else
                mnuProxyDOS.Enabled = false;
        }

        /// <summary>
        /// Gateway on: the cache, origin server, IP and routing configuration items are enabled.
        /// Only the DOS item waits for an IP address.
        /// </summary>
        private void GatewayOnMenu(Computer selectedDevice)
        {
            mnuTurnOnGateway.Enabled = false;
            mnuTurnOffGateway.Enabled = true;
            mnuConfGateway.Enabled = true;
            mnuConfGatewayCache.Enabled = true;
            mnuConfGatewayIP.Enabled = true;
            mnuConfGatewayOriginServer.Enabled = true;
            mnuConfGatewayRouting.Enabled = true;
            if (CheckIPAddressAssigned(selectedDevice))
                mnuGatewayDOS.Enabled = true;
            else
                mnuGatewayDOS.Enabled = false;
        }

        /// <summary>
        /// Has no body, so hovering a Tunnel device that is on leaves every menu item as the last
        /// device set it.
        /// </summary>
        private void TunnelOnMenu()
        {
        }

        /// <summary>
        /// DNS server off: disables every item DNSServerOnMenu can enable, including the IP-gated
        /// DOS and firewall items, and re-enables "turn on". It needs no device because nothing
        /// here depends on an address.
        /// </summary>
        private void DNSServerOffMenu()
        {
            //turning off
            mnuTurnOnDNSServer.Enabled = true;
            mnuTurnOffDNSServer.Enabled = false;
            mnuConfDNSServer.Enabled = false;
            mnuConfDNSIP.Enabled = false;
            mnuConfDNSRouting.Enabled = false;
            mnuConfDNSTable.Enabled = false;
            mnuConfDNS.Enabled = false;
            mnuDNSServerDOS.Enabled = false;
            DNSServerFirewallSimulationMenuItem.Enabled = false;
        }

        /// <summary>
        /// DHCP server off: disables the configuration, table and lease items and both IP-gated
        /// items. Only "turn on" remains enabled.
        /// </summary>
        private void DHCPServerOffMenu()
        {
            //turning off
            mnuTurnOnDHCP.Enabled = true;
            mnuTurnOffDHCP.Enabled = false;
            mnuConfDHCPServer.Enabled = false;
            mnuConfDHCPIP.Enabled = false;
            mnuConfDHCPRouting.Enabled = false;
            mnuConfDHCPIP.Enabled = false;
            mnuConfDHCP.Enabled = false;
            mnuConfDHCPTable.Enabled = false;
            mnuConfLeaseTable.Enabled = false;
            mnuDHCPDOS.Enabled = false;
            DHCPServerFirewallSimulationMenuItem.Enabled = false;
        }

        /// <summary>
        /// HTTP server off: the counterpart of HTTPServerOnMenu, with only "turn on" left enabled.
        /// </summary>
        private void HTTPServerOffMenu()
        {
            //turning off
            mnuTurnOnHTTPServer.Enabled = true;
            mnuTurnOffHTTPServer.Enabled = false;
            mnuConfHTTPServer.Enabled = false;
            mnuConfHTTPIP.Enabled = false;
            mnuConfHTTPRouting.Enabled = false;
            mnuConfWebsiteTab.Enabled = false;
            mnuHTTPServerDOS.Enabled = false;
            mnuHTTPServerFirewall.Enabled = false;
        }

        /// <summary>
        /// SMTP server off: disables mailbox configuration and the DOS and firewall items along
        /// with the rest.
        /// </summary>
        private void SMTPServerOffMenu()
        {
            //turning off
            mnuTurnOnSMTPServer.Enabled = true;
            mnuTurnOffSMTPServer.Enabled = false;
            mnuConfSMTPServer.Enabled = false;
            mnuConfSMTPIP.Enabled = false;
            mnuConfSMTPRouting.Enabled = false;
            mnuConfSMTPMailboxes.Enabled = false;
            mnuSMTPServerDOS.Enabled = false;
            mnuSMTPFirewall.Enabled = false;
        }

        /// <summary>
        /// Proxy off: disables every proxy item except "turn on".
        /// </summary>
        private void ProxyOffMenu()
        {
            //turning off
            mnuTurnOnProxy.Enabled = true;
            mnuTurnOffProxy.Enabled = false;
            mnuConfProxy.Enabled = false;
            mnuConfProxyIP.Enabled = false;
            mnuConfProxyRouting.Enabled = false;
            mnuConfProxyCache.Enabled = false;
            mnuProxyDOS.Enabled = false;
        }

        /// <summary>
        /// Gateway off: disables every gateway item except "turn on".
        /// </summary>
        private void GatewayOffMenu()
        {
            mnuTurnOnGateway.Enabled = true;
            mnuTurnOffGateway.Enabled = false;
            mnuConfGateway.Enabled = false;
            mnuConfGatewayCache.Enabled = false;
            mnuConfGatewayIP.Enabled = false;
            mnuConfGatewayOriginServer.Enabled = false;
            mnuConfGatewayRouting.Enabled = false;
            mnuGatewayDOS.Enabled = false;
        }

        /// <summary>
        /// Has no body, so a Tunnel device that is off also leaves the menus unchanged.
        /// </summary>
        private void TunnelOffMenu()
        {
        }

        /// <summary>
        /// Router on: enables the power, configuration, routing and three interface items.
        /// mnuRipRequest is not set here; device_MouseEnter sets it from the router type.
        /// </summary>
        private void RouterOnMenu()
        {
            //turning on
            mnuTurnOnRouter.Enabled = false;
            mnuTurnOffRouter.Enabled = true;
            mnuConfRouter.Enabled = true;
            mnuConfInterface1.Enabled = true;
            mnuConfInterface2.Enabled = true;
            mnuConfInterface3.Enabled = true;
            mnuConfRouting.Enabled = true;
        }

        /// <summary>
        /// Router off: disables the configuration, routing and interface items and enables "turn
        /// on".
        /// </summary>
        private void RouterOffMenu()
        {
            //turning off
            mnuTurnOnRouter.Enabled = true;
            mnuTurnOffRouter.Enabled = false;
            mnuConfRouter.Enabled = false;
            mnuConfInterface1.Enabled = false;
            mnuConfInterface2.Enabled = false;
            mnuConfInterface3.Enabled = false;
            mnuConfRouting.Enabled = false;
        }

        /// <summary>
        /// Firewall on: the cable item follows the power state along with configure, so it is
        /// enabled only while the firewall is on.
        /// </summary>
        private void FirewallOnMenu()
        {
            mnuFirewallCable.Enabled = true;
            mnuFirewallOn.Enabled = false;
            mnuFirewallOff.Enabled = true;
            mnuFirewallConfigure.Enabled = true;
        }

        /// <summary>
        /// Firewall off: disables the cable and configure items and leaves only "turn on" usable.
        /// </summary>
        private void FirewallOffMenu()
        {
            mnuFirewallCable.Enabled = false;
            mnuFirewallOn.Enabled = true;
            mnuFirewallOff.Enabled = false;
            mnuFirewallConfigure.Enabled = false;
        }

        /// <summary>
        /// Wireless router on: the cable item and every configuration item, including SSID, lease
        /// table, DHCP server and client MAC table, are enabled. None of them depends on an IP
        /// address.
        /// </summary>
        private void WirelessRouterOnMenu()
        {
            mnuWirelessRouterCable.Enabled = true;
            mnuTurnOnWirelessRouter.Enabled = false;
            mnuTurnOffWirelessRouter.Enabled = true;
            mnuConfigureWirelessRouterIP.Enabled = true;
            mnuConfigureWirelessRouterRouting.Enabled = true;
            mnuConfigureWirelessRouter.Enabled = true;
            mnuConfigureWirelessRouterSSID.Enabled = true;
            mnuConfigureWirelessRouterLeaseTable.Enabled = true;
            mnuConfigureWirelessRouterDHCPServer.Enabled = true;
            mnuConfigureWirelessClientMACTable.Enabled = true;
        }

        /// <summary>
        /// Wireless router off: disables everything WirelessRouterOnMenu enables, except that "turn
        /// on" becomes enabled.
        /// </summary>
        private void WirelessRouterOffMenu()
        {
            mnuWirelessRouterCable.Enabled = false;
            mnuTurnOnWirelessRouter.Enabled = true;
            mnuTurnOffWirelessRouter.Enabled = false;
            mnuConfigureWirelessRouter.Enabled = false;
            mnuConfigureWirelessRouterIP.Enabled = false;
            mnuConfigureWirelessRouterRouting.Enabled = false;
            mnuConfigureWirelessRouterSSID.Enabled = false;
            mnuConfigureWirelessRouterLeaseTable.Enabled = false;
            mnuConfigureWirelessRouterDHCPServer.Enabled = false;
            mnuConfigureWirelessClientMACTable.Enabled = false;
        }

        /// <summary>
        /// Wireless workstation on: the configuration, routing and wireless network view items are
        /// enabled. The command prompt and HTTP simulation items need an IP address and are set in
        /// both branches.
        /// </summary>
        private void WirelessWSOnMenu(Computer selectedDevice)
        {
            mnuTurnOnWirelessWS.Enabled = false;
            mnuTurnOffWirelessWS.Enabled = true;
            mnuConfigureWirelessWS.Enabled = true;
            mnuConfigureWirelesssWSIP.Enabled = true; 
            mnuWirelessWSRouting.Enabled = true;
            mnuViewWirelessNetworks.Enabled = true;
            if (CheckIPAddressAssigned(selectedDevice))
            {
                mnuCommandPrompt.Enabled = true;
                mnuWSHTTPSimulation.Enabled = true;
            }
            else
            {
                mnuCommandPrompt.Enabled = false;
                mnuWSHTTPSimulation.Enabled = false;
            }
        }

        /// <summary>
        /// Wireless workstation off: disables every item the on version can enable, including the
        /// two IP-gated ones.
        /// </summary>
        private void WirelessWSOffMenu()
        {
            mnuTurnOnWirelessWS.Enabled = true;
            mnuTurnOffWirelessWS.Enabled = false;
            mnuConfigureWirelessWS.Enabled = false;
            mnuCommandPrompt.Enabled = false;
            mnuWSHTTPSimulation.Enabled = false;
            mnuViewWirelessNetworks.Enabled = false;
            mnuConfigureWirelesssWSIP.Enabled = false;
            mnuWirelessWSRouting.Enabled = false;
            
        }

        #endregion

        #region "Network Device event handlers"
        /// <summary>
        /// Makes the device under the cursor selectedDevice, which the menu handlers act on, and
        /// highlights it. It then sets the menus for its DeviceType and DeviceOn. It also runs on
        /// every device press, through device_MouseDown. A DeviceType with no case leaves all menu
        /// items unchanged. The cases that pass the device as Computer need the control to be a
        /// Computer; otherwise the cast throws InvalidCastException.
        /// </summary>
        private void device_MouseEnter(object sender, EventArgs e)
            //add event handler for mouse enter
        {
            selectedDevice = (NetworkDevice)sender;

            //hilight the device under the cursor
            selectedDevice.SetImageFocus();

            //Enable or disable the device menu items as appropriate
            string strDeviceType = selectedDevice.DeviceType;

            // The case labels must match DeviceType exactly. Some differ from the drag-drop tags
            // in pnlMain_DragDrop: a wireless workstation is "WirelessWS" here and
            // "WirelessClient" there, and "Proxy" and "Gateway" here are "ProxyServer" and
            // "GatewayServer" there.
            switch (strDeviceType)
            {

                case "HostPC":
                    //HostPC
                    if (selectedDevice.DeviceOn)
                        HostPCOnMenu((Computer)selectedDevice);
                    else
                        HostPCOffMenu();
                    break;
                // SMTPClient devices reuse the host PC menu methods, so they get the same items
                // and the same IP gating.
                case "SMTPClient":
                    //SMTPClient
                    if (selectedDevice.DeviceOn)
                        HostPCOnMenu((Computer)selectedDevice);
                    else
                        HostPCOffMenu();
                    break;
                case "DNSServer":
                    //DNSServer
                    if (selectedDevice.DeviceOn)
                        DNSServerOnMenu((Computer)selectedDevice);
                    else
                        DNSServerOffMenu();
                    break;
                case "DHCPServer":
                    //DHCPServer
                    if (selectedDevice.DeviceOn)
                        DHCPServerOnMenu((Computer)selectedDevice);
                    else
                        DHCPServerOffMenu();
                    break;
                case "HTTPServer":
                    //HTTPServer
                    if (selectedDevice.DeviceOn)
                        HTTPServerOnMenu((Computer)selectedDevice);
                    else
                        HTTPServerOffMenu();
                    break;
                case "SMTPServer":
                    //SMTPServer
                    if (selectedDevice.DeviceOn)
                        SMTPServerOnMenu((Computer)selectedDevice);
                    else
                        SMTPServerOffMenu();
                    break;
                case "Proxy":
                    //Proxy
                    if (selectedDevice.DeviceOn)
                        ProxyOnMenu((Computer)selectedDevice);
                    else
                        ProxyOffMenu();
                    break;
                case "Gateway":
                    //Gateway
                    if (selectedDevice.DeviceOn)
                        GatewayOnMenu((Computer)selectedDevice);
                    else
                        GatewayOffMenu();
                    break;
                case "Tunnel":
                    //Tunnel
                    if (selectedDevice.DeviceOn)
                        TunnelOnMenu();
                    else
                        TunnelOffMenu();
                    break;
                case "Switch":
                    //Switch
                    if (selectedDevice.DeviceOn)
                        SwitchOnMenu();
                    else
                        SwitchOffMenu();
                    break;
                case "Router":
                    //Router
                    if (selectedDevice.DeviceOn)
                        RouterOnMenu();
                    else
                        RouterOffMenu();

                    // The RIP request item is set from the router's type on every hover, whether
                    // the router is on or off, so the power-state methods do not control it. The
                    // cast assumes each "Router" device is a Router instance.
                    if (((Router)sender).RouterType == Global.RouterType.RIP)
                        mnuRipRequest.Enabled = true;
                    else
                        mnuRipRequest.Enabled = false;


                    break;
                case "Firewall":
                    //Firewall
                    if (selectedDevice.DeviceOn)
                        FirewallOnMenu();
                    else
                        FirewallOffMenu();
                    break;
                case "WirelessRouter":
                    //Wireless Router
                    if (selectedDevice.DeviceOn)
                        WirelessRouterOnMenu();
                    else
                        WirelessRouterOffMenu();
                    break;
                case "WirelessWS":
                    if (selectedDevice.DeviceOn)
                        WirelessWSOnMenu((Computer)selectedDevice);
                    else
                        WirelessWSOffMenu();
                    break;
            }

        }

        /// <summary>
        /// "Connect With Cable" on a device menu: the device right-clicked becomes nodeFrom and
        /// draw mode starts, with the pen at its centre. device_MouseDown ends it on the device
        /// clicked next. The cable takes the first free slot in Global.oCable.
        /// </summary>
        private void mnuConnectCable_Click(object sender, EventArgs e)
        {
            // nodeFrom is taken from selectedDevice, the device last entered or pressed, which is
            // the one whose menu was opened.
            nodeFrom = selectedDevice;

            // If the source has no spare port, no slot is claimed and draw mode does not start.
            if (nodeFrom.SparePort())
            {
                // Finds the first empty cable slot. Example: with MAX_CABLE 3 and slots 0 and 1 in
                // use, i reaches 2 and currentCable becomes 2. The message appears only when the
                // last index is reached and that slot is also full, meaning every slot is taken.
                // Only the index is kept here. Global.oCable[currentCable] stays null until
                // device_MouseDown fills it, so a cancelled draw leaves the slot free.
                for (int i = 0; i < Global.MAX_CABLE; i++)
                {
                    if (Global.oCable[i] == null)
                    {
                        currentCable = i;
                        // For a router the user picks the port at this end. device_MouseDown uses
                        // fromRouterPort when the cable is made.
                        if (nodeFrom.DeviceType == "Router")
                        {
                            // Global.oRouter is indexed by the device's DeviceID, so a router's
                            // DeviceID must be its position in that array. ShowDialog blocks until
                            // the dialog closes, so RouterPort is read only after the user has
                            // chosen; the dialog is then disposed.
                            RouterInterface frmRouterInterface = new RouterInterface(Global.oRouter[nodeFrom.DeviceID]);
                            frmRouterInterface.ShowDialog();
                            fromRouterPort = frmRouterInterface.RouterPort;
                            frmRouterInterface.Dispose();
                            frmRouterInterface = null;
                        }

                        // The source centre is the fixed end of the rubber-band line that
                        // pnlMain_MouseMove draws to the cursor.
                        penStartX = nodeFrom.DeviceCentreX;
                        penStartY = nodeFrom.DeviceCentreY;
                        drawCable = true;
                        // The source keeps its highlight while draw mode is on (device_MouseLeave).
                        nodeFrom.SetImageFocus();
                        break;
                    }
                    else
                    {
                        //maximum number of cables
                        if (i == Global.MAX_CABLE - 1)
                            MessageBox.Show("Unable to create anymore cables");
                    }
                }
            }
            else
                MessageBox.Show("Unable to create connection, no free ports");
        }

        /// <summary>
        /// Handles a press on any device. In draw mode the pressed device becomes the far end, and
        /// the cable is either built or the draw is cancelled. Outside draw mode the press starts a
        /// drag. The press point is stored in cursorX and cursorY in the device's own coordinates,
        /// which device_MouseMove measures against.
        /// </summary>
        private void device_MouseDown(object sender, MouseEventArgs e)
        {
            //this is when the "sender" is the destination or end of the cable
            nodeTo = (NetworkDevice)sender;
            // Under Mono the MouseEnter after a context menu can be missed, so the device pressed
            // is selected here too, before its menu or the cable's far end reads selectedDevice.
            device_MouseEnter(sender, e);

            if (drawCable)
            {
                // Only the far end's ports are checked here; the source was checked in
                // mnuConnectCable_Click before draw mode started.
                if (nodeTo.SparePort())
                {
                    penStartX = nodeTo.DeviceCentreX;
                    penStartY = nodeTo.DeviceCentreY;

                    //if you try to connect a device with itself it will cause an exception 
                    //error so it is interrupted here
                    if (nodeFrom.DeviceCentreX == nodeTo.DeviceCentreX & nodeFrom.DeviceCentreY == nodeTo.DeviceCentreY)
                    {
                        nodeFrom.SetImage();
                        drawCable = false;
                        pnlMain.Invalidate();
                    }
                    else
                    {
                        RouterInterface frmRouterInterface;
                        // selectedDevice was set by device_MouseEnter above, so it is nodeTo,
                        // the device under the cursor. The port picked in the dialog
                        // is stored in toRouterPort for the Router case of the second switch.
                        if (selectedDevice.DeviceType == "Router")
                        {
                            frmRouterInterface = new RouterInterface(Global.oRouter[selectedDevice.DeviceID]);
                            frmRouterInterface.ShowDialog();
                            toRouterPort = frmRouterInterface.RouterPort;
                            frmRouterInterface.Dispose();
                            frmRouterInterface = null;
                        }

                        //when the user clicks on a device a cable is created between it and the 
                        //node from device, this cable is added to the hashtable with the 
                        //device ID in string format as its hash key
                        Global.oCable[currentCable] = new Cable(currentCable);
                        Global.oCable[currentCable].FromPoint = new Point(nodeFrom.DeviceCentreX, nodeFrom.DeviceCentreY);
                        Global.oCable[currentCable].ToPoint = new Point(nodeTo.DeviceCentreX, nodeTo.DeviceCentreY);
                        Global.oCable[currentCable].SetNodeFrom(nodeFrom.DeviceType, nodeFrom.DeviceID);
                        Global.oCable[currentCable].SetNodeTo(nodeTo.DeviceType, nodeTo.DeviceID);
                        string strDeviceType = nodeFrom.DeviceType;
                        // Records the cable slot on the source device. Most types take it through
                        // a CableID property. Switch and WirelessRouter call SetCableID. A Router
                        // stores it on the port chosen in mnuConnectCable_Click. A Firewall gets
                        // it through FirewallPortForm, which is passed the slot number. A
                        // DeviceType with no case is not updated here. Invalidate repaints the
                        // device.
                        switch (strDeviceType)
                        {
                            case "HostPC":
                                Global.oHostPC[nodeFrom.DeviceID].CableID = currentCable;
                                Global.oHostPC[nodeFrom.DeviceID].Invalidate();
                                break;
                            case "SMTPClient":
                                Global.oSMTPClient[nodeFrom.DeviceID].CableID = currentCable;
                                Global.oSMTPClient[nodeFrom.DeviceID].Invalidate();
                                break;
                            case "Switch":
                                Global.oSwitch[nodeFrom.DeviceID].SetCableID(currentCable);
                                Global.oSwitch[nodeFrom.DeviceID].Invalidate();
                                break;
                            case "DNSServer":
                                Global.oDNSServer[nodeFrom.DeviceID].CableID = currentCable;
                                Global.oDNSServer[nodeFrom.DeviceID].Invalidate();
                                break;
                            case "DHCPServer":
                                //DHCPServer
                                Global.oDHCPServer[nodeFrom.DeviceID].CableID = currentCable;
                                Global.oDHCPServer[nodeFrom.DeviceID].Invalidate();
                                break;
                            case "HTTPServer":
                                //HTTPServer
                                Global.oHTTPServer[nodeFrom.DeviceID].CableID = currentCable;
                                Global.oHTTPServer[nodeFrom.DeviceID].Invalidate();
                                break;
                            case "SMTPServer":
                                //SMTPServer
                                Global.oSMTPServer[nodeFrom.DeviceID].CableID = currentCable;
                                Global.oSMTPServer[nodeFrom.DeviceID].Invalidate();
                                break;
                            case "Proxy":
                                //Proxy
                                Global.oHTTPIntermediaryProxy[nodeFrom.DeviceID].CableID = currentCable;
                                Global.oHTTPIntermediaryProxy[nodeFrom.DeviceID].Invalidate();
                                break;
                            case "Gateway":
                                //Gateway
                                Global.oHTTPIntermediaryGateway[nodeFrom.DeviceID].CableID = currentCable;
                                Global.oHTTPIntermediaryGateway[nodeFrom.DeviceID].Invalidate();
                                break;
                            case "Router":
                                //Router
                                Global.oRouter[nodeFrom.DeviceID].Port[fromRouterPort].CableID = currentCable;
                                Global.oRouter[nodeFrom.DeviceID].Invalidate();
                                break;

                            case "WirelessRouter":
                                //WirelessRouter
                                Global.oWirelessRouter[nodeFrom.DeviceID].SetCableID(currentCable);
                                fromRouterPort++;
                                Global.oWirelessRouter[nodeFrom.DeviceID].Invalidate();
                                break;
                            case "Firewall":
                                //Firewall
                                {
                                    //show the firewall port control box to configure this port
                                    using (var frmFP = new FirewallPortForm(Global.oFirewall[nodeFrom.DeviceID], currentCable))
                                    {
                                        frmFP.ShowDialog(this);
                                    }
                                    Global.oFirewall[nodeFrom.DeviceID].Invalidate();
                                    break;
                                }
                        }

                        // Records the same slot on the far end, using the same rules as for the
                        // source. A router here uses toRouterPort, chosen in the dialog above.
                        strDeviceType = nodeTo.DeviceType;
                        //Do equivalent to above check for rest of devices
                        switch (strDeviceType)
                        {
                            //HostPC
                            case "HostPC":
                                Global.oHostPC[nodeTo.DeviceID].CableID = currentCable;
                                Global.oHostPC[nodeTo.DeviceID].Invalidate();
                                break;

                            //SMTPClient
                            case "SMTPClient":
                                Global.oSMTPClient[nodeTo.DeviceID].CableID = currentCable;

                                Global.oSMTPClient[nodeTo.DeviceID].Invalidate();
                                break;

                            //Switch
                            case "Switch":
                                Global.oSwitch[nodeTo.DeviceID].SetCableID(currentCable);
                                Global.oSwitch[nodeTo.DeviceID].Invalidate();
                                break;

                            //DNSServer
                            case "DNSServer":
                                Global.oDNSServer[nodeTo.DeviceID].CableID = currentCable;
                                Global.oDNSServer[nodeTo.DeviceID].Invalidate();
                                break;

                            //DHCPServer
                            case "DHCPServer":
                                Global.oDHCPServer[nodeTo.DeviceID].CableID = currentCable;
                                Global.oDHCPServer[nodeTo.DeviceID].Invalidate();
                                break;

                            //HTTPServer
                            case "HTTPServer":
                                Global.oHTTPServer[nodeTo.DeviceID].CableID = currentCable;
                                Global.oHTTPServer[nodeTo.DeviceID].Invalidate();
                                break;

                            //SMTPServer
                            case "SMTPServer":
                                Global.oSMTPServer[nodeTo.DeviceID].CableID = currentCable;
                                Global.oSMTPServer[nodeTo.DeviceID].Invalidate();
                                break;

                            //Proxy
                            case "Proxy":
                                Global.oHTTPIntermediaryProxy[nodeTo.DeviceID].CableID = currentCable;
                                Global.oHTTPIntermediaryProxy[nodeTo.DeviceID].Invalidate();
                                break;

                            //Gateway
                            case "Gateway":
                                Global.oHTTPIntermediaryGateway[nodeTo.DeviceID].CableID = currentCable;
                                Global.oHTTPIntermediaryGateway[nodeTo.DeviceID].Invalidate();
                                break;

                            //Router
                            case "Router":
                                // toRouterPort comes from the dialog shown earlier in this method
                                // for a router end.
                                Global.oRouter[nodeTo.DeviceID].Port[toRouterPort].CableID = currentCable;
                                Global.oRouter[nodeTo.DeviceID].Invalidate();
                                break;

                            //Wireless Router
                            case "WirelessRouter":
                                Global.oWirelessRouter[nodeTo.DeviceID].SetCableID(currentCable);
                                toRouterPort++;
                                Global.oWirelessRouter[nodeTo.DeviceID].Invalidate();
                                break;

                            //Firewall
                            case "Firewall":
                                {
                                    //show the firewall port control box to configure this port
                                    using (var frmFP = new FirewallPortForm(Global.oFirewall[nodeTo.DeviceID], currentCable))
                                    {
                                        frmFP.ShowDialog(this);
                                    }
                                    Global.oFirewall[nodeTo.DeviceID].Invalidate();
                                    break;
                                }
                        }

                        // Both ends lose their highlight and draw mode ends. Invalidating pnlMain
                        // repaints it, which erases the last rubber-band line drawn on gPanel.
                        nodeFrom.SetImage();
                        nodeTo.SetImage();
                        drawCable = false;
                        pnlMain.Invalidate();
                    }
                }
                else
                {
                    //has no spare port, indicate no links allowed but draw node anyway
                    nodeFrom.SetImage();
                    // The draw is cancelled and the reserved slot stays null, so the next connect
                    // can take it.
                    MessageBox.Show("Unable to create connection, no free ports");
                    drawCable = false;
                    pnlMain.Invalidate();
                }
            }
            else
            {
                //is the user wants to drag the node
                draggingDevice = true;
                cursorX = e.X;
                cursorY = e.Y;
            }
        }

        /// <summary>
        /// Moves the pressed device so that the point first pressed stays under the cursor. e.X is
        /// relative to the device, which moves too, so the new Left is old Left + e.X − cursorX.
        /// Example: with Left 100, a press at 10 and the mouse now at 25, x = 115. Moves while no
        /// drag is active are ignored.
        /// </summary>
        private void device_MouseMove(object sender, MouseEventArgs e)
        {
            NetworkDevice movingNode = (NetworkDevice)sender;
            if (draggingDevice)
            {
                int x;
                int y;
                int deviceWidth;
                int deviceHeight;
                x = movingNode.Left + e.X - cursorX;
                y = movingNode.Top + e.Y - cursorY;
                deviceWidth = movingNode.Width;
                deviceHeight = movingNode.Height;

                //Stop the device being dragged out of the simulator window
                x = (x < 0) ? 0 : (x + deviceWidth > movingNode.Parent.ClientRectangle.Width) ? movingNode.Parent.ClientRectangle.Width - deviceWidth : x;
                y = (y < 0) ? 0 : (y + deviceHeight > movingNode.Parent.ClientRectangle.Height) ? movingNode.Parent.ClientRectangle.Height - deviceHeight : y;

                movingNode.Left = x;
                movingNode.Top = y;

                // Attached cables follow the device. UpdateCableLink is called only when
                // CableConnected reports a cable, so a device with no cable moves with no cable
                // work.
                if (movingNode.CableConnected())
                    UpdateCableLink(movingNode);
            }
        }
        /// <summary>
        /// Ends any drag on release. Draw mode is not affected, so a cable still follows the cursor
        /// until a device is pressed.
        /// </summary>
        private void device_MouseUp(object sender, MouseEventArgs e)
        {
            draggingDevice = false;
        }

        /// <summary>
        /// Removes the highlight when the cursor leaves. The exception is the cable source while
        /// draw mode is on: it keeps its highlight until device_MouseDown ends the draw. Any other
        /// device, and the source once drawing is off, returns to its normal image.
        /// </summary>
        private void device_MouseLeave(object sender, EventArgs e)
        {
            NetworkDevice device = (NetworkDevice)sender;
            if ((device != nodeFrom))// return image to normal unless in cable draw mode then show focus
                device.SetImage();
            else if ((!drawCable))
                device.SetImage();
        }

        /// <summary>
        /// Starts a drag whose data is the list item's Tag. pnlMain_DragDrop reads it as text, so
        /// each Tag must be a string matching one of its case labels. The Copy effect must match
        /// the one pnlMain_DragEnter sets, or the drop is refused.
        /// </summary>
        private void lvNetworkComponents_ItemDrag(object sender, ItemDragEventArgs e)
        //method sets up drag and drop -dragged object is text item with selected type
        {
            this.lvNetworkComponents.DoDragDrop(((ListViewItem)e.Item).Tag, DragDropEffects.Copy);
        }

        /// <summary>
        /// Creates the dropped component at the drop point. DragEventArgs gives screen coordinates,
        /// so PointToClient converts them to panel coordinates and the device lands where it was
        /// released. Each matching case returns. Another sender, or a type string with no case,
        /// falls through to the message.
        /// </summary>
        private void pnlMain_DragDrop(object sender, DragEventArgs e)
        {
            if (sender == this.pnlMain)//if panel calls then process drag drop
            {
                string selDeviceType;
                Point MousePt = pnlMain.PointToClient(new Point(e.X, e.Y));//store drop coordinates as mousept

                selDeviceType = e.Data.GetData(DataFormats.Text).ToString();
                //retrieve info passed and assign to selDeviceType variable. Method will know what it is b/c it was called from choosing device of
                //certain type from the network components list in first place

                switch (selDeviceType)
                {
                    case "HostPC":
                        CreateHostPC(MousePt.X, MousePt.Y);
                        return;

                    case "SMTPClient":
                        CreateSMTPClient(MousePt.X, MousePt.Y);
                        return;

                    case "WirelessClient":
                        CreateWirelessWS(MousePt.X, MousePt.Y);
                        return;

                    case "Switch":
                        CreateSwitch(MousePt.X, MousePt.Y);
                        return;

                    case "Router":
                        CreateRouter(MousePt.X, MousePt.Y);
                        return;

                    case "WirelessRouter":
                        CreateWirelessRouter(MousePt.X, MousePt.Y);
                        return;

                    case "DNSServer":
                        CreateDNSServer(MousePt.X, MousePt.Y);
                        return;

                    case "DHCPServer":
                        CreateDHCPServer(MousePt.X, MousePt.Y);
                        return;

                    case "HTTPServer":
                        CreateHTTPServer(MousePt.X, MousePt.Y);
                        return;

                    case "SMTPServer":
                        CreateSMTPServer(MousePt.X, MousePt.Y);
                        return;

                    case "ProxyServer":
                        CreateProxyServer(MousePt.X, MousePt.Y);
                        return;

                    case "GatewayServer":
                        CreateGatewayServer(MousePt.X, MousePt.Y);
                        return;

                    case "Firewall":
                        CreateFirewall(MousePt.X, MousePt.Y);
                        return;
                }
            }
            MessageBox.Show("Network component not found in drag-drop list");
        }

        /// <summary>
        /// Only text data gets the Copy effect. For anything else the effect stays None, WinForms
        /// refuses the drop and pnlMain_DragDrop is not raised.
        /// </summary>
        private void pnlMain_DragEnter(object sender, DragEventArgs e)
        {
            // Check the format of the data being dragged.
            if (e.Data.GetDataPresent(DataFormats.Text))
            {
                e.Effect = DragDropEffects.Copy;
            }
        }

        /// <summary>
        /// Stores the drag position in screen coordinates, overwriting cursorX and cursorY.
        /// </summary>
        private void pnlMain_DragOver(object sender, DragEventArgs e)
        {
            cursorX = e.X;
            cursorY = e.Y;
        }

        /// <summary>
        /// A right-click over empty panel space hit-tests the cables first. A click on a cable
        /// opens the cable menu; otherwise the add-device menu opens. Left clicks are ignored here.
        /// </summary>
        private void pnlMain_MouseDown(object sender, MouseEventArgs e)
        {
            //if user does right hand click have to make sure they click the correct
            //device to get the correct menu popping up
            if (e.Button == MouseButtons.Right)
            {
                // Cable menu also applies to devices connected to other devices i.e crossovers
                if (CheckCableSelected(e.X, e.Y))//user selects cable, show cable menu
                    mnuCable.Show(pnlMain, new Point(e.X, e.Y));
                else
                {
                    // The click point is kept so that a device added from the menu can be placed
                    // where the user clicked. It is kept before the menu shows, since under Mono
                    // the chosen item's handler runs inside Show.
                    cursorX = e.X;
                    cursorY = e.Y;
                    mnuAddDevice.Show(pnlMain, new Point(e.X, e.Y));
                }
            }
        }

        /// <summary>
        /// While drawCable is set, the cable being made follows the cursor as a line from the pen
        /// start. The panel is repainted first, which rubs out the line drawn at the last move.
        /// </summary>
        private void pnlMain_MouseMove(object sender, MouseEventArgs e)
        {
            // Outside draw mode, moving over the panel does nothing.
            if (drawCable)
            {
                cursorX = e.X;
                cursorY = e.Y;
                // Refresh repaints the panel at once, so the line from the previous move is erased
                // before the new one is drawn. Invalidate alone would repaint later and could
                // erase the new line. gPanel must draw on pnlMain for the line to appear there.
                pnlMain.Refresh();
                gPanel.DrawLine(Pens.Black, penStartX, penStartY, cursorX, cursorY);
            }
        }

        /// <summary>
        /// Hit-tests the cables in slot order and redraws each one it tests. The first cable whose
        /// line contains the point is drawn light green, stored in selectedCable, and ends the
        /// scan. Each cable before it is drawn black and resets selectedCable to −1. Empty slots
        /// are skipped. Example: cable 0 misses and cable 1 hits, so cable 0 is drawn black, cable
        /// 1 green, selectedCable becomes 1 and the method returns true; later cables are not
        /// redrawn.
        /// </summary>
        private bool CheckCableSelected(int pX, int pY)
        {
            for (int i = 0; i < Global.MAX_CABLE; i++)
            {
                if ((Global.oCable[i] != null))
                {
                    if (Global.oCable[i].IsInLine(new Point(pX, pY)))
                    {
                        Global.oCable[i].DrawCable(gPanel, Color.LightGreen);
                        selectedCable = i;
                        break;
                    }
                    else
                    {
                        Global.oCable[i].DrawCable(gPanel, Color.Black);
                        selectedCable = -1;
                    }
                }
            }
            if ((selectedCable != -1))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// An IPAddress equal to "" counts as unassigned. Any other string counts as assigned, with
        /// no check of its format. The menu methods for powered-on devices use this to gate items
        /// that need an address.
        /// </summary>
        private bool CheckIPAddressAssigned(Computer pComputer)
        {
            if ((pComputer.IPAddress == ""))
                return false;
            else
                return true;
        }
        #endregion
    }

}
