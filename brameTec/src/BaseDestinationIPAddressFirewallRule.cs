/*
 * Abstract destination-address rule, adding nothing to the IP address base.
 */
namespace brameTec
{
    public abstract class BaseDestinationIPAddressFirewallRule : BaseIPAddressFirewallRule
    {
    }
}
