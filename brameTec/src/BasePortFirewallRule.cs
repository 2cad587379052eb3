/*
 * Abstract port rule whose subclasses decide whether a packet matches.
 */
namespace brameTec
{
    public abstract class BasePortFirewallRule
    {
        public abstract bool IsMatch(Packet packet);
    }
}
