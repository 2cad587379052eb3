/*
 * Abstract destination-port rule, adding nothing to the port base.
 */
namespace brameTec
{
    public abstract class BaseDestinationPortFirewallRule : BasePortFirewallRule
    {
    }
}
