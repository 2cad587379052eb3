using System;
using System.Collections;

namespace brameTec {
/// <summary>
/// An ordered rule list. The first matching rule decides the action, and if nothing matches the
/// packet is permitted.
/// </summary>
public class CompositeFirewallRule : BaseFirewallRule {

	private ArrayList rules = new ArrayList();

	public void AddRule(SingleFirewallRule rule) {
		if(rule == null) throw new ArgumentNullException("Firewall rule");
		
		rules.Add(rule);
	}


  /// <summary>
  /// Get the firewall action for the Firewall
  /// </summary>
  /// <param name="packet"></param>
  /// <returns></returns>
	public override FirewallAction GetAction(Packet packet) {
		// Permit is the default when no rule matches, including when the list is empty.
		FirewallAction result = FirewallAction.Permit;
		
		if(packet == null) throw new ArgumentNullException("Packet");

    // Get the first rule that matches this packet
    int nIndex = GetFirstMatchingRule(packet);
    // If a rule matches this packet, get the firewall action and return it
    if (nIndex != -1)
    {
      // The matched rule gives its own action, so the order of rules in the list decides which
      // rule applies when several match.
      result = GetRule(nIndex).GetAction(packet);
    }
    return result;
	}

	public void ClearRules() {
		rules.Clear();
	}

	public int CountRules() {
		return rules.Count;
	}

  /// <summary>
  /// Loop through the entire rule set, get the first rule that matches the packet
  /// </summary>
  /// <param name="packet"></param>
  /// <returns></returns>
	public int GetFirstMatchingRule(Packet packet) {
		int result = -1;
		int index = -1;

    if (packet == null) throw new ArgumentNullException("Packet");

		// Stops at the first match and returns its zero-based position, or -1 if none match.
		foreach(SingleFirewallRule rule in rules) {
			index++;
			if(rule.IsMatch(packet)) {
				result = index;
				break;
			}
		}
		return result;
	}

	public SingleFirewallRule GetRule(int index) {
		return (SingleFirewallRule) rules[index];
	}

	public SingleFirewallRule[] GetRules() {
		// Returns a new array, so changing it does not reorder or change the stored rules.
		return (SingleFirewallRule[]) rules.ToArray(typeof(SingleFirewallRule));
	}

	public int IndexOf(SingleFirewallRule rule) {
		return rules.IndexOf(rule);
	}

	public void InsertRule(SingleFirewallRule rule, int index) {
		if(rule == null) throw new ArgumentNullException("Firewall rule");

		// Inserting at an index moves later rules down, which changes which rule wins. The index
		// must be between 0 and Count, or ArrayList throws.
		rules.Insert(index, rule);
	}

	public override bool IsMatch(Packet packet) {
		return GetFirstMatchingRule(packet) > -1;
	}

	public void RemoveRule(SingleFirewallRule rule) {
		// Removes only the first equal entry. A rule that is not in the list is ignored.
		rules.Remove(rule);
	}

	public void RemoveRuleAt(int index) {
		rules.RemoveAt(index);
	}
}
}
