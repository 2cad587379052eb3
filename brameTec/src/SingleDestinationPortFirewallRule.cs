/*
 * A firewall criterion that matches a packet only when its destination port equals one fixed port.
 * ToString shows the port as a number.
 */
using System;

namespace brameTec
{
    public class SingleDestinationPortFirewallRule : BaseDestinationPortFirewallRule
    {
        private ushort port;

        public ushort Port
        {
            get
            {
                return port;
            }
            set
            {
                port = value;
            }
        }

        public SingleDestinationPortFirewallRule(ushort port)
        {
            this.port = port;
        }

        public override bool IsMatch(Packet packet)
        {
            if (packet == null)
            {
                throw new ArgumentNullException("Packet");
            }

            // The match is plain equality, with no range or wildcard: a rule on port 25 matches
            // only DestinationPort 25.
            return (port == packet.DestinationPort);
        }

        public override string ToString()
        {
            return port.ToString();
        }
    }
}
