/*
 * Abstract source-port rule, adding nothing to the port base.
 */
namespace brameTec
{
    public abstract class BaseSourcePortFirewallRule : BasePortFirewallRule
    {
    }
}
