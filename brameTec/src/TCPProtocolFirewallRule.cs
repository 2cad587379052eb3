/*
 * Firewall rule that classifies packets as TCP; the single instance is built by the static
 * constructor and shared through GetInstance.
 */
namespace brameTec
{
    public class TCPProtocolFirewallRule : BaseProtocolFirewallRule
    {
        private static readonly TCPProtocolFirewallRule Instance;

        static TCPProtocolFirewallRule()
        {
            Instance = new TCPProtocolFirewallRule();
        }

        private TCPProtocolFirewallRule()
        {
        }

        public static TCPProtocolFirewallRule GetInstance()
        {
            return Instance;
        }

        /// <summary>
        /// Matches only the two TCP packet types, pTCP and pTCP_Echo_Req; every other type, DNS or
        /// DHCP included, fails here.
        /// </summary>
        public override bool IsMatch(Packet packet)
        {
            return packet.PacketType == (int)Packet.EPacketType.pTCP_Echo_Req || packet.PacketType == (int)Packet.EPacketType.pTCP;
        }

        public override string ToString()
        {
            return "TCP";
        }
    }
}
