/*
 * Maps a protocol rule's full type name string to the rule object its class's GetInstance returns,
 * with no arguments to parse.
 */
using System;

namespace brameTec
{
    public class ProtocolFirewallRuleFactory
    {
        /// <summary>
        /// Private so only the static Create is used.
        /// </summary>
        private ProtocolFirewallRuleFactory()
        {
        }

        public static BaseProtocolFirewallRule Create(String type)
        {
            BaseProtocolFirewallRule rule = null;

            // Matching is exact and case-sensitive; an unknown or null name returns null.
            switch (type)
            {
                case "brameTec.AnyProtocolFirewallRule":
                    rule = AnyProtocolFirewallRule.GetInstance();
                    break;

                case "brameTec.ICMPProtocolFirewallRule":
                    rule = ICMPProtocolFirewallRule.GetInstance();
                    break;

                case "brameTec.TCPProtocolFirewallRule":
                    rule = TCPProtocolFirewallRule.GetInstance();
                    break;

                case "brameTec.UDPProtocolFirewallRule":
                    rule = UDPProtocolFirewallRule.GetInstance();
                    break;
            }

            return rule;
        }
    }
}
