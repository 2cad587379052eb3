using System;
using System.Windows.Forms;

namespace brameTec
{
	/// <summary>
	/// The settings dialog of a router: its routing protocol and DNS servers, the address of each
	/// of its three interfaces, and its routing table.
	/// </summary>
	public class RouterSettings : DeviceSettings
	{
		private Router router;
		private System.Windows.Forms.TabPage tabRouter;
		private System.Windows.Forms.ComboBox cboRouterType;
		private CustomControls.IPTextBox ipPrimaryDNS;
		private CustomControls.IPTextBox ipSecondaryDNS;
		private CustomControls.IPTextBox[] ipPortAddress;
		private CustomControls.IPTextBox[] ipPortSubnetMask;

		/// <param name="pRouter">The router whose settings are shown and written</param>
		/// <param name="pPage">The page shown first: 0 router, 1-3 interfaces 1-3, 4 routing</param>
		public RouterSettings(Router pRouter, int pPage) : base(pRouter.DeviceType + " " + pRouter.DeviceID + " Settings")
		{
			router = pRouter;

			// Configure Router
			this.tabRouter = AddPage("Configure Router");
			this.cboRouterType = (ComboBox)AddField(tabRouter, "Router type:", new ComboBox());
			cboRouterType.Name = "cboRouterType";
			cboRouterType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			// Only a RIP router answers RIP packets and can send a RIP request.
			cboRouterType.Items.Add(Global.RouterType.Fixed);
			cboRouterType.Items.Add(Global.RouterType.RIP);
			this.ipPrimaryDNS = (CustomControls.IPTextBox)AddField(tabRouter, "Primary DNS:", new CustomControls.IPTextBox());
			this.ipSecondaryDNS = (CustomControls.IPTextBox)AddField(tabRouter, "Secondary DNS:", new CustomControls.IPTextBox());
			cboRouterType.SelectedItem = router.RouterType;
			ipPrimaryDNS.Text = router.PrimaryDNS;
			ipSecondaryDNS.Text = router.SecondaryDNS;

			// Configure Interface 1, 2 and 3: one page per port
			this.ipPortAddress = new CustomControls.IPTextBox[Global.MAX_ROUTER_PORTS];
			this.ipPortSubnetMask = new CustomControls.IPTextBox[Global.MAX_ROUTER_PORTS];
			for (int i = 0; i < Global.MAX_ROUTER_PORTS; i++)
			{
				TabPage tabInterface = AddPage("Configure Interface " + (i + 1));
				AddField(tabInterface, "MAC address:", new Label()).Text = router.Port[i].MACAddress;
				AddField(tabInterface, "Cable:", new Label()).Text = router.Port[i].CableID == -1 ? "Not connected" : "Cable " + router.Port[i].CableID;
				this.ipPortAddress[i] = (CustomControls.IPTextBox)AddField(tabInterface, "IP address:", new CustomControls.IPTextBox());
				ipPortAddress[i].Name = "ipPortAddress" + (i + 1);
				this.ipPortSubnetMask[i] = (CustomControls.IPTextBox)AddField(tabInterface, "Subnet mask:", new CustomControls.IPTextBox());
				ipPortSubnetMask[i].Name = "ipPortSubnetMask" + (i + 1);
				ipPortSubnetMask[i].SubnetIP = true;
				ipPortAddress[i].Text = router.Port[i].IPAddress;
				ipPortSubnetMask[i].Text = router.Port[i].SubnetMask;
			}

			// Configure Routing
			AddRoutingPage(router.RouteTable, true, 104, new EventHandler(btnAddRoute_Click), new EventHandler(btnRemoveRoute_Click));

			ShowPage(pPage);
		}

		private void btnAddRoute_Click(object sender, EventArgs e)
		{
			if (!IsValidRoute())
				return;
			// The interface names the port that the route leaves by, through its address.
			if (router.GetOutgoingPort(ipRouteInterface.Text) == -1)
				Refuse("The interface must be the IP address of one of the router's interfaces.");
			else
			{
				router.AddToRoutingTable(ipRouteDestination.Text, ipRouteNetmask.Text, ipRouteGateway.Text, ipRouteInterface.Text, (int)numRouteMetric.Value);
				ShowRoutes();
			}
		}

		private void btnRemoveRoute_Click(object sender, EventArgs e)
		{
			int route = SelectedRow(lvwRoutes);
			if (route != -1)
			{
				router.RemoveFromRoutingTable(router.RouteTable[route].Destination, router.RouteTable[route].Netmask, router.RouteTable[route].Gateway, router.RouteTable[route].Interface);
				ShowRoutes();
			}
		}

		/// <summary>
		/// Checks and writes the router and interface pages. An interface left blank keeps no
		/// address; one with an address needs a subnet mask.
		/// </summary>
		protected override bool SaveSettings()
		{
			if (!IsBlankOrValidIP(ipPrimaryDNS.Text, ipSecondaryDNS.Text))
				return Refuse("Please enter valid DNS server addresses.");
			for (int i = 0; i < Global.MAX_ROUTER_PORTS; i++)
				if ((ipPortAddress[i].Text != "" || ipPortSubnetMask[i].Text != "") &&
					(!CustomFunction.IsValidIP(ipPortAddress[i].Text) || !CustomFunction.IsValidIP(ipPortSubnetMask[i].Text)))
					return Refuse("Please enter a valid IP address and subnet mask for interface " + (i + 1) + ".");

			router.RouterType = (Global.RouterType)cboRouterType.SelectedItem;
			router.PrimaryDNS = ipPrimaryDNS.Text;
			router.SecondaryDNS = ipSecondaryDNS.Text;
			// Each address also writes its interface's connected route.
			for (int i = 0; i < Global.MAX_ROUTER_PORTS; i++)
				router.SetIPAddress(i, ipPortAddress[i].Text, ipPortSubnetMask[i].Text);
			ShowRoutes();
			return true;
		}
	}
}
