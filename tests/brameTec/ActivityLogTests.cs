using System.Windows.Forms;
using Xunit;
using brameTec;

namespace Tests
{
	/// <summary>
	/// The shared activity log, written with AddToLog and read back through the Activity window's
	/// rows, as the toolbar's View Activity and Clear Activity use it.
	/// </summary>
	public class ActivityLogTests
	{
		private static Control[] Find(Form pForm, string pName)
		{
			return pForm.Controls.Find(pName, true);
		}

		[Fact]
		public void LoggedEntriesAreShownAsRowsWhenTheWindowOpens()
		{
			new ActivityLog().ResetActivityLog();
			ActivityLog.AddToLog("PC 1", "Sending ARP_REQUEST", (int)Global.LogType.ARPInfo);
			ActivityLog.AddToLog("PC 2", "Received ICMP (Ping) packet from 192.168.1.1", (int)ActivityLogType.LT_ICMP);
			ActivityLog form = new ActivityLog();
			form.Show();
			Assert.Equal("PC 1", Find(form, "tbxNode0")[0].Text);
			Assert.Equal("Sending ARP_REQUEST", Find(form, "tbxDescription0")[0].Text);
			Assert.Equal("PC 2", Find(form, "tbxNode1")[0].Text);
			Assert.Empty(Find(form, "tbxNode2"));
			form.Close();
			new ActivityLog().ResetActivityLog();
		}

		[Fact]
		public void EntryOfAKindWhoseLogSwitchIsOffIsNotKept()
		{
			new ActivityLog().ResetActivityLog();
			Global.LogARP = false;
			ActivityLog.AddToLog("Router 1", "Sending ARP_REPLY", Global.ACTIVITY_ARP);
			Global.LogARP = true;
			ActivityLog.AddToLog("Router 1", "Send ICMP (Ping) reply packet", Global.ACTIVITY_PING);
			ActivityLog form = new ActivityLog();
			form.Show();
			Assert.Equal("Send ICMP (Ping) reply packet", Find(form, "tbxDescription0")[0].Text);
			Assert.Empty(Find(form, "tbxNode1"));
			form.Close();
			new ActivityLog().ResetActivityLog();
		}

		[Fact]
		public void ClearActivityThroughAFreshInstanceEmptiesTheSharedLog()
		{
			ActivityLog.AddToLog("PC 1", "PC turned off, Arp cache is lost", 2);
			// As the Clear Activity menu does it: a new instance, not the one on screen.
			new ActivityLog().ResetActivityLog();
			ActivityLog form = new ActivityLog();
			form.Show();
			Assert.Empty(Find(form, "tbxNode0"));
			form.Close();
		}
	}
}
