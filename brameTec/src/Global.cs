/*
 * Holds program-wide shared state as static members. It defines enums numbered from 1 and integer
 * constants that copy their values so they can be used as switch case labels. It also holds size
 * limits and static arrays of device objects sized from those limits, plus logging switches.
 * Static field initializers run in textual order, so every limit below already has its value when
 * the arrays are created. After that the arrays keep that size.
 */
using System;
using System.Windows.Forms;

namespace brameTec
{
    public class Global
    {
        /// <summary>
        /// Numbering starts at 1, so ARP=1 through PROBE=11. No member has the value 0, which is
        /// also the value of an unset field of this type.
        /// </summary>
        public enum PacketType { ARP = 1, DHCP, DNS_QUERY, PING, TRACERT, RIP, ICMP_UNREACHABLE, TCP, UDP, TCP_CONNECTION, PROBE }
        public enum ServerType { DHCP = 1, DNS, HTTP, SMTP };
        public enum RouterType { Fixed = 1, RIP };
        public enum MessageType { SendMsg = 1, ReplyMsg };
        /// <summary>
        /// General=1 through PROBEInfo=12. The ACTIVITY constants below take their values from
        /// these members.
        /// </summary>
        public enum LogType { General = 1, ARPInfo, RouteInfo, ICMPInfo, DNSInfo, DHCPInfo, SwitchInfo, FirewallInfo, 
                                TCPInfo, HTTPInfo, SMTPInfo, PROBEInfo };
        public enum EmailType { NEW = 1, REPLY, FORWARD }
        public enum IntermediaryType { PROXY = 1, GATEWAY, TUNNEL }
        /// <summary>
        /// The packet kinds under the names Router.cs uses as case labels, so they are constants.
        /// </summary>
        public const int PACKET_ARP = (int)PacketType.ARP;
        public const int PACKET_DHCP = (int)PacketType.DHCP;
        public const int PACKET_DNS = (int)PacketType.DNS_QUERY;
        public const int PACKET_PING = (int)PacketType.PING;
        public const int PACKET_TRACERT = (int)PacketType.TRACERT;
        public const int PACKET_RIP = (int)PacketType.RIP;
        public const int PACKET_ICMP_UNREACHABLE = (int)PacketType.ICMP_UNREACHABLE;
        public const int PACKET_TCP = (int)PacketType.TCP;
        /// <summary>
        /// The packet types go up to 11, but UDP (9) and PROBE (11) have no constant here and must
        /// be cast from PacketType directly.
        /// </summary>
        public const int PACKET_TCP_CONNECTION = (int)PacketType.TCP_CONNECTION;
        /// <summary>
        /// The log kinds under the names Router.cs and WirelessRouter.cs use.
        /// </summary>
        public const int ACTIVITY_IMPORTANT = (int)LogType.General;
        public const int ACTIVITY_ARP = (int)LogType.ARPInfo;
        /// <summary>
        /// ACTIVITY_NORMAL has the same value as ACTIVITY_ARP (2). A single switch cannot use both
        /// as case labels, and a NORMAL entry cannot be told apart from an ARP one by its value.
        /// </summary>
        public const int ACTIVITY_NORMAL = (int)LogType.ARPInfo;
        public const int ACTIVITY_ERROR = (int)LogType.RouteInfo;
        /// <summary>
        /// ACTIVITY_RIP has the same value as ACTIVITY_ERROR (3, RouteInfo), so the same
        /// duplicate-case rule applies.
        /// </summary>
        public const int ACTIVITY_RIP = (int)LogType.RouteInfo;
        public const int ACTIVITY_ICMP = (int)LogType.ICMPInfo;
        /// <summary>
        /// ACTIVITY_PING has the same value as ACTIVITY_ICMP (4, ICMPInfo).
        /// </summary>
        public const int ACTIVITY_PING = (int)LogType.ICMPInfo;
        public const int ACTIVITY_DNS = (int)LogType.DNSInfo;
        public const int ACTIVITY_TCP = (int)LogType.TCPInfo;

        #region "Defaults"
        // Default inits for table sizes
        public static int     MAX_CLIENTS               = 10;
        public static int     MAX_SWITCH                = 10;
        public static int     MAX_ROUTER                = 10;
        public static int     MAX_SERVER                = 3;
        public static int     MAX_HTTPSERVER            = 3;
        public static int     MAX_SMTPSERVER            = 3;
        /// <summary>
        /// This limit sizes the proxy, gateway and tunnel arrays, so each of them has exactly one
        /// slot.
        /// </summary>
        public static int     MAX_INTERMEDIARY          = 1;
        public static int     MAX_CABLE                 = 30;
        public static int     MAX_FIREWALL              = 5;
        public static int     MAX_WIRELESSROUTER        = 10;
        public static int     MAX_WIRELESSWS            = 5;

        // Defaults for Memory Table Sizes
        public static int     MAX_ARP_ENTRIES                       = 30;
        public static int     MAX_ROUTE_ENTRIES                     = 15;
        public static int     MAX_SWITCH_MEMORY_ENTRIES             = 50;
        public static int     MAX_DHCP_LEASE_ENTRIES                = 30;
        public static int     MAX_DHCP_RESERVE_ENTRIES              = 10;
        public static int     MAX_DNS_ENTRIES                       = 20;
        public static int     MAX_CACHE_ENTRIES                     = 10;

        public static int     MAX_MX_ENTRIES                        = 20;
        public static int     MAX_WEBSITES_ENTRIES                  = 20;
        public static int     MAX_MAILBOX_ENTRIES                   = 10;
        public static int     MAX_RECIPIENT_ADDRESSES               = 5;
        public static int     MAX_EMAILS_RECEIVED                   = 20;

        public static int     MAX_WIRELESS_ROUTER_ENTRIES           = 10;

        public static int MAX_ROUTER_PORTS = 3;
        public static bool COLOUR_TRACE_PATH = false;

        public static int MAX_SWITCH_PORTS = 4;

        public static int MAX_INTERMEDIARY_PORTS = 2;
        public static int MAX_WIRELESSROUTER_PORTS = 4;

        public static int MAX_RIP_IP = 10;
        public static int MAX_TRACE_HOPS = 10;
        #endregion

        #region "Variables & Such"
        // Arrays of Global Objects, initialized to the max_ values
        public static HostPC[]                   oHostPC                  = new HostPC[MAX_CLIENTS];
        /// <summary>
        /// This array is sized by MAX_CLIENTS, the same as oHostPC, so both have 10 slots.
        /// </summary>
        public static SMTPClient[]               oSMTPClient              = new SMTPClient[MAX_CLIENTS];
        public static SMTPServer[]               oSMTPServer              = new SMTPServer[MAX_SMTPSERVER];
        /// <summary>
        /// DNS and DHCP servers share MAX_SERVER, so each array has 3 slots.
        /// </summary>
        public static DNSServer[]                oDNSServer               = new DNSServer[MAX_SERVER];
        public static DHCPServer[]               oDHCPServer              = new DHCPServer[MAX_SERVER];
        public static HTTPServer[]               oHTTPServer              = new HTTPServer[MAX_HTTPSERVER];
        public static HTTPIntermediaryProxy[]    oHTTPIntermediaryProxy   = new HTTPIntermediaryProxy[MAX_INTERMEDIARY];
        public static HTTPIntermediaryGateway[]  oHTTPIntermediaryGateway = new HTTPIntermediaryGateway[MAX_INTERMEDIARY];
        public static HTTPIntermediaryTunnel[]   oHTTPIntermediaryTunnel  = new HTTPIntermediaryTunnel[MAX_INTERMEDIARY];
        public static Cable[]                    oCable                   = new Cable[MAX_CABLE];
        public static Switch[]                   oSwitch                  = new Switch[MAX_SWITCH];
        public static Router[]                   oRouter                  = new Router[MAX_ROUTER];
        /// <summary>
        /// The working directory is read once, when the class is initialized. Later changes to the
        /// current directory are not reflected here.
        /// </summary>
        public static String                     programDirectory         = System.IO.Directory.GetCurrentDirectory();
        public static Firewall[]                 oFirewall                = new Firewall[MAX_FIREWALL];
        public static WirelessRouter[]           oWirelessRouter          = new WirelessRouter[MAX_WIRELESSROUTER];
        public static WirelessWS[]               oWirelessWS              = new WirelessWS[MAX_WIRELESSWS];
        /// <summary>
        /// Every log category starts enabled.
        /// </summary>
        public static bool                       LogGeneral               = true;
        public static bool                       LogARP                   = true;
        public static bool                       LogRoute                 = true;
        public static bool                       LogICMP                  = true;
        public static bool                       LogDNS                   = true;
        public static bool                       LogDHCP                  = true;
        public static bool                       LogSwitch                = true;
        public static bool                       LogTCP                   = true;
        public static bool                       LogHTTP                  = true;
        public static bool                       LogSMTP                  = true;
        public static bool                       LogProbe                 = true;
        /// <summary>
        /// Starts at 0. This is a single counter shared by every caller that uses it.
        /// </summary>
        public static int                        numberOfHops             = 0;


        #endregion
    }
}
