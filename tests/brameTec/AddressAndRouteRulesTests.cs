/*
 * Checks the validators and parsers in CustomFunction, IPv4Address and PortNumber with
 * table-driven theories, then checks routing decisions on devices built through a Simulator. The
 * routing tests build a packet and call CheckRoutingTable. They then read the chosen next hop from
 * the packet's GatewayIP, where an empty string means the destination is reached directly on a
 * connected network. The router test seeds and reads private fields through Simulator.Set and
 * Simulator.Field, so it depends on the field names incommingPort and outgoingPort as they stand.
 */
using brameTec;
using Xunit;

namespace Tests
{
	/// <summary>
	/// The rules the command prompt and routing rest on: the address, name and MAC checks of
	/// CustomFunction, IPv4Address and PortNumber parsing, and the route a host or a router chooses.
	/// </summary>
	public class AddressAndRouteRulesTests
	{
		/// <summary>
		/// Each rejected row breaks one rule: an octet over 255, an octet of four digits, only
		/// three octets, an empty octet, and a letter in place of a number.
		/// </summary>
		[Theory]
		[InlineData("255.255.255.255", true)]
		[InlineData("256.1.1.1", false)]
		[InlineData("1.2.3.1234", false)]
		[InlineData("1.2.3", false)]
		[InlineData("1..3.4", false)]
		[InlineData("1.2.3.a", false)]
		public void IPAddressNeedsFourNumbersUpTo255(string pIP, bool pValid)
		{
			Assert.Equal(pValid, CustomFunction.IsValidIP(pIP));
		}

		/// <summary>
		/// The first row shows lowercase hex digits are accepted. In the last row, G is not a hex
		/// digit. The 000-A row keeps the 17-character length but moves a hyphen, so the check must
		/// test where the hyphens fall and not only the length.
		/// </summary>
		[Theory]
		[InlineData("00-0A-1b-2C-3D-4E", true)]
		[InlineData("00-0A-1B-2C-3D", false)]
		[InlineData("00-0A-1B-2C-3D-4G", false)]
		[InlineData("000-A-1B-2C-3D-4E", false)]
		public void MACAddressNeedsSixHexPairsJoinedByHyphens(string pMAC, bool pValid)
		{
			Assert.Equal(pValid, CustomFunction.isValidMAC(pMAC));
		}

		[Theory]
		[InlineData("my-lab.example.org", true)]
		[InlineData("my_lab.com", false)]
		[InlineData("", false)]
		public void DomainNameTakesLettersDigitsDotsAndHyphens(string pName, bool pValid)
		{
			Assert.Equal(pValid, CustomFunction.IsValidDomainName(pName));
		}

		/// <summary>
		/// The rejected rows break one rule each: two at signs, an empty label between two dots, a
		/// space in the local part, and an empty string.
		/// </summary>
		[Theory]
		[InlineData("a.b@lab-1.org", true)]
		[InlineData("a@b@normeren.com", false)]
		[InlineData("alice@normeren..com", false)]
		[InlineData("al ice@normeren.com", false)]
		[InlineData("", false)]
		public void EmailAddressNeedsOneAtAndNoEmptyLabel(string pAddress, bool pValid)
		{
			Assert.Equal(pValid, CustomFunction.IsValidEmailAddress(pAddress));
		}

		[Theory]
		[InlineData("Server12", true)]
		[InlineData("work-0", false)]
		[InlineData("", false)]
		public void ComputerNameTakesOnlyLettersAndDigits(string pName, bool pValid)
		{
			Assert.Equal(pValid, CustomFunction.IsValidComputerName(pName));
		}

		/// <summary>
		/// Worked in the third octet: 37 is 00100101 and 240 is 11110000, and ANDing them gives
		/// 00100000, which is 32, so the network is 172.16.32.0.
		/// </summary>
		[Theory]
		[InlineData("172.16.37.5", "255.255.240.0", "172.16.32.0")]
		public void NetworkIDKeepsTheBitsTheMaskKeeps(string pIP, string pMask, string pNetworkID)
		{
			Assert.Equal(pNetworkID, CustomFunction.CalculateNetworkID(pIP, pMask));
		}

		[Theory]
		[InlineData("10.1.2.3", "255.0.0.0", "10.255.255.255")]
		[InlineData("172.16.5.4", "255.255.0.0", "172.16.255.255")]
		[InlineData("192.168.2.9", "255.255.255.0", "192.168.2.255")]
		public void ClassfulMaskAndRIPBroadcastFollowTheFirstOctet(string pIP, string pMask, string pBroadcast)
		{
			Assert.Equal(pMask, CustomFunction.GetDefaultSubnet(pIP));
			Assert.Equal(pBroadcast, CustomFunction.CalculateBroadcastIP(CustomFunction.CalculateNetworkID(pIP, pMask)));
			// Under its classful mask an address's local broadcast is the same.
			Assert.Equal(pBroadcast, CustomFunction.GetLocalBroadcastIP(pIP, pMask));
		}

		/// <summary>
		/// The valid value is 192·16777216 + 168·65536 + 1·256 + 254 = 3232236030. Failing rows
		/// also require the out value to read 0 for DecimalNotation.
		/// </summary>
		[Theory]
		[InlineData("192.168.1.254", true, 3232236030L)]
		[InlineData("256.0.0.1", false, 0L)]
		[InlineData("10.0.0", false, 0L)]
		public void IPv4AddressParsesDottedDecimal(string pText, bool pValid, long pValue)
		{
			IPv4Address lAddress;
			Assert.Equal(pValid, IPv4Address.TryParse(pText, out lAddress));
			Assert.Equal(pValue, lAddress.DecimalNotation);
		}

		[Fact]
		public void IPv4AddressesCompareAsNumbersNotAsText()
		{
			IPv4Address lLow, lHigh, lSame;
			IPv4Address.TryParse("9.255.255.255", out lLow);
			IPv4Address.TryParse("10.0.0.0", out lHigh);
			IPv4Address.TryParse("10.0.0.0", out lSame);
			Assert.True(lLow < lHigh);
			Assert.True(lHigh >= lSame && lHigh <= lSame);
			Assert.Equal(lHigh, lSame);
			Assert.Equal(lHigh.GetHashCode(), lSame.GetHashCode());
			Assert.Equal("10.0.0.0", lHigh.DottedDecimalNotation);
		}

		/// <summary>
		/// Failing rows expect an out value of 0. 65536 is one past the ushort range, -1 falls
		/// below it, and 8.5 is not a whole number.
		/// </summary>
		[Theory]
		[InlineData("0", true, 0)]
		[InlineData("65535", true, 65535)]
		[InlineData("65536", false, 0)]
		[InlineData("-1", false, 0)]
		[InlineData("8.5", false, 0)]
		public void PortNumberIsAWholeNumberUpTo65535(string pText, bool pValid, int pPort)
		{
			ushort lPort;
			Assert.Equal(pValid, PortNumber.TryParse(pText, out lPort));
			Assert.Equal(pPort, lPort);
		}

		/// <summary>
		/// Fills the trace table and reply list to exactly MAX_TRACE_HOPS entries, so neither
		/// counter may drop the entry that reaches the limit.
		/// </summary>
		[Fact]
		public void AFullTraceCountsEveryHopAndReply()
		{
			Packet lPacket = new Packet();
			for (int i = 0; i < Global.MAX_TRACE_HOPS; i++)
			{
				lPacket.AddToTraceTable("10.0." + i + ".1", "Router" + i);
				lPacket.AddToTraceReply("Router" + i);
			}
			Assert.Equal(Global.MAX_TRACE_HOPS, lPacket.GetTraceTableCount());
			Assert.Equal(Global.MAX_TRACE_HOPS, lPacket.GetTraceReplyCount());
		}

		/// <summary>
		/// Builds a SendMsg packet from pFrom to pDestinationIP, using the host's own address as
		/// the source, for the routing tests to hand to CheckRoutingTable.
		/// </summary>
		private static Packet Send(Computer pFrom, string pDestinationIP)
		{
			Packet lPacket = new Packet(pFrom);
			lPacket.MessageType = (int)Global.MessageType.SendMsg;
			lPacket.SourceIP = pFrom.IPAddress;
			lPacket.DestinationIP = pDestinationIP;
			return lPacket;
		}

		[Fact]
		public void HostSendsItsOwnNetworkDirectAndTheRestToTheMatchingGateway()
		{
			using (Simulator lSimulator = new Simulator())
			{
				HostPC lHost = lSimulator.Add("HostPC", Global.oHostPC);
				lHost.SetIPAddress("192.168.1.1", "255.255.255.0");
				lHost.GatewayAddress = "192.168.1.254";
				lHost.AddToRoutingTable("10.1.2.0", "255.255.255.0", "192.168.1.200", "192.168.1.1");

				Packet lPacket = Send(lHost, "192.168.1.2");
				Assert.True(lHost.CheckRoutingTable(lPacket));
				Assert.Equal("", lPacket.GatewayIP);
				lPacket = Send(lHost, "10.1.2.3");
				Assert.True(lHost.CheckRoutingTable(lPacket));
				Assert.Equal("192.168.1.200", lPacket.GatewayIP);
				lPacket = Send(lHost, "10.9.9.9");
				Assert.True(lHost.CheckRoutingTable(lPacket));
				Assert.Equal("192.168.1.254", lPacket.GatewayIP);
				lPacket = Send(lHost, "127.0.0.1");
				Assert.True(lHost.CheckRoutingTable(lPacket));
				Assert.Equal("127.0.0.1", lPacket.GatewayIP);

				// Without a gateway a foreign network has no route.
				lHost.GatewayAddress = "";
				Assert.False(lHost.CheckRoutingTable(Send(lHost, "10.9.9.9")));
			}
		}

		/// <summary>
		/// Port 0 is marked as incoming so that outgoingPort, read after each lookup, shows which
		/// port the router chose for the packet.
		/// </summary>
		[Fact]
		public void RouterChoosesTheConnectedPortThenALearntRouteThenItsDefaultRoute()
		{
			using (Simulator lSimulator = new Simulator())
			{
				Router lRouter = lSimulator.Add("Router", Global.oRouter);
				lRouter.SetIPAddress(0, "192.168.1.254", "255.255.255.0");
				lRouter.SetIPAddress(1, "192.168.2.254", "255.255.255.0");
				lRouter.SetIPAddress(2, "10.0.0.1", "255.0.0.0");
				lRouter.AddToRoutingTable("172.16.0.0", "255.255.0.0", "10.0.0.2", "10.0.0.1", 2);
				// As ReceivePacket sets it for a packet arriving on port 0.
				Simulator.Set(lRouter, "incommingPort", 0);

				Packet lPacket = new Packet();
				lPacket.DestinationIP = "8.8.8.8";
				Assert.False(lRouter.CheckRoutingTable(lPacket));

				lRouter.AddToRoutingTable("0.0.0.0", "0.0.0.0", "10.0.0.3", "10.0.0.1", 1);
				// The default route keeps to the last slot, so every port's connected route stays.
				Assert.Equal("0.0.0.0", lRouter.RouteTable[Global.MAX_ROUTE_ENTRIES - 1].Destination);
				Assert.Equal("192.168.2.0", lRouter.RouteTable[2].Destination);

				lPacket.DestinationIP = "192.168.2.7";
				Assert.True(lRouter.CheckRoutingTable(lPacket));
				Assert.Equal("", lPacket.GatewayIP);
				Assert.Equal(1, Simulator.Field(lRouter, "outgoingPort"));

				lPacket.DestinationIP = "172.16.5.5";
				Assert.True(lRouter.CheckRoutingTable(lPacket));
				Assert.Equal("10.0.0.2", lPacket.GatewayIP);
				Assert.Equal(2, Simulator.Field(lRouter, "outgoingPort"));

				lPacket.DestinationIP = "8.8.8.8";
				Assert.True(lRouter.CheckRoutingTable(lPacket));
				Assert.Equal("10.0.0.3", lPacket.GatewayIP);
				Assert.Equal(2, Simulator.Field(lRouter, "outgoingPort"));
			}
		}
	}
}
