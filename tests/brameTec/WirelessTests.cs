using System.Windows.Forms;
using Xunit;
using brameTec;

namespace Tests
{
	/// <summary>
	/// A wireless workstation finding and joining a wireless router over the air, as the View
	/// Available Wireless Networks window and the Connect page do it, on an open network.
	/// </summary>
	public class WirelessTests
	{
		private static WirelessRouter MakeRouter()
		{
			// As the main window makes a wireless router, then set up as on its IP, DHCP and SSID pages.
			Global.oWirelessRouter[0] = new WirelessRouter(0);
			WirelessRouter router = Global.oWirelessRouter[0];
			router.Name = "WirelessRouter0";
			router.DomainName = "normeren";
			router.MACAddress = CustomFunction.GetUniqueMACAddress("WirelessRouter");
			router.SetIPAddress("192.168.5.1", "255.255.255.0");
			router.EnableDHCPService = true;
			router.DHCPStartIP = "192.168.5.100";
			router.DHCPEndIP = "192.168.5.110";
			router.DHCPSubnet = "255.255.255.0";
			router.DHCPGateway = "192.168.5.1";
			router.SSID = "office";
			return router;
		}

		private static WirelessWS MakeStation()
		{
			Global.oWirelessWS[0] = new WirelessWS(0);
			WirelessWS station = Global.oWirelessWS[0];
			station.MACAddress = CustomFunction.GetUniqueMACAddress("WirelessWS");
			station.ComputerName = "wirelessWS0";
			station.DomainName = "normeren";
			station.EnableIPDHCP = true;
			// The scan of View Available Wireless Networks fills the station's table of networks.
			using (WirelessWSViewNetworks view = new WirelessWSViewNetworks(station, 0))
				Assert.Single(((ListView)view.Controls.Find("lvwNetworks", true)[0]).Items);
			return station;
		}

		[Fact]
		public void StationJoinsTheNetworkItFoundTakesAnAddressAndPingsTheRouterUntilItGoesOff()
		{
			try
			{
				WirelessRouter router = MakeRouter();
				WirelessWS station = MakeStation();

				Assert.True(station.ConnectToWirelessRouter(0, ""));
				Assert.Equal(0, station.WirelessRouterConnected());
				Assert.Equal("192.168.5.100", station.IPAddress);
				Assert.Equal(station.MACAddress, router.GetLeaseTableMAC(0));
				Assert.Equal("192.168.5.100", router.GetWirelessMACTableIP(0));
				Assert.Equal(station.MACAddress, router.WirelessWSArpTable[0].MACAddress);

				// A ping, a trace and a TCP connection as the commands send them: the ARP reply and
				// the router's answers come back over the air.
				foreach (Global.PacketType lType in new[] { Global.PacketType.PING, Global.PacketType.TRACERT, Global.PacketType.TCP_CONNECTION })
				{
					Packet lPacket = new Packet(station);
					lPacket.PacketType = (int)lType;
					lPacket.MessageType = 1;
					lPacket.SourceIP = station.IPAddress;
					lPacket.SourceMAC = station.MACAddress;
					lPacket.DestinationIP = "192.168.5.1";
					lPacket.TransmitPacket();
					Assert.True(lPacket.Success, lType.ToString());
				}

				// A network the router knows, here through the station, goes before its default route.
				router.AddToRoutingTable("0.0.0.0", "0.0.0.0", "192.168.5.254", "192.168.5.1", 1);
				router.AddToRoutingTable("10.0.0.0", "255.0.0.0", "192.168.5.100", "192.168.5.1", 1);
				Packet lRouted = new Packet(station);
				lRouted.PacketType = (int)Global.PacketType.TCP_CONNECTION;
				lRouted.MessageType = 1;
				lRouted.SourceIP = station.IPAddress;
				lRouted.SourceMAC = station.MACAddress;
				lRouted.DestinationIP = "10.0.0.5";
				lRouted.TransmitPacket();
				Assert.Contains("10.0.0.0 | 255.0.0.0 | 192.168.5.100", Simulator.ActivityWindow());

				router.DeviceOn = false;
				Assert.Equal(-1, station.WirelessRouterConnected());
				Assert.Equal("Disconnected", station.GetAvailableRouterTableStatus(0));
			}
			finally
			{
				Global.oWirelessRouter[0] = null;
				Global.oWirelessWS[0] = null;
			}
		}
	}
}
