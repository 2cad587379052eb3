/*
 * Holds an IPv4 address as four octet bytes, parses it from dotted text through one compiled
 * regular expression, and compares addresses by the 32-bit value the octets make. Equality,
 * hashing and every ordering operator go through that same value, so they agree with each other.
 */
using System;
using System.Text.RegularExpressions;

namespace brameTec
{
    public struct IPv4Address
    {
        private const string IPAddressExpression = @"\b(25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)\.(25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)\.(25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)\.(25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)\b";
        private static readonly Regex IPAddressValidator = new Regex(IPAddressExpression, RegexOptions.Singleline | RegexOptions.Compiled);
        public static readonly IPv4Address Empty = new IPv4Address();
        private byte firstOctet;
        private byte fourthOctet;
        private byte secondOctet;
        private byte thirdOctet;

        public long DecimalNotation
        {
            get
            {
                return this.firstOctet * 0x1000000L + this.secondOctet * 0x10000L + this.thirdOctet * 0x100L + this.fourthOctet;
            }
        }

        public string DottedDecimalNotation
        {
            get
            {
                return this.firstOctet + "." + this.secondOctet + "." + this.thirdOctet + "." + this.fourthOctet;
            }
        }

        public IPv4Address(byte firstOctet, byte secondOctet, byte thirdOctet, byte fourthOctet)
        {
            this.firstOctet = firstOctet;
            this.secondOctet = secondOctet;
            this.thirdOctet = thirdOctet;
            this.fourthOctet = fourthOctet;
        }

        public override bool Equals(object obj)
        {
            return obj is IPv4Address && this == (IPv4Address)obj;
        }

        public override int GetHashCode()
        {
            return DecimalNotation.GetHashCode();
        }

        public static bool TryParse(string address, out IPv4Address result)
        {
            if (address == null)
            {
                throw new ArgumentNullException("DottedDecimalNotation");
            }

            Match match = IPAddressValidator.Match(address);
            if (match.Success)
            {
                // The regex limits each group to 0-255, so ToByte cannot overflow; a group of
                // "010" becomes 10.
                byte firstOctet = Convert.ToByte(match.Groups[1].Value);
                byte secondOctet = Convert.ToByte(match.Groups[2].Value);
                byte thirdOctet = Convert.ToByte(match.Groups[3].Value);
                byte fourthOctet = Convert.ToByte(match.Groups[4].Value);

                result = new IPv4Address(firstOctet, secondOctet, thirdOctet, fourthOctet);
            }
            else
            {
                result = Empty;
            }

            return match.Success;
        }

        public static bool operator ==(IPv4Address x, IPv4Address y)
        {
            return x.DecimalNotation == y.DecimalNotation;
        }

        public static bool operator !=(IPv4Address x, IPv4Address y)
        {
            return (x.DecimalNotation != y.DecimalNotation);
        }

        public static bool operator >=(IPv4Address x, IPv4Address y)
        {
            return (x.DecimalNotation >= y.DecimalNotation);
        }

        public static bool operator >(IPv4Address x, IPv4Address y)
        {
            return (x.DecimalNotation > y.DecimalNotation);
        }

        public static bool operator <=(IPv4Address x, IPv4Address y)
        {
            return (x.DecimalNotation <= y.DecimalNotation);
        }

        public static bool operator <(IPv4Address x, IPv4Address y)
        {
            return (x.DecimalNotation < y.DecimalNotation);
        }
    }
}
