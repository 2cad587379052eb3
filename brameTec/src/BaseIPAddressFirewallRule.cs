/*
 * Abstract address rule whose subclasses decide whether a packet matches.
 */
namespace brameTec
{
    public abstract class BaseIPAddressFirewallRule
    {
        public abstract bool IsMatch(Packet packet);
    }
}
