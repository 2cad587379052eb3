/*
 * Handles the main form's menu clicks for wireless routers and workstations, HTTP proxies and
 * gateways, and the activity log. Each configuration handler looks up the selected device's object
 * in a Global collection by selectedDevice.DeviceID and opens a form for it with Show. Most of
 * them also pass an integer, sometimes cast from that form's own enum, as a second argument. The
 * handlers therefore assume selectedDevice is set and is of the kind whose collection they index.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Security.Cryptography;

namespace brameTec
{	
	public partial class brameTec : System.Windows.Forms.Form
	{
		private void mnuConfProxyCache_Click(object sender, System.EventArgs e)
		{
			HTTPProxySettings HTTPProxyConfigForm = new HTTPProxySettings(Global.oHTTPIntermediaryProxy[selectedDevice.DeviceID], 3);
			// Show returns at once, so each click opens another independent form window.
			HTTPProxyConfigForm.Show();
		}

		private void mnuConfGatewayIP_Click(object sender, System.EventArgs e)
		{
			// The four gateway handlers build the same form on the same object and differ only in
			// the integer passed: 2 here, 1 for routing, 3 for origin server and 4 for cache.
			HTTPGatewaySettings HTTPGatewayConfigForm = new HTTPGatewaySettings(Global.oHTTPIntermediaryGateway[selectedDevice.DeviceID], 2);
			HTTPGatewayConfigForm.Show();
		}

		private void mnuConfGatewayRouting_Click(object sender, System.EventArgs e)
		{
			HTTPGatewaySettings HTTPGatewayConfigForm = new HTTPGatewaySettings(Global.oHTTPIntermediaryGateway[selectedDevice.DeviceID], 1);
			HTTPGatewayConfigForm.Show();
		}

		private void mnuConfGatewayOriginServer_Click(object sender, System.EventArgs e)
		{
			HTTPGatewaySettings HTTPGatewayConfigForm = new HTTPGatewaySettings(Global.oHTTPIntermediaryGateway[selectedDevice.DeviceID], 3);
			HTTPGatewayConfigForm.Show();
		}

		private void mnuConfGatewayCache_Click(object sender, System.EventArgs e)
		{
			HTTPGatewaySettings HTTPGatewayConfigForm = new HTTPGatewaySettings(Global.oHTTPIntermediaryGateway[selectedDevice.DeviceID], 4);
			HTTPGatewayConfigForm.Show();
		}
		
		private void mnuTurnOnWirelessWS_Click(object sender, System.EventArgs e)
		{
			// Only sets the DeviceOn flag on the selected device; no form is opened.
			selectedDevice.DeviceOn = true;
		}

		private void mnuTurnOffWirelessWS_Click(object sender, System.EventArgs e)
		{
			selectedDevice.DeviceOn = false;
		}
		private void mnuConfigureWirelessRouterRouting_Click(object sender, System.EventArgs e)
		{
			// The TabIndex member is cast to int for the argument; the five wireless router
			// handlers differ only in which member they pass.
			WirelessRouterInterface WirelessRouterRoutingConfigForm = new WirelessRouterInterface(Global.oWirelessRouter[selectedDevice.DeviceID], (int)WirelessRouterInterface.TabIndex.Routing);
			WirelessRouterRoutingConfigForm.Show();
		}

		private void mnuConfigureWirelessRouterIP_Click(object sender, System.EventArgs e)
		{
			WirelessRouterInterface WirelessRouterIPConfigForm = new WirelessRouterInterface(Global.oWirelessRouter[selectedDevice.DeviceID], (int)WirelessRouterInterface.TabIndex.IPConfig);
			WirelessRouterIPConfigForm.Show();
		}

		private void mnuConfigureWirelessRouterDHCPServer_Click(object sender, System.EventArgs e)
		{
			WirelessRouterInterface WirelessDHCPConfigForm = new WirelessRouterInterface(Global.oWirelessRouter[selectedDevice.DeviceID], (int)WirelessRouterInterface.TabIndex.DHCPServer);
			WirelessDHCPConfigForm.Show();
		}

		private void mnuConfigureWirelessRouterLeaseTable_Click(object sender, System.EventArgs e)
		{
			// Reuses the DHCP handler's variable name but opens its own form at LeaseTable.
			WirelessRouterInterface WirelessDHCPConfigForm = new WirelessRouterInterface(Global.oWirelessRouter[selectedDevice.DeviceID], (int)WirelessRouterInterface.TabIndex.LeaseTable);
			WirelessDHCPConfigForm.Show();
		}

		private void mnuConfigureSSID_Click(object sender, System.EventArgs e)
		{
			WirelessRouterInterface WirelessRouterSSIDForm = new WirelessRouterInterface(Global.oWirelessRouter[selectedDevice.DeviceID], (int)WirelessRouterInterface.TabIndex.SSIDConfig);
			WirelessRouterSSIDForm.Show();
		}

		private void mnuConfigureWirelessWS_Click(object sender, System.EventArgs e)
		{
			// The three workstation settings handlers differ only in the DataIndex member passed:
			// Connect, IPAddress or Routing.
			WirelessWSSettings ConfigForm = new WirelessWSSettings(Global.oWirelessWS[selectedDevice.DeviceID], (int)WirelessWSSettings.DataIndex.Connect);
			ConfigForm.Show();
		}

		private void mnuRemoveWirelessWS_Click(object sender, System.EventArgs e)
		{
			// Removal is delegated to RemoveWirelessWS with the selected device's ID.
			RemoveWirelessWS(selectedDevice.DeviceID);
		}

		private void mnuConfigureWirelesssWSIP_Click(object sender, System.EventArgs e)
		{
			WirelessWSSettings ConfigForm = new WirelessWSSettings(Global.oWirelessWS[selectedDevice.DeviceID], (int)WirelessWSSettings.DataIndex.IPAddress);
			ConfigForm.Show();
		}

		private void mnuViewWirelessNetworks_Click(object sender, System.EventArgs e)
		{
			// Passes a literal 0 as the second argument instead of an enum member.
			WirelessWSViewNetworks ConfigForm = new WirelessWSViewNetworks(Global.oWirelessWS[selectedDevice.DeviceID], 0);
			ConfigForm.Show();
		}

		private void mnuWirelessWSRouting_Click(object sender, System.EventArgs e)
		{
			WirelessWSSettings ConfigForm = new WirelessWSSettings(Global.oWirelessWS[selectedDevice.DeviceID], (int)WirelessWSSettings.DataIndex.Routing);
			ConfigForm.Show();
		}

		private void mnuWSHTTPSimulation_Click(object sender, System.EventArgs e)
		{
			// The HTTP form takes only the wireless workstation object, with no index.
			HTTP HTTPConfigForm = new HTTP(Global.oWirelessWS[selectedDevice.DeviceID]);
			HTTPConfigForm.Show();
		}
		
		private void mnuViewActivity_Click(object sender, System.EventArgs e)
		{
			// Viewing goes through ShowActivityLog, while clearing builds its own ActivityLog
			// instance.
			ShowActivityLog();
		}

		private void mnuClearActivity_Click(object sender, System.EventArgs e)
		{
			// The new ActivityLog instance exists only to call ResetActivityLog and is not shown
			// here.
			ActivityLog ActivityLogForm = new ActivityLog();
			ActivityLogForm.ResetActivityLog();
		}
	}
}
