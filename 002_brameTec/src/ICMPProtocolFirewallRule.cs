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
            // The numeric codes 7, 4 and 5 are the packet types this rule treats as control
            // messages; any other packet type is not matched.
            return packet.PacketType == 7 ||
                packet.PacketType == 4 ||
                packet.PacketType == 5;
        }

        public override string ToString() => "ICMP";
    }
}
