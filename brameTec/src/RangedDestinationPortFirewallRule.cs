/*
 * Matches packets whose destination port lies within an inclusive ushort range fixed by the
 * constructor, which demands a start strictly below the end. IsMatch compares the packet's
 * destination port with both bounds, and ToString gives "start-end".
 */
using System;

namespace brameTec
{
    public class RangedDestinationPortFirewallRule : BaseDestinationPortFirewallRule
    {
        private ushort endPort;
        private ushort startPort;

        public ushort EndPort
        {
            get
            {
                return this.endPort;
            }
            set
            {
                this.endPort = value;
            }
        }

        public ushort StartPort
        {
            get
            {
                return this.startPort;
            }
            set
            {
                this.startPort = value;
            }
        }

        public RangedDestinationPortFirewallRule(ushort startPort, ushort endPort)
        {
            // Equal ports throw too, so a range such as 80 to 80 cannot be built here.
            if (startPort >= endPort)
            {
                throw new ArgumentException("The starting destination port number must be less than the ending destination port number.");
            }
            this.endPort = endPort;
            this.startPort = startPort;
        }

        public override bool IsMatch(Packet packet)
        {
            if (packet == null)
            {
                throw new ArgumentNullException("Packet");
            }
            // Both ends count: for the range 1000-2000, ports 1000 and 2000 match while 999 and
            // 2001 do not.
            return ((this.startPort <= packet.DestinationPort) && (this.endPort >= packet.DestinationPort));
        }

        public override string ToString()
        {
            return string.Format("{0}-{1}", this.startPort, this.endPort);
        }
    }
}
