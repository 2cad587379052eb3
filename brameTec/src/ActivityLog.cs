using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace brameTec
{
	/// <summary>
	/// The log kinds under the names Computer.cs uses.
	/// </summary>
	public enum ActivityLogType
	{
		LT_GENERAL = (int)Global.LogType.General,
		LT_ARP = (int)Global.LogType.ARPInfo,
		LT_SUBPROCESS = (int)Global.LogType.RouteInfo,
		LT_ICMP = (int)Global.LogType.ICMPInfo,
		LT_DNS = (int)Global.LogType.DNSInfo,
		LT_TCP = (int)Global.LogType.TCPInfo
	}
	/// <summary>
	/// The log kinds under the names CmdTracert.cs uses.
	/// </summary>
	public enum ActivityType { LAYER_3 = (int)Global.LogType.DNSInfo, LAYER_4 = (int)Global.LogType.ICMPInfo }
	/// <summary>
	/// The log kinds under the names DHCPServer.cs and Server.cs use.
	/// </summary>
	public enum ActivityColor { PROCESSING = (int)Global.LogType.DHCPInfo, SYSTEM = (int)Global.LogType.ARPInfo }
	/// <summary>
	/// The log kinds under the names SMTPServer.cs uses; they are passed without a cast, so they are ints.
	/// </summary>
	public static class TraceType
	{
		public const int APP = (int)Global.LogType.SMTPInfo;
		public const int WARNING = (int)Global.LogType.TCPInfo;
		public const int ERROR = (int)Global.LogType.General;
	}

	/// <summary>
	/// The activity log window. The entries are kept statically, so AddToLog works while no
	/// window is open, every window shows the same log, and a reset through any instance empties
	/// it for all.
	/// </summary>
	public class ActivityLog : System.Windows.Forms.Form
	{
		public enum LogCategory
		{
			SwitchProcessPacketLog = (int)Global.LogType.General,
			PCPingLog = (int)Global.LogType.DNSInfo,
			SwitchRouterLog = (int)Global.LogType.SwitchInfo,
			TCPPingLog = (int)Global.LogType.TCPInfo
		}
		public enum LogType
		{
			LOGTYPE_PHYSICALLAYER = (int)Global.LogType.ARPInfo,
			LOGTYPE_NETWORKLAYER_IP = (int)Global.LogType.RouteInfo,
			LOGTYPE_NETWORKLAYER_ICMP = (int)Global.LogType.ICMPInfo,
			LOGTYPE_TRANSPORTLAYER_TCP = (int)Global.LogType.TCPInfo,
			LOGTYPE_NETWORKLAYER_HTTP = (int)Global.LogType.HTTPInfo
		}
		public enum ActivityCode
		{
			TRANSMISSION_FAILED = (int)Global.LogType.General,
			EMAIL_DELIVERY_FAILED = (int)Global.LogType.SMTPInfo
		}

		private static ArrayList activityNodes = new ArrayList();
		private static ArrayList activityDescriptions = new ArrayList();
		private CustomControls.ActivityBox activityBox;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public ActivityLog()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// The window shows the log as it is when it opens.
			for(int i=0; i<activityNodes.Count; i++)
				activityBox.AddActivity((string)activityNodes[i], (string)activityDescriptions[i]);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.activityBox = new CustomControls.ActivityBox();
			this.SuspendLayout();
			// 
			// activityBox
			// 
			this.activityBox.Location = new System.Drawing.Point(0, 0);
			this.activityBox.Name = "activityBox";
			this.activityBox.Size = new System.Drawing.Size(544, 504);
			this.activityBox.TabIndex = 0;
			// 
			// ActivityLog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(544, 504);
			this.Controls.Add(this.activityBox);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.Name = "ActivityLog";
			this.Text = "Activity Log";
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Adds an entry to the shared log unless the Global.Log switch paired with its kind is off.
		/// </summary>
		public static void AddToLog(string pNode, string pDescription, int pKind)
		{
			if(!IsLogged(pKind))
				return;
			activityNodes.Add(pNode);
			activityDescriptions.Add(pDescription);
		}

		/// <summary>
		/// Each Global.LogType kind is paired with its Global.Log switch. FirewallInfo has no
		/// switch, so it is always logged.
		/// </summary>
		private static bool IsLogged(int pKind)
		{
			switch(pKind)
			{
				case (int)Global.LogType.General:	return Global.LogGeneral;
				case (int)Global.LogType.ARPInfo:	return Global.LogARP;
				case (int)Global.LogType.RouteInfo:	return Global.LogRoute;
				case (int)Global.LogType.ICMPInfo:	return Global.LogICMP;
				case (int)Global.LogType.DNSInfo:	return Global.LogDNS;
				case (int)Global.LogType.DHCPInfo:	return Global.LogDHCP;
				case (int)Global.LogType.SwitchInfo:	return Global.LogSwitch;
				case (int)Global.LogType.TCPInfo:	return Global.LogTCP;
				case (int)Global.LogType.HTTPInfo:	return Global.LogHTTP;
				case (int)Global.LogType.SMTPInfo:	return Global.LogSMTP;
				case (int)Global.LogType.PROBEInfo:	return Global.LogProbe;
				default:	return true;
			}
		}

		/// <summary>
		/// Empties the shared log and this window's rows.
		/// </summary>
		public void ResetActivityLog()
		{
			activityNodes.Clear();
			activityDescriptions.Clear();
			activityBox.ClearActivity();
		}
	}
}
