/*
 * Wildcard protocol rule that matches every packet and prints as "Any", shared through one
 * instance built by the static constructor.
 */
namespace brameTec
{
    public class AnyProtocolFirewallRule : BaseProtocolFirewallRule
    {
        /// <summary>
        /// The constructor is private, so GetInstance is the only way to get this rule.
        /// </summary>
        private AnyProtocolFirewallRule()
        {
        }

        public static AnyProtocolFirewallRule GetInstance()
        {
            return Instance;
        }

        public override bool IsMatch(Packet packet)
        {
            return true;
        }

        public override string ToString()
        {
            return "Any";
        }

        private static readonly AnyProtocolFirewallRule Instance;

        static AnyProtocolFirewallRule()
        {
            Instance = new AnyProtocolFirewallRule();
        }
    }
}
