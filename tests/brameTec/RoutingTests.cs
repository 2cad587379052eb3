/*
 * Builds small networks in a Simulator's main window and cables them with Connect, whose port
 * argument answers the router's port dialog. Addresses are set in code, then ping and tracert are
 * typed into a host's CommandPrompt, and the test reads its answer and the Activity window. Of the
 * helpers, AddRouter places a router and moves it, SendRIPRequest runs the router menu's RIP
 * request for a chosen router, and Route finds a route by its destination.
 */
using System;
using brameTec;
using Xunit;

using static Tests.Simulator;

namespace Tests
{
	/// <summary>
	/// Routing by use: switches joined through routers cabled as the main window cables them, a
	/// command prompt on a host, and the router menu's Send RIP Request.
	/// </summary>
	public class RoutingTests
	{
		/// <summary>
		/// Add puts the router on the next grid spot, and Left then overrides its x position with
		/// pLeft.
		/// </summary>
		private static Router AddRouter(Simulator pSimulator, int pLeft)
		{
			Router lRouter = pSimulator.Add("Router", Global.oRouter);
			lRouter.Left = pLeft;
			return lRouter;
		}

		/// <summary>
		/// As Simulator.Connect does for its own menu, selectedDevice is set by reflection before
		/// the handler runs with a null sender.
		/// </summary>
		private static void SendRIPRequest(Simulator pSimulator, Router pRouter)
		{
			Simulator.Set(pSimulator.Window, "selectedDevice", pRouter);
			Simulator.Call(pSimulator.Window, "mnuRipRequest_Click", null, EventArgs.Empty);
		}

		/// <summary>
		/// Returns the first slot whose destination matches exactly, or -1 when none of the
		/// MAX_ROUTE_ENTRIES slots does.
		/// </summary>
		private static int Route(Router pRouter, string pDestination)
		{
			for (int i = 0; i < Global.MAX_ROUTE_ENTRIES; i++)
				if (pRouter.RouteTable[i].Destination == pDestination)
					return i;
			return -1;
		}

		[Fact]
		public void PingAndTracertCrossARouterThatJoinsTwoSwitches()
		{
			using (Simulator lSimulator = new Simulator())
			{
				HostPC lFirst = lSimulator.Add("HostPC", Global.oHostPC);
				HostPC lSecond = lSimulator.Add("HostPC", Global.oHostPC);
				Switch lLeft = lSimulator.Add("Switch", Global.oSwitch);
				Switch lRight = lSimulator.Add("Switch", Global.oSwitch);
				Router lRouter = AddRouter(lSimulator, 400);
				lSimulator.Connect(lFirst, lLeft);
				lSimulator.Connect(lSecond, lRight);
				// Router port 0 faces the left switch and port 1 the right. A switch ignores the
				// port argument, since Simulator.AnswerPort answers only routers and firewalls.
				lSimulator.Connect(lLeft, lRouter, 0);
				lSimulator.Connect(lRouter, lRight, 1);
				lRouter.SetIPAddress(0, "192.168.1.254", "255.255.255.0");
				lRouter.SetIPAddress(1, "192.168.2.254", "255.255.255.0");
				lFirst.SetIPAddress("192.168.1.1", "255.255.255.0");
				lFirst.GatewayAddress = "192.168.1.254";
				lSecond.SetIPAddress("192.168.2.1", "255.255.255.0");
				lSecond.GatewayAddress = "192.168.2.254";

				CommandPrompt lPrompt = new CommandPrompt(lFirst);
				lPrompt.Show();
				Assert.Contains("Reply from 192.168.2.1: bytes=32 time=1ms TTL=127", Simulator.Type(lPrompt, "ping 192.168.2.1"));
				string lTrace = Simulator.Type(lPrompt, "tracert 192.168.2.1");
				// Hop 1 is the first host's gateway and hop 2 is the destination; \r?\n accepts
				// either line ending.
				Assert.Matches(@"1 +<1 ms +<1 ms +<1 ms +192\.168\.1\.254\r?\n +2 +<1 ms +<1 ms +<1 ms +192\.168\.2\.1", lTrace);
				Assert.Contains("Trace complete.", lTrace);
				// The router's part is in the Activity window, ports counted from one.
				string lLog = ActivityWindow();
				Assert.Contains("[Router 0] Forwarding ICMP (Ping) packet through port 2", lLog);
				Assert.Contains("[Router 0] Sending ARP_REQUEST through port 2", lLog);
				Assert.Contains("[Router 0] Forwarding ICMP (Tracert) packet through port 2", lLog);
			}
		}

		[Fact]
		public void ARouterTakesAKnownNetworkBeforeItsDefaultRouteAndNoRouteThroughAnAddressItNoLongerHas()
		{
			using (Simulator lSimulator = new Simulator())
			{
				HostPC lFirst = lSimulator.Add("HostPC", Global.oHostPC);
				HostPC lSecond = lSimulator.Add("HostPC", Global.oHostPC);
				Router lRouter = AddRouter(lSimulator, 400);
				lSimulator.Connect(lFirst, lRouter, 0);
				lSimulator.Connect(lRouter, lSecond, 1);
				// Port 1's network is known only by its classful ID, port 0 is subnetted, and the
				// default route leads nowhere.
				lRouter.SetIPAddress(0, "192.168.1.1", "255.255.255.128");
				lRouter.SetIPAddress(1, "172.16.0.254", "255.255.0.0");
				lRouter.AddToRoutingTable("0.0.0.0", "0.0.0.0", "192.168.1.100", "192.168.1.1", 1);
				lFirst.SetIPAddress("192.168.1.2", "255.255.255.128");
				lFirst.GatewayAddress = "192.168.1.1";
				lSecond.SetIPAddress("172.16.5.9", "255.255.0.0");
				lSecond.GatewayAddress = "172.16.0.254";

				CommandPrompt lPrompt = new CommandPrompt(lFirst);
				lPrompt.Show();
				Assert.Contains("Reply from 172.16.5.9", Simulator.Type(lPrompt, "ping 172.16.5.9"));
				// A route added through port 1's address, which then changes.
				lRouter.AddToRoutingTable("10.0.0.0", "255.0.0.0", "172.16.5.9", "172.16.0.254", 1);
				lRouter.SetIPAddress(1, "172.16.0.253", "255.255.0.0");
				Assert.Contains("Request timed out.", Simulator.Type(lPrompt, "ping 10.0.0.1"));
				Assert.Contains("[Router 0] Transmission failed!, route not found", ActivityWindow());
			}
		}

		[Fact]
		public void APingForANetworkTwoRoutersSendToEachOtherEndsWhenItsTimeToLiveRunsOut()
		{
			using (Simulator lSimulator = new Simulator())
			{
				HostPC lHost = lSimulator.Add("HostPC", Global.oHostPC);
				Router lNear = AddRouter(lSimulator, 100);
				Router lFar = AddRouter(lSimulator, 300);
				lSimulator.Connect(lHost, lNear, 0);
				lSimulator.Connect(lNear, lFar, 1);
				lNear.SetIPAddress(0, "192.168.1.254", "255.255.255.0");
				lNear.SetIPAddress(1, "10.0.0.1", "255.0.0.0");
				lFar.SetIPAddress(1, "10.0.0.2", "255.0.0.0");
				lNear.AddToRoutingTable("0.0.0.0", "0.0.0.0", "10.0.0.2", "10.0.0.1", 1);
				lFar.AddToRoutingTable("0.0.0.0", "0.0.0.0", "10.0.0.1", "10.0.0.2", 1);
				lHost.SetIPAddress("192.168.1.1", "255.255.255.0");
				lHost.GatewayAddress = "192.168.1.254";

				CommandPrompt lPrompt = new CommandPrompt(lHost);
				lPrompt.Show();
				Assert.Contains("Request timed out.", Simulator.Type(lPrompt, "ping 172.16.0.1"));
			}
		}

		[Fact]
		public void RIPRequestsFillTheRoutingTablesOfBothRouters()
		{
			using (Simulator lSimulator = new Simulator())
			{
				Router lNear = AddRouter(lSimulator, 100);
				Router lFar = AddRouter(lSimulator, 300);
				Switch lBetween = lSimulator.Add("Switch", Global.oSwitch);
				lSimulator.Connect(lNear, lBetween, 2);
				lSimulator.Connect(lBetween, lFar, 0);
				lNear.RouterType = Global.RouterType.RIP;
				lFar.RouterType = Global.RouterType.RIP;
				lNear.SetIPAddress(0, "192.168.1.254", "255.255.255.0");
				lNear.SetIPAddress(2, "10.0.0.1", "255.0.0.0");
				lFar.SetIPAddress(0, "10.0.0.2", "255.0.0.0");
				lFar.SetIPAddress(1, "172.16.0.1", "255.255.0.0");

				SendRIPRequest(lSimulator, lNear);
				int lLearnt = Route(lNear, "172.16.0.0");
				// Learnt routes sit above slot MAX_ROUTER_PORTS, apart from the connected ones.
				// The gateway is the neighbour's address on the link and the interface is Near's
				// own.
				Assert.True(lLearnt > Global.MAX_ROUTER_PORTS);
				Assert.Equal("10.0.0.2", lNear.RouteTable[lLearnt].Gateway);
				Assert.Equal("10.0.0.1", lNear.RouteTable[lLearnt].Interface);
				Assert.Equal(-1, Route(lFar, "192.168.1.0"));

				SendRIPRequest(lSimulator, lFar);
				lLearnt = Route(lFar, "192.168.1.0");
				Assert.Equal("10.0.0.1", lFar.RouteTable[lLearnt].Gateway);
				Assert.Equal("10.0.0.2", lFar.RouteTable[lLearnt].Interface);
				// A response lists only the networks it advertises.
				string lLog = ActivityWindow();
				Assert.Contains("[Router 1] Sending RIP Response packet", lLog);
				Assert.Contains("IP Address = 172.16.0.0", lLog);
				Assert.DoesNotContain("IP Address = 127.0.0.0", lLog);
				// Far's unaddressed ports must not show up as an empty address line.
				Assert.DoesNotContain("IP Address = " + Environment.NewLine, lLog);
			}
		}
	}
}
