/*
 * Wildcard source-address rule: IsMatch accepts every packet and ToString gives "Any".
 */
namespace brameTec
{
    public class AnySourceIPAddressFirewallRule : BaseSourceIPAddressFirewallRule
    {
        public override bool IsMatch(Packet packet)
        {
            return true;
        }

        public override string ToString()
        {
            return "Any";
        }
    }
}
