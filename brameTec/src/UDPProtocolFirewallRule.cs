namespace brameTec
{
    /// <summary>
    /// A singleton rule that matches the UDP test packets (pICMP_Echo_Req), DNS, DHCP and OSPF as datagram traffic.
    /// Packet types not listed here match neither this rule nor the TCP rule.
    /// </summary>
    public class UDPProtocolFirewallRule : BaseProtocolFirewallRule
    {
        private static readonly UDPProtocolFirewallRule Instance;

        static UDPProtocolFirewallRule()
        {
            Instance = new UDPProtocolFirewallRule();
        }

        private UDPProtocolFirewallRule()
        {
        }

        public static UDPProtocolFirewallRule GetInstance()
        {
            return Instance;
        }

        public override bool IsMatch(Packet packet)
        {
            return packet.PacketType == (int)Packet.EPacketType.pICMP_Echo_Req ||
                   packet.PacketType == (int)Packet.EPacketType.pDNS ||
                   packet.PacketType == (int)Packet.EPacketType.pDHCP ||
                   packet.PacketType == (int)Packet.EPacketType.pOSPF;
        }

        public override string ToString()
        {
            return "UDP";
        }
    }
}
