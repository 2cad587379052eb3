namespace brameTec
{
    public partial class brameTec : System.Windows.Forms.Form
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(brameTec));
            System.Windows.Forms.ListViewItem listViewItem5 = new System.Windows.Forms.ListViewItem(new string[] {
            "Workstation Client"}, 0, System.Drawing.Color.Empty, System.Drawing.Color.Empty, new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0))));
            System.Windows.Forms.ListViewItem listViewItem6 = new System.Windows.Forms.ListViewItem(new string[] {
            "SMTP Client"}, 1, System.Drawing.Color.Empty, System.Drawing.Color.Empty, new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0))));
            System.Windows.Forms.ListViewItem listViewItem7 = new System.Windows.Forms.ListViewItem("Wireless Client", 2);
            System.Windows.Forms.ListViewItem listViewItem8 = new System.Windows.Forms.ListViewItem("Switch", 3);
            System.Windows.Forms.ListViewItem listViewItem9 = new System.Windows.Forms.ListViewItem("Router", 4);
            System.Windows.Forms.ListViewItem listViewItem13 = new System.Windows.Forms.ListViewItem("Wireless Router", 5);
            System.Windows.Forms.ListViewItem listViewItem14 = new System.Windows.Forms.ListViewItem("DNS Server", 6);
            System.Windows.Forms.ListViewItem listViewItem15 = new System.Windows.Forms.ListViewItem("DHCP Server", 6);
            System.Windows.Forms.ListViewItem listViewItem16 = new System.Windows.Forms.ListViewItem("HTTP Server", 7);
            System.Windows.Forms.ListViewItem listViewItem17 = new System.Windows.Forms.ListViewItem("SMTP Server", 8);
            System.Windows.Forms.ListViewItem listViewItem18 = new System.Windows.Forms.ListViewItem("Gateway Server", 10);
            System.Windows.Forms.ListViewItem listViewItem19 = new System.Windows.Forms.ListViewItem("Proxy Server", 9);
            System.Windows.Forms.ListViewItem listViewItem20 = new System.Windows.Forms.ListViewItem("Firewall", 11);
            this.stbMain = new System.Windows.Forms.StatusBar();
            this.imlToolBar = new System.Windows.Forms.ImageList(this.components);
            this.mnuAddDevice = new System.Windows.Forms.ContextMenu();
            this.mnuAddClient = new System.Windows.Forms.MenuItem();
            this.mnuAddHostPC = new System.Windows.Forms.MenuItem();
            this.mnuAddSMTPClient = new System.Windows.Forms.MenuItem();
            this.mnuAddWirelessWS = new System.Windows.Forms.MenuItem();
            this.mnuAddServer = new System.Windows.Forms.MenuItem();
            this.mnuAddDHCPServer = new System.Windows.Forms.MenuItem();
            this.mnuAddDNSServer = new System.Windows.Forms.MenuItem();
            this.mnuAddHTTPServer = new System.Windows.Forms.MenuItem();
            this.mnuAddSMTPServer = new System.Windows.Forms.MenuItem();
            this.mnuAddIntermediary = new System.Windows.Forms.MenuItem();
            this.mnuAddProxyServer = new System.Windows.Forms.MenuItem();
            this.mnuAddGatewayServer = new System.Windows.Forms.MenuItem();
            this.mnuAddSwitch = new System.Windows.Forms.MenuItem();
            this.mnuAddRouter = new System.Windows.Forms.MenuItem();
            this.mnuAddWirelessRouter = new System.Windows.Forms.MenuItem();
            this.mnuAddFirewall = new System.Windows.Forms.MenuItem();
            this.tbrMain = new System.Windows.Forms.ToolBar();
            this.tbbNew = new System.Windows.Forms.ToolBarButton();
            this.tbbOpen = new System.Windows.Forms.ToolBarButton();
            this.tbbSave = new System.Windows.Forms.ToolBarButton();
            this.tbbPrint = new System.Windows.Forms.ToolBarButton();
            this.tbbSpace1 = new System.Windows.Forms.ToolBarButton();
            this.tbbActivity = new System.Windows.Forms.ToolBarButton();
            this.mnuActivityLog = new System.Windows.Forms.ContextMenu();
            this.mnuViewActivity = new System.Windows.Forms.MenuItem();
            this.mnuClearActivity = new System.Windows.Forms.MenuItem();
            this.tbbOptions = new System.Windows.Forms.ToolBarButton();
            this.tbbHelp = new System.Windows.Forms.ToolBarButton();
            this.tbbQuiz = new System.Windows.Forms.ToolBarButton();
            this.tbbAbout = new System.Windows.Forms.ToolBarButton();
            this.tbbSpace2 = new System.Windows.Forms.ToolBarButton();
            this.tbbExit = new System.Windows.Forms.ToolBarButton();
            this.mnuCable = new System.Windows.Forms.ContextMenu();
            this.mnuRemoveCable = new System.Windows.Forms.MenuItem();
            this.mnuHostPC = new System.Windows.Forms.ContextMenu();
            this.mnuHostPCCable = new System.Windows.Forms.MenuItem();
            this.menuItem12 = new System.Windows.Forms.MenuItem();
            this.mnuTurnOnHostPC = new System.Windows.Forms.MenuItem();
            this.mnuTurnOffHostPC = new System.Windows.Forms.MenuItem();
            this.menuItem3 = new System.Windows.Forms.MenuItem();
            this.mnuConfigureHostpc = new System.Windows.Forms.MenuItem();
            this.mnuConfigureIP = new System.Windows.Forms.MenuItem();
            this.mnuConfigureRouting = new System.Windows.Forms.MenuItem();
            this.menuItem7 = new System.Windows.Forms.MenuItem();
            this.mnuRemoveHostPC = new System.Windows.Forms.MenuItem();
            this.menuItem9 = new System.Windows.Forms.MenuItem();
            this.mnuHostPCDOS = new System.Windows.Forms.MenuItem();
            this.HostPCFirewallSimulationMenuItem = new System.Windows.Forms.MenuItem();
            this.mnuHTTPSimulation = new System.Windows.Forms.MenuItem();
            this.mnuSwitch = new System.Windows.Forms.ContextMenu();
            this.mnuSwitchConnectCable = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.mnuTurnOnSwitch = new System.Windows.Forms.MenuItem();
            this.mnuTurnOffSwitch = new System.Windows.Forms.MenuItem();
            this.menuItem4 = new System.Windows.Forms.MenuItem();
            this.mnuViewMACTable = new System.Windows.Forms.MenuItem();
            this.menuItem6 = new System.Windows.Forms.MenuItem();
            this.mnuRemoveSwitch = new System.Windows.Forms.MenuItem();
            this.mnuDNSServer = new System.Windows.Forms.ContextMenu();
            this.mnuDNSServerCable = new System.Windows.Forms.MenuItem();
            this.menuItem5 = new System.Windows.Forms.MenuItem();
            this.mnuTurnOnDNSServer = new System.Windows.Forms.MenuItem();
            this.mnuTurnOffDNSServer = new System.Windows.Forms.MenuItem();
            this.menuItem11 = new System.Windows.Forms.MenuItem();
            this.mnuConfDNSServer = new System.Windows.Forms.MenuItem();
            this.mnuConfDNSIP = new System.Windows.Forms.MenuItem();
            this.mnuConfDNSRouting = new System.Windows.Forms.MenuItem();
            this.mnuConfDNS = new System.Windows.Forms.MenuItem();
            this.mnuConfDNSTable = new System.Windows.Forms.MenuItem();
            this.mnuConfMXRRTable = new System.Windows.Forms.MenuItem();
            this.menuItem18 = new System.Windows.Forms.MenuItem();
            this.mnuRemoveDNSServer = new System.Windows.Forms.MenuItem();
            this.menuItem20 = new System.Windows.Forms.MenuItem();
            this.mnuDNSServerDOS = new System.Windows.Forms.MenuItem();
            this.DNSServerFirewallSimulationMenuItem = new System.Windows.Forms.MenuItem();
            this.mnuDHCPServer = new System.Windows.Forms.ContextMenu();
            this.mnuDHCPCable = new System.Windows.Forms.MenuItem();
            this.menuItem23 = new System.Windows.Forms.MenuItem();
            this.mnuTurnOnDHCP = new System.Windows.Forms.MenuItem();
            this.mnuTurnOffDHCP = new System.Windows.Forms.MenuItem();
            this.menuItem26 = new System.Windows.Forms.MenuItem();
            this.mnuConfDHCPServer = new System.Windows.Forms.MenuItem();
            this.mnuConfDHCPIP = new System.Windows.Forms.MenuItem();
            this.mnuConfDHCPRouting = new System.Windows.Forms.MenuItem();
            this.mnuConfDHCP = new System.Windows.Forms.MenuItem();
            this.mnuConfDHCPTable = new System.Windows.Forms.MenuItem();
            this.mnuConfLeaseTable = new System.Windows.Forms.MenuItem();
            this.menuItem32 = new System.Windows.Forms.MenuItem();
            this.mnuRemoveDHCP = new System.Windows.Forms.MenuItem();
            this.menuItem34 = new System.Windows.Forms.MenuItem();
            this.mnuDHCPDOS = new System.Windows.Forms.MenuItem();
            this.DHCPServerFirewallSimulationMenuItem = new System.Windows.Forms.MenuItem();
            this.mnuRouter = new System.Windows.Forms.ContextMenu();
            this.mnuRouterCable = new System.Windows.Forms.MenuItem();
            this.menuItem8 = new System.Windows.Forms.MenuItem();
            this.mnuTurnOnRouter = new System.Windows.Forms.MenuItem();
            this.mnuTurnOffRouter = new System.Windows.Forms.MenuItem();
            this.menuItem14 = new System.Windows.Forms.MenuItem();
            this.mnuRipRequest = new System.Windows.Forms.MenuItem();
            this.menuItem10 = new System.Windows.Forms.MenuItem();
            this.mnuConfRouter = new System.Windows.Forms.MenuItem();
            this.mnuConfInterface1 = new System.Windows.Forms.MenuItem();
            this.mnuConfInterface2 = new System.Windows.Forms.MenuItem();
            this.mnuConfInterface3 = new System.Windows.Forms.MenuItem();
            this.mnuConfRouting = new System.Windows.Forms.MenuItem();
            this.menuItem36 = new System.Windows.Forms.MenuItem();
            this.mnuRemoveRouter = new System.Windows.Forms.MenuItem();
            this.mnuFirewall = new System.Windows.Forms.ContextMenu();
            this.mnuFirewallCable = new System.Windows.Forms.MenuItem();
            this.mnuFirewallDivider1 = new System.Windows.Forms.MenuItem();
            this.mnuFirewallOn = new System.Windows.Forms.MenuItem();
            this.mnuFirewallOff = new System.Windows.Forms.MenuItem();
            this.mnuFirewallDivider2 = new System.Windows.Forms.MenuItem();
            this.mnuFirewallConfigure = new System.Windows.Forms.MenuItem();
            this.mnuFirewallDivider3 = new System.Windows.Forms.MenuItem();
            this.mnuFirewallRemove = new System.Windows.Forms.MenuItem();
            this.mnuHTTPServer = new System.Windows.Forms.ContextMenu();
            this.mnuHTTPServerCable = new System.Windows.Forms.MenuItem();
            this.menuItem13 = new System.Windows.Forms.MenuItem();
            this.mnuTurnOnHTTPServer = new System.Windows.Forms.MenuItem();
            this.mnuTurnOffHTTPServer = new System.Windows.Forms.MenuItem();
            this.menuItem17 = new System.Windows.Forms.MenuItem();
            this.mnuConfHTTPServer = new System.Windows.Forms.MenuItem();
            this.mnuConfHTTPIP = new System.Windows.Forms.MenuItem();
            this.mnuConfHTTPRouting = new System.Windows.Forms.MenuItem();
            this.mnuConfWebsiteTab = new System.Windows.Forms.MenuItem();
            this.menuItem27 = new System.Windows.Forms.MenuItem();
            this.mnuRemoveHTTPServer = new System.Windows.Forms.MenuItem();
            this.menuItem29 = new System.Windows.Forms.MenuItem();
            this.mnuHTTPServerDOS = new System.Windows.Forms.MenuItem();
            this.mnuHTTPServerFirewall = new System.Windows.Forms.MenuItem();
            this.mnuSMTPServer = new System.Windows.Forms.ContextMenu();
            this.mnuSMTPServerCable = new System.Windows.Forms.MenuItem();
            this.menuItem16 = new System.Windows.Forms.MenuItem();
            this.mnuTurnOnSMTPServer = new System.Windows.Forms.MenuItem();
            this.mnuTurnOffSMTPServer = new System.Windows.Forms.MenuItem();
            this.menuItem33 = new System.Windows.Forms.MenuItem();
            this.mnuConfSMTPServer = new System.Windows.Forms.MenuItem();
            this.mnuConfSMTPIP = new System.Windows.Forms.MenuItem();
            this.mnuConfSMTPRouting = new System.Windows.Forms.MenuItem();
            this.mnuConfSMTPMailboxes = new System.Windows.Forms.MenuItem();
            this.menuItem41 = new System.Windows.Forms.MenuItem();
            this.mnuRemoveSMTPServer = new System.Windows.Forms.MenuItem();
            this.menuItem43 = new System.Windows.Forms.MenuItem();
            this.mnuSMTPServerDOS = new System.Windows.Forms.MenuItem();
            this.mnuSMTPFirewall = new System.Windows.Forms.MenuItem();
            this.mnuSMTPClient = new System.Windows.Forms.ContextMenu();
            this.mnuSMTPClientCable = new System.Windows.Forms.MenuItem();
            this.menuItem15 = new System.Windows.Forms.MenuItem();
            this.mnuTurnOnSMTPClient = new System.Windows.Forms.MenuItem();
            this.mnuTurnOffSMTPClient = new System.Windows.Forms.MenuItem();
            this.menuItem22 = new System.Windows.Forms.MenuItem();
            this.mnuConfSMTPClient = new System.Windows.Forms.MenuItem();
            this.mnuConfSMTPClientIP = new System.Windows.Forms.MenuItem();
            this.mnuConfSMTPClientRouting = new System.Windows.Forms.MenuItem();
            this.mnuConfSMTPClientEmail = new System.Windows.Forms.MenuItem();
            this.menuItem30 = new System.Windows.Forms.MenuItem();
            this.mnuRemoveSMTPClient = new System.Windows.Forms.MenuItem();
            this.menuItem35 = new System.Windows.Forms.MenuItem();
            this.mnuSMTPClientInbox = new System.Windows.Forms.MenuItem();
            this.mnuWirelessRouter = new System.Windows.Forms.ContextMenu();
            this.mnuWirelessRouterCable = new System.Windows.Forms.MenuItem();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.mnuTurnOnWirelessRouter = new System.Windows.Forms.MenuItem();
            this.mnuTurnOffWirelessRouter = new System.Windows.Forms.MenuItem();
            this.menuItem21 = new System.Windows.Forms.MenuItem();
            this.mnuConfigureWirelessRouter = new System.Windows.Forms.MenuItem();
            this.mnuConfigureWirelessRouterIP = new System.Windows.Forms.MenuItem();
            this.mnuConfigureWirelessRouterRouting = new System.Windows.Forms.MenuItem();
            this.mnuConfigureWirelessRouterDHCPServer = new System.Windows.Forms.MenuItem();
            this.mnuConfigureWirelessRouterLeaseTable = new System.Windows.Forms.MenuItem();
            this.mnuConfigureWirelessRouterSSID = new System.Windows.Forms.MenuItem();
            this.mnuConfigureWirelessClientMACTable = new System.Windows.Forms.MenuItem();
            this.menuItem19 = new System.Windows.Forms.MenuItem();
            this.mnuRemoveWirelessRouter = new System.Windows.Forms.MenuItem();
            this.mnuProxyServer = new System.Windows.Forms.ContextMenu();
            this.mnuProxyCable = new System.Windows.Forms.MenuItem();
            this.menuItem25 = new System.Windows.Forms.MenuItem();
            this.mnuTurnOnProxy = new System.Windows.Forms.MenuItem();
            this.mnuTurnOffProxy = new System.Windows.Forms.MenuItem();
            this.menuItem37 = new System.Windows.Forms.MenuItem();
            this.mnuConfProxy = new System.Windows.Forms.MenuItem();
            this.mnuConfProxyIP = new System.Windows.Forms.MenuItem();
            this.mnuConfProxyRouting = new System.Windows.Forms.MenuItem();
            this.mnuConfProxyCache = new System.Windows.Forms.MenuItem();
            this.menuItem39 = new System.Windows.Forms.MenuItem();
            this.mnuRemoveProxy = new System.Windows.Forms.MenuItem();
            this.menuItem42 = new System.Windows.Forms.MenuItem();
            this.mnuProxyDOS = new System.Windows.Forms.MenuItem();
            this.mnuGatewayServer = new System.Windows.Forms.ContextMenu();
            this.mnuGatewayCable = new System.Windows.Forms.MenuItem();
            this.menuItem28 = new System.Windows.Forms.MenuItem();
            this.mnuTurnOnGateway = new System.Windows.Forms.MenuItem();
            this.mnuTurnOffGateway = new System.Windows.Forms.MenuItem();
            this.menuItem40 = new System.Windows.Forms.MenuItem();
            this.mnuConfGateway = new System.Windows.Forms.MenuItem();
            this.mnuConfGatewayRouting = new System.Windows.Forms.MenuItem();
            this.mnuConfGatewayIP = new System.Windows.Forms.MenuItem();
            this.mnuConfGatewayOriginServer = new System.Windows.Forms.MenuItem();
            this.mnuConfGatewayCache = new System.Windows.Forms.MenuItem();
            this.menuItem44 = new System.Windows.Forms.MenuItem();
            this.mnuRemoveGateway = new System.Windows.Forms.MenuItem();
            this.menuItem50 = new System.Windows.Forms.MenuItem();
            this.mnuGatewayDOS = new System.Windows.Forms.MenuItem();
            this.mnuTunnelServer = new System.Windows.Forms.ContextMenu();
            this.mnuTunnelCable = new System.Windows.Forms.MenuItem();
            this.menuItem31 = new System.Windows.Forms.MenuItem();
            this.mnuTurnOnTunnel = new System.Windows.Forms.MenuItem();
            this.mnuTurnOffTunnel = new System.Windows.Forms.MenuItem();
            this.menuItem45 = new System.Windows.Forms.MenuItem();
            this.mnuConfTunnel = new System.Windows.Forms.MenuItem();
            this.mnuConfTunnelIP = new System.Windows.Forms.MenuItem();
            this.mnuConfTunnelRouting = new System.Windows.Forms.MenuItem();
            this.mnuConfTunnelOriginServer = new System.Windows.Forms.MenuItem();
            this.mnuConfTunnelCache = new System.Windows.Forms.MenuItem();
            this.menuItem47 = new System.Windows.Forms.MenuItem();
            this.mnuRemoveTunnel = new System.Windows.Forms.MenuItem();
            this.mnuWirelessWS = new System.Windows.Forms.ContextMenu();
            this.mnuTurnOnWirelessWS = new System.Windows.Forms.MenuItem();
            this.mnuTurnOffWirelessWS = new System.Windows.Forms.MenuItem();
            this.menuItem46 = new System.Windows.Forms.MenuItem();
            this.mnuConfigureWirelessWS = new System.Windows.Forms.MenuItem();
            this.mnuConfigureWirelesssWSIP = new System.Windows.Forms.MenuItem();
            this.mnuWirelessWSRouting = new System.Windows.Forms.MenuItem();
            this.mnu = new System.Windows.Forms.MenuItem();
            this.mnuRemoveWirelessWS = new System.Windows.Forms.MenuItem();
            this.menuItem24 = new System.Windows.Forms.MenuItem();
            this.mnuCommandPrompt = new System.Windows.Forms.MenuItem();
            this.mnuViewWirelessNetworks = new System.Windows.Forms.MenuItem();
            this.mnuWSHTTPSimulation = new System.Windows.Forms.MenuItem();
            this.pnlLeft = new System.Windows.Forms.Panel();
            this.lvNetworkComponents = new System.Windows.Forms.ListView();
            this.imlNetworkComponents = new System.Windows.Forms.ImageList(this.components);
            this.toolBarButton1 = new System.Windows.Forms.ToolBarButton();
            this.pnlLeft.SuspendLayout();
            this.SuspendLayout();
            // 
            // stbMain
            // 
            this.stbMain.Location = new System.Drawing.Point(0, 712);
            this.stbMain.Name = "stbMain";
            this.stbMain.Size = new System.Drawing.Size(1018, 24);
            this.stbMain.TabIndex = 0;
            this.stbMain.Text = "Ready";
            // 
            // imlToolBar
            // 
            this.imlToolBar.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imlToolBar.ImageSize = new System.Drawing.Size(32, 32);
            this.imlToolBar.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlToolBar.ImageStream")));
            this.imlToolBar.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // mnuAddDevice
            // 
            this.mnuAddDevice.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuAddClient,
            this.mnuAddServer,
            this.mnuAddIntermediary,
            this.mnuAddSwitch,
            this.mnuAddRouter,
            this.mnuAddWirelessRouter,
            this.mnuAddFirewall});
            // 
            // mnuAddClient
            // 
            this.mnuAddClient.Index = 0;
            this.mnuAddClient.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuAddHostPC,
            this.mnuAddSMTPClient,
            this.mnuAddWirelessWS});
            this.mnuAddClient.Text = "Add Client";
            // 
            // mnuAddHostPC
            // 
            this.mnuAddHostPC.Index = 0;
            this.mnuAddHostPC.Text = "Workstation Client";
            this.mnuAddHostPC.Click += new System.EventHandler(this.mnuAddHostPC_Click);
            // 
            // mnuAddSMTPClient
            // 
            this.mnuAddSMTPClient.Index = 1;
            this.mnuAddSMTPClient.Text = "SMTP Client";
            this.mnuAddSMTPClient.Click += new System.EventHandler(this.mnuAddSMTPClient_Click);
            // 
            // mnuAddWirelessWS
            // 
            this.mnuAddWirelessWS.Index = 2;
            this.mnuAddWirelessWS.Text = "Wireless Workstation Client";
            this.mnuAddWirelessWS.Click += new System.EventHandler(this.mnuAddWirelessWS_Click);
            // 
            // mnuAddServer
            // 
            this.mnuAddServer.Index = 1;
            this.mnuAddServer.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuAddDHCPServer,
            this.mnuAddDNSServer,
            this.mnuAddHTTPServer,
            this.mnuAddSMTPServer});
            this.mnuAddServer.Text = "Add Server";
            // 
            // mnuAddDHCPServer
            // 
            this.mnuAddDHCPServer.Index = 0;
            this.mnuAddDHCPServer.Text = "DHCP Server";
            this.mnuAddDHCPServer.Click += new System.EventHandler(this.mnuAddDHCPServer_Click);
            // 
            // mnuAddDNSServer
            // 
            this.mnuAddDNSServer.Index = 1;
            this.mnuAddDNSServer.Text = "DNS Server";
            this.mnuAddDNSServer.Click += new System.EventHandler(this.mnuAddDNSServer_Click);
            // 
            // mnuAddHTTPServer
            // 
            this.mnuAddHTTPServer.Index = 2;
            this.mnuAddHTTPServer.Text = "HTTP Server";
            this.mnuAddHTTPServer.Click += new System.EventHandler(this.mnuAddHTTPServer_Click);
            // 
            // mnuAddSMTPServer
            // 
            this.mnuAddSMTPServer.Index = 3;
            this.mnuAddSMTPServer.Text = "SMTP Server";
            this.mnuAddSMTPServer.Click += new System.EventHandler(this.mnuAddSMTPServer_Click);
            // 
            // mnuAddIntermediary
            // 
            this.mnuAddIntermediary.Index = 2;
            this.mnuAddIntermediary.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuAddProxyServer,
            this.mnuAddGatewayServer});
            this.mnuAddIntermediary.Text = "Add Intermediary";
            // 
            // mnuAddProxyServer
            // 
            this.mnuAddProxyServer.Index = 0;
            this.mnuAddProxyServer.Text = "Proxy Server";
            this.mnuAddProxyServer.Click += new System.EventHandler(this.mnuAddProxyServer_Click);
            // 
            // mnuAddGatewayServer
            // 
            this.mnuAddGatewayServer.Index = 1;
            this.mnuAddGatewayServer.Text = "Gateway Server";
            this.mnuAddGatewayServer.Click += new System.EventHandler(this.mnuAddGatewayServer_Click);
            // 
            // mnuAddSwitch
            // 
            this.mnuAddSwitch.Index = 3;
            this.mnuAddSwitch.Text = "Add Switch";
            this.mnuAddSwitch.Click += new System.EventHandler(this.mnuAddSwitch_Click);
            // 
            // mnuAddRouter
            // 
            this.mnuAddRouter.Index = 4;
            this.mnuAddRouter.Text = "Add Router";
            this.mnuAddRouter.Click += new System.EventHandler(this.mnuAddRouter_Click);
            // 
            // mnuAddWirelessRouter
            // 
            this.mnuAddWirelessRouter.Index = 5;
            this.mnuAddWirelessRouter.Text = "Add Wireless Router";
            this.mnuAddWirelessRouter.Click += new System.EventHandler(this.mnuAddWirelessRouter_Click);
            // 
            // mnuAddFirewall
            // 
            this.mnuAddFirewall.Index = 6;
            this.mnuAddFirewall.Text = "Add Firewall";
            this.mnuAddFirewall.Click += new System.EventHandler(this.mnuAddFirewall_Click);
            // 
            // tbrMain
            // 
            this.tbrMain.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
            this.tbrMain.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbrMain.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this.tbbNew,
            this.tbbOpen,
            this.tbbSave,
            this.tbbPrint,
            this.tbbSpace1,
            this.tbbActivity,
            this.tbbOptions,
            this.tbbHelp,
            this.tbbQuiz,
            this.tbbAbout,
            this.tbbSpace2,
            this.tbbExit});
            this.tbrMain.ButtonSize = new System.Drawing.Size(70, 53);
            this.tbrMain.DropDownArrows = true;
            this.tbrMain.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbrMain.ImageList = this.imlToolBar;
            this.tbrMain.Location = new System.Drawing.Point(0, 0);
            this.tbrMain.Name = "tbrMain";
            this.tbrMain.ShowToolTips = true;
            this.tbrMain.Size = new System.Drawing.Size(1018, 60);
            this.tbrMain.TabIndex = 3;
            this.tbrMain.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.tbrMain_ButtonClick);
            // 
            // tbbNew
            // 
            this.tbbNew.ImageIndex = 0;
            this.tbbNew.Text = "New";
            // 
            // tbbOpen
            // 
            this.tbbOpen.ImageIndex = 1;
            this.tbbOpen.Text = "Open";
            // 
            // tbbSave
            // 
            this.tbbSave.ImageIndex = 2;
            this.tbbSave.Text = "Save";
            // 
            // tbbPrint
            // 
            this.tbbPrint.ImageIndex = 3;
            this.tbbPrint.Text = "Print";
            // 
            // tbbSpace1
            // 
            this.tbbSpace1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // tbbActivity
            // 
            this.tbbActivity.DropDownMenu = this.mnuActivityLog;
            this.tbbActivity.ImageIndex = 4;
            this.tbbActivity.Style = System.Windows.Forms.ToolBarButtonStyle.DropDownButton;
            this.tbbActivity.Text = "Activity";
            // 
            // mnuActivityLog
            // 
            this.mnuActivityLog.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuViewActivity,
            this.mnuClearActivity});
            // 
            // mnuViewActivity
            // 
            this.mnuViewActivity.Index = 0;
            this.mnuViewActivity.Text = "View Activity";
            this.mnuViewActivity.Click += new System.EventHandler(this.mnuViewActivity_Click);
            // 
            // mnuClearActivity
            // 
            this.mnuClearActivity.Index = 1;
            this.mnuClearActivity.Text = "Clear Activity";
            this.mnuClearActivity.Click += new System.EventHandler(this.mnuClearActivity_Click);
            // 
            // tbbOptions
            // 
            this.tbbOptions.ImageIndex = 5;
            this.tbbOptions.Text = "Options";
            // 
            // tbbHelp
            // 
            this.tbbHelp.ImageIndex = 6;
            this.tbbHelp.Text = "Help";
            // 
            // tbbQuiz
            // 
            this.tbbQuiz.ImageIndex = 8;
            this.tbbQuiz.Text = "Quiz";
            // 
            // tbbAbout
            // 
            this.tbbAbout.ImageIndex = 9;
            this.tbbAbout.Text = "About";
            // 
            // tbbSpace2
            // 
            this.tbbSpace2.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // tbbExit
            // 
            this.tbbExit.ImageIndex = 7;
            this.tbbExit.Text = "Exit";
            // 
            // mnuCable
            // 
            this.mnuCable.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuRemoveCable});
            // 
            // mnuRemoveCable
            // 
            this.mnuRemoveCable.Index = 0;
            this.mnuRemoveCable.Text = "Remove Cable";
            this.mnuRemoveCable.Click += new System.EventHandler(this.mnuRemoveCable_Click);
            // 
            // mnuHostPC
            // 
            this.mnuHostPC.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuHostPCCable,
            this.menuItem12,
            this.mnuTurnOnHostPC,
            this.mnuTurnOffHostPC,
            this.menuItem3,
            this.mnuConfigureHostpc,
            this.mnuConfigureIP,
            this.mnuConfigureRouting,
            this.menuItem7,
            this.mnuRemoveHostPC,
            this.menuItem9,
            this.mnuHostPCDOS,
            this.HostPCFirewallSimulationMenuItem,
            this.mnuHTTPSimulation});
            // 
            // mnuHostPCCable
            // 
            this.mnuHostPCCable.Index = 0;
            this.mnuHostPCCable.Text = "Connect With Cable";
            this.mnuHostPCCable.Click += new System.EventHandler(this.mnuConnectCable_Click);
            // 
            // menuItem12
            // 
            this.menuItem12.Index = 1;
            this.menuItem12.Text = "-";
            // 
            // mnuTurnOnHostPC
            // 
            this.mnuTurnOnHostPC.Index = 2;
            this.mnuTurnOnHostPC.Text = "Turn On Client";
            this.mnuTurnOnHostPC.Click += new System.EventHandler(this.mnuTurnOnDevice_Click);
            // 
            // mnuTurnOffHostPC
            // 
            this.mnuTurnOffHostPC.Index = 3;
            this.mnuTurnOffHostPC.Text = "Turn Off Client";
            this.mnuTurnOffHostPC.Click += new System.EventHandler(this.mnuTurnOffDevice_Click);
            // 
            // menuItem3
            // 
            this.menuItem3.Index = 4;
            this.menuItem3.Text = "-";
            // 
            // mnuConfigureHostpc
            // 
            this.mnuConfigureHostpc.Index = 5;
            this.mnuConfigureHostpc.Text = "Configure Client";
            this.mnuConfigureHostpc.Click += new System.EventHandler(this.mnuConfigureHostpc_Click);
            // 
            // mnuConfigureIP
            // 
            this.mnuConfigureIP.Index = 6;
            this.mnuConfigureIP.Text = "Configure IP";
            this.mnuConfigureIP.Click += new System.EventHandler(this.mnuConfigureIP_Click);
            // 
            // mnuConfigureRouting
            // 
            this.mnuConfigureRouting.Index = 7;
            this.mnuConfigureRouting.Text = "Configure Routing";
            this.mnuConfigureRouting.Click += new System.EventHandler(this.mnuConfigureRouting_Click);
            // 
            // menuItem7
            // 
            this.menuItem7.Index = 8;
            this.menuItem7.Text = "-";
            // 
            // mnuRemoveHostPC
            // 
            this.mnuRemoveHostPC.Index = 9;
            this.mnuRemoveHostPC.Text = "Remove Client";
            this.mnuRemoveHostPC.Click += new System.EventHandler(this.mnuRemoveHostPC_Click);
            // 
            // menuItem9
            // 
            this.menuItem9.Index = 10;
            this.menuItem9.Text = "-";
            // 
            // mnuHostPCDOS
            // 
            this.mnuHostPCDOS.Index = 11;
            this.mnuHostPCDOS.Text = "Command Prompt";
            this.mnuHostPCDOS.Click += new System.EventHandler(this.mnuCommandPrompt_Click);
            // 
            // HostPCFirewallSimulationMenuItem
            // 
            this.HostPCFirewallSimulationMenuItem.Index = 12;
            this.HostPCFirewallSimulationMenuItem.Text = "Firewall Simulation";
            this.HostPCFirewallSimulationMenuItem.Click += new System.EventHandler(this.FirewallSimulationMenuItem_Click);
            // 
            // mnuHTTPSimulation
            // 
            this.mnuHTTPSimulation.Index = 13;
            this.mnuHTTPSimulation.Text = "HTTP Simulation";
            this.mnuHTTPSimulation.Click += new System.EventHandler(this.mnuHTTPSimulation_Click);
            // 
            // mnuSwitch
            // 
            this.mnuSwitch.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuSwitchConnectCable,
            this.menuItem2,
            this.mnuTurnOnSwitch,
            this.mnuTurnOffSwitch,
            this.menuItem4,
            this.mnuViewMACTable,
            this.menuItem6,
            this.mnuRemoveSwitch});
            // 
            // mnuSwitchConnectCable
            // 
            this.mnuSwitchConnectCable.Index = 0;
            this.mnuSwitchConnectCable.Text = "Connect With Cable";
            this.mnuSwitchConnectCable.Click += new System.EventHandler(this.mnuConnectCable_Click);
            // 
            // menuItem2
            // 
            this.menuItem2.Index = 1;
            this.menuItem2.Text = "-";
            // 
            // mnuTurnOnSwitch
            // 
            this.mnuTurnOnSwitch.Index = 2;
            this.mnuTurnOnSwitch.Text = "Turn On Switch";
            this.mnuTurnOnSwitch.Click += new System.EventHandler(this.mnuTurnOnDevice_Click);
            // 
            // mnuTurnOffSwitch
            // 
            this.mnuTurnOffSwitch.Index = 3;
            this.mnuTurnOffSwitch.Text = "Turn Off Switch";
            this.mnuTurnOffSwitch.Click += new System.EventHandler(this.mnuTurnOffDevice_Click);
            // 
            // menuItem4
            // 
            this.menuItem4.Index = 4;
            this.menuItem4.Text = "-";
            // 
            // mnuViewMACTable
            // 
            this.mnuViewMACTable.Index = 5;
            this.mnuViewMACTable.Text = "View MAC Table";
            this.mnuViewMACTable.Click += new System.EventHandler(this.mnuViewMACTable_Click);
            // 
            // menuItem6
            // 
            this.menuItem6.Index = 6;
            this.menuItem6.Text = "-";
            // 
            // mnuRemoveSwitch
            // 
            this.mnuRemoveSwitch.Index = 7;
            this.mnuRemoveSwitch.Text = "Remove Switch";
            this.mnuRemoveSwitch.Click += new System.EventHandler(this.mnuRemoveSwitch_Click);
            // 
            // mnuDNSServer
            // 
            this.mnuDNSServer.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuDNSServerCable,
            this.menuItem5,
            this.mnuTurnOnDNSServer,
            this.mnuTurnOffDNSServer,
            this.menuItem11,
            this.mnuConfDNSServer,
            this.mnuConfDNSIP,
            this.mnuConfDNSRouting,
            this.mnuConfDNS,
            this.mnuConfDNSTable,
            this.mnuConfMXRRTable,
            this.menuItem18,
            this.mnuRemoveDNSServer,
            this.menuItem20,
            this.mnuDNSServerDOS,
            this.DNSServerFirewallSimulationMenuItem});
            // 
            // mnuDNSServerCable
            // 
            this.mnuDNSServerCable.Index = 0;
            this.mnuDNSServerCable.Text = "Connect With Cable";
            this.mnuDNSServerCable.Click += new System.EventHandler(this.mnuConnectCable_Click);
            // 
            // menuItem5
            // 
            this.menuItem5.Index = 1;
            this.menuItem5.Text = "-";
            // 
            // mnuTurnOnDNSServer
            // 
            this.mnuTurnOnDNSServer.Index = 2;
            this.mnuTurnOnDNSServer.Text = "Turn On DNS Server";
            this.mnuTurnOnDNSServer.Click += new System.EventHandler(this.mnuTurnOnDevice_Click);
            // 
            // mnuTurnOffDNSServer
            // 
            this.mnuTurnOffDNSServer.Index = 3;
            this.mnuTurnOffDNSServer.Text = "Turn Off DNS Server";
            this.mnuTurnOffDNSServer.Click += new System.EventHandler(this.mnuTurnOffDevice_Click);
            // 
            // menuItem11
            // 
            this.menuItem11.Index = 4;
            this.menuItem11.Text = "-";
            // 
            // mnuConfDNSServer
            // 
            this.mnuConfDNSServer.Index = 5;
            this.mnuConfDNSServer.Text = "Configure Server";
            this.mnuConfDNSServer.Click += new System.EventHandler(this.mnuConfDNSServer_Click);
            // 
            // mnuConfDNSIP
            // 
            this.mnuConfDNSIP.Index = 6;
            this.mnuConfDNSIP.Text = "Configure IP";
            this.mnuConfDNSIP.Click += new System.EventHandler(this.mnuConfDNSIP_Click);
            // 
            // mnuConfDNSRouting
            // 
            this.mnuConfDNSRouting.Index = 7;
            this.mnuConfDNSRouting.Text = "Configure Routing";
            this.mnuConfDNSRouting.Click += new System.EventHandler(this.mnuConfDNSRouting_Click);
            // 
            // mnuConfDNS
            // 
            this.mnuConfDNS.Index = 8;
            this.mnuConfDNS.Text = "Configure DNS";
            this.mnuConfDNS.Click += new System.EventHandler(this.mnuConfDNS_Click);
            // 
            // mnuConfDNSTable
            // 
            this.mnuConfDNSTable.Index = 9;
            this.mnuConfDNSTable.Text = "Configure DNS Table";
            this.mnuConfDNSTable.Click += new System.EventHandler(this.mnuConfDNSTable_Click);
            // 
            // mnuConfMXRRTable
            // 
            this.mnuConfMXRRTable.Index = 10;
            this.mnuConfMXRRTable.Text = "Configure MX RR Table";
            this.mnuConfMXRRTable.Click += new System.EventHandler(this.mnuConfMXRRTable_Click);
            // 
            // menuItem18
            // 
            this.menuItem18.Index = 11;
            this.menuItem18.Text = "-";
            // 
            // mnuRemoveDNSServer
            // 
            this.mnuRemoveDNSServer.Index = 12;
            this.mnuRemoveDNSServer.Text = "Remove DNS Server";
            this.mnuRemoveDNSServer.Click += new System.EventHandler(this.mnuRemoveDNSServer_Click);
            // 
            // menuItem20
            // 
            this.menuItem20.Index = 13;
            this.menuItem20.Text = "-";
            // 
            // mnuDNSServerDOS
            // 
            this.mnuDNSServerDOS.Index = 14;
            this.mnuDNSServerDOS.Text = "Command Prompt";
            this.mnuDNSServerDOS.Click += new System.EventHandler(this.mnuCommandPrompt_Click);
            // 
            // DNSServerFirewallSimulationMenuItem
            // 
            this.DNSServerFirewallSimulationMenuItem.Index = 15;
            this.DNSServerFirewallSimulationMenuItem.Text = "Firewall Simulation";
            this.DNSServerFirewallSimulationMenuItem.Click += new System.EventHandler(this.FirewallSimulationMenuItem_Click);
            // 
            // mnuDHCPServer
            // 
            this.mnuDHCPServer.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuDHCPCable,
            this.menuItem23,
            this.mnuTurnOnDHCP,
            this.mnuTurnOffDHCP,
            this.menuItem26,
            this.mnuConfDHCPServer,
            this.mnuConfDHCPIP,
            this.mnuConfDHCPRouting,
            this.mnuConfDHCP,
            this.mnuConfDHCPTable,
            this.mnuConfLeaseTable,
            this.menuItem32,
            this.mnuRemoveDHCP,
            this.menuItem34,
            this.mnuDHCPDOS,
            this.DHCPServerFirewallSimulationMenuItem});
            // 
            // mnuDHCPCable
            // 
            this.mnuDHCPCable.Index = 0;
            this.mnuDHCPCable.Text = "Connect With Cable";
            this.mnuDHCPCable.Click += new System.EventHandler(this.mnuConnectCable_Click);
            // 
            // menuItem23
            // 
            this.menuItem23.Index = 1;
            this.menuItem23.Text = "-";
            // 
            // mnuTurnOnDHCP
            // 
            this.mnuTurnOnDHCP.Index = 2;
            this.mnuTurnOnDHCP.Text = "Turn On Server";
            this.mnuTurnOnDHCP.Click += new System.EventHandler(this.mnuTurnOnDevice_Click);
            // 
            // mnuTurnOffDHCP
            // 
            this.mnuTurnOffDHCP.Index = 3;
            this.mnuTurnOffDHCP.Text = "Turn Off Server";
            this.mnuTurnOffDHCP.Click += new System.EventHandler(this.mnuTurnOffDevice_Click);
            // 
            // menuItem26
            // 
            this.menuItem26.Index = 4;
            this.menuItem26.Text = "-";
            // 
            // mnuConfDHCPServer
            // 
            this.mnuConfDHCPServer.Index = 5;
            this.mnuConfDHCPServer.Text = "Configure Server";
            this.mnuConfDHCPServer.Click += new System.EventHandler(this.mnuConfDHCPServer_Click);
            // 
            // mnuConfDHCPIP
            // 
            this.mnuConfDHCPIP.Index = 6;
            this.mnuConfDHCPIP.Text = "Configure IP";
            this.mnuConfDHCPIP.Click += new System.EventHandler(this.mnuConfDHCPIP_Click);
            // 
            // mnuConfDHCPRouting
            // 
            this.mnuConfDHCPRouting.Index = 7;
            this.mnuConfDHCPRouting.Text = "Configure Routing";
            this.mnuConfDHCPRouting.Click += new System.EventHandler(this.mnuConfDHCPRouting_Click);
            // 
            // mnuConfDHCP
            // 
            this.mnuConfDHCP.Index = 8;
            this.mnuConfDHCP.Text = "Configure DHCP";
            this.mnuConfDHCP.Click += new System.EventHandler(this.mnuConfDHCP_Click);
            // 
            // mnuConfDHCPTable
            // 
            this.mnuConfDHCPTable.Index = 9;
            this.mnuConfDHCPTable.Text = "Configure Reservation";
            this.mnuConfDHCPTable.Click += new System.EventHandler(this.mnuConfDHCPTable_Click);
            // 
            // mnuConfLeaseTable
            // 
            this.mnuConfLeaseTable.Index = 10;
            this.mnuConfLeaseTable.Text = "Configure Lease Table";
            this.mnuConfLeaseTable.Click += new System.EventHandler(this.mnuConfLeaseTable_Click);
            // 
            // menuItem32
            // 
            this.menuItem32.Index = 11;
            this.menuItem32.Text = "-";
            // 
            // mnuRemoveDHCP
            // 
            this.mnuRemoveDHCP.Index = 12;
            this.mnuRemoveDHCP.Text = "Remove Server";
            this.mnuRemoveDHCP.Click += new System.EventHandler(this.mnuRemoveDHCPServer_Click);
            // 
            // menuItem34
            // 
            this.menuItem34.Index = 13;
            this.menuItem34.Text = "-";
            // 
            // mnuDHCPDOS
            // 
            this.mnuDHCPDOS.Index = 14;
            this.mnuDHCPDOS.Text = "Command Prompt";
            this.mnuDHCPDOS.Click += new System.EventHandler(this.mnuCommandPrompt_Click);
            // 
            // DHCPServerFirewallSimulationMenuItem
            // 
            this.DHCPServerFirewallSimulationMenuItem.Index = 15;
            this.DHCPServerFirewallSimulationMenuItem.Text = "Firewall Simulation";
            this.DHCPServerFirewallSimulationMenuItem.Click += new System.EventHandler(this.FirewallSimulationMenuItem_Click);
            // 
            // mnuRouter
            // 
            this.mnuRouter.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuRouterCable,
            this.menuItem8,
            this.mnuTurnOnRouter,
            this.mnuTurnOffRouter,
            this.menuItem14,
            this.mnuRipRequest,
            this.menuItem10,
            this.mnuConfRouter,
            this.mnuConfInterface1,
            this.mnuConfInterface2,
            this.mnuConfInterface3,
            this.mnuConfRouting,
            this.menuItem36,
            this.mnuRemoveRouter});
            // 
            // mnuRouterCable
            // 
            this.mnuRouterCable.Index = 0;
            this.mnuRouterCable.Text = "Connect With Cable";
            this.mnuRouterCable.Click += new System.EventHandler(this.mnuConnectCable_Click);
            // 
            // menuItem8
            // 
            this.menuItem8.Index = 1;
            this.menuItem8.Text = "-";
            // 
            // mnuTurnOnRouter
            // 
            this.mnuTurnOnRouter.Index = 2;
            this.mnuTurnOnRouter.Text = "Turn On Router";
            this.mnuTurnOnRouter.Click += new System.EventHandler(this.mnuTurnOnDevice_Click);
            // 
            // mnuTurnOffRouter
            // 
            this.mnuTurnOffRouter.Index = 3;
            this.mnuTurnOffRouter.Text = "Turn Off Router";
            this.mnuTurnOffRouter.Click += new System.EventHandler(this.mnuTurnOffDevice_Click);
            // 
            // menuItem14
            // 
            this.menuItem14.Index = 4;
            this.menuItem14.Text = "-";
            // 
            // mnuRipRequest
            // 
            this.mnuRipRequest.Index = 5;
            this.mnuRipRequest.Text = "Send RIP Request";
            this.mnuRipRequest.Click += new System.EventHandler(this.mnuRipRequest_Click);
            // 
            // menuItem10
            // 
            this.menuItem10.Index = 6;
            this.menuItem10.Text = "-";
            // 
            // mnuConfRouter
            // 
            this.mnuConfRouter.Index = 7;
            this.mnuConfRouter.Text = "Configure Router";
            this.mnuConfRouter.Click += new System.EventHandler(this.mnuConfRouter_Click);
            // 
            // mnuConfInterface1
            // 
            this.mnuConfInterface1.Index = 8;
            this.mnuConfInterface1.Text = "Configure Interface 1";
            this.mnuConfInterface1.Click += new System.EventHandler(this.mnuConfInterface1_Click);
            // 
            // mnuConfInterface2
            // 
            this.mnuConfInterface2.Index = 9;
            this.mnuConfInterface2.Text = "Configure Interface 2";
            this.mnuConfInterface2.Click += new System.EventHandler(this.mnuConfInterface2_Click);
            // 
            // mnuConfInterface3
            // 
            this.mnuConfInterface3.Index = 10;
            this.mnuConfInterface3.Text = "Configure Interface 3";
            this.mnuConfInterface3.Click += new System.EventHandler(this.mnuConfInterface3_Click);
            // 
            // mnuConfRouting
            // 
            this.mnuConfRouting.Index = 11;
            this.mnuConfRouting.Text = "Configure Routing";
            this.mnuConfRouting.Click += new System.EventHandler(this.mnuConfRouting_Click);
            // 
            // menuItem36
            // 
            this.menuItem36.Index = 12;
            this.menuItem36.Text = "-";
            // 
            // mnuRemoveRouter
            // 
            this.mnuRemoveRouter.Index = 13;
            this.mnuRemoveRouter.Text = "Remove Router";
            this.mnuRemoveRouter.Click += new System.EventHandler(this.mnuRemoveRouter_Click);
            // 
            // mnuFirewall
            // 
            this.mnuFirewall.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuFirewallCable,
            this.mnuFirewallDivider1,
            this.mnuFirewallOn,
            this.mnuFirewallOff,
            this.mnuFirewallDivider2,
            this.mnuFirewallConfigure,
            this.mnuFirewallDivider3,
            this.mnuFirewallRemove});
            // 
            // mnuFirewallCable
            // 
            this.mnuFirewallCable.Index = 0;
            this.mnuFirewallCable.Text = "Connect With Cable";
            this.mnuFirewallCable.Click += new System.EventHandler(this.mnuConnectCable_Click);
            // 
            // mnuFirewallDivider1
            // 
            this.mnuFirewallDivider1.Index = 1;
            this.mnuFirewallDivider1.Text = "-";
            // 
            // mnuFirewallOn
            // 
            this.mnuFirewallOn.Index = 2;
            this.mnuFirewallOn.Text = "Turn On Firewall";
            this.mnuFirewallOn.Click += new System.EventHandler(this.mnuFirewallOn_Click);
            // 
            // mnuFirewallOff
            // 
            this.mnuFirewallOff.Index = 3;
            this.mnuFirewallOff.Text = "Turn Off Firewall";
            this.mnuFirewallOff.Click += new System.EventHandler(this.mnuFirewallOff_Click);
            // 
            // mnuFirewallDivider2
            // 
            this.mnuFirewallDivider2.Index = 4;
            this.mnuFirewallDivider2.Text = "-";
            // 
            // mnuFirewallConfigure
            // 
            this.mnuFirewallConfigure.Index = 5;
            this.mnuFirewallConfigure.Text = "Configure Firewall";
            this.mnuFirewallConfigure.Click += new System.EventHandler(this.mnuFirewallConfigure_Click);
            // 
            // mnuFirewallDivider3
            // 
            this.mnuFirewallDivider3.Index = 6;
            this.mnuFirewallDivider3.Text = "-";
            // 
            // mnuFirewallRemove
            // 
            this.mnuFirewallRemove.Index = 7;
            this.mnuFirewallRemove.Text = "Remove Firewall";
            this.mnuFirewallRemove.Click += new System.EventHandler(this.mnuFirewallRemove_Click);
            // 
            // mnuHTTPServer
            // 
            this.mnuHTTPServer.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuHTTPServerCable,
            this.menuItem13,
            this.mnuTurnOnHTTPServer,
            this.mnuTurnOffHTTPServer,
            this.menuItem17,
            this.mnuConfHTTPServer,
            this.mnuConfHTTPIP,
            this.mnuConfHTTPRouting,
            this.mnuConfWebsiteTab,
            this.menuItem27,
            this.mnuRemoveHTTPServer,
            this.menuItem29,
            this.mnuHTTPServerDOS,
            this.mnuHTTPServerFirewall});
            // 
            // mnuHTTPServerCable
            // 
            this.mnuHTTPServerCable.Index = 0;
            this.mnuHTTPServerCable.Text = "Connect With Cable";
            this.mnuHTTPServerCable.Click += new System.EventHandler(this.mnuConnectCable_Click);
            // 
            // menuItem13
            // 
            this.menuItem13.Index = 1;
            this.menuItem13.Text = "-";
            // 
            // mnuTurnOnHTTPServer
            // 
            this.mnuTurnOnHTTPServer.Index = 2;
            this.mnuTurnOnHTTPServer.Text = "Turn On HTTP Server";
            this.mnuTurnOnHTTPServer.Click += new System.EventHandler(this.mnuTurnOnHTTPServer_Click_1);
            // 
            // mnuTurnOffHTTPServer
            // 
            this.mnuTurnOffHTTPServer.Index = 3;
            this.mnuTurnOffHTTPServer.Text = "Turn Off HTTP Server";
            this.mnuTurnOffHTTPServer.Click += new System.EventHandler(this.mnuTurnOffHTTPServer_Click);
            // 
            // menuItem17
            // 
            this.menuItem17.Index = 4;
            this.menuItem17.Text = "-";
            // 
            // mnuConfHTTPServer
            // 
            this.mnuConfHTTPServer.Index = 5;
            this.mnuConfHTTPServer.Text = "Configure Server";
            this.mnuConfHTTPServer.Click += new System.EventHandler(this.mnuConfHTTPServer_Click);
            // 
            // mnuConfHTTPIP
            // 
            this.mnuConfHTTPIP.Index = 6;
            this.mnuConfHTTPIP.Text = "Configure IP";
            this.mnuConfHTTPIP.Click += new System.EventHandler(this.mnuConfHTTPIP_Click);
            // 
            // mnuConfHTTPRouting
            // 
            this.mnuConfHTTPRouting.Index = 7;
            this.mnuConfHTTPRouting.Text = "Configure Routing";
            this.mnuConfHTTPRouting.Click += new System.EventHandler(this.mnuConfHTTPRouting_Click);
            // 
            // mnuConfWebsiteTab
            // 
            this.mnuConfWebsiteTab.Index = 8;
            this.mnuConfWebsiteTab.Text = "Configure Website Table";
            this.mnuConfWebsiteTab.Click += new System.EventHandler(this.mnuConfWebsiteTab_Click);
            // 
            // menuItem27
            // 
            this.menuItem27.Index = 9;
            this.menuItem27.Text = "-";
            // 
            // mnuRemoveHTTPServer
            // 
            this.mnuRemoveHTTPServer.Index = 10;
            this.mnuRemoveHTTPServer.Text = "Remove HTTP Server";
            this.mnuRemoveHTTPServer.Click += new System.EventHandler(this.mnuRemoveHTTPServer_Click);
            // 
            // menuItem29
            // 
            this.menuItem29.Index = 11;
            this.menuItem29.Text = "-";
            // 
            // mnuHTTPServerDOS
            // 
            this.mnuHTTPServerDOS.Index = 12;
            this.mnuHTTPServerDOS.Text = "Command Prompt";
            this.mnuHTTPServerDOS.Click += new System.EventHandler(this.mnuCommandPrompt_Click);
            // 
            // mnuHTTPServerFirewall
            // 
            this.mnuHTTPServerFirewall.Index = 13;
            this.mnuHTTPServerFirewall.Text = "Firewall Simulation";
            this.mnuHTTPServerFirewall.Click += new System.EventHandler(this.FirewallSimulationMenuItem_Click);
            // 
            // mnuSMTPServer
            // 
            this.mnuSMTPServer.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuSMTPServerCable,
            this.menuItem16,
            this.mnuTurnOnSMTPServer,
            this.mnuTurnOffSMTPServer,
            this.menuItem33,
            this.mnuConfSMTPServer,
            this.mnuConfSMTPIP,
            this.mnuConfSMTPRouting,
            this.mnuConfSMTPMailboxes,
            this.menuItem41,
            this.mnuRemoveSMTPServer,
            this.menuItem43,
            this.mnuSMTPServerDOS,
            this.mnuSMTPFirewall});
            // 
            // mnuSMTPServerCable
            // 
            this.mnuSMTPServerCable.Index = 0;
            this.mnuSMTPServerCable.Text = "Connect With Cable";
            this.mnuSMTPServerCable.Click += new System.EventHandler(this.mnuConnectCable_Click);
            // 
            // menuItem16
            // 
            this.menuItem16.Index = 1;
            this.menuItem16.Text = "-";
            // 
            // mnuTurnOnSMTPServer
            // 
            this.mnuTurnOnSMTPServer.Index = 2;
            this.mnuTurnOnSMTPServer.Text = "Turn On SMTP Server";
            this.mnuTurnOnSMTPServer.Click += new System.EventHandler(this.mnuTurnOnSMTPServer_Click);
            // 
            // mnuTurnOffSMTPServer
            // 
            this.mnuTurnOffSMTPServer.Index = 3;
            this.mnuTurnOffSMTPServer.Text = "Turn Off SMTP Server";
            this.mnuTurnOffSMTPServer.Click += new System.EventHandler(this.mnuTurnOffSMTPServer_Click);
            // 
            // menuItem33
            // 
            this.menuItem33.Index = 4;
            this.menuItem33.Text = "-";
            // 
            // mnuConfSMTPServer
            // 
            this.mnuConfSMTPServer.Index = 5;
            this.mnuConfSMTPServer.Text = "Configure Server";
            this.mnuConfSMTPServer.Click += new System.EventHandler(this.mnuConfSMTPServer_Click);
            // 
            // mnuConfSMTPIP
            // 
            this.mnuConfSMTPIP.Index = 6;
            this.mnuConfSMTPIP.Text = "Configure IP";
            this.mnuConfSMTPIP.Click += new System.EventHandler(this.mnuConfSMTPIP_Click);
            // 
            // mnuConfSMTPRouting
            // 
            this.mnuConfSMTPRouting.Index = 7;
            this.mnuConfSMTPRouting.Text = "Configure Routing";
            this.mnuConfSMTPRouting.Click += new System.EventHandler(this.mnuConfSMTPRouting_Click);
            // 
            // mnuConfSMTPMailboxes
            // 
            this.mnuConfSMTPMailboxes.Index = 8;
            this.mnuConfSMTPMailboxes.Text = "Configure Mailboxes";
            this.mnuConfSMTPMailboxes.Click += new System.EventHandler(this.mnuConfSMTPMailboxes_Click);
            // 
            // menuItem41
            // 
            this.menuItem41.Index = 9;
            this.menuItem41.Text = "-";
            // 
            // mnuRemoveSMTPServer
            // 
            this.mnuRemoveSMTPServer.Index = 10;
            this.mnuRemoveSMTPServer.Text = "Remove SMTP Server";
            this.mnuRemoveSMTPServer.Click += new System.EventHandler(this.mnuRemoveSMTPServer_Click);
            // 
            // menuItem43
            // 
            this.menuItem43.Index = 11;
            this.menuItem43.Text = "-";
            // 
            // mnuSMTPServerDOS
            // 
            this.mnuSMTPServerDOS.Index = 12;
            this.mnuSMTPServerDOS.Text = "Command Prompt";
            this.mnuSMTPServerDOS.Click += new System.EventHandler(this.mnuCommandPrompt_Click);
            // 
            // mnuSMTPFirewall
            // 
            this.mnuSMTPFirewall.Index = 13;
            this.mnuSMTPFirewall.Text = "Firewall Simulation";
            this.mnuSMTPFirewall.Click += new System.EventHandler(this.FirewallSimulationMenuItem_Click);
            // 
            // mnuSMTPClient
            // 
            this.mnuSMTPClient.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuSMTPClientCable,
            this.menuItem15,
            this.mnuTurnOnSMTPClient,
            this.mnuTurnOffSMTPClient,
            this.menuItem22,
            this.mnuConfSMTPClient,
            this.mnuConfSMTPClientIP,
            this.mnuConfSMTPClientRouting,
            this.mnuConfSMTPClientEmail,
            this.menuItem30,
            this.mnuRemoveSMTPClient,
            this.menuItem35,
            this.mnuSMTPClientInbox});
            // 
            // mnuSMTPClientCable
            // 
            this.mnuSMTPClientCable.Index = 0;
            this.mnuSMTPClientCable.Text = "Connect With Cable";
            this.mnuSMTPClientCable.Click += new System.EventHandler(this.mnuConnectCable_Click);
            // 
            // menuItem15
            // 
            this.menuItem15.Index = 1;
            this.menuItem15.Text = "-";
            // 
            // mnuTurnOnSMTPClient
            // 
            this.mnuTurnOnSMTPClient.Index = 2;
            this.mnuTurnOnSMTPClient.Text = "Turn On Client";
            this.mnuTurnOnSMTPClient.Click += new System.EventHandler(this.mnuTurnOnDevice_Click);
            // 
            // mnuTurnOffSMTPClient
            // 
            this.mnuTurnOffSMTPClient.Index = 3;
            this.mnuTurnOffSMTPClient.Text = "Turn Off Client";
            this.mnuTurnOffSMTPClient.Click += new System.EventHandler(this.mnuTurnOffDevice_Click);
            // 
            // menuItem22
            // 
            this.menuItem22.Index = 4;
            this.menuItem22.Text = "-";
            // 
            // mnuConfSMTPClient
            // 
            this.mnuConfSMTPClient.Index = 5;
            this.mnuConfSMTPClient.Text = "Configure Client";
            this.mnuConfSMTPClient.Click += new System.EventHandler(this.mnuConfSMTPClient_Click);
            // 
            // mnuConfSMTPClientIP
            // 
            this.mnuConfSMTPClientIP.Index = 6;
            this.mnuConfSMTPClientIP.Text = "Configure IP";
            this.mnuConfSMTPClientIP.Click += new System.EventHandler(this.mnuConfSMTPClientIP_Click);
            // 
            // mnuConfSMTPClientRouting
            // 
            this.mnuConfSMTPClientRouting.Index = 7;
            this.mnuConfSMTPClientRouting.Text = "Configure Routing";
            this.mnuConfSMTPClientRouting.Click += new System.EventHandler(this.mnuConfSMTPClientRouting_Click);
            // 
            // mnuConfSMTPClientEmail
            // 
            this.mnuConfSMTPClientEmail.Index = 8;
            this.mnuConfSMTPClientEmail.Text = "Configure Email";
            this.mnuConfSMTPClientEmail.Click += new System.EventHandler(this.mnuConfSMTPClientEmail_Click);
            // 
            // menuItem30
            // 
            this.menuItem30.Index = 9;
            this.menuItem30.Text = "-";
            // 
            // mnuRemoveSMTPClient
            // 
            this.mnuRemoveSMTPClient.Index = 10;
            this.mnuRemoveSMTPClient.Text = "Remove Client";
            this.mnuRemoveSMTPClient.Click += new System.EventHandler(this.mnuRemoveSMTPClient_Click);
            // 
            // menuItem35
            // 
            this.menuItem35.Index = 11;
            this.menuItem35.Text = "-";
            // 
            // mnuSMTPClientInbox
            // 
            this.mnuSMTPClientInbox.Index = 12;
            this.mnuSMTPClientInbox.Text = "SMTP Simulation";
            this.mnuSMTPClientInbox.Click += new System.EventHandler(this.mnuSMTPClientInbox_Click);
            // 
            // mnuWirelessRouter
            // 
            this.mnuWirelessRouter.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuWirelessRouterCable,
            this.menuItem1,
            this.mnuTurnOnWirelessRouter,
            this.mnuTurnOffWirelessRouter,
            this.menuItem21,
            this.mnuConfigureWirelessRouter,
            this.mnuConfigureWirelessRouterIP,
            this.mnuConfigureWirelessRouterRouting,
            this.mnuConfigureWirelessRouterDHCPServer,
            this.mnuConfigureWirelessRouterLeaseTable,
            this.mnuConfigureWirelessRouterSSID,
            this.mnuConfigureWirelessClientMACTable,
            this.menuItem19,
            this.mnuRemoveWirelessRouter});
            // 
            // mnuWirelessRouterCable
            // 
            this.mnuWirelessRouterCable.Index = 0;
            this.mnuWirelessRouterCable.Text = "Connect With Cable";
            this.mnuWirelessRouterCable.Click += new System.EventHandler(this.mnuConnectCable_Click);
            // 
            // menuItem1
            // 
            this.menuItem1.Index = 1;
            this.menuItem1.Text = "-";
            // 
            // mnuTurnOnWirelessRouter
            // 
            this.mnuTurnOnWirelessRouter.Index = 2;
            this.mnuTurnOnWirelessRouter.Text = "Turn On Wireless Router";
            this.mnuTurnOnWirelessRouter.Click += new System.EventHandler(this.mnuTurnOnWirelessRouter_Click);
            // 
            // mnuTurnOffWirelessRouter
            // 
            this.mnuTurnOffWirelessRouter.Index = 3;
            this.mnuTurnOffWirelessRouter.Text = "Turn Off Wireless Router";
            this.mnuTurnOffWirelessRouter.Click += new System.EventHandler(this.mnuTurnOffWirelessRouter_Click);
            // 
            // menuItem21
            // 
            this.menuItem21.Index = 4;
            this.menuItem21.Text = "-";
            // 
            // mnuConfigureWirelessRouter
            // 
            this.mnuConfigureWirelessRouter.Index = 5;
            this.mnuConfigureWirelessRouter.Text = "Configure Wireless Router";
            this.mnuConfigureWirelessRouter.Click += new System.EventHandler(this.mnuConfigureWirelessRouter_Click);
            // 
            // mnuConfigureWirelessRouterIP
            // 
            this.mnuConfigureWirelessRouterIP.Index = 6;
            this.mnuConfigureWirelessRouterIP.Text = "Configure IP";
            this.mnuConfigureWirelessRouterIP.Click += new System.EventHandler(this.mnuConfigureWirelessRouterIP_Click);
            // 
            // mnuConfigureWirelessRouterRouting
            // 
            this.mnuConfigureWirelessRouterRouting.Index = 7;
            this.mnuConfigureWirelessRouterRouting.Text = "Configure Routing";
            this.mnuConfigureWirelessRouterRouting.Click += new System.EventHandler(this.mnuConfigureWirelessRouterRouting_Click);
            // 
            // mnuConfigureWirelessRouterDHCPServer
            // 
            this.mnuConfigureWirelessRouterDHCPServer.Index = 8;
            this.mnuConfigureWirelessRouterDHCPServer.Text = "Configure DHCP Server";
            this.mnuConfigureWirelessRouterDHCPServer.Click += new System.EventHandler(this.mnuConfigureWirelessRouterDHCPServer_Click);
            // 
            // mnuConfigureWirelessRouterLeaseTable
            // 
            this.mnuConfigureWirelessRouterLeaseTable.Index = 9;
            this.mnuConfigureWirelessRouterLeaseTable.Text = "Configure Lease Table";
            this.mnuConfigureWirelessRouterLeaseTable.Click += new System.EventHandler(this.mnuConfigureWirelessRouterLeaseTable_Click);
            // 
            // mnuConfigureWirelessRouterSSID
            // 
            this.mnuConfigureWirelessRouterSSID.Index = 10;
            this.mnuConfigureWirelessRouterSSID.Text = "Configure SSID";
            this.mnuConfigureWirelessRouterSSID.Click += new System.EventHandler(this.mnuConfigureSSID_Click);
            // 
            // mnuConfigureWirelessClientMACTable
            // 
            this.mnuConfigureWirelessClientMACTable.Index = 11;
            this.mnuConfigureWirelessClientMACTable.Text = "Configure Wireless Client MAC Table";
            this.mnuConfigureWirelessClientMACTable.Click += new System.EventHandler(this.mnuConfigureWirelessClientMACTable_Click);
            // 
            // menuItem19
            // 
            this.menuItem19.Index = 12;
            this.menuItem19.Text = "-";
            // 
            // mnuRemoveWirelessRouter
            // 
            this.mnuRemoveWirelessRouter.Index = 13;
            this.mnuRemoveWirelessRouter.Text = "Remove Wireless Router";
            this.mnuRemoveWirelessRouter.Click += new System.EventHandler(this.mnuRemoveWirelessRouter_Click_1);
            // 
            // mnuProxyServer
            // 
            this.mnuProxyServer.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuProxyCable,
            this.menuItem25,
            this.mnuTurnOnProxy,
            this.mnuTurnOffProxy,
            this.menuItem37,
            this.mnuConfProxy,
            this.mnuConfProxyIP,
            this.mnuConfProxyRouting,
            this.mnuConfProxyCache,
            this.menuItem39,
            this.mnuRemoveProxy,
            this.menuItem42,
            this.mnuProxyDOS});
            // 
            // mnuProxyCable
            // 
            this.mnuProxyCable.Index = 0;
            this.mnuProxyCable.Text = "Connect With Cable";
            this.mnuProxyCable.Click += new System.EventHandler(this.mnuConnectCable_Click);
            // 
            // menuItem25
            // 
            this.menuItem25.Index = 1;
            this.menuItem25.Text = "-";
            // 
            // mnuTurnOnProxy
            // 
            this.mnuTurnOnProxy.Index = 2;
            this.mnuTurnOnProxy.Text = "Turn On Proxy";
            this.mnuTurnOnProxy.Click += new System.EventHandler(this.mnuTurnOnProxy_Click);
            // 
            // mnuTurnOffProxy
            // 
            this.mnuTurnOffProxy.Index = 3;
            this.mnuTurnOffProxy.Text = "Turn Off Proxy";
            this.mnuTurnOffProxy.Click += new System.EventHandler(this.mnuTurnOffProxy_Click);
            // 
            // menuItem37
            // 
            this.menuItem37.Index = 4;
            this.menuItem37.Text = "-";
            // 
            // mnuConfProxy
            // 
            this.mnuConfProxy.Index = 5;
            this.mnuConfProxy.Text = "Configure Proxy";
            this.mnuConfProxy.Click += new System.EventHandler(this.mnuConfProxy_Click);
            // 
            // mnuConfProxyIP
            // 
            this.mnuConfProxyIP.Index = 6;
            this.mnuConfProxyIP.Text = "Configure IP";
            this.mnuConfProxyIP.Click += new System.EventHandler(this.mnuConfProxyIP_Click);
            // 
            // mnuConfProxyRouting
            // 
            this.mnuConfProxyRouting.Index = 7;
            this.mnuConfProxyRouting.Text = "Configure Routing";
            this.mnuConfProxyRouting.Click += new System.EventHandler(this.mnuConfProxyRouting_Click);
            // 
            // mnuConfProxyCache
            // 
            this.mnuConfProxyCache.Index = 8;
            this.mnuConfProxyCache.Text = "Configure Cache";
            this.mnuConfProxyCache.Click += new System.EventHandler(this.mnuConfProxyCache_Click);
            // 
            // menuItem39
            // 
            this.menuItem39.Index = 9;
            this.menuItem39.Text = "-";
            // 
            // mnuRemoveProxy
            // 
            this.mnuRemoveProxy.Index = 10;
            this.mnuRemoveProxy.Text = "Remove Proxy";
            this.mnuRemoveProxy.Click += new System.EventHandler(this.mnuRemoveProxy_Click);
            // 
            // menuItem42
            // 
            this.menuItem42.Index = 11;
            this.menuItem42.Text = "-";
            // 
            // mnuProxyDOS
            // 
            this.mnuProxyDOS.Index = 12;
            this.mnuProxyDOS.Text = "Command Prompt";
            this.mnuProxyDOS.Click += new System.EventHandler(this.mnuCommandPrompt_Click);
            // 
            // mnuGatewayServer
            // 
            this.mnuGatewayServer.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuGatewayCable,
            this.menuItem28,
            this.mnuTurnOnGateway,
            this.mnuTurnOffGateway,
            this.menuItem40,
            this.mnuConfGateway,
            this.mnuConfGatewayRouting,
            this.mnuConfGatewayIP,
            this.mnuConfGatewayOriginServer,
            this.mnuConfGatewayCache,
            this.menuItem44,
            this.mnuRemoveGateway,
            this.menuItem50,
            this.mnuGatewayDOS});
            // 
            // mnuGatewayCable
            // 
            this.mnuGatewayCable.Index = 0;
            this.mnuGatewayCable.Text = "Connect With Cable";
            this.mnuGatewayCable.Click += new System.EventHandler(this.mnuConnectCable_Click);
            // 
            // menuItem28
            // 
            this.menuItem28.Index = 1;
            this.menuItem28.Text = "-";
            // 
            // mnuTurnOnGateway
            // 
            this.mnuTurnOnGateway.Index = 2;
            this.mnuTurnOnGateway.Text = "Turn On Gateway";
            this.mnuTurnOnGateway.Click += new System.EventHandler(this.mnuTurnOnGateway_Click);
            // 
            // mnuTurnOffGateway
            // 
            this.mnuTurnOffGateway.Index = 3;
            this.mnuTurnOffGateway.Text = "Turn Off Gateway";
            this.mnuTurnOffGateway.Click += new System.EventHandler(this.mnuTurnOffGateway_Click);
            // 
            // menuItem40
            // 
            this.menuItem40.Index = 4;
            this.menuItem40.Text = "-";
            // 
            // mnuConfGateway
            // 
            this.mnuConfGateway.Index = 5;
            this.mnuConfGateway.Text = "Configure Gateway";
            this.mnuConfGateway.Click += new System.EventHandler(this.mnuConfGateway_Click);
            // 
            // mnuConfGatewayRouting
            // 
            this.mnuConfGatewayRouting.Index = 6;
            this.mnuConfGatewayRouting.Text = "Configure Routing";
            this.mnuConfGatewayRouting.Click += new System.EventHandler(this.mnuConfGatewayRouting_Click);
            // 
            // mnuConfGatewayIP
            // 
            this.mnuConfGatewayIP.Index = 7;
            this.mnuConfGatewayIP.Text = "Configure IP";
            this.mnuConfGatewayIP.Click += new System.EventHandler(this.mnuConfGatewayIP_Click);
            // 
            // mnuConfGatewayOriginServer
            // 
            this.mnuConfGatewayOriginServer.Index = 8;
            this.mnuConfGatewayOriginServer.Text = "Configure Origin Server";
            this.mnuConfGatewayOriginServer.Click += new System.EventHandler(this.mnuConfGatewayOriginServer_Click);
            // 
            // mnuConfGatewayCache
            // 
            this.mnuConfGatewayCache.Index = 9;
            this.mnuConfGatewayCache.Text = "Configure Cache";
            this.mnuConfGatewayCache.Click += new System.EventHandler(this.mnuConfGatewayCache_Click);
            // 
            // menuItem44
            // 
            this.menuItem44.Index = 10;
            this.menuItem44.Text = "-";
            // 
            // mnuRemoveGateway
            // 
            this.mnuRemoveGateway.Index = 11;
            this.mnuRemoveGateway.Text = "Remove Gateway";
            this.mnuRemoveGateway.Click += new System.EventHandler(this.mnuRemoveGateway_Click);
            // 
            // menuItem50
            // 
            this.menuItem50.Index = 12;
            this.menuItem50.Text = "-";
            // 
            // mnuGatewayDOS
            // 
            this.mnuGatewayDOS.Index = 13;
            this.mnuGatewayDOS.Text = "Command Prompt";
            this.mnuGatewayDOS.Click += new System.EventHandler(this.mnuCommandPrompt_Click);
            // 
            // mnuTunnelServer
            // 
            this.mnuTunnelServer.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuTunnelCable,
            this.menuItem31,
            this.mnuTurnOnTunnel,
            this.mnuTurnOffTunnel,
            this.menuItem45,
            this.mnuConfTunnel,
            this.mnuConfTunnelIP,
            this.mnuConfTunnelRouting,
            this.mnuConfTunnelOriginServer,
            this.mnuConfTunnelCache,
            this.menuItem47,
            this.mnuRemoveTunnel});
            // 
            // mnuTunnelCable
            // 
            this.mnuTunnelCable.Index = 0;
            this.mnuTunnelCable.Text = "Connect With Cable";
            this.mnuTunnelCable.Click += new System.EventHandler(this.mnuConnectCable_Click);
            // 
            // menuItem31
            // 
            this.menuItem31.Index = 1;
            this.menuItem31.Text = "-";
            // 
            // mnuTurnOnTunnel
            // 
            this.mnuTurnOnTunnel.Index = 2;
            this.mnuTurnOnTunnel.Text = "";
            // 
            // mnuTurnOffTunnel
            // 
            this.mnuTurnOffTunnel.Index = 3;
            this.mnuTurnOffTunnel.Text = "";
            // 
            // menuItem45
            // 
            this.menuItem45.Index = 4;
            this.menuItem45.Text = "-";
            // 
            // mnuConfTunnel
            // 
            this.mnuConfTunnel.Index = 5;
            this.mnuConfTunnel.Text = "";
            // 
            // mnuConfTunnelIP
            // 
            this.mnuConfTunnelIP.Index = 6;
            this.mnuConfTunnelIP.Text = "";
            // 
            // mnuConfTunnelRouting
            // 
            this.mnuConfTunnelRouting.Index = 7;
            this.mnuConfTunnelRouting.Text = "";
            // 
            // mnuConfTunnelOriginServer
            // 
            this.mnuConfTunnelOriginServer.Index = 8;
            this.mnuConfTunnelOriginServer.Text = "Configure Origin Server";
            // 
            // mnuConfTunnelCache
            // 
            this.mnuConfTunnelCache.Index = 9;
            this.mnuConfTunnelCache.Text = "Configure Cache";
            // 
            // menuItem47
            // 
            this.menuItem47.Index = 10;
            this.menuItem47.Text = "-";
            // 
            // mnuRemoveTunnel
            // 
            this.mnuRemoveTunnel.Index = 11;
            this.mnuRemoveTunnel.Text = "";
            // 
            // mnuWirelessWS
            // 
            this.mnuWirelessWS.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuTurnOnWirelessWS,
            this.mnuTurnOffWirelessWS,
            this.menuItem46,
            this.mnuConfigureWirelessWS,
            this.mnuConfigureWirelesssWSIP,
            this.mnuWirelessWSRouting,
            this.mnu,
            this.mnuRemoveWirelessWS,
            this.menuItem24,
            this.mnuCommandPrompt,
            this.mnuViewWirelessNetworks,
            this.mnuWSHTTPSimulation});
            // 
            // mnuTurnOnWirelessWS
            // 
            this.mnuTurnOnWirelessWS.Index = 0;
            this.mnuTurnOnWirelessWS.Text = "Turn On Wireless Workstation";
            this.mnuTurnOnWirelessWS.Click += new System.EventHandler(this.mnuTurnOnWirelessWS_Click);
            // 
            // mnuTurnOffWirelessWS
            // 
            this.mnuTurnOffWirelessWS.Index = 1;
            this.mnuTurnOffWirelessWS.Text = "Turn Off Wireless Workstation";
            this.mnuTurnOffWirelessWS.Click += new System.EventHandler(this.mnuTurnOffWirelessWS_Click);
            // 
            // menuItem46
            // 
            this.menuItem46.Index = 2;
            this.menuItem46.Text = "-";
            // 
            // mnuConfigureWirelessWS
            // 
            this.mnuConfigureWirelessWS.Index = 3;
            this.mnuConfigureWirelessWS.Text = "Configure Wireless Workstation";
            this.mnuConfigureWirelessWS.Click += new System.EventHandler(this.mnuConfigureWirelessWS_Click);
            // 
            // mnuConfigureWirelesssWSIP
            // 
            this.mnuConfigureWirelesssWSIP.Index = 4;
            this.mnuConfigureWirelesssWSIP.Text = "Configure IP";
            this.mnuConfigureWirelesssWSIP.Click += new System.EventHandler(this.mnuConfigureWirelesssWSIP_Click);
            // 
            // mnuWirelessWSRouting
            // 
            this.mnuWirelessWSRouting.Index = 5;
            this.mnuWirelessWSRouting.Text = "Configure Routing";
            this.mnuWirelessWSRouting.Click += new System.EventHandler(this.mnuWirelessWSRouting_Click);
            // 
            // mnu
            // 
            this.mnu.Index = 6;
            this.mnu.Text = "-";
            // 
            // mnuRemoveWirelessWS
            // 
            this.mnuRemoveWirelessWS.Index = 7;
            this.mnuRemoveWirelessWS.Text = "Remove Wireless Workstation";
            this.mnuRemoveWirelessWS.Click += new System.EventHandler(this.mnuRemoveWirelessWS_Click);
            // 
            // menuItem24
            // 
            this.menuItem24.Index = 8;
            this.menuItem24.Text = "-";
            // 
            // mnuCommandPrompt
            // 
            this.mnuCommandPrompt.Index = 9;
            this.mnuCommandPrompt.Text = "Command Prompt";
            this.mnuCommandPrompt.Click += new System.EventHandler(this.mnuCommandPrompt_Click);
            // 
            // mnuViewWirelessNetworks
            // 
            this.mnuViewWirelessNetworks.Index = 10;
            this.mnuViewWirelessNetworks.Text = "View Available Wireless Networks";
            this.mnuViewWirelessNetworks.Click += new System.EventHandler(this.mnuViewWirelessNetworks_Click);
            // 
            // mnuWSHTTPSimulation
            // 
            this.mnuWSHTTPSimulation.Index = 11;
            this.mnuWSHTTPSimulation.Text = "HTTP Simulation";
            this.mnuWSHTTPSimulation.Click += new System.EventHandler(this.mnuWSHTTPSimulation_Click);
            // 
            // pnlLeft
            // 
            this.pnlLeft.AutoScroll = true;
            this.pnlLeft.BackColor = System.Drawing.SystemColors.Window;
            this.pnlLeft.Controls.Add(this.lvNetworkComponents);
            this.pnlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlLeft.Location = new System.Drawing.Point(0, 60);
            this.pnlLeft.Name = "pnlLeft";
            this.pnlLeft.Size = new System.Drawing.Size(176, 652);
            this.pnlLeft.TabIndex = 5;
            // 
            // lvNetworkComponents
            // 
            this.lvNetworkComponents.BackColor = System.Drawing.SystemColors.Window;
            this.lvNetworkComponents.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lvNetworkComponents.Dock = System.Windows.Forms.DockStyle.Fill;
            listViewItem5.StateImageIndex = 0;
            listViewItem5.Tag = "HostPC";
            listViewItem6.StateImageIndex = 0;
            listViewItem6.Tag = "SMTPClient";
            listViewItem7.Tag = "WirelessClient";
            listViewItem8.Tag = "Switch";
            listViewItem9.Tag = "Router";
            listViewItem13.Tag = "WirelessRouter";
            listViewItem14.Tag = "DNSServer";
            listViewItem15.Tag = "DHCPServer";
            listViewItem16.Tag = "HTTPServer";
            listViewItem17.Tag = "SMTPServer";
            listViewItem18.Tag = "GatewayServer";
            listViewItem19.Tag = "ProxyServer";
            listViewItem20.Tag = "Firewall";
            this.lvNetworkComponents.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
            listViewItem5,
            listViewItem6,
            listViewItem7,
            listViewItem8,
            listViewItem9,
            listViewItem13,
            listViewItem14,
            listViewItem15,
            listViewItem16,
            listViewItem17,
            listViewItem18,
            listViewItem19,
            listViewItem20});
            this.lvNetworkComponents.LargeImageList = this.imlNetworkComponents;
            this.lvNetworkComponents.Location = new System.Drawing.Point(0, 0);
            this.lvNetworkComponents.Name = "lvNetworkComponents";
            this.lvNetworkComponents.Size = new System.Drawing.Size(176, 652);
            this.lvNetworkComponents.SmallImageList = this.imlNetworkComponents;
            this.lvNetworkComponents.TabIndex = 6;
            // 
            // imlNetworkComponents
            // 
            this.imlNetworkComponents.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imlNetworkComponents.ImageSize = new System.Drawing.Size(40, 40);
            this.imlNetworkComponents.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlNetworkComponents.ImageStream")));
            this.imlNetworkComponents.TransparentColor = System.Drawing.Color.White;
            // 
            // toolBarButton1
            // 
            this.toolBarButton1.Text = "Clear Activity";
            // 
            // brameTec
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1018, 736);
            this.Controls.Add(this.pnlLeft);
            this.Controls.Add(this.tbrMain);
            this.Controls.Add(this.stbMain);
            this.Name = "brameTec";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "telvaNix Simulator";
            this.Load += new System.EventHandler(this.brameTec_Load);
            this.pnlLeft.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
