/*
 * Drives a host's CommandPrompt as a user would. Commands are typed through Simulator.Type, and
 * the tests check the text each command prints. For TCP commands they check the lines collected
 * from the Activity window by ActivityWindow instead. Each test builds a fresh network inside a
 * disposed Simulator, with a switch and hosts cabled and addressed by AddHost, and sometimes a
 * server. Prompt shows the form before anything is typed. One test turns the static Global.LogARP
 * switch off and restores it in a finally block, so later tests see ARP logging on again.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Text;
using brameTec;
using Xunit;

using static Tests.Simulator;

namespace Tests
{
	/// <summary>
	/// Keeps no state of its own: every test creates and disposes its own Simulator, though
	/// Global's log switches are static and shared.
	/// </summary>
	public class CommandPromptTests
	{
		/// <summary>
		/// A host cabled to the switch and addressed in 192.168.1.0/24, with .254 as its gateway.
		/// </summary>
		private static HostPC AddHost(Simulator pSimulator, Switch pSwitch, string pIP)
		{
			HostPC lHost = pSimulator.Add("HostPC", Global.oHostPC);
			pSimulator.Connect(lHost, pSwitch);
			lHost.SetIPAddress(pIP, "255.255.255.0");
			lHost.GatewayAddress = "192.168.1.254";
			return lHost;
		}

		/// <summary>
		/// Shows the form before returning it, so every command is typed into a prompt that is
		/// already open.
		/// </summary>
		private static CommandPrompt Prompt(HostPC pHost)
		{
			CommandPrompt lPrompt = new CommandPrompt(pHost);
			lPrompt.Show();
			return lPrompt;
		}

		/// <summary>
		/// The ARP table is read after the ping, so the ping must have resolved the peer's MAC and
		/// cached it.
		/// </summary>
		[Fact]
		public void PingReachesAHostOnTheSameSwitch()
		{
			using (Simulator lSimulator = new Simulator())
			{
				Switch lSwitch = lSimulator.Add("Switch", Global.oSwitch);
				HostPC lFirst = AddHost(lSimulator, lSwitch, "192.168.1.1");
				AddHost(lSimulator, lSwitch, "192.168.1.2");

				CommandPrompt lPrompt = Prompt(lFirst);
				string lReply = Simulator.Type(lPrompt, "ping 192.168.1.2");
				Assert.Contains("Reply from 192.168.1.2", lReply);
				Assert.Contains("192.168.1.2", Simulator.Type(lPrompt, "arp -a"));
			}
		}

		[Fact]
		public void PingAndTracertOfAnAddressNobodyHasTimeOut()
		{
			using (Simulator lSimulator = new Simulator())
			{
				Switch lSwitch = lSimulator.Add("Switch", Global.oSwitch);
				HostPC lHost = AddHost(lSimulator, lSwitch, "192.168.1.1");
				AddHost(lSimulator, lSwitch, "192.168.1.2");

				CommandPrompt lPrompt = Prompt(lHost);
				string lReply = Simulator.Type(lPrompt, "ping 192.168.1.9");
				Assert.Contains("Request timed out.", lReply);
				Assert.Contains("Received = 0, Lost = 4", lReply);
				Assert.DoesNotContain("Reply from", lReply);
				// The trace meets no router and no host, so every hop times out.
				lReply = Simulator.Type(lPrompt, "tracert 192.168.1.9");
				Assert.Contains("  1     *        *        *     Request timed out.", lReply);
				Assert.Contains(" 10     *        *        *     Request timed out.", lReply);
			}
		}

		/// <summary>
		/// Plain ipconfig prints only the address, mask and gateway. The /all form adds the host
		/// name, physical address and DHCP flag, with every label padded by dots to the same colon
		/// column.
		/// </summary>
		[Fact]
		public void IpconfigShowsTheSettingsAndAllAddsTheHostAndAdapter()
		{
			using (Simulator lSimulator = new Simulator())
			{
				Switch lSwitch = lSimulator.Add("Switch", Global.oSwitch);
				HostPC lHost = AddHost(lSimulator, lSwitch, "192.168.1.1");
				CommandPrompt lPrompt = Prompt(lHost);

				string lReply = Simulator.Type(lPrompt, "ipconfig");
				Assert.Contains("IP Address. . . . . . . . . . . . : 192.168.1.1", lReply);
				Assert.Contains("Subnet Mask . . . . . . . . . . . : 255.255.255.0", lReply);
				Assert.Contains("Default Gateway . . . . . . . . . : 192.168.1.254", lReply);
				Assert.DoesNotContain("Host Name", lReply);

				lReply = Simulator.Type(lPrompt, "ipconfig /all");
				Assert.Contains("Host Name . . . . . . . . . . . . : " + lHost.ComputerName, lReply);
				Assert.Contains("Physical Address. . . . . . . . . : " + lHost.MACAddress, lReply);
				Assert.Contains("Dhcp Enabled. . . . . . . . . . . : No", lReply);
				// A host with a fixed address has no DHCP server, and no DNS servers were set.
				Assert.DoesNotContain("DHCP Server", lReply);
				Assert.DoesNotContain("DNS Servers", lReply);
			}
		}

		/// <summary>
		/// Two static entries are added so that deleting one can be seen to leave the other.
		/// Deleting the same address again reports it was not found, and arp -d with no address
		/// clears every entry.
		/// </summary>
		[Fact]
		public void ArpEntriesAreAddedListedAndDeleted()
		{
			using (Simulator lSimulator = new Simulator())
			{
				Switch lSwitch = lSimulator.Add("Switch", Global.oSwitch);
				HostPC lHost = AddHost(lSimulator, lSwitch, "192.168.1.1");
				CommandPrompt lPrompt = Prompt(lHost);

				Assert.Contains("No ARP Entries Found", Simulator.Type(lPrompt, "arp -a"));
				Simulator.Type(lPrompt, "arp -s 192.168.1.50 00-11-22-33-44-55");
				Simulator.Type(lPrompt, "arp -s 192.168.1.51 00-11-22-33-44-56");
				string lTable = Simulator.Type(lPrompt, "arp -a");
				Assert.Contains("Interface: 192.168.1.1", lTable);
				// Columns are separated by runs of spaces, so the pattern accepts any padding
				// width between address, MAC and type.
				Assert.Matches(@"192\.168\.1\.50 +00-11-22-33-44-55 +static", lTable);

				Simulator.Type(lPrompt, "arp -d 192.168.1.50");
				lTable = Simulator.Type(lPrompt, "arp -a");
				Assert.DoesNotContain("192.168.1.50", lTable);
				Assert.Contains("192.168.1.51", lTable);
				Assert.Contains("The specified entry was not found", Simulator.Type(lPrompt, "arp -d 192.168.1.50"));

				Simulator.Type(lPrompt, "arp -d");
				Assert.Contains("No ARP Entries Found", Simulator.Type(lPrompt, "arp -a"));
			}
		}

		/// <summary>
		/// Route print must list the loopback, connected and default routes, each as destination,
		/// mask, gateway and interface, followed by the default gateway line.
		/// </summary>
		[Fact]
		public void RoutePrintListsTheRoutesUnderAHeaderOfItsOwn()
		{
			using (Simulator lSimulator = new Simulator())
			{
				Switch lSwitch = lSimulator.Add("Switch", Global.oSwitch);
				HostPC lHost = AddHost(lSimulator, lSwitch, "192.168.1.1");

				string lReply = Simulator.Type(Prompt(lHost), "route print");
				// The table starts on the line after the typed command.
				Assert.StartsWith(Environment.NewLine + "=====", lReply);
				Assert.Matches(@"127\.0\.0\.0 +255\.0\.0\.0 +127\.0\.0\.1 +127\.0\.0\.1", lReply);
				Assert.Matches(@"192\.168\.1\.0 +255\.255\.255\.0 +192\.168\.1\.1 +192\.168\.1\.1", lReply);
				Assert.Matches(@"0\.0\.0\.0 +0\.0\.0\.0 +192\.168\.1\.254 +192\.168\.1\.1", lReply);
				Assert.Matches(@"Default Gateway: +192\.168\.1\.254", lReply);
			}
		}

		[Fact]
		public void TcpconnectionAndMailConnectToAServerOnPorts80And25()
		{
			using (Simulator lSimulator = new Simulator())
			{
				Switch lSwitch = lSimulator.Add("Switch", Global.oSwitch);
				HostPC lHost = AddHost(lSimulator, lSwitch, "192.168.1.1");
				HTTPServer lServer = lSimulator.Add("HTTPServer", Global.oHTTPServer);
				lServer.Left = 400;
				lSimulator.Connect(lServer, lSwitch);
				lServer.SetIPAddress("192.168.1.10", "255.255.255.0");
				CommandPrompt lPrompt = Prompt(lHost);

				Simulator.Type(lPrompt, "tcpconnection 192.168.1.10");
				Simulator.Type(lPrompt, "mail 192.168.1.10");
				Simulator.Type(lPrompt, "tcpconnection 192.168.1.99");
				string lLog = ActivityWindow();
				Assert.Contains("[" + lHost.ComputerName + "] TCP Persistent Connection Established with 192.168.1.10 on port 80", lLog);
				Assert.Contains("[" + lHost.ComputerName + "] TCP Persistent Connection Established with 192.168.1.10 on port 25", lLog);
				Assert.Contains("[" + lHost.ComputerName + "] TCP Connection Failed to 192.168.1.99 on port 80", lLog);
			}
		}

		/// <summary>
		/// Each malformed command gets its own usage text. A short IP given to arp -s is echoed
		/// with a trailing dot, and a MAC written with colons is refused as a bad argument. The arp
		/// -x help must appear exactly once.
		/// </summary>
		[Fact]
		public void UnknownCommandsAndBadArgumentsGetThePromptsOwnMessages()
		{
			using (Simulator lSimulator = new Simulator())
			{
				Switch lSwitch = lSimulator.Add("Switch", Global.oSwitch);
				HostPC lHost = AddHost(lSimulator, lSwitch, "192.168.1.1");
				CommandPrompt lPrompt = Prompt(lHost);

				Assert.Contains("Bad command or file name", Simulator.Type(lPrompt, "format c:"));
				Assert.Contains("Usage: ping target_name", Simulator.Type(lPrompt, "ping"));
				Assert.Contains("Usage: ping target_name", Simulator.Type(lPrompt, "ping 192.168.1.2 192.168.1.3"));
				Assert.Contains("Usage: ipconfig [/all]", Simulator.Type(lPrompt, "ipconfig /renew"));
				Assert.Contains("Usage: tracert target_name", Simulator.Type(lPrompt, "tracert"));
				Assert.Contains("Usage: route print", Simulator.Type(lPrompt, "route add"));
				Assert.Contains("ARP: bad IP address: 1.2.3.", Simulator.Type(lPrompt, "arp -s 1.2.3 00-11-22-33-44-55"));
				Assert.Contains("ARP: bad argument: 00:11:22:33:44:55", Simulator.Type(lPrompt, "arp -s 1.2.3.4 00:11:22:33:44:55"));
				string lUsage = Simulator.Type(lPrompt, "arp -x");
				Assert.Single(System.Text.RegularExpressions.Regex.Matches(lUsage, "Displays and modifies"));
				Simulator.Type(lPrompt, "tcpconnection");
				// Tcpconnection without a target reports its error through the Activity log, not
				// the prompt.
				Assert.Contains("Error establishing TCP connection", ActivityWindow());
				// The command name is read without regard to case; an unknown name is not run.
				Assert.Contains("Windows IP Configuration", Simulator.Type(lPrompt, "IPCONFIG"));
			}
		}

		/// <summary>
		/// With ARP logging off, the switch's broadcast line must still appear while no logged line
		/// mentions ARP, so the filter drops only ARP-kind entries.
		/// </summary>
		[Fact]
		public void ConnectionStepsAreLoggedByKind()
		{
			using (Simulator lSimulator = new Simulator())
			{
				Switch lSwitch = lSimulator.Add("Switch", Global.oSwitch);
				HostPC lHost = AddHost(lSimulator, lSwitch, "192.168.1.1");
				HostPC lOther = AddHost(lSimulator, lSwitch, "192.168.1.2");
				// LogARP is static and shared across tests, so the finally block restores it even
				// if typing throws.
				try
				{
					// With ARP logging off the connection's own steps are kept, its ARP steps are not.
					Global.LogARP = false;
					Simulator.Type(Prompt(lHost), "tcpconnection 192.168.1.2");
				}
				finally
				{
					Global.LogARP = true;
				}
				string lLog = ActivityWindow();
				Assert.Contains("[" + lHost.ComputerName + "] Preparing to establish TCP connection", lLog);
				Assert.Contains("[" + lHost.ComputerName + "] Route found in the routing table", lLog);
				Assert.Contains("[" + lOther.ComputerName + "] Sending TCP reply to 192.168.1.1 from 192.168.1.2", lLog);
				Assert.Contains("[Switch 0] Broadcast detected", lLog);
				Assert.DoesNotContain("ARP", lLog);
			}
		}
	}
}
