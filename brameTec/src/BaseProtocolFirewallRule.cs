/*
 * Abstract protocol rule whose subclasses decide whether a packet matches.
 */
namespace brameTec
{
    public abstract class BaseProtocolFirewallRule
    {
        public abstract bool IsMatch(Packet packet);
    }
}
