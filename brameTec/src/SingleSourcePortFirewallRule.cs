/*
 * A firewall criterion that matches a packet only when its source port equals one fixed port.
 * ToString shows the port as a number.
 */
using System;

namespace brameTec
{
    public class SingleSourcePortFirewallRule : BaseSourcePortFirewallRule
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

        public SingleSourcePortFirewallRule(ushort port)
        {
            this.port = port;
        }

        public override bool IsMatch(Packet packet)
        {
            if (packet == null)
            {
                throw new ArgumentNullException("Packet");
            }

            // The check is exact equality with the stored ushort; there is no port range or "any
            // port" case in this rule.
            return (port == packet.SourcePort);
        }

        public override string ToString()
        {
            return port.ToString();
        }
    }
}
