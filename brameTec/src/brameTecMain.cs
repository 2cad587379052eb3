/*
 * Defines the main window: a form with a toolbar, a status bar, a list view, many popup menus and
 * a white drawing panel that accepts items dragged onto it. Construction runs in a fixed order.
 * Options are loaded from options.cfg, then InitializeComponent runs. SetupFastPanel then sizes,
 * anchors and wires the drawing panel, a Graphics for that panel is cached, the current directory
 * is recorded and ShowAbout is called. When the form loads, dragging an item out of the list view
 * is hooked up, and the panel's DragEnter, DragOver and DragDrop handlers are where such a drag
 * ends. The fields under Member Variables hold cable, drag and cursor state that lasts from one
 * event to the next.
 */
using System;
using System.IO;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.ComponentModel;
using Microsoft.Win32;

namespace brameTec
{
    public partial class brameTec : System.Windows.Forms.Form
    {
        #region Form Specific stuff
        // Fast Panel Associations
        private FastPanel pnlMain = new FastPanel();
        /// <summary>
        /// These controls have no initializer and stay null until assigned. pnlMain above is the
        /// only control here created where it is declared, so it already exists when SetupFastPanel
        /// configures it.
        /// </summary>
        private System.Windows.Forms.ImageList imlToolBar;
        private System.Windows.Forms.StatusBar stbMain;
        private System.Windows.Forms.ToolBar tbrMain;
        private System.Windows.Forms.ToolBarButton tbbNew;
        private System.Windows.Forms.ToolBarButton tbbOpen;
        private System.Windows.Forms.ToolBarButton tbbSave;
        private System.Windows.Forms.ToolBarButton tbbPrint;
        private System.Windows.Forms.ToolBarButton tbbSpace1;
        private System.Windows.Forms.ToolBarButton tbbActivity;
        private System.Windows.Forms.ToolBarButton tbbOptions;
        private System.Windows.Forms.ToolBarButton tbbSpace2;
        private System.Windows.Forms.ToolBarButton tbbExit;
        private System.Windows.Forms.ToolBarButton tbbHelp;
        private System.Windows.Forms.ContextMenu mnuAddDevice;
        private System.Windows.Forms.MenuItem mnuAddSwitch;
        private System.Windows.Forms.MenuItem mnuAddRouter;
        private System.Windows.Forms.ContextMenu mnuCable;
        private System.Windows.Forms.MenuItem mnuRemoveCable;

        // This required designer variable.
        private System.ComponentModel.IContainer components;

        #endregion

        #region Member Variables
        // Cable Stuff
        private NetworkDevice nodeFrom;
        /// <summary>
        /// Paired with nodeFrom. Both start as null, so any code that reads them before they are
        /// assigned gets null rather than a device.
        /// </summary>
        private NetworkDevice nodeTo;
        private bool drawCable = false;
        /// <summary>
        /// -1 is below any valid zero-based index, so it cannot match a real position until code
        /// replaces it. currentCable below starts at 0 instead.
        /// </summary>
        private int selectedCable = -1;
        /// <summary>
        /// Public, unlike the other cable fields, so code outside this class can read or set these
        /// port numbers directly. Both start at 0, which is also an ordinary int value, so a zero
        /// here does not by itself show whether a port was ever set.
        /// </summary>
        public int fromRouterPort;
        public int toRouterPort;

        // Storage and transfer
        private int currentCable = 0;
        /// <summary>
        /// Set once in the constructor from the process's current directory. Later changes to the
        /// current directory do not update this field, so it keeps the startup value.
        /// </summary>
        private string workingDirectory;

        // Graphic Stuff
        private Graphics gPanel;
        /// <summary>
        /// draggingDevice starts false, and the cursor and pen-start coordinates start at 0, the
        /// defaults for bool and int fields. A read before any of them is assigned therefore sees
        /// the point (0, 0).
        /// </summary>
        private bool draggingDevice;
        private int cursorX;
        private int cursorY;
        private int penStartX;
        private int penStartY;
        #endregion
        /// <summary>
        /// The ContextMenu fields below are popup menus and the MenuItem fields are their entries.
        /// Like the toolbar fields, none has an initializer, so each is null until assigned.
        /// </summary>
        private System.Windows.Forms.ContextMenu mnuHostPC;
        private System.Windows.Forms.MenuItem menuItem12;
        private System.Windows.Forms.MenuItem menuItem3;
        private System.Windows.Forms.MenuItem mnuConfigureHostpc;
        private System.Windows.Forms.MenuItem mnuConfigureIP;
        private System.Windows.Forms.MenuItem mnuConfigureRouting;
        private System.Windows.Forms.MenuItem menuItem7;
        private System.Windows.Forms.MenuItem mnuRemoveHostPC;
        private System.Windows.Forms.MenuItem menuItem9;
        private System.Windows.Forms.MenuItem mnuTurnOnHostPC;
        private System.Windows.Forms.MenuItem mnuTurnOffHostPC;
        private System.Windows.Forms.ContextMenu mnuSwitch;
        private System.Windows.Forms.MenuItem menuItem4;
        private System.Windows.Forms.MenuItem menuItem6;
        private System.Windows.Forms.MenuItem mnuTurnOnSwitch;
        private System.Windows.Forms.MenuItem mnuViewMACTable;
        private System.Windows.Forms.MenuItem mnuRemoveSwitch;
        private System.Windows.Forms.MenuItem mnuTurnOffSwitch;
        private System.Windows.Forms.MenuItem menuItem2;
        private System.Windows.Forms.MenuItem mnuSwitchConnectCable;
        private System.Windows.Forms.MenuItem menuItem5;
        private System.Windows.Forms.MenuItem menuItem11;
        private System.Windows.Forms.MenuItem menuItem18;
        private System.Windows.Forms.ContextMenu mnuDNSServer;
        private System.Windows.Forms.MenuItem menuItem20;
        private System.Windows.Forms.ContextMenu mnuDHCPServer;
        private System.Windows.Forms.MenuItem menuItem23;
        private System.Windows.Forms.MenuItem menuItem26;
        private System.Windows.Forms.MenuItem menuItem32;
        private System.Windows.Forms.MenuItem menuItem34;
        private System.Windows.Forms.MenuItem mnuConfDNSServer;
        private System.Windows.Forms.MenuItem mnuConfDNSIP;
        private System.Windows.Forms.MenuItem mnuConfDNSRouting;
        private System.Windows.Forms.MenuItem mnuConfDNS;
        private System.Windows.Forms.MenuItem mnuConfDNSTable;
        private System.Windows.Forms.MenuItem mnuHostPCDOS;
        private System.Windows.Forms.MenuItem mnuTurnOnDNSServer;
        private System.Windows.Forms.MenuItem mnuTurnOffDNSServer;
        private System.Windows.Forms.MenuItem mnuRemoveDNSServer;
        private System.Windows.Forms.MenuItem mnuDNSServerDOS;
        private System.Windows.Forms.MenuItem mnuHostPCCable;
        private System.Windows.Forms.MenuItem mnuDNSServerCable;
        private System.Windows.Forms.ContextMenu mnuRouter;
        private System.Windows.Forms.MenuItem menuItem8;
        private System.Windows.Forms.MenuItem mnuTurnOnRouter;
        private System.Windows.Forms.MenuItem mnuTurnOffRouter;
        private System.Windows.Forms.MenuItem menuItem14;
        private System.Windows.Forms.MenuItem menuItem36;
        private System.Windows.Forms.MenuItem mnuRouterCable;
        private System.Windows.Forms.MenuItem mnuRemoveRouter;
        private System.Windows.Forms.MenuItem mnuDHCPCable;
        private System.Windows.Forms.MenuItem mnuTurnOnDHCP;
        private System.Windows.Forms.MenuItem mnuTurnOffDHCP;
        private System.Windows.Forms.MenuItem mnuConfDHCPServer;
        private System.Windows.Forms.MenuItem mnuConfDHCPIP;
        private System.Windows.Forms.MenuItem mnuConfDHCPRouting;
        private System.Windows.Forms.MenuItem mnuConfDHCP;
        private System.Windows.Forms.MenuItem mnuConfDHCPTable;
        private System.Windows.Forms.MenuItem mnuRemoveDHCP;
        private System.Windows.Forms.MenuItem mnuDHCPDOS;
        private System.Windows.Forms.MenuItem mnuConfRouter;
        private System.Windows.Forms.MenuItem mnuConfInterface1;
        private System.Windows.Forms.MenuItem mnuConfInterface2;
        private System.Windows.Forms.MenuItem mnuConfInterface3;
        private System.Windows.Forms.MenuItem mnuConfRouting;
        private System.Windows.Forms.MenuItem menuItem10;
        private System.Windows.Forms.MenuItem mnuRipRequest;
        private System.Windows.Forms.MenuItem mnuConfLeaseTable;
        private System.Windows.Forms.MenuItem mnuAddFirewall;
        private System.Windows.Forms.ContextMenu mnuFirewall;
        private System.Windows.Forms.MenuItem mnuFirewallCable;
        private System.Windows.Forms.MenuItem mnuFirewallDivider1;
        private System.Windows.Forms.MenuItem mnuFirewallOn;
        private System.Windows.Forms.MenuItem mnuFirewallOff;
        private System.Windows.Forms.MenuItem mnuFirewallDivider2;
        private System.Windows.Forms.MenuItem mnuFirewallConfigure;
        private System.Windows.Forms.MenuItem mnuFirewallDivider3;
        private System.Windows.Forms.MenuItem mnuFirewallRemove;
        private System.Windows.Forms.MenuItem HostPCFirewallSimulationMenuItem;
        private System.Windows.Forms.MenuItem DNSServerFirewallSimulationMenuItem;
        private System.Windows.Forms.MenuItem DHCPServerFirewallSimulationMenuItem;
        private System.Windows.Forms.MenuItem mnuHTTPSimulation;
        private System.Windows.Forms.ContextMenu mnuHTTPServer;
        private System.Windows.Forms.MenuItem menuItem13;
        private System.Windows.Forms.MenuItem menuItem17;
        private System.Windows.Forms.MenuItem menuItem27;
        private System.Windows.Forms.MenuItem menuItem29;
        private System.Windows.Forms.MenuItem mnuTurnOnHTTPServer;
        private System.Windows.Forms.MenuItem mnuTurnOffHTTPServer;
        private System.Windows.Forms.MenuItem mnuRemoveHTTPServer;
        private System.Windows.Forms.MenuItem mnuConfHTTPIP;
        private System.Windows.Forms.ContextMenu mnuSMTPServer;
        private System.Windows.Forms.MenuItem menuItem16;
        private System.Windows.Forms.MenuItem menuItem33;
        private System.Windows.Forms.MenuItem menuItem41;
        private System.Windows.Forms.MenuItem menuItem43;
        private System.Windows.Forms.MenuItem mnuHTTPServerCable;
        private System.Windows.Forms.MenuItem mnuConfHTTPServer;
        private System.Windows.Forms.MenuItem mnuSMTPServerCable;
        private System.Windows.Forms.MenuItem mnuTurnOnSMTPServer;
        private System.Windows.Forms.MenuItem mnuTurnOffSMTPServer;
        private System.Windows.Forms.MenuItem mnuConfSMTPServer;
        private System.Windows.Forms.MenuItem mnuRemoveSMTPServer;
        private System.Windows.Forms.MenuItem mnuHTTPServerDOS;
        private System.Windows.Forms.MenuItem mnuSMTPServerDOS;
        private System.Windows.Forms.MenuItem mnuConfHTTPRouting;
        private System.Windows.Forms.MenuItem mnuHTTPServerFirewall;
        private System.Windows.Forms.MenuItem mnuConfSMTPRouting;
        private System.Windows.Forms.MenuItem mnuConfSMTPIP;
        private System.Windows.Forms.MenuItem mnuAddDHCPServer;
        private System.Windows.Forms.MenuItem mnuAddDNSServer;
        private System.Windows.Forms.MenuItem mnuAddHTTPServer;
        private System.Windows.Forms.MenuItem mnuAddSMTPServer;
        private System.Windows.Forms.MenuItem mnuAddHostPC;
        private System.Windows.Forms.MenuItem mnuAddServer;
        private System.Windows.Forms.MenuItem mnuAddClient;
        private System.Windows.Forms.MenuItem mnuAddSMTPClient;
        private System.Windows.Forms.MenuItem mnuAddIntermediary;
        private System.Windows.Forms.MenuItem mnuAddProxyServer;
        private System.Windows.Forms.MenuItem mnuAddGatewayServer;
        private System.Windows.Forms.MenuItem mnuSMTPFirewall;
        private System.Windows.Forms.ContextMenu mnuSMTPClient;
        private System.Windows.Forms.MenuItem mnuSMTPClientCable;
        private System.Windows.Forms.MenuItem menuItem15;
        private System.Windows.Forms.MenuItem mnuTurnOnSMTPClient;
        private System.Windows.Forms.MenuItem mnuTurnOffSMTPClient;
        private System.Windows.Forms.MenuItem menuItem22;
        private System.Windows.Forms.MenuItem mnuConfSMTPClient;
        private System.Windows.Forms.MenuItem mnuConfSMTPClientIP;
        private System.Windows.Forms.MenuItem mnuConfSMTPClientRouting;
        private System.Windows.Forms.MenuItem menuItem30;
        private System.Windows.Forms.MenuItem mnuRemoveSMTPClient;
        private System.Windows.Forms.MenuItem menuItem35;
        private System.Windows.Forms.MenuItem mnuSMTPClientInbox;
        private System.Windows.Forms.MenuItem mnuConfWebsiteTab;
        private System.Windows.Forms.MenuItem mnuAddWirelessRouter;
        private System.Windows.Forms.ContextMenu mnuWirelessRouter;
        private System.Windows.Forms.MenuItem mnuWirelessRouterCable;
        private System.Windows.Forms.MenuItem mnuTurnOnWirelessRouter;
        private System.Windows.Forms.MenuItem mnuTurnOffWirelessRouter;
        private System.Windows.Forms.MenuItem mnuConfigureWirelessRouter;
        private System.Windows.Forms.MenuItem mnuRemoveWirelessRouter;
        private System.Windows.Forms.MenuItem menuItem1;
        private System.Windows.Forms.MenuItem menuItem19;
        private System.Windows.Forms.MenuItem menuItem21;
        private System.Windows.Forms.MenuItem mnuConfSMTPMailboxes;
        private System.Windows.Forms.MenuItem mnuConfSMTPClientEmail;
        private System.Windows.Forms.MenuItem mnuConfMXRRTable;
        private System.Windows.Forms.ContextMenu mnuProxyServer;
        private System.Windows.Forms.MenuItem menuItem25;
        private System.Windows.Forms.MenuItem menuItem37;
        private System.Windows.Forms.MenuItem mnuProxyCable;
        private System.Windows.Forms.MenuItem mnuTurnOnProxy;
        private System.Windows.Forms.MenuItem mnuTurnOffProxy;
        private System.Windows.Forms.MenuItem mnuRemoveProxy;
        private System.Windows.Forms.MenuItem mnuConfProxy;
        private System.Windows.Forms.ContextMenu mnuGatewayServer;
        private System.Windows.Forms.MenuItem mnuGatewayCable;
        private System.Windows.Forms.MenuItem menuItem28;
        private System.Windows.Forms.MenuItem mnuTurnOnGateway;
        private System.Windows.Forms.MenuItem menuItem40;
        private System.Windows.Forms.MenuItem menuItem44;
        private System.Windows.Forms.MenuItem mnuTurnOffGateway;
        private System.Windows.Forms.MenuItem mnuConfGateway;
        private System.Windows.Forms.MenuItem mnuRemoveGateway;
        private System.Windows.Forms.ContextMenu mnuTunnelServer;
        private System.Windows.Forms.MenuItem mnuTunnelCable;
        private System.Windows.Forms.MenuItem menuItem31;
        private System.Windows.Forms.MenuItem mnuTurnOnTunnel;
        private System.Windows.Forms.MenuItem mnuTurnOffTunnel;
        private System.Windows.Forms.MenuItem menuItem45;
        private System.Windows.Forms.MenuItem mnuConfTunnel;
        private System.Windows.Forms.MenuItem menuItem47;
        private System.Windows.Forms.MenuItem mnuRemoveTunnel;
        private System.Windows.Forms.MenuItem mnuConfProxyIP;
        private System.Windows.Forms.MenuItem mnuConfProxyRouting;
        private System.Windows.Forms.MenuItem mnuConfProxyCache;
        private System.Windows.Forms.MenuItem mnuConfGatewayIP;
        private System.Windows.Forms.MenuItem mnuConfGatewayRouting;
        private System.Windows.Forms.MenuItem mnuConfGatewayOriginServer;
        private System.Windows.Forms.MenuItem mnuConfGatewayCache;
        private System.Windows.Forms.MenuItem mnuConfTunnelIP;
        private System.Windows.Forms.MenuItem mnuConfTunnelRouting;
        private System.Windows.Forms.MenuItem mnuConfTunnelOriginServer;
        private System.Windows.Forms.MenuItem mnuConfTunnelCache;
        private System.Windows.Forms.ContextMenu mnuWirelessWS;
        private System.Windows.Forms.MenuItem menuItem46;
        private System.Windows.Forms.MenuItem mnuAddWirelessWS;
        private System.Windows.Forms.MenuItem mnuTurnOnWirelessWS;
        private System.Windows.Forms.MenuItem mnuTurnOffWirelessWS;
        private System.Windows.Forms.MenuItem mnuConfigureWirelessRouterRouting;
        private System.Windows.Forms.MenuItem mnuConfigureWirelessRouterIP;
        private System.Windows.Forms.MenuItem mnuConfigureWirelessRouterDHCPServer;
        private System.Windows.Forms.MenuItem mnuConfigureWirelessRouterLeaseTable;
        private System.Windows.Forms.MenuItem mnuConfigureWirelessWS;
        private System.Windows.Forms.MenuItem menuItem24;
        private System.Windows.Forms.MenuItem mnuConfigureWirelesssWSIP;
        private System.Windows.Forms.MenuItem mnuConfigureWirelessRouterSSID;
        private System.Windows.Forms.MenuItem mnuViewWirelessNetworks;
        private System.Windows.Forms.ToolBarButton tbbQuiz;
        private System.Windows.Forms.MenuItem mnuCommandPrompt;
        private System.Windows.Forms.MenuItem mnuConfigureWirelessClientMACTable;
        private System.Windows.Forms.MenuItem mnuWirelessWSRouting;
        private System.Windows.Forms.MenuItem mnu;
        private System.Windows.Forms.MenuItem menuItem39;
        private System.Windows.Forms.MenuItem menuItem42;
        private System.Windows.Forms.MenuItem mnuProxyDOS;
        private System.Windows.Forms.MenuItem menuItem50;
        private System.Windows.Forms.MenuItem mnuGatewayDOS;
        private System.Windows.Forms.MenuItem mnuWSHTTPSimulation;
        private System.Windows.Forms.Panel pnlLeft;
        /// <summary>
        /// This list view is the drag source: brameTec_Load attaches its ItemDrag handler. pnlMain,
        /// which SetupFastPanel gives AllowDrop and drag handlers, is where the drag can be
        /// dropped.
        /// </summary>
        private System.Windows.Forms.ListView lvNetworkComponents;
        private System.Windows.Forms.ImageList imlNetworkComponents;
        private System.Windows.Forms.MenuItem mnuRemoveWirelessWS;
        private System.Windows.Forms.ToolBarButton tbbAbout;
        private System.Windows.Forms.ToolBarButton toolBarButton1;
        private System.Windows.Forms.ContextMenu mnuActivityLog;
        private System.Windows.Forms.MenuItem mnuViewActivity;
        private System.Windows.Forms.MenuItem mnuClearActivity;

        /// <summary>
        /// Order matters here. SetupFastPanel adds pnlMain to this form's Controls after
        /// InitializeComponent has run, and CreateGraphics is called only on the panel
        /// SetupFastPanel has just configured, so gPanel is tied to the finished panel.
        /// </summary>
        public brameTec()
        {
            
            // The file name is relative, so it resolves against the process's current directory,
            // the same directory captured into workingDirectory a few steps later. This runs
            // before InitializeComponent. The Storage object is a local and is dropped after
            // LoadAdvanceOptions, so only effects that outlive it carry on into the rest of the
            // program.
            Storage settings = new Storage("options.cfg");
            settings.LoadAdvanceOptions();
            InitializeComponent();
            SetupFastPanel();
            // CreateGraphics makes the panel's window handle exist if it does not yet, and returns
            // a Graphics bound to it. The object is created once and reused; anything drawn
            // through it is not retained by the panel and vanishes when the panel repaints that
            // area.
            gPanel = pnlMain.CreateGraphics();
            workingDirectory = Directory.GetCurrentDirectory();
            // Runs last, after the panel and its Graphics are ready. Because it is still inside
            // the constructor, it happens before the form is first displayed.
            ShowAbout();
        }

        /// <summary>
        /// Load fires once, before the form is first shown, so the ItemDrag handler is attached
        /// once. Subscribing a second time would make each drag run the handler twice.
        /// </summary>
        private void brameTec_Load(object sender, System.EventArgs e)
        {
            lvNetworkComponents.ItemDrag += new ItemDragEventHandler(lvNetworkComponents_ItemDrag);
        }

        /// <summary>
        /// Meant to be called once. Each call adds another subscription to each of the five panel
        /// events, so a second call would run every handler twice per event.
        /// </summary>
        public void SetupFastPanel()
        {
            // Anchoring to all four edges keeps each panel edge at a fixed distance from the
            // matching form edge, so the panel stretches with the form. For example, starting at
            // 848 x 656, if the form grows 100 pixels wider and 50 taller, the panel becomes 948 x
            // 706 while its top-left corner stays at (176, 56).
            this.pnlMain.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                | System.Windows.Forms.AnchorStyles.Left)
                | System.Windows.Forms.AnchorStyles.Right);
            // Without AllowDrop, the DragEnter, DragOver and DragDrop events wired below are never
            // raised, so nothing could be dropped on the panel.
            this.pnlMain.AllowDrop = true;
            this.pnlMain.BackColor = System.Drawing.Color.White;
            this.pnlMain.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            // With the size set below, the panel's bottom-right corner starts at (176 + 848, 56 +
            // 656) = (1024, 712) in the form's client coordinates.
            this.pnlMain.Location = new System.Drawing.Point(176, 56);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Size = new System.Drawing.Size(848, 656);
            this.pnlMain.TabIndex = 2;
            this.pnlMain.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pnlMain_MouseMove);
            this.pnlMain.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pnlMain_MouseDown);
            this.pnlMain.DragDrop += new System.Windows.Forms.DragEventHandler(this.pnlMain_DragDrop);
            this.pnlMain.DragEnter += new System.Windows.Forms.DragEventHandler(this.pnlMain_DragEnter);
            this.pnlMain.DragOver += new System.Windows.Forms.DragEventHandler(this.pnlMain_DragOver);
            // Added after the controls created by InitializeComponent, so it goes to the end of
            // the Controls collection. In Windows Forms a higher index sits further back in the
            // z-order, so any overlapping control added earlier draws on top of it.
            this.Controls.Add(this.pnlMain);
        }
        
        /// <summary>
        /// Follows the standard dispose pattern: components is released only when disposing is
        /// true, that is, from an explicit Dispose call and not from finalization. components can
        /// be null, hence the check. base.Dispose runs in both cases.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null)
				{
					components.Dispose();
				}
            }
            base.Dispose( disposing );
        }
        /// <summary>
        /// Point is a struct, so LastPos starts as (0, 0) rather than null and needs no null check
        /// before its X and Y are read.
        /// </summary>
        private System.Drawing.Point LastPos;
    }
}
