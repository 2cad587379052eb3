using System.Windows.Forms;
using Xunit;
using brameTec;

namespace Tests
{
	/// <summary>
	/// The jobs of the main window's toolbar, driven through the forms it opens.
	/// </summary>
	public class MainWindowTests
	{
		[Fact]
		public void ChangedOptionIsSavedToOptionsFileAndReadAtTheNextStart()
		{
			int lHops = Global.MAX_TRACE_HOPS;
			using (WorkingFolder folder = new WorkingFolder())
			{
				try
				{
					SoftwareOptions form = new SoftwareOptions();
					form.Show();
					((TextBox)form.Controls.Find("txtMaxTraceHops", true)[0]).Text = (lHops + 5).ToString();
					((Button)form.Controls.Find("btnOK", true)[0]).PerformClick();
					// The running simulator keeps the value its tables were built with.
					Assert.Equal(lHops, Global.MAX_TRACE_HOPS);

					// What the main window's constructor does at the next start.
					new Storage("options.cfg").LoadAdvanceOptions();
					Assert.Equal(lHops + 5, Global.MAX_TRACE_HOPS);
				}
				finally
				{
					Global.MAX_TRACE_HOPS = lHops;
				}
			}
		}
	}
}
