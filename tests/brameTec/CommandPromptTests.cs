using System;
using brameTec;
using Xunit;

namespace Tests
{
	public class CommandPromptTests
	{
		[Fact]
		public void PingReachesAHostOnTheSameSwitch()
		{
			using (Simulator lSimulator = new Simulator())
			{
				HostPC lFirst = lSimulator.Add("HostPC", Global.oHostPC);
				HostPC lSecond = lSimulator.Add("HostPC", Global.oHostPC);
				Switch lSwitch = lSimulator.Add("Switch", Global.oSwitch);
				lSimulator.Connect(lFirst, lSwitch);
				lSimulator.Connect(lSwitch, lSecond);
				lFirst.SetIPAddress("192.168.1.1", "255.255.255.0");
				lSecond.SetIPAddress("192.168.1.2", "255.255.255.0");

				CommandPrompt lPrompt = new CommandPrompt(lFirst);
				lPrompt.Show();
				string lReply = Simulator.Type(lPrompt, "ping 192.168.1.2");
				Assert.Contains("Reply from 192.168.1.2", lReply);
				Assert.Contains("192.168.1.2", Simulator.Type(lPrompt, "arp -a"));
			}
		}
	}
}
