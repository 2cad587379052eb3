/*
 * Abstract source-address rule, adding nothing to the IP address base.
 */
namespace brameTec
{
    public abstract class BaseSourceIPAddressFirewallRule : BaseIPAddressFirewallRule
    {
    }
}
