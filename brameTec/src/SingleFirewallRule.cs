/*
 * A complete firewall rule. It pairs one action with five criteria: destination IP, destination
 * port, protocol, source IP and source port. IsMatch holds only when all five criteria match.
 * GetAction returns the configured action for a matching packet and Permit for any other. All five
 * criterion properties must be set before a packet is checked, because IsMatch calls each one
 * without a null check.
 */
using System;

namespace brameTec
{
    public class SingleFirewallRule : BaseFirewallRule
    {
        private FirewallAction action;
        private BaseDestinationIPAddressFirewallRule destinationIPAddress;
        private BaseDestinationPortFirewallRule destinationPort;
        private BaseProtocolFirewallRule protocol;
        private BaseSourceIPAddressFirewallRule sourceIPAddress;
        private BaseSourcePortFirewallRule sourcePort;

        public FirewallAction Action
        {
            get
            {
                return action;
            }
            set
            {
                action = value;
            }
        }

        public BaseDestinationIPAddressFirewallRule DestinationIPAddress
        {
            get
            {
                return destinationIPAddress;
            }
            set
            {
                destinationIPAddress = value;
            }
        }

        public BaseDestinationPortFirewallRule DestinationPort
        {
            get
            {
                return destinationPort;
            }
            set
            {
                destinationPort = value;
            }
        }

        public BaseProtocolFirewallRule Protocol
        {
            get
            {
                return protocol;
            }
            set
            {
                protocol = value;
            }
        }

        public BaseSourceIPAddressFirewallRule SourceIPAddress
        {
            get
            {
                return sourceIPAddress;
            }
            set
            {
                sourceIPAddress = value;
            }
        }

        public BaseSourcePortFirewallRule SourcePort
        {
            get
            {
                return sourcePort;
            }
            set
            {
                sourcePort = value;
            }
        }

        public override FirewallAction GetAction(Packet packet)
        {
            // Permit is the answer for any packet the rule does not match. A Deny rule therefore
            // lets a non-matching packet through at this level.
            FirewallAction resultAction = FirewallAction.Permit;

            if (packet == null)
            {
                throw new ArgumentNullException("Packet");
            }

            if (IsMatch(packet))
            {
                resultAction = action;
            }

            return resultAction;
        }

        public override bool IsMatch(Packet packet)
        {
            if (packet == null)
            {
                throw new ArgumentNullException("Packet");
            }

            // The && chain stops at the first criterion that fails, in the order written. For
            // example, a packet with the right destination IP but a different destination port
            // returns false without the protocol, source IP or source port being checked.
            return (destinationIPAddress.IsMatch(packet) &&
                destinationPort.IsMatch(packet) &&
                protocol.IsMatch(packet) &&
                sourceIPAddress.IsMatch(packet) &&
                sourcePort.IsMatch(packet));
        }
    }
}
