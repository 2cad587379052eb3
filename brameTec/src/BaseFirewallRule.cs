/*
 * Abstract rule that matches a packet and picks a FirewallAction for it.
 */
namespace brameTec
{
    public abstract class BaseFirewallRule
    {
        public abstract FirewallAction GetAction(Packet packet);

        public abstract bool IsMatch(Packet packet);
    }
}
