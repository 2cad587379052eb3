using System;
using System.Windows.Forms;

namespace brameTec
{
	/// <summary>
	/// The settings dialog of a firewall: its address and subnet mask, and its ordered rule list.
	/// Rules are added and removed at once; the address is written by OK and Apply.
	/// </summary>
	public class FirewallSettingsForm : DeviceSettings
	{
		private Firewall firewall;
		private System.Windows.Forms.TabPage tabFirewall;
		private System.Windows.Forms.TabPage tabRules;
		private CustomControls.IPTextBox ipAddress;
		private CustomControls.IPTextBox ipSubnetMask;
		private System.Windows.Forms.ListView lvwRules;
		private System.Windows.Forms.ComboBox cboAction;
		private System.Windows.Forms.ComboBox cboProtocol;
		private System.Windows.Forms.TextBox txtSourceAddress;
		private System.Windows.Forms.TextBox txtSourcePort;
		private System.Windows.Forms.TextBox txtDestinationAddress;
		private System.Windows.Forms.TextBox txtDestinationPort;

		/// <param name="firewall">The firewall whose settings are shown and written</param>
		public FirewallSettingsForm(Firewall firewall) : base(firewall.DeviceType + " " + firewall.DeviceID + " Settings")
		{
			this.firewall = firewall;

			// Configure Firewall
			this.tabFirewall = AddPage("Configure Firewall");
			this.ipAddress = (CustomControls.IPTextBox)AddField(tabFirewall, "IP address:", new CustomControls.IPTextBox());
			ipAddress.Name = "ipAddress";
			this.ipSubnetMask = (CustomControls.IPTextBox)AddField(tabFirewall, "Subnet mask:", new CustomControls.IPTextBox());
			ipSubnetMask.Name = "ipSubnetMask";
			ipSubnetMask.SubnetIP = true;
			ipAddress.Text = firewall.IPAddress.DottedDecimalNotation;
			ipSubnetMask.Text = firewall.SubnetMask.DottedDecimalNotation;

			// Configure Rules: the first rule that matches an inbound packet decides its action
			this.tabRules = AddPage("Configure Rules");
			this.lvwRules = AddList(tabRules, 72, "Action", "Protocol", "Source", "Source Port", "Destination", "Dest. Port");
			lvwRules.Name = "lvwRules";
			this.cboAction = (ComboBox)AddField(tabRules, "Action:", new ComboBox());
			cboAction.Name = "cboAction";
			cboAction.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			cboAction.Items.AddRange(new object[] {"Permit", "Deny", "Drop"});
			cboAction.SelectedIndex = 0;
			this.cboProtocol = (ComboBox)AddField(tabRules, "Protocol:", new ComboBox());
			cboProtocol.Name = "cboProtocol";
			cboProtocol.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			cboProtocol.Items.AddRange(new object[] {"Any", "ICMP", "TCP", "UDP"});
			cboProtocol.SelectedIndex = 0;
			// Addresses and ports are typed as they are shown: Any, one value, or a range "a-b".
			this.txtSourceAddress = (TextBox)AddField(tabRules, "Source address:", new TextBox());
			txtSourceAddress.Name = "txtSourceAddress";
			this.txtSourcePort = (TextBox)AddField(tabRules, "Source port:", new TextBox());
			txtSourcePort.Name = "txtSourcePort";
			this.txtDestinationAddress = (TextBox)AddField(tabRules, "Destination address:", new TextBox());
			txtDestinationAddress.Name = "txtDestinationAddress";
			this.txtDestinationPort = (TextBox)AddField(tabRules, "Destination port:", new TextBox());
			txtDestinationPort.Name = "txtDestinationPort";
			txtSourceAddress.Text = txtSourcePort.Text = txtDestinationAddress.Text = txtDestinationPort.Text = "Any";
			AddRowButtons(tabRules, new EventHandler(btnAddRule_Click), null, new EventHandler(btnRemoveRule_Click));
			ShowRules();
		}

		private void ShowRules()
		{
			lvwRules.Items.Clear();
			for (int i = 0; i < firewall.RuleSet.CountRules(); i++)
			{
				SingleFirewallRule rule = firewall.RuleSet.GetRule(i);
				AddRow(lvwRules, i, rule.Action.ToString(), rule.Protocol.ToString(), rule.SourceIPAddress.ToString(), rule.SourcePort.ToString(),
					rule.DestinationIPAddress.ToString(), rule.DestinationPort.ToString());
			}
		}

		/// <summary>
		/// The saved type name of an address or port part: Any for "" or "Any", Ranged for "a-b",
		/// Single otherwise.
		/// </summary>
		private static string RuleType(string pText, string pPart)
		{
			if (pText == "" || pText == "Any")
				return "brameTec.Any" + pPart + "FirewallRule";
			if (pText.IndexOf('-') != -1)
				return "brameTec.Ranged" + pPart + "FirewallRule";
			return "brameTec.Single" + pPart + "FirewallRule";
		}

		/// <summary>
		/// Builds a rule with all six parts through the factories that load saved rules, or shows
		/// why it cannot and returns null.
		/// </summary>
		private SingleFirewallRule CreateRule()
		{
			SingleFirewallRule rule = new SingleFirewallRule();
			string sourceAddress = txtSourceAddress.Text.Trim();
			string sourcePort = txtSourcePort.Text.Trim();
			string destinationAddress = txtDestinationAddress.Text.Trim();
			string destinationPort = txtDestinationPort.Text.Trim();

			rule.Action = FirewallActionFactory.Create((string)cboAction.SelectedItem);
			rule.Protocol = ProtocolFirewallRuleFactory.Create("brameTec." + (string)cboProtocol.SelectedItem + "ProtocolFirewallRule");
			try
			{
				rule.SourceIPAddress = (BaseSourceIPAddressFirewallRule)IPAddressFirewallRuleFactory.Create(RuleType(sourceAddress, "SourceIPAddress"), sourceAddress);
				rule.SourcePort = (BaseSourcePortFirewallRule)PortFirewallRuleFactory.Create(RuleType(sourcePort, "SourcePort"), sourcePort);
				rule.DestinationIPAddress = (BaseDestinationIPAddressFirewallRule)IPAddressFirewallRuleFactory.Create(RuleType(destinationAddress, "DestinationIPAddress"), destinationAddress);
				rule.DestinationPort = (BaseDestinationPortFirewallRule)PortFirewallRuleFactory.Create(RuleType(destinationPort, "DestinationPort"), destinationPort);
			}
			catch (ArgumentException exception)
			{
				// A range whose start is not below its end throws in its constructor.
				Refuse(exception.Message);
				return null;
			}

			if (rule.SourceIPAddress == null || rule.DestinationIPAddress == null)
				Refuse("Please enter each address as Any, one address (such as 10.0.0.1) or a range (such as 10.0.0.1-10.0.0.9).");
			else if (rule.SourcePort == null || rule.DestinationPort == null)
				Refuse("Please enter each port as Any, one port (such as 80) or a range (such as 1000-2000).");
			else
				return rule;
			return null;
		}

		/// <summary>
		/// A new rule goes before the selected rule, so that it is checked first, or at the end when
		/// no rule is selected.
		/// </summary>
		private void btnAddRule_Click(object sender, EventArgs e)
		{
			SingleFirewallRule rule = CreateRule();
			if (rule != null)
			{
				int selected = SelectedRow(lvwRules);
				if (selected == -1)
					firewall.RuleSet.AddRule(rule);
				else
					firewall.RuleSet.InsertRule(rule, selected);
				ShowRules();
			}
		}

		private void btnRemoveRule_Click(object sender, EventArgs e)
		{
			int selected = SelectedRow(lvwRules);
			if (selected != -1)
			{
				firewall.RuleSet.RemoveRuleAt(selected);
				ShowRules();
			}
		}

		/// <summary>
		/// Checks and writes the firewall's address and subnet mask.
		/// </summary>
		protected override bool SaveSettings()
		{
			IPv4Address address;
			IPv4Address mask;

			if (!IPv4Address.TryParse(ipAddress.Text, out address) || !IPv4Address.TryParse(ipSubnetMask.Text, out mask))
				return Refuse("Please enter a valid IP address and subnet mask.");

			firewall.IPAddress = address;
			firewall.SubnetMask = mask;
			return true;
		}
	}
}
