/*
 * A firewall criterion that matches a packet only when the packet's destination IP equals one
 * fixed IPv4 address. ToString shows that address in dotted-decimal form.
 */
using System;

namespace brameTec
{
    public class SingleDestinationIPAddressFirewallRule : BaseDestinationIPAddressFirewallRule
    {
        private IPv4Address address;

        public IPv4Address Address
        {
            get
            {
                return address;
            }
            set
            {
                address = value;
            }
        }

        public SingleDestinationIPAddressFirewallRule(IPv4Address address)
        {
            this.address = address;
        }

        public override bool IsMatch(Packet packet)
        {
            IPv4Address packetDestinationIP;
            bool bIPMatch = false;

            if (packet == null)
            {
                throw new ArgumentNullException("Packet");
            }

            // The packet stores its destination IP as text. Text that does not parse as IPv4 gives
            // false rather than an exception, so a malformed address never matches.
            if (IPv4Address.TryParse(packet.DestinationIP, out packetDestinationIP))
            {
                bIPMatch = address.Equals(packetDestinationIP);
            }

            return bIPMatch;
        }

        public override string ToString()
        {
            return address.DottedDecimalNotation;
        }
    }
}
