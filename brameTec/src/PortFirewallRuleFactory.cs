/*
 * Turns a stored rule description, a full type name string plus an argument string, into a port
 * firewall rule object. Create picks a builder by exact, case-sensitive name match. The Any rules
 * ignore the arguments, the Single rules read one port, and the Ranged rules read two ports joined
 * by a dash, each through PortNumber.TryParse. An unknown name, null arguments or text that does
 * not parse all yield null rather than an exception, so callers must test the result.
 */
using System;

namespace brameTec
{
    public class PortFirewallRuleFactory
    {
        /// <summary>
        /// Private so the class is used only through its static Create.
        /// </summary>
        private PortFirewallRuleFactory()
        {
        }

        public static BasePortFirewallRule Create(String type, string constructorArguments)
        {
            BasePortFirewallRule rule = null;

            // A null type matches no case and falls through to the null result.
            switch (type)
            {
                case "brameTec.AnyDestinationPortFirewallRule":
                    rule = PortFirewallRuleFactory.CreateAnyDestinationPortFirewallRule();
                    break;

                case "brameTec.AnySourcePortFirewallRule":
                    rule = PortFirewallRuleFactory.CreateAnySourcePortFirewallRule();
                    break;

                case "brameTec.RangedDestinationPortFirewallRule":
                    rule = PortFirewallRuleFactory.CreateRangedDestinationPortFirewallRule(constructorArguments);
                    break;

                case "brameTec.RangedSourcePortFirewallRule":
                    rule = PortFirewallRuleFactory.CreateRangedSourcePortFirewallRule(constructorArguments);
                    break;

                case "brameTec.SingleDestinationPortFirewallRule":
                    rule = PortFirewallRuleFactory.CreateSingleDestinationPortFirewallRule(constructorArguments);
                    break;

                case "brameTec.SingleSourcePortFirewallRule":
                    rule = PortFirewallRuleFactory.CreateSingleSourcePortFirewallRule(constructorArguments);
                    break;
            }

            return rule;
        }

        private static AnyDestinationPortFirewallRule CreateAnyDestinationPortFirewallRule()
        {
            return new AnyDestinationPortFirewallRule();
        }

        private static AnySourcePortFirewallRule CreateAnySourcePortFirewallRule()
        {
            return new AnySourcePortFirewallRule();
        }

        private static RangedDestinationPortFirewallRule CreateRangedDestinationPortFirewallRule(string constructorArguments)
        {
            RangedDestinationPortFirewallRule rule = null;

            if (constructorArguments != null)
            {
                // Example: "1024-2048" splits into "1024" and "2048" and builds a rule with those
                // bounds in that order. Order is not checked here, so "2048-1024" reaches the
                // constructor as given. "-5" splits into "" and "5" and fails because the empty
                // part does not parse, and "1-2-3" fails on its three parts.
                string[] portBounds = constructorArguments.Split('-');
                ushort portNumberOne;
                ushort portNumberTwo;

                if (portBounds.Length == 2 &&
                    PortNumber.TryParse(portBounds[0], out portNumberOne) &&
                    PortNumber.TryParse(portBounds[1], out portNumberTwo)
                )
                {
                    rule = new RangedDestinationPortFirewallRule(portNumberOne, portNumberTwo);
                }
            }

            return rule;
        }

        private static RangedSourcePortFirewallRule CreateRangedSourcePortFirewallRule(string constructorArguments)
        {
            RangedSourcePortFirewallRule rule = null;

            if (constructorArguments != null)
            {
                string[] portBounds = constructorArguments.Split('-');
                ushort portNumberOne;
                ushort portNumberTwo;

                if (portBounds.Length == 2 &&
                    PortNumber.TryParse(portBounds[0], out portNumberOne) &&
                    PortNumber.TryParse(portBounds[1], out portNumberTwo)
                )
                {
                    rule = new RangedSourcePortFirewallRule(portNumberOne, portNumberTwo);
                }
            }

            return rule;
        }

        private static SingleDestinationPortFirewallRule CreateSingleDestinationPortFirewallRule(string constructorArguments)
        {
            SingleDestinationPortFirewallRule rule = null;
            ushort portNumber;

            // The null test comes first because PortNumber.TryParse throws on null. "80" gives a
            // rule on port 80, while "80-90" gives null.
            if (constructorArguments != null && PortNumber.TryParse(constructorArguments, out portNumber))
            {
                rule = new SingleDestinationPortFirewallRule(portNumber);
            }

            return rule;
        }

        private static SingleSourcePortFirewallRule CreateSingleSourcePortFirewallRule(string constructorArguments)
        {
            SingleSourcePortFirewallRule rule = null;
            ushort portNumber;

            // Same parsing as the destination version, applied to the source port.
            if (constructorArguments != null && PortNumber.TryParse(constructorArguments, out portNumber))
            {
                rule = new SingleSourcePortFirewallRule(portNumber);
            }

            return rule;
        }
    }
}
