namespace brameTec
{
    public class ICMPProtocolFirewallRule : BaseProtocolFirewallRule
    {
        private static readonly ICMPProtocolFirewallRule Instance;

        /// <summary>
        /// The only instance, created once by the static constructor.
        /// </summary>
        static ICMPProtocolFirewallRule() => Instance = new ICMPProtocolFirewallRule();
        private ICMPProtocolFirewallRule() { }

        /// <summary>
        /// Gets instance of this singleton class.
        /// </summary>
        public static ICMPProtocolFirewallRule GetInstance() => Instance;

        public override bool IsMatch(Packet packet)
        {
            // Destination unreachable, ping and tracert are the packet types this rule treats as
            // control messages; any other packet type is not matched.
            return packet.PacketType == Global.PACKET_ICMP_UNREACHABLE ||
                packet.PacketType == Global.PACKET_PING ||
                packet.PacketType == Global.PACKET_TRACERT;
        }

        public override string ToString() => "ICMP";
    }
}
