namespace brameTec
{
	/// <summary>
	/// The settings dialog of a host PC: its name, its IP settings and its routing table.
	/// </summary>
	public class HostSettings : ComputerSettings
	{
		/// <param name="pHostPC">The host whose settings are shown and written</param>
		/// <param name="pPage">The page shown first: 0 client, 1 IP, 2 routing</param>
		public HostSettings(HostPC pHostPC, int pPage) : base(pHostPC, "Client", true)
		{
			ShowPage(pPage);
		}
	}
}
