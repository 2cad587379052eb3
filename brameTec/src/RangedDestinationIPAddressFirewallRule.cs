/*
 * Matches packets whose destination address falls within an inclusive range of IPv4 addresses. The
 * constructor fixes the bounds and requires the start to sort strictly below the end, so a
 * one-address range is rejected. IsMatch parses the packet's destination string and tests it
 * against both bounds, and ToString renders the range as "start-end".
 */
using System;

namespace brameTec
{
    public class RangedDestinationIPAddressFirewallRule : BaseDestinationIPAddressFirewallRule
    {
        private IPv4Address endAddress;
        private IPv4Address startAddress;

        public IPv4Address EndAddress
        {
            get
            {
                return this.endAddress;
            }
            set
            {
                this.endAddress = value;
            }
        }

        public IPv4Address StartAddress
        {
            get
            {
                return this.startAddress;
            }
            set
            {
                this.startAddress = value;
            }
        }

        public RangedDestinationIPAddressFirewallRule(IPv4Address startAddress, IPv4Address endAddress)
        {
            // Equal bounds throw here as well as reversed ones.
            if (startAddress >= endAddress)
            {
                throw new ArgumentException("The starting destination IP address must be less than the ending destination IP address.");
            }
            this.endAddress = endAddress;
            this.startAddress = startAddress;
        }

        public override bool IsMatch(Packet packet)
        {
            IPv4Address address;
            bool flag = false;
            if (packet == null)
            {
                throw new ArgumentNullException("Packet");
            }
            // A destination string that does not parse leaves flag false, so the packet counts as
            // no match rather than raising an error.
            if (IPv4Address.TryParse(packet.DestinationIP, out address))
            {
                flag = (this.startAddress <= address) && (this.endAddress >= address);
            }
            return flag;
        }

        public override string ToString()
        {
            return string.Format("{0}-{1}", this.startAddress.DottedDecimalNotation, this.endAddress.DottedDecimalNotation);
        }
    }
}
