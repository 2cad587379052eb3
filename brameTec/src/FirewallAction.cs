/*
 * Type-safe set of three firewall actions: the private constructor means the static fields are the
 * only instances, and ToString returns each one's display name.
 */
using System.Windows.Forms;

namespace brameTec
{
    public class FirewallAction
    {
        public static readonly FirewallAction Deny = new FirewallAction("Deny");
        public static readonly FirewallAction Drop = new FirewallAction("Drop");
        public static readonly FirewallAction Permit = new FirewallAction("Permit");

        private string name;

        private FirewallAction(string name)
        {
            this.name = name;
        }

        public override string ToString()
        {
            return name;
        }
    }
}
