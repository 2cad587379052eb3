/*
 * Builds an IP address firewall rule from a type name string and an argument string, and returns
 * null when either can't be used. Create matches the exact, case-sensitive, fully qualified type
 * name and hands the arguments to one helper per rule kind. The two "any" rules ignore the
 * arguments, the ranged rules parse two addresses joined by '-', and the single rules parse one
 * address.
 */
using System;

namespace brameTec
{
	/// <summary> 
	/// Summary description for IPAddressFirewallRuleFactory.
	/// </summary>
	public class IPAddressFirewallRuleFactory
	{
		/// <summary>
		/// Private, so the factory is used only through its static Create.
		/// </summary>
		private IPAddressFirewallRuleFactory()
		{
			// no instances
		}

		public static BaseIPAddressFirewallRule Create(string type, string constructorArguments)
		{
			BaseIPAddressFirewallRule rule = null;

			// An unmatched name leaves rule null, so callers get null for unknown types as well as
			// for bad arguments.
			switch(type)
			{
				case "brameTec.AnyDestinationIPAddressFirewallRule":
					rule = CreateAnyDestinationIPAddressFirewallRule();
					break;
				case "brameTec.AnySourceIPAddressFirewallRule":
					rule = CreateAnySourceIPAddressFirewallRule();
					break;
				case "brameTec.RangedDestinationIPAddressFirewallRule":
					rule = CreateRangedDestinationIPAddressFirewallRule(constructorArguments);
					break;
				case "brameTec.RangedSourceIPAddressFirewallRule":
					rule = CreateRangedSourceIPAddressFirewallRule(constructorArguments);
					break;
				case "brameTec.SingleDestinationIPAddressFirewallRule":
					rule = CreateSingleDestinationIPAddressFirewallRule(constructorArguments);
					break;
				case "brameTec.SingleSourceIPAddressFirewallRule":
					rule = CreateSingleSourceIPAddressFirewallRule(constructorArguments);
					break;
			}

			return rule;
		}

		private static AnyDestinationIPAddressFirewallRule CreateAnyDestinationIPAddressFirewallRule()
		{
			return new AnyDestinationIPAddressFirewallRule();
		}

		private static AnySourceIPAddressFirewallRule CreateAnySourceIPAddressFirewallRule()
		{
			return new AnySourceIPAddressFirewallRule();
		}
				
		private static RangedDestinationIPAddressFirewallRule CreateRangedDestinationIPAddressFirewallRule(string constructorArguments)
		{
			RangedDestinationIPAddressFirewallRule rule = null;

			if (constructorArguments != null)
			{
				string[] temp = constructorArguments.Split('-');

				IPv4Address addr1;
				IPv4Address addr2;
				// The && short-circuits, so addr2 is parsed only after addr1 succeeds, and the
				// rule is built only when both parse.
				if (temp.Length == 2 && 
					IPv4Address.TryParse(temp[0], out addr1) &&
					IPv4Address.TryParse(temp[1], out addr2))
				{
					rule = new RangedDestinationIPAddressFirewallRule(addr1, addr2);
				}
			}

			return rule;
		}

		private static RangedSourceIPAddressFirewallRule CreateRangedSourceIPAddressFirewallRule(string constructorArguments)
		{
			RangedSourceIPAddressFirewallRule rule = null;

			if (constructorArguments != null)
			{
				string[] temp = constructorArguments.Split('-');

				IPv4Address addr1;
				IPv4Address addr2;
				if (temp.Length == 2 && 
					IPv4Address.TryParse(temp[0], out addr1) &&
					IPv4Address.TryParse(temp[1], out addr2))
				{
					rule = new RangedSourceIPAddressFirewallRule(addr1, addr2);
				}
			}

			return rule;
		}

		private static SingleDestinationIPAddressFirewallRule CreateSingleDestinationIPAddressFirewallRule(string constructorArguments)
		{
			SingleDestinationIPAddressFirewallRule rule = null;

			if (constructorArguments != null)
			{
				IPv4Address addr;
				// A failed parse leaves rule null instead of throwing.
				if (IPv4Address.TryParse(constructorArguments, out addr))
				{
					rule = new SingleDestinationIPAddressFirewallRule(addr);
				}
			}

			return rule;
		}

		private static SingleSourceIPAddressFirewallRule CreateSingleSourceIPAddressFirewallRule(string constructorArguments)
		{
			SingleSourceIPAddressFirewallRule rule = null;

			if (constructorArguments != null)
			{
				IPv4Address addr;
				if (IPv4Address.TryParse(constructorArguments, out addr))
				{
					rule = new SingleSourceIPAddressFirewallRule(addr);
				}
			}

			return rule;
		}
	}	
}
