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

				// A ping as the ping command sends it: the ARP and ping replies come back over the air.
				Packet ping = new Packet(station);
				ping.PacketType = (int)Global.PacketType.PING;
				ping.MessageType = 1;
				ping.SourceIP = station.IPAddress;
				ping.SourceMAC = station.MACAddress;
				ping.DestinationIP = "192.168.5.1";
				ping.TransmitPacket();
				Assert.True(ping.Success);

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
