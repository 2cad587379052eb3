/*
 * Saves the simulated network to a line-based text file and rebuilds it from one, and separately
 * saves and loads the simulator's advance options. SaveToFile walks each Global device array up to
 * its MAX_ bound and writes one tagged section for every non-null slot. Inside a section, each key
 * line is followed by its value line, and composite values are joined with '|'. LoadFromFile reads
 * the same layout and hands each opening tag to a section loader. That loader creates the object
 * in its Global array at the saved ID, passes the ID to the matching Initialise call on the
 * brameTec instance, and then sets the remaining fields. The fs, sw and sr fields are shared by
 * every method, so the per-device savers and loaders only work while SaveToFile or LoadFromFile
 * has the matching stream open, and any change to a key, a tag or a field position must be made on
 * the save and load sides together.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Drawing;

namespace brameTec
{
    /// <summary>
    /// Handle all of the storage and retrieval
    /// </summary>
    public class Storage
    {

        /// <summary>
        /// The stream opened by the most recent load or save call. Each public method that opens a
        /// file reassigns it, and Dispose closes whichever stream it holds at that moment.
        /// </summary>
        private FileStream fs;
        /// <summary>
        /// The writer over fs, set only by SaveToFile and SaveAdvanceOptions. Every Save method
        /// writes through it, so they can run only while one of those two has it open.
        /// </summary>
        private StreamWriter sw;
        /// <summary>
        /// The reader over fs, set only by LoadFromFile and LoadAdvanceOptions. The section loaders
        /// and LoadFirewallRule all advance this one reader, so each must leave it just after the
        /// last line it consumed for the next caller to start in the right place.
        /// </summary>
        private StreamReader sr;
        /// <summary>
        /// The one path used by every load and save method of this instance. It is fixed when the
        /// object is constructed.
        /// </summary>
        private string fileName;

        /// <summary>
        /// Only records the path. No file is opened until a load or save method runs, so a missing
        /// or unreachable path shows up there rather than here.
        /// </summary>
        public Storage( string pFileName )
        {
            this.fileName = pFileName;
        }

        /// <summary>
        /// Closes only the stream held in fs. fs is assigned by the load and save methods, so this
        /// call must follow one of them. The class declares no interface, so a using statement will
        /// not call this method; it has to be called directly.
        /// </summary>
        public void Dispose()
        {
            // After a completed save or load the stream has usually been closed already through
            // its writer or reader, and closing a FileStream a second time has no further effect.
            fs.Close();
        }

        /// <summary>
        /// Load configuration from a file
        /// </summary>
        public void LoadFromFile(brameTec pINS)
        {
            // FileMode.Open throws if the file does not exist. That exception is outside the try,
            // so it reaches the caller rather than the message box.
            fs = new FileStream( fileName, FileMode.Open, FileAccess.Read );
            // StreamReader detects a byte order mark and otherwise reads UTF-8, which matches the
            // default encoding of the StreamWriter that SaveToFile uses.
            sr = new StreamReader( fs );

            // Everything from the first read to the last section is inside the try. A malformed
            // number, a short '|' value, an array index out of range, or an exception thrown by an
            // Initialise call all end in the same message box.
            try
            {
                // The first line is normally "<NETWORK>". It is not checked; it matches no tag and
                // is skipped like any stray line. A file whose first line is "</NETWORK>" loads
                // nothing and still succeeds. An empty file gives null here, and the read at the
                // bottom of the loop then throws EndOfStreamException.
                string cLine = sr.ReadLine();
                // The loop stops only on the exact closing line, so the file must end with
                // "</NETWORK>". Each section loader consumes lines up to and including its own
                // closing tag. When it returns, the next line read here is the next section's
                // opening tag. Lines that match no tag are skipped. A file that ends before a closing
                // tag throws EndOfStreamException, reported below as corrupted.
                while (cLine != "</NETWORK>" )
                {
                    // The checks are separate ifs rather than else-ifs. Only one can match,
                    // because each compares against a different literal.
                    if (cLine == "<HOSTPC>") LoadHostPC(pINS);
                    // Host PCs and SMTP clients have separate Global arrays. The same DEVICE_ID
                    // can therefore appear in both kinds of section without one overwriting the
                    // other.
                    if (cLine == "<SMTPCLIENT>") LoadSMTPClient(pINS);
                    // DNS, DHCP, HTTP and SMTP servers each have their own Global array, although
                    // SaveToFile bounds all four by MAX_SERVER.
                    if (cLine == "<DNSSERVER>") LoadDNSServer(pINS);
                    if (cLine == "<DHCPSERVER>") LoadDHCPServer(pINS);
                    if (cLine == "<HTTPSERVER>") LoadHTTPServer(pINS);
                    if (cLine == "<SMTPSERVER>") LoadSMTPServer(pINS);
                    if (cLine == "<PROXY>") LoadProxy(pINS);
                    if (cLine == "<GATEWAY>") LoadGateway(pINS);
                    if (cLine == "<TUNNEL>") LoadTunnel(pINS);
                    if (cLine == "<SWITCH>") LoadSwitch(pINS);
                    if (cLine == "<ROUTER>") LoadRouter(pINS);
                    // LoadFirewall tests its key lines with a loop of a different shape. It
                    // likewise returns straight after consuming "</FIREWALL>", so the next read
                    // here lands on the following section's tag.
                    if (cLine == "<FIREWALL>") LoadFirewall(pINS);
                    if (cLine == "<WIRELESSROUTER>") LoadWirelessRouter(pINS);
                    if (cLine == "<WIRELESSWS>") LoadWirelessWS(pINS);
                    if (cLine == "<CABLE>") LoadCable();

                    // Because null never equals "</NETWORK>", this throw is what turns a file
                    // without its closing line into an error instead of an endless loop.
                    cLine = sr.ReadLine() ?? throw new EndOfStreamException();
                }
                // Closing the reader also closes fs on this path.
                sr.Close();
            }
            catch
            {
                // The catch takes every exception type. Devices created before the failing line
                // stay in their Global arrays, and the simulator has already been told about them,
                // so a failed load leaves a partly built layout rather than the previous one.
                MessageBox.Show("Unable to load settings, file may be corrupted");
            }

            // This runs on both paths. On failure sr was never closed, so closing fs here releases
            // the file handle.
            fs.Close();
        }
        
        /// <summary>
        /// Reads one "&lt;HOSTPC&gt;" section. Each key line is followed by exactly one value line,
        /// and keys may come in any order.
        /// </summary>
        private void LoadHostPC(brameTec pINS)
        {
            // cID starts at 0. Any key that appears before DEVICE_ID therefore writes into slot 0,
            // so DEVICE_ID must be the first key in a section.
            int cID = 0;
            // Holds the '|'-split pieces of whichever composite value is being read. Each case
            // that uses it overwrites it first.
            string[] param;

            // The first line after "<HOSTPC>" is read before the loop. A null here matches no
            // case, and the read at the end of the loop then throws.
            string cLine = sr.ReadLine();
            // Each pass handles one key, and a matching case reads the value line after it. For
            // "DEVICE_ID", "3", "DEVICE_ON", "True", "</HOSTPC>", the loop fills slot 3, sets
            // DeviceOn, and stops on the closing tag, leaving the reader just past it for
            // LoadFromFile.
            while( cLine != "</HOSTPC>" )
            {
                // A key with no case does not consume its value line. That value is tested as a
                // key on the next pass and is skipped unless it happens to match a key name.
                switch( cLine )
                {
                    // Convert.ToInt32 returns 0 for a null line and throws FormatException on text
                    // that is not a whole number, including an empty line.
                    case "DEVICE_ID":
                        // A repeated DEVICE_ID replaces the object in that slot with a fresh one,
                        // discarding fields already set on it.
                        cID = System.Convert.ToInt32(sr.ReadLine());
                        // An ID beyond the array's bounds, or a negative one, throws
                        // IndexOutOfRangeException here, which LoadFromFile reports as a corrupt
                        // file.
                        Global.oHostPC[cID] = new HostPC(cID);
                        // The simulator is told about the device as soon as it exists. Fields read
                        // later are set on the same object afterwards.
                        pINS.InitialiseHostPC(cID);
                        break;
                    // Every key after DEVICE_ID is optional. A key missing from the section leaves
                    // that property as the constructor set it.
                    case "DEVICE_ON":
                        // SaveHostPC writes bools through WriteLine, giving "True" or "False".
                        // Convert.ToBoolean accepts these without regard to case, and throws on
                        // anything else.
                        Global.oHostPC[cID].DeviceOn = System.Convert.ToBoolean(sr.ReadLine());
                        break;
                    case "DEVICE_POSITION":
                        // The value is "Left|Top", for example "120|45". Fewer than two fields
                        // throws IndexOutOfRangeException, which the caller's catch reports as a
                        // corrupt file.
                        param = sr.ReadLine().Split('|');
                        // Left is assigned before the second field is parsed. A bad Top value
                        // therefore throws after Left has already changed.
                        Global.oHostPC[cID].Left = System.Convert.ToInt32(param[0]);
                        Global.oHostPC[cID].Top = System.Convert.ToInt32(param[1]);
                        break;
                    case "CABLE_ID":
                        // Only the cable's number is stored here. The CABLE sections that define
                        // the cables themselves come later in the file.
                        Global.oHostPC[cID].CableID = System.Convert.ToInt32(sr.ReadLine());
                        break;
                    case "COMPUTER_NAME":
                        // Names are kept exactly as read. An empty value line gives the empty
                        // string rather than an error.
                        Global.oHostPC[cID].ComputerName = sr.ReadLine(); 
                        break;
                    case "DOMAIN_NAME":
                        Global.oHostPC[cID].DomainName = sr.ReadLine();
                        break;
                    case "MAC_ADDRESS":
                        // The MAC address is kept as the saved text, and nothing here checks its
                        // format.
                        Global.oHostPC[cID].MACAddress = sr.ReadLine();
                        break;
                    case "DHCP_IP_ENABLED":
                        // Like DEVICE_ON, this expects the "True" or "False" text the saver
                        // writes.
                        Global.oHostPC[cID].EnableIPDHCP = System.Convert.ToBoolean(sr.ReadLine());
                        break;
                    case "IP_ADDRESS":
                        // The value is "address|mask". Neither part may contain '|', or the split
                        // shifts the fields.
                        param = sr.ReadLine().Split('|');
                        // An "address|" line passes an empty mask, while a line with no '|' at all
                        // throws on param[1].
                        Global.oHostPC[cID].SetIPAddress(param[0], param[1]);
                        break;
                    case "GATEWAY_ADDRESS":
                        // An empty line stores an empty gateway rather than failing.
                        Global.oHostPC[cID].GatewayAddress = sr.ReadLine();
                        break;
                    case "DHCP_DNS_ENABLED":
                        // The DNS server keys that follow are assigned whatever this flag holds,
                        // so both manual and DHCP-related values load together.
                        Global.oHostPC[cID].EnableDNSDHCP = System.Convert.ToBoolean(sr.ReadLine());
                        break;
                    case "PRIMARY_DNS_SERVER":
                        Global.oHostPC[cID].PrimaryDNS = sr.ReadLine();
                        break;
                    case "SECONDARY_DNS_SERVER":
                        Global.oHostPC[cID].SecondaryDNS = sr.ReadLine();
                        break;
                    case "DHCP_SERVER_IP":
                        Global.oHostPC[cID].DHCPServerIP = sr.ReadLine();
                        break;
                    case "DHCP_LEASE_DATE":
                        // Lease and expiry dates stay as the saved strings, and no date parsing
                        // happens here.
                        Global.oHostPC[cID].DHCPLeaseDate = sr.ReadLine();
                        break;
                    case "DHCP_EXPIRY_DATE":
                        Global.oHostPC[cID].DHCPExpiryDate = sr.ReadLine();
                        break;
                    case "ROUTING_TABLE_ENTRY":
                        // The value is "slot|destination|netmask|gateway|interface". The first
                        // field is the table index it was saved from, so an entry returns to the
                        // same slot rather than being appended.
                        param = sr.ReadLine().Split('|');
                        // param[0] is parsed to the slot index and the other four fields are
                        // passed as text. A line with fewer than five fields throws
                        // IndexOutOfRangeException, and fields beyond the fifth are ignored.
                        Global.oHostPC[cID].AddToRoutingTable(System.Convert.ToInt32(param[0]), param[1], param[2], param[3], param[4]);
                        break;
                }

                // Reaching the end of the file inside a section throws here, so the loop cannot
                // keep reading null forever.
                cLine = sr.ReadLine() ?? throw new EndOfStreamException();
            }
        }

        /// <summary>
        /// Reads one "&lt;SMTPCLIENT&gt;" section. The keys are those of a host PC plus
        /// EMAIL_ADDRESS, and the same DEVICE_ID-first rule applies.
        /// </summary>
        private void LoadSMTPClient(brameTec pINS)
        {
            // Shared by every case below. It changes only when a DEVICE_ID line is read.
            int cID = 0;
            string[] param;

            string cLine = sr.ReadLine();
            while( cLine != "</SMTPCLIENT>" )
            {
                switch (cLine)
                {
                    // The client object is created, and the simulator notified, before any other
                    // field of this section is applied.
                    case "DEVICE_ID":
                        cID = System.Convert.ToInt32(sr.ReadLine());
                        // Replacing the slot drops any client that held this ID before the load,
                        // along with its mailbox.
                        Global.oSMTPClient[cID] = new SMTPClient(cID);
                        // The simulator is given just the ID, after the array slot has been
                        // filled.
                        pINS.InitialiseSMTPClient(cID);
                        break;
                    case "DEVICE_ON":
                        Global.oSMTPClient[cID].DeviceOn = System.Convert.ToBoolean(sr.ReadLine());
                        break;
                    case "DEVICE_POSITION":
                        // Same "Left|Top" layout as for host PCs, so a value with one field throws
                        // on param[1].
                        param = sr.ReadLine().Split('|');
                        Global.oSMTPClient[cID].Left = System.Convert.ToInt32(param[0]);
                        Global.oSMTPClient[cID].Top = System.Convert.ToInt32(param[1]);
                        break;
                    case "CABLE_ID":
                        Global.oSMTPClient[cID].CableID = System.Convert.ToInt32(sr.ReadLine());
                        break;
                    case "COMPUTER_NAME":
                        Global.oSMTPClient[cID].ComputerName = sr.ReadLine(); 
                        break;
                    case "DOMAIN_NAME":
                        Global.oSMTPClient[cID].DomainName = sr.ReadLine();
                        break;
                    case "MAC_ADDRESS":
                        Global.oSMTPClient[cID].MACAddress = sr.ReadLine();
                        break;
                    case "DHCP_IP_ENABLED":
                        Global.oSMTPClient[cID].EnableIPDHCP = System.Convert.ToBoolean(sr.ReadLine());
                        break;
                    case "IP_ADDRESS":
                        param = sr.ReadLine().Split('|');
                        // Address and mask are applied together through SetIPAddress rather than
                        // as two separate properties.
                        Global.oSMTPClient[cID].SetIPAddress(param[0], param[1]);
                        break;
                    case "GATEWAY_ADDRESS":
                        Global.oSMTPClient[cID].GatewayAddress = sr.ReadLine();
                        break;
                    case "DHCP_DNS_ENABLED":
                        Global.oSMTPClient[cID].EnableDNSDHCP = System.Convert.ToBoolean(sr.ReadLine());
                        break;
                    case "PRIMARY_DNS_SERVER":
                        Global.oSMTPClient[cID].PrimaryDNS = sr.ReadLine();
                        break;
                    case "SECONDARY_DNS_SERVER":
                        Global.oSMTPClient[cID].SecondaryDNS = sr.ReadLine();
                        break;
                    case "DHCP_SERVER_IP":
                        Global.oSMTPClient[cID].DHCPServerIP = sr.ReadLine();
                        break;
                    case "DHCP_LEASE_DATE":
                        Global.oSMTPClient[cID].DHCPLeaseDate = sr.ReadLine();
                        break;
                    case "DHCP_EXPIRY_DATE":
                        Global.oSMTPClient[cID].DHCPExpiryDate = sr.ReadLine();
                        break;
                    case "ROUTING_TABLE_ENTRY":
                        param = sr.ReadLine().Split('|');
                        // Client routes use the five-field form without a metric, the same as host
                        // PCs.
                        Global.oSMTPClient[cID].AddToRoutingTable(System.Convert.ToInt32(param[0]), param[1], param[2], param[3], param[4]);
                        break;
                    // The mailbox belongs to the client built at DEVICE_ID, so this key must come
                    // after it like every other key.
                    case "EMAIL_ADDRESS":
                        Global.oSMTPClient[cID].Mailbox.EmailAddress = sr.ReadLine();
                        break;
                }

                cLine = sr.ReadLine() ?? throw new EndOfStreamException();
            }
        }

        /// <summary>
        /// Reads one "&lt;DNSSERVER&gt;" section. SERVER_TYPE must precede DEVICE_ID, because the
        /// type is passed to the constructor and to InitialiseDNSServer. If it comes later, the
        /// server is built with type 0.
        /// </summary>
        private void LoadDNSServer( brameTec pINS )
        {
            int cID = 0;
            // Carries across DEVICE_ID lines. A second DEVICE_ID in the same section with no
            // SERVER_TYPE of its own would reuse the first server's type.
            int cType = 0;
            string[] param;

            string cLine = sr.ReadLine();
            while( cLine != "</DNSSERVER>" )
            {
                switch (cLine)
                {
                    case "SERVER_TYPE":
                        // This only records the type. Nothing is created until DEVICE_ID is read.
                        cType = System.Convert.ToInt32(sr.ReadLine());
                        break;
                    case "DEVICE_ID":
                        cID = System.Convert.ToInt32(sr.ReadLine());
                        // The type is fixed when the server is built. A SERVER_TYPE line that
                        // appears later in the section only affects servers created after it.
                        Global.oDNSServer[cID] = new DNSServer(cID, cType);
                        pINS.InitialiseDNSServer(cID, cType);
                        break;
                    case "DEVICE_ON":
                        // From here the cases follow LoadHostPC, except that a DNS server section
                        // has no DHCP_SERVER_IP, lease or expiry keys.
                        Global.oDNSServer[cID].DeviceOn = System.Convert.ToBoolean(sr.ReadLine());
                        break;
                    case "DEVICE_POSITION":
                        param = sr.ReadLine().Split('|');
                        Global.oDNSServer[cID].Left = System.Convert.ToInt32(param[0]);
                        Global.oDNSServer[cID].Top = System.Convert.ToInt32(param[1]);
                        break;
                    case "CABLE_ID":
                        Global.oDNSServer[cID].CableID = System.Convert.ToInt32(sr.ReadLine());
                        break;
                    case "COMPUTER_NAME":
                        Global.oDNSServer[cID].ComputerName = sr.ReadLine();
                        break;
                    case "DOMAIN_NAME":
                        Global.oDNSServer[cID].DomainName = sr.ReadLine();
                        break;
                    case "MAC_ADDRESS":
                        Global.oDNSServer[cID].MACAddress = sr.ReadLine();
                        break;
                    case "DHCP_IP_ENABLED":
                        Global.oDNSServer[cID].EnableIPDHCP = System.Convert.ToBoolean(sr.ReadLine());
                        break;
                    case "IP_ADDRESS":
                        param = sr.ReadLine().Split('|');
                        Global.oDNSServer[cID].SetIPAddress(param[0], param[1]);
                        break;
                    case "GATEWAY_ADDRESS":
                        Global.oDNSServer[cID].GatewayAddress = sr.ReadLine(); 
                        break;
                    case "DHCP_DNS_ENABLED":
                        Global.oDNSServer[cID].EnableDNSDHCP = System.Convert.ToBoolean(sr.ReadLine());
                        break;
                    case "PRIMARY_DNS_SERVER":
                        Global.oDNSServer[cID].PrimaryDNS = sr.ReadLine();
                        break;
                    case "SECONDARY_DNS_SERVER":
                        Global.oDNSServer[cID].SecondaryDNS = sr.ReadLine();
                        break;
                    case "ROUTING_TABLE_ENTRY":
                        param = sr.ReadLine().Split('|');
                        // Server routes use the five-field form with no metric.
                        Global.oDNSServer[cID].AddToRoutingTable(System.Convert.ToInt32(param[0]), param[1], param[2], param[3], param[4]);
                        break;
                    case "DNS_SERVICE_ENABLED":
                        // Read as a bool in the "True" or "False" form the saver writes.
                        Global.oDNSServer[cID].EnableDNSService = System.Convert.ToBoolean(sr.ReadLine());
                        break;
                    case "ZONE_NAME":
                        // The zone name is stored as text. Each DNS table entry carries its own
                        // zone field as well.
                        Global.oDNSServer[cID].ZoneName = sr.ReadLine();
                        break;
                    case "MASTER_ROLE":
                        Global.oDNSServer[cID].MasterRole = System.Convert.ToBoolean(sr.ReadLine()); 
                        break;
                    case "MASTER_SERVER":
                        // Kept as the saved text. The loader does not check that it names a server
                        // in this file.
                        Global.oDNSServer[cID].MasterServer = sr.ReadLine();
                        break;
                    case "DNS_TABLE_ENTRY":
                        // The value is "name|type|data|zone", matching the order SaveDNSServer
                        // writes. These entries carry no slot index, so they are added in file
                        // order.
                        param = sr.ReadLine().Split('|');
                        // Fields beyond the fourth are dropped, so data containing '|' loses
                        // everything after it.
                        Global.oDNSServer[cID].AddDNSTableEntry(param[0], param[1], param[2], param[3]);
                        break;
                    case "MXRR_TABLE_ENTRY":
                        // The value is "domain|type|priority|host".
                        param = sr.ReadLine().Split('|');
                        // The priority is passed as the text it was saved as, and is not parsed to
                        // a number here.
                        Global.oDNSServer[cID].AddMXTableEntry(param[0], param[1], param[2], param[3]); 
                        break;
                }

                cLine = sr.ReadLine() ?? throw new EndOfStreamException();
            }
        }

        /// <summary>
        /// Reads one "&lt;DHCPSERVER&gt;" section. As with the DNS server, SERVER_TYPE has to come
        /// before DEVICE_ID to reach the constructor.
        /// </summary>
        private void LoadDHCPServer( brameTec pINS )
        {
            int cID = 0;
            int cType = 0;
            string[] param;

            string cLine = sr.ReadLine();
            while( cLine != "</DHCPSERVER>" )
            {
                switch (cLine)
                {
                    case "SERVER_TYPE":
                        // Recorded only. It is used by the next DEVICE_ID line.
                        cType = System.Convert.ToInt32(sr.ReadLine());
                        break;
                    case "DEVICE_ID":
                        cID = System.Convert.ToInt32(sr.ReadLine());
                        // A DHCP server and a DNS server with the same ID are separate objects in
                        // separate arrays.
                        Global.oDHCPServer[cID] = new DHCPServer(cID, cType);
                        pINS.InitialiseDHCPServer(cID, cType);
                        break;
                    case "DEVICE_ON":
                        Global.oDHCPServer[cID].DeviceOn = System.Convert.ToBoolean(sr.ReadLine());
                        break;
                    case "DEVICE_POSITION":
                        param = sr.ReadLine().Split('|');
                        Global.oDHCPServer[cID].Left = System.Convert.ToInt32(param[0]);
                        Global.oDHCPServer[cID].Top = System.Convert.ToInt32(param[1]);
                        break;
                    case "CABLE_ID":
                        Global.oDHCPServer[cID].CableID = System.Convert.ToInt32(sr.ReadLine());
                        break;
                    case "COMPUTER_NAME":
                        Global.oDHCPServer[cID].ComputerName = sr.ReadLine();
                        break;
                    case "DOMAIN_NAME":
                        Global.oDHCPServer[cID].DomainName = sr.ReadLine();
                        break;
                    case "MAC_ADDRESS":
                        Global.oDHCPServer[cID].MACAddress = sr.ReadLine();
                        break;
                    case "DHCP_IP_ENABLED":
                        Global.oDHCPServer[cID].EnableIPDHCP = System.Convert.ToBoolean(sr.ReadLine());
                        break;
                    case "IP_ADDRESS":
                        param = sr.ReadLine().Split('|');
                        Global.oDHCPServer[cID].SetIPAddress(param[0], param[1]);
                        break;
                    case "GATEWAY_ADDRESS":
                        Global.oDHCPServer[cID].GatewayAddress = sr.ReadLine(); 
                        break;
                    case "DHCP_DNS_ENABLED":
                        Global.oDHCPServer[cID].EnableDNSDHCP = System.Convert.ToBoolean(sr.ReadLine());
                        break;
                    case "PRIMARY_DNS_SERVER":
                        Global.oDHCPServer[cID].PrimaryDNS = sr.ReadLine();
                        break;
                    case "SECONDARY_DNS_SERVER":
                        Global.oDHCPServer[cID].SecondaryDNS = sr.ReadLine();
                        break;
                    case "ROUTING_TABLE_ENTRY":
                        param = sr.ReadLine().Split('|');
                        Global.oDHCPServer[cID].AddToRoutingTable(System.Convert.ToInt32(param[0]), param[1], param[2], param[3], param[4]);
                        break;
                    case "MASTER_ROLE":
                        // This key updates the DNS server array at the same index, not the DHCP
                        // server. SaveDHCPServer never writes this key.
                        Global.oDNSServer[cID].MasterRole = System.Convert.ToBoolean(sr.ReadLine()); 
                        break;
                    case "DHCP_SERVICE_ENABLED":
                        // Read as a bool. The pool settings that follow are stored whether or not
                        // the service is enabled.
                        Global.oDHCPServer[cID].EnableDHCPService = System.Convert.ToBoolean(sr.ReadLine());
                        break;
                    case "DHCP_START_IP":
                        // The pool bounds are stored as text. Nothing here checks that the start
                        // comes before the end or lies inside DHCP_SUBNET.
                        Global.oDHCPServer[cID].DHCPStartIP = sr.ReadLine(); 
                        break;
                    case "DHCP_END_IP":
                        Global.oDHCPServer[cID].DHCPEndIP = sr.ReadLine();
                        break;
                    case "DHCP_SUBNET":
                        Global.oDHCPServer[cID].DHCPSubnet = sr.ReadLine();
                        break;
                    case "DHCP_GATEWAY":
                        Global.oDHCPServer[cID].DHCPGateway = sr.ReadLine();
                        break;
                    case "DHCP_PRIMARY_DNS":
                        Global.oDHCPServer[cID].DHCPPrimaryDNS = sr.ReadLine();
                        break;
                    case "DHCP_SECONDARY_DNS":
                        Global.oDHCPServer[cID].DHCPSecondaryDNS = sr.ReadLine();
                        break;
                    case "DHCP_DOMAIN_NAME":
                        Global.oDHCPServer[cID].DHCPDomainName = sr.ReadLine();
                        break;
                    case "DHCP_RESERVE_TABLE":
                        // The value is "name|ip|mac".
                        param = sr.ReadLine().Split('|');
                        // Each reserve line becomes one AddReserveTableEntry call in file order.
                        // No slot index is saved for these entries.
                        Global.oDHCPServer[cID].AddReserveTableEntry(param[0], param[1], param[2]);
                        break;
                    case "DHCP_LEASE_TABLE":
                        // The value is "ip|mac|lease date|expiry". The dates are kept as the
                        // strings that were saved, so their format is whatever the lease table
                        // produced.
                        param = sr.ReadLine().Split('|');
                        Global.oDHCPServer[cID].AddLeaseTableEntry(param[0], param[1], param[2], param[3]);
                        break;
                }

                cLine = sr.ReadLine() ?? throw new EndOfStreamException();
            }
        }

        /// <summary>
        /// Reads one "&lt;HTTPSERVER&gt;" section. SERVER_TYPE must come before DEVICE_ID.
        /// </summary>
        private void LoadHTTPServer(brameTec pINS)
        {
            int cID = 0;
            int cType = 0;
            string[] param;

            string cLine = sr.ReadLine();
            while( cLine != "</HTTPSERVER>" )
            {
                switch (cLine)
                {
                    case "SERVER_TYPE":
                        // Only the next DEVICE_ID uses this value.
                        cType = System.Convert.ToInt32(sr.ReadLine());
                        break;
                    case "DEVICE_ID":
                        cID = System.Convert.ToInt32(sr.ReadLine());
                        Global.oHTTPServer[cID] = new HTTPServer(cID, cType);
                        pINS.InitialiseHTTPServer(cID, cType);
                        break;
                    case "DEVICE_ON":
                        Global.oHTTPServer[cID].DeviceOn = System.Convert.ToBoolean(sr.ReadLine());
                        break;
                    case "DEVICE_POSITION":
                        param = sr.ReadLine().Split('|');
                        Global.oHTTPServer[cID].Left = System.Convert.ToInt32(param[0]);
                        Global.oHTTPServer[cID].Top = System.Convert.ToInt32(param[1]);
                        break;
                    case "CABLE_ID":
                        Global.oHTTPServer[cID].CableID = System.Convert.ToInt32(sr.ReadLine());
                        break;
                    case "COMPUTER_NAME":
                        Global.oHTTPServer[cID].ComputerName = sr.ReadLine();
                        break;
                    case "DOMAIN_NAME":
                        Global.oHTTPServer[cID].DomainName = sr.ReadLine();
                        break;
                    case "MAC_ADDRESS":
                        Global.oHTTPServer[cID].MACAddress = sr.ReadLine();
                        break;
                    case "DHCP_IP_ENABLED":
                        Global.oHTTPServer[cID].EnableIPDHCP = System.Convert.ToBoolean(sr.ReadLine());
                        break;
                    case "IP_ADDRESS":
                        param = sr.ReadLine().Split('|');
                        Global.oHTTPServer[cID].SetIPAddress(param[0], param[1]);
                        break;
                    case "GATEWAY_ADDRESS":
                        Global.oHTTPServer[cID].GatewayAddress = sr.ReadLine(); 
                        break;
                    case "DHCP_DNS_ENABLED":
                        Global.oHTTPServer[cID].EnableDNSDHCP = System.Convert.ToBoolean(sr.ReadLine());
                        break;
                    case "PRIMARY_DNS_SERVER":
                        Global.oHTTPServer[cID].PrimaryDNS = sr.ReadLine();
                        break;
                    case "SECONDARY_DNS_SERVER":
                        Global.oHTTPServer[cID].SecondaryDNS = sr.ReadLine();
                        break;
                    case "ROUTING_TABLE_ENTRY":
                        param = sr.ReadLine().Split('|');
                        Global.oHTTPServer[cID].AddToRoutingTable(System.Convert.ToInt32(param[0]), param[1], param[2], param[3], param[4]);
                        break;
                    case "WEBSITES_TABLE_ENTRY":
                        // The value is "name|type|data". Content containing '|' would split into
                        // extra fields, and only the first three are kept.
                        param = sr.ReadLine().Split('|');
                        // Website entries are added in file order, with no slot index.
                        Global.oHTTPServer[cID].AddWebsitesTableEntry(param[0], param[1], param[2]);
                        break;
                }

                cLine = sr.ReadLine() ?? throw new EndOfStreamException();
            }
        }

        /// <summary>
        /// Reads one "&lt;SMTPSERVER&gt;" section. SERVER_TYPE must come before DEVICE_ID.
        /// </summary>
        private void LoadSMTPServer(brameTec pINS)
        {
            int cID = 0;
            int cType = 0;
            string[] param;

            string cLine = sr.ReadLine();
            while( cLine != "</SMTPSERVER>" )
            {
                switch (cLine)
                {
                    case "SERVER_TYPE":
                        cType = System.Convert.ToInt32(sr.ReadLine());
                        break;
                    case "DEVICE_ID":
                        cID = System.Convert.ToInt32(sr.ReadLine());
                        // Replacing the slot drops any SMTP server that held this ID before the
                        // load, along with its mailbox table.
                        Global.oSMTPServer[cID] = new SMTPServer(cID, cType);
                        pINS.InitialiseSMTPServer(cID, cType);
                        break;
                    case "DEVICE_ON":
                        Global.oSMTPServer[cID].DeviceOn = System.Convert.ToBoolean(sr.ReadLine());
                        break;
                    case "DEVICE_POSITION":
                        param = sr.ReadLine().Split('|');
                        Global.oSMTPServer[cID].Left = System.Convert.ToInt32(param[0]);
                        Global.oSMTPServer[cID].Top = System.Convert.ToInt32(param[1]);
                        break;
                    case "CABLE_ID":
                        Global.oSMTPServer[cID].CableID = System.Convert.ToInt32(sr.ReadLine());
                        break;
                    case "COMPUTER_NAME":
                        Global.oSMTPServer[cID].ComputerName = sr.ReadLine();
                        break;
                    case "DOMAIN_NAME":
                        Global.oSMTPServer[cID].DomainName = sr.ReadLine();
                        break;
                    case "MAC_ADDRESS":
                        Global.oSMTPServer[cID].MACAddress = sr.ReadLine();
                        break;
                    case "DHCP_IP_ENABLED":
                        Global.oSMTPServer[cID].EnableIPDHCP = System.Convert.ToBoolean(sr.ReadLine());
                        break;
                    case "IP_ADDRESS":
                        param = sr.ReadLine().Split('|');
                        Global.oSMTPServer[cID].SetIPAddress(param[0], param[1]);
                        break;
                    case "GATEWAY_ADDRESS":
                        Global.oSMTPServer[cID].GatewayAddress = sr.ReadLine(); 
                        break;
                    case "DHCP_DNS_ENABLED":
                        Global.oSMTPServer[cID].EnableDNSDHCP = System.Convert.ToBoolean(sr.ReadLine());
                        break;
                    case "PRIMARY_DNS_SERVER":
                        Global.oSMTPServer[cID].PrimaryDNS = sr.ReadLine();
                        break;
                    case "SECONDARY_DNS_SERVER":
                        Global.oSMTPServer[cID].SecondaryDNS = sr.ReadLine();
                        break;
                    case "ROUTING_TABLE_ENTRY":
                        param = sr.ReadLine().Split('|');
                        Global.oSMTPServer[cID].AddToRoutingTable(System.Convert.ToInt32(param[0]), param[1], param[2], param[3], param[4]);
                        break;
                    case "MAILBOXES_TABLE_ENTRY":
                        // The value is "name|address".
                        param = sr.ReadLine().Split('|');
                        // Two fields are expected. An address containing '|' keeps only the text
                        // up to the next '|'.
                        Global.oSMTPServer[cID].AddMailboxTableEntry(param[0], param[1]);
                        break;
                }

                cLine = sr.ReadLine() ?? throw new EndOfStreamException();
            }
        }

        /// <summary>
        /// Reads one "&lt;PROXY&gt;" section. INTERMEDIARY_TYPE plays the role SERVER_TYPE plays
        /// for servers, and must come before DEVICE_ID.
        /// </summary>
        private void LoadProxy(brameTec pINS)
        {
            int cID = 0;
            int cType = 0;
            string[] param;

            string cLine = sr.ReadLine();
            while( cLine != "</PROXY>" )
            {
                switch (cLine)
                {
                    case "INTERMEDIARY_TYPE":
                        cType = System.Convert.ToInt32(sr.ReadLine());
                        break;
                    case "DEVICE_ID":
                        cID = System.Convert.ToInt32(sr.ReadLine());
                        // Proxies, gateways and tunnels each have their own array, so a proxy and
                        // a gateway with the same ID do not collide.
                        Global.oHTTPIntermediaryProxy[cID] = new HTTPIntermediaryProxy(cID, cType);
                        pINS.InitialiseHTTPProxy(cID, cType);
                        break;
                    case "DEVICE_ON":
                        Global.oHTTPIntermediaryProxy[cID].DeviceOn = System.Convert.ToBoolean(sr.ReadLine());
                        break;
                    case "DEVICE_POSITION":
                        param = sr.ReadLine().Split('|');
                        Global.oHTTPIntermediaryProxy[cID].Left = System.Convert.ToInt32(param[0]);
                        Global.oHTTPIntermediaryProxy[cID].Top = System.Convert.ToInt32(param[1]);
                        break;
                    case "CABLE_ID":
                        Global.oHTTPIntermediaryProxy[cID].CableID = System.Convert.ToInt32(sr.ReadLine());
                        break;
                    case "COMPUTER_NAME":
                        Global.oHTTPIntermediaryProxy[cID].ComputerName = sr.ReadLine();
                        break;
                    case "DOMAIN_NAME":
                        Global.oHTTPIntermediaryProxy[cID].DomainName = sr.ReadLine();
                        break;
                    case "MAC_ADDRESS":
                        Global.oHTTPIntermediaryProxy[cID].MACAddress = sr.ReadLine();
                        break;
                    case "DHCP_IP_ENABLED":
                        Global.oHTTPIntermediaryProxy[cID].EnableIPDHCP = System.Convert.ToBoolean(sr.ReadLine());
                        break;
                    case "IP_ADDRESS":
                        param = sr.ReadLine().Split('|');
                        Global.oHTTPIntermediaryProxy[cID].SetIPAddress(param[0], param[1]);
                        break;
                    case "GATEWAY_ADDRESS":
                        Global.oHTTPIntermediaryProxy[cID].GatewayAddress = sr.ReadLine();
                        break;
                    case "DHCP_DNS_ENABLED":
                        Global.oHTTPIntermediaryProxy[cID].EnableDNSDHCP = System.Convert.ToBoolean(sr.ReadLine());
                        break;
                    case "PRIMARY_DNS_SERVER":
                        Global.oHTTPIntermediaryProxy[cID].PrimaryDNS = sr.ReadLine();
                        break;
                    case "SECONDARY_DNS_SERVER":
                        Global.oHTTPIntermediaryProxy[cID].SecondaryDNS = sr.ReadLine();
                        break;
                    case "ROUTING_TABLE_ENTRY":
                        param = sr.ReadLine().Split('|');
                        Global.oHTTPIntermediaryProxy[cID].AddToRoutingTable(System.Convert.ToInt32(param[0]), param[1], param[2], param[3], param[4]);
                        break;
                    case "ORIGIN_SERVER_IP":
                        // Stored as text. Nothing checks that it names a server loaded from this
                        // file.
                        Global.oHTTPIntermediaryProxy[cID].OriginServerIP = sr.ReadLine();
                        break;
                    case "CACHE_ENABLED":
                        // This sets only the flag. Cached entries in CACHE_TABLE_ENTRY lines load
                        // whether the cache is enabled or not.
                        Global.oHTTPIntermediaryProxy[cID].EnableCache = System.Convert.ToBoolean(sr.ReadLine());  
                        break;
                    case "CACHE_TABLE_ENTRY":
                        // The value is "type|data|date-time", matching SaveProxy. Cache entries
                        // carry no slot index and are added in file order.
                        param = sr.ReadLine().Split('|');
                        Global.oHTTPIntermediaryProxy[cID].AddCacheTableEntry(param[0], param[1], param[2]);
                        break;
                }

                cLine = sr.ReadLine() ?? throw new EndOfStreamException();
            }
        }

        /// <summary>
        /// Reads one "&lt;GATEWAY&gt;" section. It has the same layout and ordering rule as the
        /// proxy section.
        /// </summary>
        private void LoadGateway(brameTec pINS)
        {
            int cID = 0;
            int cType = 0;
            string[] param;

            string cLine = sr.ReadLine();
            while( cLine != "</GATEWAY>" )
            {
                switch (cLine)
                {
                    case "INTERMEDIARY_TYPE":
                        cType = System.Convert.ToInt32(sr.ReadLine());
                        break;
                    case "DEVICE_ID":
                        cID = System.Convert.ToInt32(sr.ReadLine());
                        // This fills Global.oHTTPIntermediaryGateway only. The proxy and tunnel
                        // arrays are left untouched.
                        Global.oHTTPIntermediaryGateway[cID] = new HTTPIntermediaryGateway(cID, cType);
                        pINS.InitialiseHTTPGateway(cID, cType);
                        break;
                    case "DEVICE_ON":
                        Global.oHTTPIntermediaryGateway[cID].DeviceOn = System.Convert.ToBoolean(sr.ReadLine());
                        break;
                    case "DEVICE_POSITION":
                        param = sr.ReadLine().Split('|');
                        Global.oHTTPIntermediaryGateway[cID].Left = System.Convert.ToInt32(param[0]);
                        Global.oHTTPIntermediaryGateway[cID].Top = System.Convert.ToInt32(param[1]);
                        break;
                    case "CABLE_ID":
                        Global.oHTTPIntermediaryGateway[cID].CableID = System.Convert.ToInt32(sr.ReadLine());
                        break;
                    case "COMPUTER_NAME":
                        Global.oHTTPIntermediaryGateway[cID].ComputerName = sr.ReadLine();
                        break;
                    case "DOMAIN_NAME":
                        Global.oHTTPIntermediaryGateway[cID].DomainName = sr.ReadLine();
                        break;
                    case "MAC_ADDRESS":
                        Global.oHTTPIntermediaryGateway[cID].MACAddress = sr.ReadLine();
                        break;
                    case "DHCP_IP_ENABLED":
                        Global.oHTTPIntermediaryGateway[cID].EnableIPDHCP = System.Convert.ToBoolean(sr.ReadLine());
                        break;
                    case "IP_ADDRESS":
                        param = sr.ReadLine().Split('|');
                        Global.oHTTPIntermediaryGateway[cID].SetIPAddress(param[0], param[1]);
                        break;
                    case "GATEWAY_ADDRESS":
                        Global.oHTTPIntermediaryGateway[cID].GatewayAddress = sr.ReadLine();
                        break;
                    case "DHCP_DNS_ENABLED":
                        Global.oHTTPIntermediaryGateway[cID].EnableDNSDHCP = System.Convert.ToBoolean(sr.ReadLine());
                        break;
                    case "PRIMARY_DNS_SERVER":
                        Global.oHTTPIntermediaryGateway[cID].PrimaryDNS = sr.ReadLine();
                        break;
                    case "SECONDARY_DNS_SERVER":
                        Global.oHTTPIntermediaryGateway[cID].SecondaryDNS = sr.ReadLine();
                        break;
                    case "ROUTING_TABLE_ENTRY":
                        param = sr.ReadLine().Split('|');
                        Global.oHTTPIntermediaryGateway[cID].AddToRoutingTable(System.Convert.ToInt32(param[0]), param[1], param[2], param[3], param[4]);
                        break;
                    case "ORIGIN_SERVER_IP":
                        Global.oHTTPIntermediaryGateway[cID].OriginServerIP = sr.ReadLine();
                        break;
                    case "CACHE_ENABLED":
                        Global.oHTTPIntermediaryGateway[cID].EnableCache = System.Convert.ToBoolean(sr.ReadLine());  
                        break;
                    case "CACHE_TABLE_ENTRY":
                        param = sr.ReadLine().Split('|');
                        // Same "type|data|date-time" layout as proxy cache lines. A date-time
                        // containing '|' would be cut off at that character.
                        Global.oHTTPIntermediaryGateway[cID].AddCacheTableEntry(param[0], param[1], param[2]);
                        break;
                }

                cLine = sr.ReadLine() ?? throw new EndOfStreamException();
            }
        }
        
        /// <summary>
        /// Reads one "&lt;TUNNEL&gt;" section. It has the same layout and ordering rule as the
        /// proxy section.
        /// </summary>
        private void LoadTunnel(brameTec pINS)
        {
            int cID = 0;
            int cType = 0;
            string[] param;

            string cLine = sr.ReadLine();
            while( cLine != "</TUNNEL>" )
            {
                switch (cLine)
                {
                    case "INTERMEDIARY_TYPE":
                        cType = System.Convert.ToInt32(sr.ReadLine());
                        break;
                    case "DEVICE_ID":
                        cID = System.Convert.ToInt32(sr.ReadLine());
                        // Same creation step as for the proxy and gateway, but against the tunnel
                        // array.
                        Global.oHTTPIntermediaryTunnel[cID] = new HTTPIntermediaryTunnel(cID, cType);
                        pINS.InitialiseHTTPTunnel(cID, cType);
                        break;
                    case "DEVICE_ON":
                        Global.oHTTPIntermediaryTunnel[cID].DeviceOn = System.Convert.ToBoolean(sr.ReadLine());
                        break;
                    case "DEVICE_POSITION":
                        param = sr.ReadLine().Split('|');
                        Global.oHTTPIntermediaryTunnel[cID].Left = System.Convert.ToInt32(param[0]);
                        Global.oHTTPIntermediaryTunnel[cID].Top = System.Convert.ToInt32(param[1]);
                        break;
                    case "CABLE_ID":
                        Global.oHTTPIntermediaryTunnel[cID].CableID = System.Convert.ToInt32(sr.ReadLine());
                        break;
                    case "COMPUTER_NAME":
                        Global.oHTTPIntermediaryTunnel[cID].ComputerName = sr.ReadLine();
                        break;
                    case "DOMAIN_NAME":
                        Global.oHTTPIntermediaryTunnel[cID].DomainName = sr.ReadLine();
                        break;
                    case "MAC_ADDRESS":
                        Global.oHTTPIntermediaryTunnel[cID].MACAddress = sr.ReadLine();
                        break;
                    case "DHCP_IP_ENABLED":
                        Global.oHTTPIntermediaryTunnel[cID].EnableIPDHCP = System.Convert.ToBoolean(sr.ReadLine());
                        break;
                    case "IP_ADDRESS":
                        param = sr.ReadLine().Split('|');
                        Global.oHTTPIntermediaryTunnel[cID].SetIPAddress(param[0], param[1]);
                        break;
                    case "GATEWAY_ADDRESS":
                        Global.oHTTPIntermediaryTunnel[cID].GatewayAddress = sr.ReadLine();
                        break;
                    case "DHCP_DNS_ENABLED":
                        Global.oHTTPIntermediaryTunnel[cID].EnableDNSDHCP = System.Convert.ToBoolean(sr.ReadLine());
                        break;
                    case "PRIMARY_DNS_SERVER":
                        Global.oHTTPIntermediaryTunnel[cID].PrimaryDNS = sr.ReadLine();
                        break;
                    case "SECONDARY_DNS_SERVER":
                        Global.oHTTPIntermediaryTunnel[cID].SecondaryDNS = sr.ReadLine(); 
                        break;
                    case "ROUTING_TABLE_ENTRY":
                        param = sr.ReadLine().Split('|');
                        Global.oHTTPIntermediaryTunnel[cID].AddToRoutingTable(System.Convert.ToInt32(param[0]), param[1], param[2], param[3], param[4]);
                        break;
                    // SaveTunnel does not write ORIGIN_SERVER_IP. This case only acts on files
                    // where the key is present.
                    case "ORIGIN_SERVER_IP":
                        Global.oHTTPIntermediaryTunnel[cID].OriginServerIP = sr.ReadLine();
                        break;
                    case "CACHE_ENABLED":
                        Global.oHTTPIntermediaryTunnel[cID].EnableCache = System.Convert.ToBoolean(sr.ReadLine());  
                        break;
                    case "CACHE_TABLE_ENTRY":
                        param = sr.ReadLine().Split('|');
                        // Tunnel cache entries are appended in file order.
                        Global.oHTTPIntermediaryTunnel[cID].AddCacheTableEntry(param[0], param[1], param[2]);
                        break;
                }

                cLine = sr.ReadLine() ?? throw new EndOfStreamException();
            }
        }

        /// <summary>
        /// Reads one "&lt;SWITCH&gt;" section. Port tags from 8 up, written when the advance
        /// options give a switch more ports, are read by the default case.
        /// </summary>
        private void LoadSwitch(brameTec pINS)
        {
            int cID = 0;
            string[] param;

            string cLine = sr.ReadLine();
            while( cLine != "</SWITCH>" )
            {
                switch (cLine)
                {
                    case "DEVICE_ID":
                        cID = System.Convert.ToInt32(sr.ReadLine());
                        // The file does not declare how many ports a switch has. The PORT lines
                        // below only assign cable IDs to port numbers.
                        Global.oSwitch[cID] = new Switch(cID);
                        pINS.InitialiseSwitch(cID);
                        break;
                    case "DEVICE_ON":
                        Global.oSwitch[cID].DeviceOn = System.Convert.ToBoolean(sr.ReadLine());
                        break;
                    case "DEVICE_POSITION":
                        param = sr.ReadLine().Split('|');
                        Global.oSwitch[cID].Left = System.Convert.ToInt32(param[0]);
                        Global.oSwitch[cID].Top = System.Convert.ToInt32(param[1]);
                        break;
                    case "PORT_0_CABLE_ID":
                        // Ports 0 to 7 have fixed cases. Any other port number goes through the
                        // default case below.
                        Global.oSwitch[cID].SetCableID(0, System.Convert.ToInt32(sr.ReadLine()));
                        break;
                    case "PORT_1_CABLE_ID":
                        Global.oSwitch[cID].SetCableID(1, System.Convert.ToInt32(sr.ReadLine()));
                        break;
                    case "PORT_2_CABLE_ID":
                        Global.oSwitch[cID].SetCableID(2, System.Convert.ToInt32(sr.ReadLine()));
                        break;
                    case "PORT_3_CABLE_ID":
                        Global.oSwitch[cID].SetCableID(3, System.Convert.ToInt32(sr.ReadLine()));
                        break;
                    case "PORT_4_CABLE_ID":
                        Global.oSwitch[cID].SetCableID(4, System.Convert.ToInt32(sr.ReadLine()));
                        break;
                    case "PORT_5_CABLE_ID":
                        Global.oSwitch[cID].SetCableID(5, System.Convert.ToInt32(sr.ReadLine()));
                        break;
                    case "PORT_6_CABLE_ID":
                        Global.oSwitch[cID].SetCableID(6, System.Convert.ToInt32(sr.ReadLine()));
                        break;
                    case "PORT_7_CABLE_ID":
                        Global.oSwitch[cID].SetCableID(7, System.Convert.ToInt32(sr.ReadLine()));
                        break;
                    // For "PORT_12_CABLE_ID", which is 16 characters long, the length is 16 - 14 =
                    // 2 and Substring(5, 2) gives "12". "PORT__CABLE_ID" leaves an empty number
                    // and throws FormatException, and the 13-character "PORT_CABLE_ID" gives a
                    // negative length and throws ArgumentOutOfRangeException; both end the load
                    // with the corrupt-file message. Keys that do not fit the pattern are skipped
                    // without reading a value line.
                    default:
                        // "PORT_n_CABLE_ID" for n from 8 up: "PORT_" is 5 characters, "_CABLE_ID" 9.
                        if (cLine.StartsWith("PORT_") && cLine.EndsWith("_CABLE_ID"))
                            Global.oSwitch[cID].SetCableID(System.Convert.ToInt32(cLine.Substring(5, cLine.Length - 14)), System.Convert.ToInt32(sr.ReadLine()));
                        break;
                }

                cLine = sr.ReadLine() ?? throw new EndOfStreamException();
            }
        }

        /// <summary>
        /// Reads one "&lt;ROUTER&gt;" section. Port tags 0 to 2 are recognised, each with a cable,
        /// a MAC address and an "address|mask" line.
        /// </summary>
        private void LoadRouter(brameTec pINS)
        {
            int cID = 0;
            string[] param;

            string cLine = sr.ReadLine();
            while( cLine != "</ROUTER>" )
            {
                // Port tags from 3 up match no case. Their value lines are then tested as keys
                // and, matching none, are skipped as well.
                switch (cLine)
                {
                    case "DEVICE_ID":
                        cID = System.Convert.ToInt32(sr.ReadLine());
                        // A new Router replaces any router already in that slot.
                        Global.oRouter[cID] = new Router(cID);
                        pINS.InitialiseRouter(cID);
                        break;
                    case "DEVICE_ON":
                        Global.oRouter[cID].DeviceOn = System.Convert.ToBoolean(sr.ReadLine());
                        break;
                    case "DEVICE_POSITION":
                        param = sr.ReadLine().Split('|');
                        Global.oRouter[cID].Left = System.Convert.ToInt32(param[0]);
                        Global.oRouter[cID].Top = System.Convert.ToInt32(param[1]);
                        break;
                    case "ROUTER_TYPE":
                        // The router type is stored as the enum's integer value, which SaveRouter
                        // writes with an (int) cast. Reordering the enum members changes how
                        // existing files load.
                        Global.oRouter[cID].RouterType = (Global.RouterType)System.Convert.ToInt32(sr.ReadLine());
                        break;
                    case "PRIMARY_DNS_SERVER":
                        // Routers have DNS server keys but no device-level IP_ADDRESS key. Their
                        // addresses are set per port.
                        Global.oRouter[cID].PrimaryDNS = sr.ReadLine();
                        break;
                    case "SECONDARY_DNS_SERVER":
                        Global.oRouter[cID].SecondaryDNS = sr.ReadLine();
                        break;
                    case "PORT_0_CABLE_ID":
                        // Port[n] must already exist on the new Router. These lines rely on the
                        // constructor creating the port objects.
                        Global.oRouter[cID].Port[0].CableID = System.Convert.ToInt32(sr.ReadLine());
                        break;
                    case "PORT_0_MAC_ADDRESS":
                        // The MAC is set directly on the port object, while the address below goes
                        // through SetIPAddress with the port number.
                        Global.oRouter[cID].Port[0].MACAddress = sr.ReadLine();
                        break;
                    case "PORT_0_IP_ADDRESS":
                        param = sr.ReadLine().Split('|');
                        // Port 0 gets the address and mask from its "address|mask" line.
                        Global.oRouter[cID].SetIPAddress(0, param[0], param[1]);
                        break;
                    case "PORT_1_CABLE_ID":
                        Global.oRouter[cID].Port[1].CableID = System.Convert.ToInt32(sr.ReadLine());
                        break;
                    case "PORT_1_MAC_ADDRESS":
                        Global.oRouter[cID].Port[1].MACAddress = sr.ReadLine();
                        break;
                    case "PORT_1_IP_ADDRESS":
                        param = sr.ReadLine().Split('|');
                        Global.oRouter[cID].SetIPAddress(1, param[0], param[1]);
                        break;
                    case "PORT_2_CABLE_ID":
                        Global.oRouter[cID].Port[2].CableID = System.Convert.ToInt32(sr.ReadLine());
                        break;
                    case "PORT_2_MAC_ADDRESS":
                        Global.oRouter[cID].Port[2].MACAddress = sr.ReadLine();
                        break;
                    case "PORT_2_IP_ADDRESS":
                        param = sr.ReadLine().Split('|');
                        Global.oRouter[cID].SetIPAddress(2, param[0], param[1]);
                        break;
                    case "ROUTING_TABLE_ENTRY":
                        param = sr.ReadLine().Split('|');
                        // Router routes carry a sixth field, the metric, which is parsed as an
                        // integer. A five-field host-style line throws IndexOutOfRangeException
                        // here.
                        Global.oRouter[cID].AddToRoutingTable(System.Convert.ToInt32(param[0]), param[1], param[2], param[3], param[4], System.Convert.ToInt32(param[5]));
                        break;
                }

                cLine = sr.ReadLine() ?? throw new EndOfStreamException();
            }
        }

        /// <summary>
        /// Reads one "&lt;WIRELESSROUTER&gt;" section. WEP and WPA keys appear only when
        /// SaveWirelessRouter wrote them for the matching security mode.
        /// </summary>
        private void LoadWirelessRouter(brameTec pINS)
        {
            int cID = 0;
            string[] param;

            string cLine = sr.ReadLine();
            while (cLine != "</WIRELESSROUTER>")
            {
                switch (cLine)
                {
                    case "DEVICE_ID":
                        cID = System.Convert.ToInt32(sr.ReadLine());
                        // A new object replaces any wireless router already in that slot.
                        Global.oWirelessRouter[cID] = new WirelessRouter(cID);
                        pINS.InitialiseWirelessRouter(cID);
                        break;
                    case "DEVICE_ON":
                        Global.oWirelessRouter[cID].DeviceOn = System.Convert.ToBoolean(sr.ReadLine());
                        break;
                    case "DEVICE_POSITION":
                        param = sr.ReadLine().Split('|');
                        Global.oWirelessRouter[cID].Left = System.Convert.ToInt32(param[0]);
                        Global.oWirelessRouter[cID].Top = System.Convert.ToInt32(param[1]);
                        break;
                    case "ROUTER_NAME":
                        // The wireless router's name uses the ROUTER_NAME key, not COMPUTER_NAME.
                        Global.oWirelessRouter[cID].Name = sr.ReadLine();
                        break;
                    case "DOMAIN_NAME":
                        Global.oWirelessRouter[cID].DomainName = sr.ReadLine();
                        break;
                    case "MAC_ADDRESS":
                        Global.oWirelessRouter[cID].MACAddress = sr.ReadLine();
                        break;
                    case "IP_ADDRESS":
                        param = sr.ReadLine().Split('|');
                        // The wireless router section has a single IP_ADDRESS key with no port
                        // number, unlike the per-port addresses of a wired router.
                        Global.oWirelessRouter[cID].SetIPAddress(param[0], param[1]);
                        break;
                    case "DHCP_SERVICE_ENABLED":
                        Global.oWirelessRouter[cID].EnableDHCPService = System.Convert.ToBoolean(sr.ReadLine());
                        break;
                    case "DHCP_START_IP":
                        Global.oWirelessRouter[cID].DHCPStartIP = sr.ReadLine();
                        break;
                    case "DHCP_END_IP":
                        Global.oWirelessRouter[cID].DHCPEndIP = sr.ReadLine();
                        break;
                    case "DHCP_SUBNET":
                        Global.oWirelessRouter[cID].DHCPSubnet = sr.ReadLine();
                        break;
                    case "DHCP_GATEWAY":
                        Global.oWirelessRouter[cID].DHCPGateway = sr.ReadLine();
                        break;
                    case "DHCP_PRIMARY_DNS":
                        Global.oWirelessRouter[cID].DHCPPrimaryDNS = sr.ReadLine();
                        break;
                    case "DHCP_SECONDARY_DNS":
                        Global.oWirelessRouter[cID].DHCPSecondaryDNS = sr.ReadLine();
                        break;
                    case "DHCP_DOMAIN_NAME":
                        Global.oWirelessRouter[cID].DHCPDomainName = sr.ReadLine();
                        break;
                    case "DHCP_LEASE_TABLE":
                        param = sr.ReadLine().Split('|');
                        // Lease lines use the same four-field layout as the DHCP server's.
                        Global.oWirelessRouter[cID].AddLeaseTableEntry(param[0], param[1], param[2], param[3]);
                        break;
                    case "WIRELESS_MAC_TABLE":
                        // The value is "device id|ip|mac|id", matching the GetWirelessMACTable
                        // calls in SaveWirelessRouter.
                        param = sr.ReadLine().Split('|');
                        Global.oWirelessRouter[cID].AddWirelessClientMACEntry(param[0], param[1], param[2], param[3]);
                        break;
                    case "SSID":
                        Global.oWirelessRouter[cID].SSID = sr.ReadLine();
                        break;
                    case "SECURITY_MODE":
                        // The mode and the key fields are set independently of each other. A file
                        // holding WEP keys next to a WPA mode loads both.
                        Global.oWirelessRouter[cID].SecurityMode = sr.ReadLine();
                        break;
                    case "WEP_ENCRYPTION":
                        Global.oWirelessRouter[cID].WEPEncryption = sr.ReadLine();
                        break;
                    case "WEP_PASSPHRASE":
                        Global.oWirelessRouter[cID].WEPPassphrase = sr.ReadLine();
                        break;
                    case "WEP_KEY":
                        // Keys are stored as the plain text read from the file.
                        Global.oWirelessRouter[cID].WEPKey = sr.ReadLine();
                        break;
                    case "WPA_ALGORITHMS":
                        Global.oWirelessRouter[cID].WPAAlgorithm = sr.ReadLine();
                        break;
                    case "WPA_SHARED_KEY":
                        Global.oWirelessRouter[cID].WPASharedKey = sr.ReadLine();
                        break;
                    case "CONNECTION_STATUS":
                        Global.oWirelessRouter[cID].ConnectionStatus = sr.ReadLine();
                        break;
                    case "ROUTING_TABLE_ENTRY":
                        param = sr.ReadLine().Split('|');
                        // This has the same six-field layout, with the metric, as a wired router
                        // entry.
                        Global.oWirelessRouter[cID].AddToRoutingTable(System.Convert.ToInt32(param[0]), param[1], param[2], param[3], param[4], System.Convert.ToInt32(param[5]));
                        break;
                    // All four port tags call SetCableID with just the cable ID and no port
                    // number. Which port receives the cable is decided inside WirelessRouter.
                    case "PORT_0_CABLE_ID":
                        Global.oWirelessRouter[cID].SetCableID(System.Convert.ToInt32(sr.ReadLine()));
                        break;
                    case "PORT_1_CABLE_ID":
                        Global.oWirelessRouter[cID].SetCableID(System.Convert.ToInt32(sr.ReadLine()));
                        break;
                    case "PORT_2_CABLE_ID":
                        Global.oWirelessRouter[cID].SetCableID(System.Convert.ToInt32(sr.ReadLine()));
                        break;
                    case "PORT_3_CABLE_ID":
                        Global.oWirelessRouter[cID].SetCableID(System.Convert.ToInt32(sr.ReadLine()));
                        break;
                }

                cLine = sr.ReadLine() ?? throw new EndOfStreamException();
            }
        }

        /// <summary>
        /// Reads one "&lt;WIRELESSWS&gt;" section. Wireless stations have no CABLE_ID key.
        /// </summary>
        private void LoadWirelessWS(brameTec pINS)
        {
            int cID = 0;
            string[] param;

            string cLine = sr.ReadLine();
            while( cLine != "</WIRELESSWS>" )
            {
                switch (cLine)
                {
                    case "DEVICE_ID":
                        cID = System.Convert.ToInt32(sr.ReadLine());
                        // A new station replaces any station already in that slot.
                        Global.oWirelessWS[cID] = new WirelessWS(cID);
                        pINS.InitialiseWirelessWS(cID);
                        break;
                    case "DEVICE_ON":
                        Global.oWirelessWS[cID].DeviceOn = System.Convert.ToBoolean(sr.ReadLine());
                        break;
                    case "DEVICE_POSITION":
                        param = sr.ReadLine().Split('|');
                        Global.oWirelessWS[cID].Left = System.Convert.ToInt32(param[0]);
                        Global.oWirelessWS[cID].Top = System.Convert.ToInt32(param[1]);
                        break;
                    case "COMPUTER_NAME":
                        Global.oWirelessWS[cID].ComputerName = sr.ReadLine();
                        break;
                    case "DOMAIN_NAME":
                        Global.oWirelessWS[cID].DomainName = sr.ReadLine();
                        break;
                    case "MAC_ADDRESS":
                        Global.oWirelessWS[cID].MACAddress = sr.ReadLine();
                        break;
                    case "DHCP_IP_ENABLED":
                        Global.oWirelessWS[cID].EnableIPDHCP = System.Convert.ToBoolean(sr.ReadLine());
                        break;
                    case "IP_ADDRESS":
                        param = sr.ReadLine().Split('|');
                        Global.oWirelessWS[cID].SetIPAddress(param[0], param[1]);
                        break;
                    case "GATEWAY_ADDRESS":
                        Global.oWirelessWS[cID].GatewayAddress = sr.ReadLine();
                        break;
                    case "DHCP_DNS_ENABLED":
                        Global.oWirelessWS[cID].EnableDNSDHCP = System.Convert.ToBoolean(sr.ReadLine());
                        break;
                    case "PRIMARY_DNS_SERVER":
                        Global.oWirelessWS[cID].PrimaryDNS = sr.ReadLine();
                        break;
                    case "SECONDARY_DNS_SERVER":
                        Global.oWirelessWS[cID].SecondaryDNS = sr.ReadLine();
                        break;
                    case "AVAILABLE_ROUTER_TABLE":
                        // The value is "ssid|encryption|status|id".
                        param = sr.ReadLine().Split('|');
                        // Each line becomes one AddAvailableRouterTable call in file order. No
                        // slot index is saved.
                        Global.oWirelessWS[cID].AddAvailableRouterTable(param[0], param[1], param[2], param[3]);
                        break;
                }

                cLine = sr.ReadLine() ?? throw new EndOfStreamException();
            }
        }

        /// <summary>
        /// Reads one "&lt;CABLE&gt;" section. Cables are keyed by CABLE_ID and do not use the
        /// simulator's Initialise calls, so drawing them depends on the device and cable state
        /// alone.
        /// </summary>
        private void LoadCable()
        {
            int cID = 0;
            string[] param;

            string cLine = sr.ReadLine();
            while( cLine != "</CABLE>" )
            {
                switch (cLine)
                {
                    case "CABLE_ID":
                        // Every other key indexes oCable[cID], so CABLE_ID must come first in the
                        // section.
                        cID = System.Convert.ToInt32(sr.ReadLine());
                        // A cable ID beyond Global.oCable's length throws
                        // IndexOutOfRangeException, which LoadFromFile reports as a corrupt file.
                        Global.oCable[cID] = new Cable(cID);
                        break;
                    case "NODE_FROM_POSITION":
                        // The value is "x|y" in the same coordinates as device Left and Top.
                        param = sr.ReadLine().Split('|');
                        // The point is built from two parsed integers. A value missing its '|'
                        // throws before FromPoint changes.
                        Global.oCable[cID].FromPoint = new Point(System.Convert.ToInt32(param[0]), System.Convert.ToInt32(param[1]));
                        break;
                    case "NODE_FROM":
                        // The value is "node type|node id". The type is kept as the string
                        // SaveCable wrote from NodeFromType.
                        param = sr.ReadLine().Split('|');
                        // The node ID is parsed to an integer, but the node type is not;
                        // SetNodeFrom receives the type as text.
                        Global.oCable[cID].SetNodeFrom(param[0], System.Convert.ToInt32(param[1]));
                        break;
                    case "NODE_TO_POSITION":
                        param = sr.ReadLine().Split('|');
                        Global.oCable[cID].ToPoint = new Point(System.Convert.ToInt32(param[0]), System.Convert.ToInt32(param[1]));
                        break;
                    case "NODE_TO":
                        param = sr.ReadLine().Split('|');
                        // Same "type|id" layout as NODE_FROM.
                        Global.oCable[cID].SetNodeTo(param[0], System.Convert.ToInt32(param[1]));
                        break;
                }

                cLine = sr.ReadLine() ?? throw new EndOfStreamException();
            }
        }

        /// <summary>
        /// Save configuration to a file
        /// </summary>
        public void SaveToFile()
        {
            // FileMode.Create truncates an existing file. If writing fails partway, the previous
            // layout is already gone.
            fs = new FileStream( fileName, FileMode.Create, FileAccess.ReadWrite );
            // StreamWriter writes UTF-8 by default, and each WriteLine ends with
            // Environment.NewLine, which StreamReader.ReadLine accepts. SaveToFile catches
            // nothing, so an exception from any saver reaches the caller.
            sw = new StreamWriter( fs );

            // The section order below is the order LoadFromFile meets them. Cables are written
            // last, after every device they reference.
            sw.WriteLine( "<NETWORK>" );

            // Each loop uses the current MAX_ count. Raising a count through the advance options
            // only helps if the Global arrays are at least that long.
            for (int cID = 0; cID < Global.MAX_CLIENTS; cID++ )
                if ( Global.oHostPC[cID] != null ) SaveHostPC(Global.oHostPC[cID]);

            // SMTP clients share the MAX_CLIENTS bound with host PCs but are kept in their own
            // array.
            for (int cID = 0; cID < Global.MAX_CLIENTS; cID++)
                if ( Global.oSMTPClient[cID] != null ) SaveSMTPClient(Global.oSMTPClient[cID]);

            // All four server arrays are walked up to MAX_SERVER.
            for (int cID = 0; cID < Global.MAX_SERVER; cID++)
                if ( Global.oDNSServer[cID] != null ) SaveDNSServer(Global.oDNSServer[cID]);

            for (int cID = 0; cID < Global.MAX_SERVER; cID++)
                if ( Global.oDHCPServer[cID] != null ) SaveDHCPServer(Global.oDHCPServer[cID]);

            for (int cID = 0; cID < Global.MAX_SERVER; cID++)
                if ( Global.oHTTPServer[cID] != null ) SaveHTTPServer(Global.oHTTPServer[cID]);

            for (int cID = 0; cID < Global.MAX_SERVER; cID++)
                if ( Global.oSMTPServer[cID] != null ) SaveSMTPServer(Global.oSMTPServer[cID]);

            // Proxies, gateways and tunnels are each bounded by MAX_INTERMEDIARY.
            for (int cID = 0; cID < Global.MAX_INTERMEDIARY; cID++)
                if ( Global.oHTTPIntermediaryProxy[cID] != null ) SaveProxy(Global.oHTTPIntermediaryProxy[cID]);

            for (int cID = 0; cID < Global.MAX_INTERMEDIARY; cID++)
                if ( Global.oHTTPIntermediaryGateway[cID] != null ) SaveGateway(Global.oHTTPIntermediaryGateway[cID]);

            for (int cID = 0; cID < Global.MAX_INTERMEDIARY; cID++)
                if ( Global.oHTTPIntermediaryTunnel[cID] != null ) SaveTunnel(Global.oHTTPIntermediaryTunnel[cID]);

            // Each switch section writes one PORT line pair for every port, so its size grows with
            // MAX_SWITCH_PORTS.
            for (int cID = 0; cID < Global.MAX_SWITCH; cID++)
                if ( Global.oSwitch[cID] != null ) SaveSwitch(Global.oSwitch[cID]);

            for (int cID = 0; cID < Global.MAX_ROUTER; cID++)
                if ( Global.oRouter[cID] != null ) SaveRouter(Global.oRouter[cID]);

            // Firewalls go through the public SaveFirewall, which writes with the same sw.
            for (int cID = 0; cID < Global.MAX_FIREWALL; cID++)
                if ( Global.oFirewall[cID] != null ) SaveFirewall(Global.oFirewall[cID]);

            for (int cID = 0; cID < Global.MAX_WIRELESSROUTER; cID++)
                if ( Global.oWirelessRouter[cID] != null ) SaveWirelessRouter(Global.oWirelessRouter[cID]);

            for (int cID = 0; cID < Global.MAX_WIRELESSWS; cID++)
                if ( Global.oWirelessWS[cID] != null ) SaveWirelessWS(Global.oWirelessWS[cID]);

            for (int cID =0; cID < Global.MAX_CABLE; cID++)
                if ( Global.oCable[cID] != null ) SaveCable(Global.oCable[cID]);

            // Without this closing line, LoadFromFile would read past the last section and end
            // with its corrupt-file message.
            sw.WriteLine("</NETWORK>");
            // Closing the writer flushes buffered text and also closes fs. Without it the file can
            // be left short of "</NETWORK>".
            sw.Close();
        }
                
        /// <summary>
        /// Writes one device as alternating key and value lines. LoadHostPC depends on DEVICE_ID
        /// being written first.
        /// </summary>
        private void SaveHostPC(HostPC pHostPC)
        {
            // The opening tag must be written exactly as LoadFromFile compares it, with no
            // surrounding spaces.
            sw.WriteLine("<HOSTPC>");
            sw.WriteLine("DEVICE_ID");
            // DeviceID is written with WriteLine's default formatting and read back with
            // Convert.ToInt32, so its text must be a whole number.
            sw.WriteLine(pHostPC.DeviceID);
            sw.WriteLine("DEVICE_ON");
            sw.WriteLine(pHostPC.DeviceOn);
            sw.WriteLine("DEVICE_POSITION");
            // Left and Top are joined by '|' as "120|45". The loader splits on the same character.
            sw.WriteLine(pHostPC.Left + "|" + pHostPC.Top);
            sw.WriteLine("CABLE_ID");
            sw.WriteLine(pHostPC.CableID);
            sw.WriteLine("COMPUTER_NAME");
            // No value is escaped. A value containing a line break would be written as two lines
            // and shift every following key by one.
            sw.WriteLine(pHostPC.ComputerName);
            sw.WriteLine("DOMAIN_NAME");
            sw.WriteLine(pHostPC.DomainName);
            sw.WriteLine("MAC_ADDRESS");
            sw.WriteLine(pHostPC.MACAddress);
            sw.WriteLine("DHCP_IP_ENABLED");
            sw.WriteLine( pHostPC.EnableIPDHCP );
            sw.WriteLine("IP_ADDRESS");
            // Address and mask share one line, as "address|mask".
            sw.WriteLine(pHostPC.IPAddress + "|" + pHostPC.SubnetMask);
            sw.WriteLine("GATEWAY_ADDRESS");
            sw.WriteLine(pHostPC.GatewayAddress);
            sw.WriteLine("DHCP_DNS_ENABLED");
            sw.WriteLine(pHostPC.EnableDNSDHCP);
            sw.WriteLine("PRIMARY_DNS_SERVER");
            sw.WriteLine(pHostPC.PrimaryDNS);
            sw.WriteLine("SECONDARY_DNS_SERVER");
            sw.WriteLine(pHostPC.SecondaryDNS);
            sw.WriteLine("DHCP_SERVER_IP");
            sw.WriteLine(pHostPC.DHCPServerIP);
            sw.WriteLine("DHCP_LEASE_DATE");
            sw.WriteLine(pHostPC.DHCPLeaseDate);
            sw.WriteLine("DHCP_EXPIRY_DATE");
            sw.WriteLine(pHostPC.DHCPExpiryDate);
            
            // A route slot counts as in use when its Destination is not the empty string, and
            // unused slots are not written. The slot index x goes first so the loader can put the
            // entry back at the same index.
            for (int x = 0; x < Global.MAX_ROUTE_ENTRIES; x++)
                if (pHostPC.RouteTable[x].Destination != string.Empty)
                {
                    sw.WriteLine("ROUTING_TABLE_ENTRY");
                    // For slot 2, the line starts with "2|" followed by the destination, netmask,
                    // gateway and interface, which are the five fields LoadHostPC splits apart.
                    sw.WriteLine(x + "|" + pHostPC.RouteTable[x].Destination + "|" + pHostPC.RouteTable[x].Netmask + "|" + pHostPC.RouteTable[x].Gateway + "|" + pHostPC.RouteTable[x].Interface);
                }

            // The closing tag ends LoadHostPC's loop. Without it, the loader would read on into
            // the next section and fail at the end of the file.
            sw.WriteLine("</HOSTPC>");
        }

        /// <summary>
        /// Writes the host PC keys plus EMAIL_ADDRESS, with DEVICE_ID first as LoadSMTPClient
        /// requires.
        /// </summary>
        private void SaveSMTPClient(SMTPClient pSMTPClient)
        {
            sw.WriteLine("<SMTPCLIENT>");
            sw.WriteLine("DEVICE_ID");
            sw.WriteLine(pSMTPClient.DeviceID);
            sw.WriteLine("DEVICE_ON");
            sw.WriteLine(pSMTPClient.DeviceOn);
            sw.WriteLine("DEVICE_POSITION");
            sw.WriteLine(pSMTPClient.Left + "|" + pSMTPClient.Top);
            sw.WriteLine("CABLE_ID");
            sw.WriteLine(pSMTPClient.CableID);
            sw.WriteLine("COMPUTER_NAME");
            sw.WriteLine(pSMTPClient.ComputerName);
            sw.WriteLine("DOMAIN_NAME");
            sw.WriteLine(pSMTPClient.DomainName);
            sw.WriteLine("MAC_ADDRESS");
            sw.WriteLine(pSMTPClient.MACAddress);
            sw.WriteLine("DHCP_IP_ENABLED");
            sw.WriteLine(pSMTPClient.EnableIPDHCP);
            sw.WriteLine("IP_ADDRESS");
            sw.WriteLine(pSMTPClient.IPAddress + "|" + pSMTPClient.SubnetMask);
            sw.WriteLine("GATEWAY_ADDRESS");
            sw.WriteLine(pSMTPClient.GatewayAddress);
            sw.WriteLine("DHCP_DNS_ENABLED");
            sw.WriteLine(pSMTPClient.EnableDNSDHCP);
            sw.WriteLine("PRIMARY_DNS_SERVER");
            sw.WriteLine(pSMTPClient.PrimaryDNS);
            sw.WriteLine("SECONDARY_DNS_SERVER");
            sw.WriteLine(pSMTPClient.SecondaryDNS);
            sw.WriteLine("DHCP_SERVER_IP");
            sw.WriteLine(pSMTPClient.DHCPServerIP);
            sw.WriteLine("DHCP_LEASE_DATE");
            sw.WriteLine(pSMTPClient.DHCPLeaseDate);
            sw.WriteLine("DHCP_EXPIRY_DATE");
            sw.WriteLine(pSMTPClient.DHCPExpiryDate);
            sw.WriteLine("EMAIL_ADDRESS");
            // EMAIL_ADDRESS is written after the DHCP keys and before the routes. Any position
            // after DEVICE_ID loads the same way.
            sw.WriteLine(pSMTPClient.Mailbox.EmailAddress);

            for (int x = 0; x < Global.MAX_ROUTE_ENTRIES; x++)
                if (pSMTPClient.RouteTable[x].Destination != string.Empty)
                {
                    sw.WriteLine("ROUTING_TABLE_ENTRY");
                    sw.WriteLine(x + "|" + pSMTPClient.RouteTable[x].Destination + "|" + pSMTPClient.RouteTable[x].Netmask + "|" + pSMTPClient.RouteTable[x].Gateway + "|" + pSMTPClient.RouteTable[x].Interface);
                }

            sw.WriteLine("</SMTPCLIENT>");
        }

        /// <summary>
        /// SERVER_TYPE is written before DEVICE_ID because the loader needs the type when it
        /// constructs the server.
        /// </summary>
        private void SaveDNSServer(DNSServer pServer)
        {
            sw.WriteLine("<DNSSERVER>");
            sw.WriteLine("SERVER_TYPE");
            sw.WriteLine(pServer.ServerType);
            sw.WriteLine("DEVICE_ID");
            sw.WriteLine(pServer.DeviceID);
            sw.WriteLine("DEVICE_ON");
            sw.WriteLine(pServer.DeviceOn);
            sw.WriteLine("DEVICE_POSITION");
            sw.WriteLine(pServer.Left + "|" + pServer.Top);
            sw.WriteLine("CABLE_ID");
            sw.WriteLine(pServer.CableID);
            sw.WriteLine("COMPUTER_NAME");
            sw.WriteLine(pServer.ComputerName);
            sw.WriteLine("DOMAIN_NAME");
            sw.WriteLine(pServer.DomainName);
            sw.WriteLine("MAC_ADDRESS");
            sw.WriteLine(pServer.MACAddress);
            sw.WriteLine("DHCP_IP_ENABLED");
            sw.WriteLine(pServer.EnableIPDHCP);
            sw.WriteLine("IP_ADDRESS");
            sw.WriteLine(pServer.IPAddress + "|" + pServer.SubnetMask);
            sw.WriteLine("GATEWAY_ADDRESS");
            sw.WriteLine(pServer.GatewayAddress);
            sw.WriteLine("DHCP_DNS_ENABLED");
            sw.WriteLine(pServer.EnableDNSDHCP);
            sw.WriteLine("PRIMARY_DNS_SERVER");
            sw.WriteLine(pServer.PrimaryDNS);
            sw.WriteLine("SECONDARY_DNS_SERVER");
            sw.WriteLine(pServer.SecondaryDNS);

            for( int x= 0; x < Global.MAX_ROUTE_ENTRIES; x++)
                if (pServer.RouteTable[x].Destination != string.Empty)
                {
                    sw.WriteLine("ROUTING_TABLE_ENTRY");
                    sw.WriteLine(x + "|" + pServer.RouteTable[x].Destination + "|" + pServer.RouteTable[x].Netmask + "|" + pServer.RouteTable[x].Gateway + "|" + pServer.RouteTable[x].Interface);
                }

            // The DNS settings come after the routes. The loader accepts the keys in any order.
            sw.WriteLine("DNS_SERVICE_ENABLED");
            sw.WriteLine(pServer.EnableDNSService);
            sw.WriteLine("ZONE_NAME");
            sw.WriteLine(pServer.ZoneName);
            sw.WriteLine("MASTER_ROLE");
            sw.WriteLine(pServer.MasterRole);
            sw.WriteLine("MASTER_SERVER");
            sw.WriteLine(pServer.MasterServer);

            // A DNS slot is written only when its name is not empty. The slot position is not
            // saved, so on load the entries are packed in file order.
            for( int x = 0; x < Global.MAX_DNS_ENTRIES; x++)
                if (pServer.GetDNSTableName(x) != string.Empty)
                {
                    sw.WriteLine("DNS_TABLE_ENTRY");
                    // Writes "name|type|data|zone".
                    sw.WriteLine(pServer.GetDNSTableName(x) + "|" + pServer.GetDNSTableType(x) + "|" + pServer.GetDNSTableData(x) + "|" + pServer.GetDNSTableZone(x));
                }

            for (int x = 0; x < Global.MAX_MX_ENTRIES; x++)
                if (pServer.GetMXTableDomain(x) != string.Empty)
                {
                    sw.WriteLine("MXRR_TABLE_ENTRY");
                    // Writes "domain|type|priority|host", skipping slots whose domain is empty.
                    sw.WriteLine(pServer.GetMXTableDomain(x) + "|" + pServer.GetMXTableType(x) + "|" + pServer.GetMXTablePriority(x) + "|" + pServer.GetMXTableHost(x));
                }

            sw.WriteLine("</DNSSERVER>");
        }

        /// <summary>
        /// Writes the common server keys and the routes, then the pool settings and the reserve and
        /// lease tables, with SERVER_TYPE ahead of DEVICE_ID.
        /// </summary>
        private void SaveDHCPServer(DHCPServer pServer)
        {
            sw.WriteLine("<DHCPSERVER>");
            sw.WriteLine("SERVER_TYPE");
            sw.WriteLine(pServer.ServerType);
            sw.WriteLine("DEVICE_ID");
            sw.WriteLine(pServer.DeviceID);
            sw.WriteLine("DEVICE_ON");
            sw.WriteLine(pServer.DeviceOn);
            sw.WriteLine("DEVICE_POSITION");
            sw.WriteLine(pServer.Left + "|" + pServer.Top);
            sw.WriteLine("CABLE_ID");
            sw.WriteLine(pServer.CableID);
            sw.WriteLine("COMPUTER_NAME");
            sw.WriteLine(pServer.ComputerName);
            sw.WriteLine("DOMAIN_NAME");
            sw.WriteLine(pServer.DomainName);
            sw.WriteLine("MAC_ADDRESS");
            sw.WriteLine(pServer.MACAddress);
            sw.WriteLine("DHCP_IP_ENABLED");
            sw.WriteLine(pServer.EnableIPDHCP);
            sw.WriteLine("IP_ADDRESS");
            sw.WriteLine(pServer.IPAddress + "|" + pServer.SubnetMask);
            sw.WriteLine("GATEWAY_ADDRESS");
            sw.WriteLine(pServer.GatewayAddress);
            sw.WriteLine("DHCP_DNS_ENABLED");
            sw.WriteLine(pServer.EnableDNSDHCP);
            sw.WriteLine("PRIMARY_DNS_SERVER");
            sw.WriteLine(pServer.PrimaryDNS);
            sw.WriteLine("SECONDARY_DNS_SERVER");
            sw.WriteLine(pServer.SecondaryDNS);

            for (int x = 0; x < Global.MAX_ROUTE_ENTRIES; x++)
                if (pServer.RouteTable[x].Destination != string.Empty)
                {
                    sw.WriteLine("ROUTING_TABLE_ENTRY");
                    sw.WriteLine(x + "|" + pServer.RouteTable[x].Destination + "|" + pServer.RouteTable[x].Netmask + "|" + pServer.RouteTable[x].Gateway + "|" + pServer.RouteTable[x].Interface);
                }

            sw.WriteLine("DHCP_SERVICE_ENABLED");
            sw.WriteLine(pServer.EnableDHCPService);
            sw.WriteLine("DHCP_START_IP");
            sw.WriteLine(pServer.DHCPStartIP );
            sw.WriteLine("DHCP_END_IP");
            sw.WriteLine(pServer.DHCPEndIP);
            sw.WriteLine("DHCP_SUBNET");
            sw.WriteLine(pServer.DHCPSubnet);
            sw.WriteLine("DHCP_GATEWAY");
            sw.WriteLine(pServer.DHCPGateway);
            sw.WriteLine("DHCP_PRIMARY_DNS");
            sw.WriteLine(pServer.DHCPPrimaryDNS);
            sw.WriteLine("DHCP_SECONDARY_DNS");
            sw.WriteLine(pServer.DHCPSecondaryDNS);
            sw.WriteLine("DHCP_DOMAIN_NAME");
            sw.WriteLine(pServer.DHCPDomainName);

            // Reserve entries are keyed by a non-empty name, and lease entries by a non-empty IP.
            for (int x = 0; x < Global.MAX_DHCP_RESERVE_ENTRIES; x++)
                if (pServer.GetReserveTableName(x) != string.Empty)
                {
                    sw.WriteLine("DHCP_RESERVE_TABLE");
                    // Writes "name|ip|mac".
                    sw.WriteLine(pServer.GetReserveTableName(x) + "|" + pServer.GetReserveTableIP(x) + "|" + pServer.GetReserveTableMAC(x));
                }
            
            for (int x = 0; x < Global.MAX_DHCP_LEASE_ENTRIES; x++)
                if (pServer.GetLeaseTableIP(x) != string.Empty)
                {
                    sw.WriteLine("DHCP_LEASE_TABLE");
                    // Writes "ip|mac|date|expiry".
                    sw.WriteLine(pServer.GetLeaseTableIP(x) + "|" + pServer.GetLeaseTableMAC(x) + "|" + pServer.GetLeaseTableDate(x) + "|" + pServer.GetLeaseTableExpiry(x));
                }
            
            sw.WriteLine("</DHCPSERVER>");
        }

        /// <summary>
        /// Writes the common server keys and the routes, then one line per website slot whose name
        /// is not empty.
        /// </summary>
        private void SaveHTTPServer(HTTPServer pServer)
        {
            sw.WriteLine("<HTTPSERVER>");
            sw.WriteLine("SERVER_TYPE");
            sw.WriteLine(pServer.ServerType);
            sw.WriteLine("DEVICE_ID");
            sw.WriteLine(pServer.DeviceID);
            sw.WriteLine("DEVICE_ON");
            sw.WriteLine(pServer.DeviceOn);
            sw.WriteLine("DEVICE_POSITION");
            sw.WriteLine(pServer.Left + "|" + pServer.Top);
            sw.WriteLine("CABLE_ID");
            sw.WriteLine(pServer.CableID);
            sw.WriteLine("COMPUTER_NAME");
            sw.WriteLine(pServer.ComputerName);
            sw.WriteLine("DOMAIN_NAME");
            sw.WriteLine(pServer.DomainName);
            sw.WriteLine("MAC_ADDRESS");
            sw.WriteLine(pServer.MACAddress);
            sw.WriteLine("DHCP_IP_ENABLED");
            sw.WriteLine(pServer.EnableIPDHCP);
            sw.WriteLine("IP_ADDRESS");
            sw.WriteLine(pServer.IPAddress + "|" + pServer.SubnetMask);
            sw.WriteLine("GATEWAY_ADDRESS");
            sw.WriteLine(pServer.GatewayAddress);
            sw.WriteLine("DHCP_DNS_ENABLED");
            sw.WriteLine(pServer.EnableDNSDHCP);
            sw.WriteLine("PRIMARY_DNS_SERVER");
            sw.WriteLine(pServer.PrimaryDNS);
            sw.WriteLine("SECONDARY_DNS_SERVER");
            sw.WriteLine(pServer.SecondaryDNS);

            for (int x = 0; x < Global.MAX_ROUTE_ENTRIES; x++)
                if (pServer.RouteTable[x].Destination != string.Empty)
                {
                    sw.WriteLine("ROUTING_TABLE_ENTRY");
                    sw.WriteLine(x + "|" + pServer.RouteTable[x].Destination + "|" + pServer.RouteTable[x].Netmask + "|" + pServer.RouteTable[x].Gateway + "|" + pServer.RouteTable[x].Interface);
                }

            for (int x = 0; x < Global.MAX_WEBSITES_ENTRIES; x++)
                if (pServer.GetWebsitesTableName(x) != string.Empty)
                {
                    sw.WriteLine("WEBSITES_TABLE_ENTRY");
                    // Writes "name|type|data". Data containing '|' or a line break does not come
                    // back unchanged.
                    sw.WriteLine(pServer.GetWebsitesTableName(x) + "|" + pServer.GetWebsitesTableType(x) + "|" + pServer.GetWebsitesTableData(x));
                }

            sw.WriteLine("</HTTPSERVER>");
        }

        /// <summary>
        /// Writes the common server keys and the routes, then one line per mailbox slot whose name
        /// is not empty.
        /// </summary>
        private void SaveSMTPServer(SMTPServer pServer)
        {
            sw.WriteLine("<SMTPSERVER>");
            sw.WriteLine("SERVER_TYPE");
            sw.WriteLine(pServer.ServerType);
            sw.WriteLine("DEVICE_ID");
            sw.WriteLine(pServer.DeviceID);
            sw.WriteLine("DEVICE_ON");
            sw.WriteLine(pServer.DeviceOn);
            sw.WriteLine("DEVICE_POSITION");
            sw.WriteLine(pServer.Left + "|" + pServer.Top);
            sw.WriteLine("CABLE_ID");
            sw.WriteLine(pServer.CableID);
            sw.WriteLine("COMPUTER_NAME");
            sw.WriteLine(pServer.ComputerName);
            sw.WriteLine("DOMAIN_NAME");
            sw.WriteLine(pServer.DomainName);
            sw.WriteLine("MAC_ADDRESS");
            sw.WriteLine(pServer.MACAddress);
            sw.WriteLine("DHCP_IP_ENABLED");
            sw.WriteLine(pServer.EnableIPDHCP);
            sw.WriteLine("IP_ADDRESS");
            sw.WriteLine(pServer.IPAddress + "|" + pServer.SubnetMask);
            sw.WriteLine("GATEWAY_ADDRESS");
            sw.WriteLine(pServer.GatewayAddress);
            sw.WriteLine("DHCP_DNS_ENABLED");
            sw.WriteLine(pServer.EnableDNSDHCP);
            sw.WriteLine("PRIMARY_DNS_SERVER");
            sw.WriteLine(pServer.PrimaryDNS);
            sw.WriteLine("SECONDARY_DNS_SERVER");
            sw.WriteLine(pServer.SecondaryDNS);

            for (int x = 0; x < Global.MAX_ROUTE_ENTRIES; x++)
                if (pServer.RouteTable[x].Destination != string.Empty)
                {
                    sw.WriteLine("ROUTING_TABLE_ENTRY");
                    sw.WriteLine(x + "|" + pServer.RouteTable[x].Destination + "|" + pServer.RouteTable[x].Netmask + "|" + pServer.RouteTable[x].Gateway + "|" + pServer.RouteTable[x].Interface);
                }

            for (int x = 0; x < Global.MAX_MAILBOX_ENTRIES; x++)
                if (pServer.GetMailboxTableName(x) != string.Empty)
                {
                    sw.WriteLine("MAILBOXES_TABLE_ENTRY");
                    // Writes "name|address".
                    sw.WriteLine(pServer.GetMailboxTableName(x) + "|" + pServer.GetMailboxTableAddress(x));
                }

            sw.WriteLine("</SMTPSERVER>");
        }

        /// <summary>
        /// INTERMEDIARY_TYPE goes before DEVICE_ID for the same reason as SERVER_TYPE.
        /// </summary>
        private void SaveProxy(HTTPIntermediaryProxy pProxy)
        {
            sw.WriteLine("<PROXY>");
            sw.WriteLine("INTERMEDIARY_TYPE");
            sw.WriteLine(pProxy.IntermediaryType);
            sw.WriteLine("DEVICE_ID");
            sw.WriteLine(pProxy.DeviceID);
            sw.WriteLine("DEVICE_ON");
            sw.WriteLine(pProxy.DeviceOn);
            sw.WriteLine("DEVICE_POSITION");
            sw.WriteLine(pProxy.Left + "|" + pProxy.Top);
            sw.WriteLine("CABLE_ID");
            sw.WriteLine(pProxy.CableID);
            sw.WriteLine("COMPUTER_NAME");
            sw.WriteLine(pProxy.ComputerName);
            sw.WriteLine("DOMAIN_NAME");
            sw.WriteLine(pProxy.DomainName);
            sw.WriteLine("MAC_ADDRESS");
            sw.WriteLine(pProxy.MACAddress);
            sw.WriteLine("DHCP_IP_ENABLED");
            sw.WriteLine(pProxy.EnableIPDHCP);
            sw.WriteLine("IP_ADDRESS");
            sw.WriteLine(pProxy.IPAddress + "|" + pProxy.SubnetMask);
            sw.WriteLine("GATEWAY_ADDRESS");
            sw.WriteLine(pProxy.GatewayAddress);
            sw.WriteLine("DHCP_DNS_ENABLED");
            sw.WriteLine(pProxy.EnableDNSDHCP);
            sw.WriteLine("PRIMARY_DNS_SERVER");
            sw.WriteLine(pProxy.PrimaryDNS);
            sw.WriteLine("SECONDARY_DNS_SERVER");
            sw.WriteLine(pProxy.SecondaryDNS);
            sw.WriteLine("ORIGIN_SERVER_IP");
            // ORIGIN_SERVER_IP is written for proxies and gateways.
            sw.WriteLine(pProxy.OriginServerIP);
            sw.WriteLine("CACHE_ENABLED");
            sw.WriteLine(pProxy.EnableCache);

            // A cache slot is written only when its type is not empty.
            for (int x = 0; x < Global.MAX_CACHE_ENTRIES; x++)
                if (pProxy.GetCacheTableType(x) != string.Empty)
                {
                    sw.WriteLine("CACHE_TABLE_ENTRY");
                    // Writes "type|data|date-time".
                    sw.WriteLine(pProxy.GetCacheTableType(x) + "|" + pProxy.GetCacheTableData(x) + "|" + pProxy.GetCacheTableDateTime(x));
                }
                
            // Routes are written after the cache entries. LoadProxy accepts them in either order.
            for (int x = 0; x < Global.MAX_ROUTE_ENTRIES; x++)
                if (pProxy.RouteTable[x].Destination != string.Empty)
                {
                    sw.WriteLine("ROUTING_TABLE_ENTRY");
                    sw.WriteLine(x + "|" + pProxy.RouteTable[x].Destination + "|" + pProxy.RouteTable[x].Netmask + "|" + pProxy.RouteTable[x].Gateway + "|" + pProxy.RouteTable[x].Interface);
                }

            sw.WriteLine("</PROXY>");
        }

        /// <summary>
        /// Writes the same keys, in the same order, as SaveProxy, under the &lt;GATEWAY&gt; tag.
        /// </summary>
        private void SaveGateway( HTTPIntermediaryGateway pGateway )
        {
            sw.WriteLine("<GATEWAY>");
            sw.WriteLine("INTERMEDIARY_TYPE");
            sw.WriteLine(pGateway.IntermediaryType);
            sw.WriteLine("DEVICE_ID");
            sw.WriteLine(pGateway.DeviceID);
            sw.WriteLine("DEVICE_ON");
            sw.WriteLine(pGateway.DeviceOn);
            sw.WriteLine("DEVICE_POSITION");
            sw.WriteLine(pGateway.Left + "|" + pGateway.Top);
            sw.WriteLine("CABLE_ID");
            sw.WriteLine(pGateway.CableID);
            sw.WriteLine("COMPUTER_NAME");
            sw.WriteLine(pGateway.ComputerName);
            sw.WriteLine("DOMAIN_NAME");
            sw.WriteLine(pGateway.DomainName);
            sw.WriteLine("MAC_ADDRESS");
            sw.WriteLine(pGateway.MACAddress);
            sw.WriteLine("DHCP_IP_ENABLED");
            sw.WriteLine(pGateway.EnableIPDHCP);
            sw.WriteLine("IP_ADDRESS");
            sw.WriteLine(pGateway.IPAddress + "|" + pGateway.SubnetMask);
            sw.WriteLine("GATEWAY_ADDRESS");
            sw.WriteLine(pGateway.GatewayAddress);
            sw.WriteLine("DHCP_DNS_ENABLED");
            sw.WriteLine(pGateway.EnableDNSDHCP);
            sw.WriteLine("PRIMARY_DNS_SERVER");
            sw.WriteLine(pGateway.PrimaryDNS);
            sw.WriteLine("SECONDARY_DNS_SERVER");
            sw.WriteLine(pGateway.SecondaryDNS);
            sw.WriteLine("ORIGIN_SERVER_IP");
            sw.WriteLine(pGateway.OriginServerIP);
            sw.WriteLine("CACHE_ENABLED");
            sw.WriteLine(pGateway.EnableCache);

            for (int x = 0; x < Global.MAX_CACHE_ENTRIES; x++)
                if( pGateway.GetCacheTableType(x) != string.Empty)
                {
                    sw.WriteLine("CACHE_TABLE_ENTRY");
                    sw.WriteLine(pGateway.GetCacheTableType(x) + "|" + pGateway.GetCacheTableData(x) + "|" + pGateway.GetCacheTableDateTime(x));
                }

            for (int x = 0; x < Global.MAX_ROUTE_ENTRIES; x++)
                if (pGateway.RouteTable[x].Destination != string.Empty)
                {
                    sw.WriteLine("ROUTING_TABLE_ENTRY");
                    sw.WriteLine(x + "|" + pGateway.RouteTable[x].Destination + "|" + pGateway.RouteTable[x].Netmask + "|" + pGateway.RouteTable[x].Gateway + "|" + pGateway.RouteTable[x].Interface);
                }
            
            sw.WriteLine("</GATEWAY>");
        }

        /// <summary>
        /// Follows SaveProxy's layout under the &lt;TUNNEL&gt; tag, with CACHE_ENABLED directly
        /// after SECONDARY_DNS_SERVER.
        /// </summary>
        private void SaveTunnel( HTTPIntermediaryTunnel pTunnel )
        {
            sw.WriteLine("<TUNNEL>");
            sw.WriteLine("INTERMEDIARY_TYPE");
            sw.WriteLine(pTunnel.IntermediaryType);
            sw.WriteLine("DEVICE_ID");
            sw.WriteLine(pTunnel.DeviceID);
            sw.WriteLine("DEVICE_ON");
            sw.WriteLine(pTunnel.DeviceOn);
            sw.WriteLine("DEVICE_POSITION");
            sw.WriteLine(pTunnel.Left + "|" + pTunnel.Top);
            sw.WriteLine("CABLE_ID");
            sw.WriteLine(pTunnel.CableID);
            sw.WriteLine("COMPUTER_NAME");
            sw.WriteLine(pTunnel.ComputerName);
            sw.WriteLine("DOMAIN_NAME");
            sw.WriteLine(pTunnel.DomainName);
            sw.WriteLine("MAC_ADDRESS");
            sw.WriteLine(pTunnel.MACAddress);
            sw.WriteLine("DHCP_IP_ENABLED");
            sw.WriteLine(pTunnel.EnableIPDHCP);
            sw.WriteLine("IP_ADDRESS");
            sw.WriteLine(pTunnel.IPAddress + "|" + pTunnel.SubnetMask);
            sw.WriteLine("GATEWAY_ADDRESS");
            sw.WriteLine(pTunnel.GatewayAddress);
            sw.WriteLine("DHCP_DNS_ENABLED");
            sw.WriteLine(pTunnel.EnableDNSDHCP);
            sw.WriteLine("PRIMARY_DNS_SERVER");
            sw.WriteLine(pTunnel.PrimaryDNS);
            sw.WriteLine("SECONDARY_DNS_SERVER");
            sw.WriteLine(pTunnel.SecondaryDNS);
            sw.WriteLine("CACHE_ENABLED");
            sw.WriteLine(pTunnel.EnableCache);

            for (int x = 0; x < Global.MAX_CACHE_ENTRIES; x++)
                if (pTunnel.GetCacheTableType(x) != string.Empty)
                {
                    sw.WriteLine("CACHE_TABLE_ENTRY");
                    sw.WriteLine(pTunnel.GetCacheTableType(x) + "|" + pTunnel.GetCacheTableData(x) + "|" + pTunnel.GetCacheTableDateTime(x));
                }

            for (int x = 0; x < Global.MAX_ROUTE_ENTRIES; x++)
                if (pTunnel.RouteTable[x].Destination != string.Empty)
                {
                    sw.WriteLine("ROUTING_TABLE_ENTRY");
                    sw.WriteLine(x + "|" + pTunnel.RouteTable[x].Destination + "|" + pTunnel.RouteTable[x].Netmask + "|" + pTunnel.RouteTable[x].Gateway + "|" + pTunnel.RouteTable[x].Interface);
                }
                    
            sw.WriteLine("</TUNNEL>");
        }

        /// <summary>
        /// Writes the switch's ID, state, position and one cable ID per port. A switch has no IP or
        /// MAC keys.
        /// </summary>
        private void SaveSwitch(Switch pSwitch)
        {
            sw.WriteLine("<SWITCH>");
            sw.WriteLine("DEVICE_ID");
            sw.WriteLine(pSwitch.DeviceID);
            sw.WriteLine("DEVICE_ON");
            sw.WriteLine(pSwitch.DeviceOn);
            sw.WriteLine("DEVICE_POSITION");
            sw.WriteLine(pSwitch.Left + "|" + pSwitch.Top);

            // Every port is written, including ports with no cable. The loader reads each port
            // tag back, however many ports the advance options give a switch.
            for (int x = 0; x < Global.MAX_SWITCH_PORTS; x++ )
            {
                // The tag is built from the port number. Port 9 gives "PORT_9_CABLE_ID", which
                // LoadSwitch reads through its default case.
                sw.WriteLine("PORT_" + x + "_CABLE_ID");
                sw.WriteLine(pSwitch.GetCableID(x));
            }

            sw.WriteLine("</SWITCH>");
        }

        /// <summary>
        /// Writes the router's ID, state, position, type and DNS servers, then three key lines per
        /// port, then its routes.
        /// </summary>
        private void SaveRouter(Router pRouter)
        {
            sw.WriteLine("<ROUTER>");
            sw.WriteLine("DEVICE_ID");
            sw.WriteLine(pRouter.DeviceID);
            sw.WriteLine("DEVICE_ON");
            sw.WriteLine(pRouter.DeviceOn);
            sw.WriteLine("DEVICE_POSITION");
            sw.WriteLine(pRouter.Left + "|" + pRouter.Top);
            sw.WriteLine("ROUTER_TYPE");
            // The enum is written as its integer so LoadRouter can cast it back.
            sw.WriteLine((int)pRouter.RouterType);
            sw.WriteLine("PRIMARY_DNS_SERVER");
            sw.WriteLine(pRouter.PrimaryDNS);
            sw.WriteLine("SECONDARY_DNS_SERVER");
            sw.WriteLine(pRouter.SecondaryDNS);

            // The per-port lines are written for MAX_ROUTER_PORTS ports. LoadRouter recognises the
            // tags only for ports 0 to 2.
            for( int x = 0; x < Global.MAX_ROUTER_PORTS;x++ )
            {
                sw.WriteLine("PORT_" + x + "_CABLE_ID");
                // Each port gets three key lines, for its cable, its MAC, and its "address|mask".
                sw.WriteLine(pRouter.Port[x].CableID);
                sw.WriteLine("PORT_" + x + "_MAC_ADDRESS");
                sw.WriteLine(pRouter.Port[x].MACAddress);
                sw.WriteLine("PORT_" + x + "_IP_ADDRESS");
                sw.WriteLine(pRouter.Port[x].IPAddress + "|" + pRouter.Port[x].SubnetMask);
            }
            
            for (int x = 0; x < Global.MAX_ROUTE_ENTRIES; x++)
                if (pRouter.RouteTable[x].Destination != string.Empty)
                {
                    sw.WriteLine("ROUTING_TABLE_ENTRY");
                    // Router routes add the metric as a sixth field, which LoadRouter parses as an
                    // integer.
                    sw.WriteLine(x + "|" + pRouter.RouteTable[x].Destination + "|" + pRouter.RouteTable[x].Netmask + "|" + pRouter.RouteTable[x].Gateway + "|" + pRouter.RouteTable[x].Interface + "|" + pRouter.RouteTable[x].Metric);
                }

            sw.WriteLine("</ROUTER>");
        }

        /// <summary>
        /// Writes the wireless router's settings, its lease and client tables, the keys for its
        /// current security mode, its routes and one cable ID per port.
        /// </summary>
        private void SaveWirelessRouter(WirelessRouter pWirelessRouter)
        {
            sw.WriteLine("<WIRELESSROUTER>");
            sw.WriteLine("DEVICE_ID");
            sw.WriteLine(pWirelessRouter.DeviceID);
            sw.WriteLine("DEVICE_ON");
            sw.WriteLine(pWirelessRouter.DeviceOn);
            sw.WriteLine("DEVICE_POSITION");
            sw.WriteLine(pWirelessRouter.Left + "|" + pWirelessRouter.Top);
            sw.WriteLine("ROUTER_NAME");
            sw.WriteLine(pWirelessRouter.Name);
            sw.WriteLine("DOMAIN_NAME");
            sw.WriteLine(pWirelessRouter.DomainName);
            sw.WriteLine("MAC_ADDRESS");
            sw.WriteLine(pWirelessRouter.MACAddress);
            sw.WriteLine("IP_ADDRESS");
            sw.WriteLine(pWirelessRouter.IPAddress + "|" + pWirelessRouter.SubnetMask);
            sw.WriteLine("DHCP_SERVICE_ENABLED");
            sw.WriteLine(pWirelessRouter.EnableDHCPService);
            sw.WriteLine("DHCP_START_IP");
            sw.WriteLine(pWirelessRouter.DHCPStartIP);
            sw.WriteLine("DHCP_END_IP");
            sw.WriteLine(pWirelessRouter.DHCPEndIP);
            sw.WriteLine("DHCP_SUBNET");
            sw.WriteLine(pWirelessRouter.DHCPSubnet);
            sw.WriteLine("DHCP_GATEWAY");
            sw.WriteLine(pWirelessRouter.DHCPGateway);
            sw.WriteLine("DHCP_PRIMARY_DNS");
            sw.WriteLine(pWirelessRouter.DHCPPrimaryDNS);
            sw.WriteLine("DHCP_SECONDARY_DNS");
            sw.WriteLine(pWirelessRouter.DHCPSecondaryDNS);
            sw.WriteLine("DHCP_DOMAIN_NAME");
            sw.WriteLine(pWirelessRouter.DHCPDomainName);

            for (int x = 0; x < Global.MAX_DHCP_LEASE_ENTRIES; x++)
                if (pWirelessRouter.GetLeaseTableIP(x) != string.Empty)
                {
                    sw.WriteLine("DHCP_LEASE_TABLE");
                    // Same "ip|mac|date|expiry" layout as the DHCP server's lease lines.
                    sw.WriteLine(pWirelessRouter.GetLeaseTableIP(x) + "|" + pWirelessRouter.GetLeaseTableMAC(x) + "|" + pWirelessRouter.GetLeaseTableDate(x) + "|" + pWirelessRouter.GetLeaseTableExpiry(x));
                }

            // A wireless MAC slot is written only when its IP is not empty.
            for (int x = 0; x < Global.MAX_WIRELESS_ROUTER_ENTRIES; x++)
                if (pWirelessRouter.GetWirelessMACTableIP(x) != string.Empty)
                {
                    sw.WriteLine("WIRELESS_MAC_TABLE");
                    sw.WriteLine(pWirelessRouter.GetWirelessMACTableDeviceID(x) + "|" + pWirelessRouter.GetWirelessMACTableIP(x) + "|" + pWirelessRouter.GetWirelessMACTableMAC(x) + "|" + pWirelessRouter.GetWirelessMACTableID(x));
                }

            sw.WriteLine("SSID");
            sw.WriteLine(pWirelessRouter.SSID);
            sw.WriteLine("SECURITY_MODE");
            sw.WriteLine(pWirelessRouter.SecurityMode);

            // The comparison is exact and case-sensitive. A mode stored as anything other than
            // "WEP" or "WPA" saves neither block of keys.
            if (pWirelessRouter.SecurityMode == "WEP")
            {
                sw.WriteLine("WEP_ENCRYPTION");
                sw.WriteLine(pWirelessRouter.WEPEncryption);
                sw.WriteLine("WEP_PASSPHRASE");
                sw.WriteLine(pWirelessRouter.WEPPassphrase);
                sw.WriteLine("WEP_KEY");
                sw.WriteLine(pWirelessRouter.WEPKey);
            }

            if (pWirelessRouter.SecurityMode == "WPA")
            {
                sw.WriteLine("WPA_ALGORITHMS");
                sw.WriteLine(pWirelessRouter.WPAAlgorithm);
                sw.WriteLine("WPA_SHARED_KEY");
                sw.WriteLine(pWirelessRouter.WPASharedKey);
            }

            sw.WriteLine("CONNECTION_STATUS");
            sw.WriteLine(pWirelessRouter.ConnectionStatus);

            // Every route slot is scanned, as the table has MAX_ROUTE_ENTRIES of them.
            for (int x = 0; x < Global.MAX_ROUTE_ENTRIES; x++)
                if (pWirelessRouter.RouteTable[x].Destination != string.Empty)
                {
                    sw.WriteLine("ROUTING_TABLE_ENTRY");
                    sw.WriteLine(x + "|" + pWirelessRouter.RouteTable[x].Destination + "|" + pWirelessRouter.RouteTable[x].Netmask + "|" + pWirelessRouter.RouteTable[x].Gateway + "|" + pWirelessRouter.RouteTable[x].Interface + "|" + pWirelessRouter.RouteTable[x].Metric);
                }
            
            for (int x = 0; x < Global.MAX_WIRELESSROUTER_PORTS; x++)
            {
                sw.WriteLine("PORT_" + x + "_CABLE_ID");
                // LoadWirelessRouter has cases for port tags 0 to 3. Higher port numbers, if
                // MAX_WIRELESSROUTER_PORTS allows them, match no case and are skipped along with
                // their values.
                sw.WriteLine(pWirelessRouter.GetCableID(x));
            }

            sw.WriteLine("</WIRELESSROUTER>");
        }

        /// <summary>
        /// Writes a wireless station's settings and its available-router table. No cable keys are
        /// written for it.
        /// </summary>
        private void SaveWirelessWS(WirelessWS pWirelessWS)
        {
            sw.WriteLine("<WIRELESSWS>");
            sw.WriteLine("DEVICE_ID");
            sw.WriteLine(pWirelessWS.DeviceID);
            sw.WriteLine("DEVICE_ON");
            sw.WriteLine(pWirelessWS.DeviceOn);
            sw.WriteLine("DEVICE_POSITION");
            sw.WriteLine(pWirelessWS.Left + "|" + pWirelessWS.Top);
            sw.WriteLine("COMPUTER_NAME");
            sw.WriteLine(pWirelessWS.ComputerName);
            sw.WriteLine("DOMAIN_NAME");
            sw.WriteLine(pWirelessWS.DomainName);
            sw.WriteLine("MAC_ADDRESS");
            sw.WriteLine(pWirelessWS.MACAddress);
            sw.WriteLine("DHCP_IP_ENABLED");
            sw.WriteLine(pWirelessWS.EnableIPDHCP);
            sw.WriteLine("IP_ADDRESS");
            sw.WriteLine(pWirelessWS.IPAddress + "|" + pWirelessWS.SubnetMask);
            sw.WriteLine("GATEWAY_ADDRESS");
            sw.WriteLine(pWirelessWS.GatewayAddress);
            sw.WriteLine("DHCP_DNS_ENABLED");
            sw.WriteLine(pWirelessWS.EnableDNSDHCP);
            sw.WriteLine("PRIMARY_DNS_SERVER");
            sw.WriteLine(pWirelessWS.PrimaryDNS);
            sw.WriteLine("SECONDARY_DNS_SERVER");
            sw.WriteLine(pWirelessWS.SecondaryDNS);

            // An available-router slot is written only when its SSID is not empty.
            for (int x = 0; x < Global.MAX_WIRELESS_ROUTER_ENTRIES; x++)
                if (pWirelessWS.GetAvailableRouterTableSSID(x) != string.Empty)
                {
                    sw.WriteLine("AVAILABLE_ROUTER_TABLE");
                    // Writes "ssid|encryption|status|id".
                    sw.WriteLine(pWirelessWS.GetAvailableRouterTableSSID(x) + "|" + pWirelessWS.GetAvailableRouterTableEncryption(x) + "|" + pWirelessWS.GetAvailableRouterTableStatus(x) + "|" + pWirelessWS.GetAvailableRouterTableID(x));
                }

            sw.WriteLine("</WIRELESSWS>");
        }

        /// <summary>
        /// The node type is written as its string form, and LoadCable passes that string straight
        /// to SetNodeFrom and SetNodeTo.
        /// </summary>
        private void SaveCable(Cable pCable)
        {
            sw.WriteLine("<CABLE>");
            sw.WriteLine("CABLE_ID");
            // CABLE_ID goes first because LoadCable indexes every later key by it.
            sw.WriteLine(pCable.CableID);
            sw.WriteLine("NODE_FROM");
            // The position lines follow their node lines here, but the loader accepts them in
            // either order.
            sw.WriteLine(pCable.NodeFromType + "|" + pCable.NodeFromID);
            sw.WriteLine("NODE_FROM_POSITION");
            // Coordinates are written as "x|y", the same form as device positions.
            sw.WriteLine(pCable.FromPoint.X + "|" + pCable.FromPoint.Y);
            sw.WriteLine("NODE_TO");
            sw.WriteLine(pCable.NodeToType + "|" + pCable.NodeToID);
            sw.WriteLine("NODE_TO_POSITION");
            sw.WriteLine(pCable.ToPoint.X + "|" + pCable.ToPoint.Y);
            sw.WriteLine("</CABLE>");
        }

        /// <summary>
        /// Save advance options to a file
        /// </summary>
        public void SaveAdvanceOptions()
        {
            // This writes to the same fileName as the layout methods. The options need their own
            // Storage instance with a separate path, or they overwrite the layout.
            fs = new FileStream(fileName, FileMode.Create, FileAccess.ReadWrite);
            // The new writer replaces any writer left in sw by an earlier save.
            sw = new StreamWriter(fs);

            // Option keys are written in angle brackets, unlike device keys. LoadAdvanceOptions
            // matches these exact strings.
            sw.WriteLine("<OPTIONS>");
            // Twelve options are written. Other limits, such as MAX_INTERMEDIARY and MAX_FIREWALL,
            // are not part of this file.
            sw.WriteLine("<MAX_HOST_PC>");
            // The key is named for host PCs but carries MAX_CLIENTS, which LoadAdvanceOptions
            // assigns back to the same field. In SaveToFile this one limit bounds both host PCs
            // and SMTP clients.
            sw.WriteLine(Global.MAX_CLIENTS);
            sw.WriteLine("<MAX_SERVER>");
            sw.WriteLine(Global.MAX_SERVER);
            sw.WriteLine("<MAX_SWITCH>");
            sw.WriteLine(Global.MAX_SWITCH);
            sw.WriteLine("<MAX_ROUTER>");
            sw.WriteLine(Global.MAX_ROUTER);
            sw.WriteLine("<MAX_CABLE>");
            sw.WriteLine(Global.MAX_CABLE);
            sw.WriteLine("<MAX_ARP_ENTRIES>");
            sw.WriteLine(Global.MAX_ARP_ENTRIES);
            sw.WriteLine("<MAX_ROUTE_ENTRIES>");
            sw.WriteLine(Global.MAX_ROUTE_ENTRIES);
            sw.WriteLine("<MAX_SWITCH_MEMORY_ENTRIES>");
            sw.WriteLine(Global.MAX_SWITCH_MEMORY_ENTRIES);
            sw.WriteLine("<COLOUR_TRACE_PATH>");
            sw.WriteLine(Global.COLOUR_TRACE_PATH);
            sw.WriteLine("<MAX_SWITCH_PORTS>");
            sw.WriteLine(Global.MAX_SWITCH_PORTS);
            sw.WriteLine("<MAX_RIP_IP>");
            sw.WriteLine(Global.MAX_RIP_IP);
            sw.WriteLine("<MAX_TRACE_HOPS>");
            sw.WriteLine(Global.MAX_TRACE_HOPS);
            // LoadAdvanceOptions stops at this closing tag. Without it, the loader reads on to the
            // end of the file.
            sw.WriteLine("</OPTIONS>");
            
            // Closing the writer flushes the text and closes fs.
            sw.Close();
        }

        /// <summary>
        /// Load advance options
        /// </summary>
        public void LoadAdvanceOptions()
        {
            // A missing file is not an error here. FileNotFoundException derives from IOException,
            // so the method returns and the current Global values are kept.
            try
            {
                // FileMode.Open throws FileNotFoundException or DirectoryNotFoundException when
                // the path is missing. Both derive from IOException and are caught below.
                fs = new FileStream(fileName, FileMode.Open, FileAccess.Read);
            }
            catch (IOException)
            {
                return;
            }
            
            sr = new StreamReader(fs);
            
            // cLine holds the current key, starting on the line after the header.
            string cLine;
            // The file is accepted only if its first line is exactly "<OPTIONS>". Anything else
            // leaves all options unchanged.
            if( sr.ReadLine() == "<OPTIONS>" )
                cLine = sr.ReadLine();
            else
            {
                // Closing the reader also closes fs.
                sr.Close();
                return;
            }

            // Each matched key reads its value from the next line. Unknown keys fall to the
            // default case and are skipped, so keys can be in any order. A file cut short before
            // "</OPTIONS>" is read to its end.
            try
            {
                // Both tests must hold to keep reading. Without the null test, a truncated file
                // would loop forever, since a null key falls to the default case and the next read
                // returns null again.
                while( cLine != "</OPTIONS>" && cLine != null )
                {
                    switch( cLine )
                    {
                        case "<MAX_HOST_PC>":
                            // The conversion throws on a non-numeric value, and nothing in this method
                            // catches it; the finally still closes the file. Options read before that
                            // line keep their new values.
                            Global.MAX_CLIENTS = System.Convert.ToInt32(sr.ReadLine());
                            break;
                        case "<MAX_SERVER>":
                            Global.MAX_SERVER = System.Convert.ToInt32(sr.ReadLine());
                            break;
                        case "<MAX_SWITCH>":
                            // MAX_SWITCH also bounds the switch loop in SaveToFile.
                            Global.MAX_SWITCH = System.Convert.ToInt32(sr.ReadLine());
                            break;
                        case "<MAX_ROUTER>":
                            Global.MAX_ROUTER = System.Convert.ToInt32(sr.ReadLine());
                            break;
                        case "<MAX_CABLE>":
                            // MAX_CABLE also bounds the cable loop in SaveToFile.
                            Global.MAX_CABLE = System.Convert.ToInt32(sr.ReadLine());
                            break;
                        case "<MAX_ARP_ENTRIES>":
                            Global.MAX_ARP_ENTRIES = System.Convert.ToInt32(sr.ReadLine());
                            break;
                        case "<MAX_ROUTE_ENTRIES>":
                            // MAX_ROUTE_ENTRIES also sets how many route slots every saver in this
                            // class scans.
                            Global.MAX_ROUTE_ENTRIES = System.Convert.ToInt32(sr.ReadLine());
                            break;
                        case "<MAX_SWITCH_MEMORY_ENTRIES>":
                            Global.MAX_SWITCH_MEMORY_ENTRIES = System.Convert.ToInt32(sr.ReadLine());
                            break;
                        case "<COLOUR_TRACE_PATH>":
                            // The value is the "True" or "False" text written by SaveAdvanceOptions.
                            Global.COLOUR_TRACE_PATH = System.Convert.ToBoolean(sr.ReadLine());
                            break;
                        case "<MAX_SWITCH_PORTS>":
                            // MAX_SWITCH_PORTS also sets how many PORT lines SaveSwitch writes for
                            // each switch.
                            Global.MAX_SWITCH_PORTS = System.Convert.ToInt32(sr.ReadLine());
                            break;
                        case "<MAX_RIP_IP>":
                            Global.MAX_RIP_IP = System.Convert.ToInt32(sr.ReadLine());
                            break;
                        case "<MAX_TRACE_HOPS>":
                            Global.MAX_TRACE_HOPS = System.Convert.ToInt32(sr.ReadLine());
                            break;
                        default:
                            // Unknown keys are passed over without reading a value line. Their
                            // value is then tested as a key and, matching none, is skipped as
                            // well.
                            break;
                    }

                    // At the end of the file this returns null, which ends the loop through the
                    // test above.
                    cLine = sr.ReadLine();
                }
            }
            finally
            {
                // Runs both after a normal finish and after a conversion exception, closing the
                // reader and with it fs.
                sr.Close();
            }
        }

        /// <summary>
        /// Save fireall to a file
        /// </summary>
        public void SaveFirewall(Firewall firewall)
        {
            // This is called from SaveToFile while sw is open. Calling it on its own, with no
            // writer open, fails.
            sw.WriteLine("<FIREWALL>");
            sw.WriteLine("DEVICE_ID");
            sw.WriteLine(firewall.DeviceID);
            sw.WriteLine("DEVICE_ON");
            sw.WriteLine(firewall.DeviceOn);
            sw.WriteLine("DEVICE_POSITION");
            sw.WriteLine(firewall.Left + "|" + firewall.Top);
            sw.WriteLine("IP_ADDRESS");
            // Addresses are written in dotted decimal form. LoadFirewall parses them back with
            // IPv4Address.TryParse.
            sw.WriteLine(firewall.IPAddress.DottedDecimalNotation);
            sw.WriteLine("SUBNET_MASK");
            sw.WriteLine(firewall.SubnetMask.DottedDecimalNotation);
            sw.WriteLine("INTERNAL_PORT_CABLE_ID");
            // The internal and external cable IDs have their own keys. The loader accepts them in
            // either order.
            sw.WriteLine(firewall.InternalPortCableId);
            sw.WriteLine("EXTERNAL_PORT_CABLE_ID");
            sw.WriteLine(firewall.ExternalPortCableId);

            // Rules are written in the order GetRules returns them. LoadFirewall adds them back in
            // file order, so rule order is kept.
            SingleFirewallRule[] rules = firewall.RuleSet.GetRules();

            // An empty rule set writes no FIREWALL_RULE lines.
            for (int index = 0; index < rules.Length; index++)
                this.SaveFirewallRule(rules[index]);

            sw.WriteLine("</FIREWALL>");
        }

        /// <summary>
        /// Save firewall rule to a file
        /// </summary>
        public void SaveFirewallRule(SingleFirewallRule rule)
        {
            // The rule is one line of ten '|'-separated fields: action, protocol type, then a type
            // and a value for each of destination address, destination port, source address and
            // source port.
            sw.WriteLine("FIREWALL_RULE");
            // Action is written through ToString. On load, FirewallActionFactory.Create receives
            // that same text.
            sw.Write(rule.Action.ToString());
            sw.Write("|");
            // The full type name is saved so the factory can pick the same rule class on load.
            // Renaming or moving a rule class stops older files from loading.
            sw.Write(rule.Protocol.GetType().FullName);
            sw.Write("|");
            sw.Write(rule.DestinationIPAddress.GetType().FullName);
            sw.Write("|");
            // Each address and port is written as its type name followed by its ToString text, and
            // the factory receives both on load to rebuild it. A value whose text contains '|'
            // shifts every later field.
            sw.Write(rule.DestinationIPAddress.ToString());
            sw.Write("|");
            sw.Write(rule.DestinationPort.GetType().FullName);
            sw.Write("|");
            sw.Write(rule.DestinationPort.ToString());
            sw.Write("|");
            sw.Write(rule.SourceIPAddress.GetType().FullName);
            sw.Write("|");
            sw.Write(rule.SourceIPAddress.ToString());
            sw.Write("|");
            sw.Write(rule.SourcePort.GetType().FullName);
            sw.Write("|");
            // WriteLine ends the rule's line only after the last field. Every field before it uses
            // Write so the rule stays on one line.
            sw.WriteLine(rule.SourcePort.ToString());
        }

        /// <summary>
        /// Reads one "&lt;FIREWALL&gt;" section. The ID starts at 0, so DEVICE_ID must come first
        /// for the other keys to reach the right firewall.
        /// </summary>
        private void LoadFirewall(brameTec simulator)
        {
            // Starts at 0 and changes only on a DEVICE_ID line.
            int currentFirewallDeviceID = 0;
            string[] split;
            IPv4Address address;

            string line;
            // Reading and testing in one expression means each pass starts on a fresh key line.
            // Every case must consume its value line itself.
            while ((line = sr.ReadLine() ?? throw new EndOfStreamException()) != "</FIREWALL>")
            {
                switch (line)
                {
                    case "DEVICE_ID":
                        // A null line gives 0, and an ID beyond Global.oFirewall's length throws,
                        // as in the other loaders.
                        currentFirewallDeviceID = Convert.ToInt32(sr.ReadLine());
                        // A new Firewall replaces any firewall in that slot. The FIREWALL_RULE
                        // lines below then add to the rule set this new object starts with.
                        Global.oFirewall[currentFirewallDeviceID] = new Firewall(currentFirewallDeviceID);
                        simulator.InitialiseFirewall(currentFirewallDeviceID);
                        break;
                    case "DEVICE_ON":
                        Global.oFirewall[currentFirewallDeviceID].DeviceOn = Convert.ToBoolean(sr.ReadLine());
                        break;
                    case "DEVICE_POSITION":
                        split = sr.ReadLine().Split('|');
                        Global.oFirewall[currentFirewallDeviceID].Left = Convert.ToInt32(split[0]);
                        Global.oFirewall[currentFirewallDeviceID].Top = Convert.ToInt32(split[1]);
                        break;
                    case "EXTERNAL_PORT_CABLE_ID":
                        Global.oFirewall[currentFirewallDeviceID].ExternalPortCableId = Convert.ToInt32(sr.ReadLine());
                        break;
                    case "INTERNAL_PORT_CABLE_ID":
                        Global.oFirewall[currentFirewallDeviceID].InternalPortCableId = Convert.ToInt32(sr.ReadLine());
                        break;
                    case "IP_ADDRESS":
                        // An address that does not parse is skipped, and the firewall keeps the
                        // address its constructor gave it.
                        if (IPv4Address.TryParse(sr.ReadLine(), out address))
                            Global.oFirewall[currentFirewallDeviceID].IPAddress = address;
                        break;
                    case "SUBNET_MASK":
                        IPv4Address mask;

                        if (IPv4Address.TryParse(sr.ReadLine(), out mask))
                            Global.oFirewall[currentFirewallDeviceID].SubnetMask = mask;
                        break;
                    case "FIREWALL_RULE":
                        // LoadFirewallRule reads the rule's value line itself, so this case does
                        // not call ReadLine.
                        SingleFirewallRule rule = this.LoadFirewallRule();

                        if (rule != null)
                            Global.oFirewall[currentFirewallDeviceID].RuleSet.AddRule(rule);
                        break;
                    // Unknown keys do not consume a value line. That value is tested as a key on
                    // the next pass.
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// This reads one rule line and rebuilds each part through its factory. Fewer than ten
        /// fields throws IndexOutOfRangeException.
        /// </summary>
        public SingleFirewallRule LoadFirewallRule()
        {
            string[] split;
            SingleFirewallRule returnValue = null;

            // Reads the line after "FIREWALL_RULE" from sr, so this method works only while
            // LoadFromFile has the file open. A null line throws NullReferenceException from
            // Split, which LoadFromFile reports as a corrupt file.
            split = sr.ReadLine().Split('|');

            // From here the method either returns this new rule or throws, so it never returns
            // null.
            returnValue = new SingleFirewallRule();

            // Fields are read in the same positions SaveFirewallRule writes them. Changing the
            // order on either side breaks files written by the other.
            returnValue.Action = FirewallActionFactory.Create(split[0]);
            // split[1] is the full type name of the protocol rule written by SaveFirewallRule.
            returnValue.Protocol = ProtocolFirewallRuleFactory.Create(split[1]);
            // Address and port factories return a shared base type. The casts pick the destination
            // or source subclass, and throw InvalidCastException if the saved type name is of the
            // other direction.
            returnValue.DestinationIPAddress = (BaseDestinationIPAddressFirewallRule)IPAddressFirewallRuleFactory.Create(split[2], split[3]);
            returnValue.DestinationPort = (BaseDestinationPortFirewallRule)PortFirewallRuleFactory.Create(split[4], split[5]);
            returnValue.SourceIPAddress = (BaseSourceIPAddressFirewallRule)IPAddressFirewallRuleFactory.Create(split[6], split[7]);
            returnValue.SourcePort = (BaseSourcePortFirewallRule)PortFirewallRuleFactory.Create(split[8], split[9]);

            return returnValue;
        }
    }
}
