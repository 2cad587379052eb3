/*
 * A firewall criterion that matches a packet only when its source IP equals one fixed IPv4
 * address. ToString shows that address in dotted-decimal form.
 */
using System;

namespace brameTec
{
    public class SingleSourceIPAddressFirewallRule : BaseSourceIPAddressFirewallRule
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

        public SingleSourceIPAddressFirewallRule(IPv4Address address)
        {
            this.address = address;
        }

        public override bool IsMatch(Packet packet)
        {
            IPv4Address packetSourceIP;
            bool bIPMatch = false;

            if (packet == null)
            {
                throw new ArgumentNullException("Packet");
            }

            // The source IP is stored on the packet as text. If it does not parse as IPv4,
            // bIPMatch stays false, so a malformed source never matches instead of causing an
            // exception.
            if (IPv4Address.TryParse(packet.SourceIP, out packetSourceIP))
            {
                bIPMatch = address.Equals(packetSourceIP);
            }

            return bIPMatch;
        }

        public override string ToString()
        {
            return address.DottedDecimalNotation;
        }
    }
}
