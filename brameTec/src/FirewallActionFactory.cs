/*
 * Maps an action name to one of the static FirewallAction values. The private constructor leaves
 * Create as the only entry point.
 */
namespace brameTec
{
    public class FirewallActionFactory
    {
        private FirewallActionFactory() { }
        public static FirewallAction Create(string type)
        {
            FirewallAction action = null;
            // Matching is case-sensitive. Any other string, including null, leaves action as null,
            // so callers must check the result before using it.
            switch (type)
            {
                case "Deny":
                    action = FirewallAction.Deny;
                    break;
                case "Drop":
                    action = FirewallAction.Drop;
                    break;
                case "Permit":
                    action = FirewallAction.Permit;
                    break;
            }
            return action;
        }
    }
}
