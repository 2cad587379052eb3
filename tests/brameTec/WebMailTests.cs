using System;
using System.Net;
using System.Text;
using System.Windows.Forms;
using brameTec;
using Xunit;

using static Tests.Simulator;

namespace Tests
{
	/// <summary>
	/// Web and mail on small networks built in the main window: a host's HTTP window fetching a
	/// site by name (straight from its server, through a proxy, through a gateway), and mail
	/// clients sending, receiving, replying and forwarding through an SMTP server that DNS names
	/// in an MX record.
	/// </summary>
	public class WebMailTests
	{
		// The domain never resolves on a real network, so after the simulated "200 OK" the page
		// that the HTTP window fetches for real is always its default page.
		private const string Site = "www.normeren.invalid";

		/// <summary>
		/// A DNS server (192.168.1.10) for the zone of the site and of the mail domain.
		/// </summary>
		private static DNSServer AddDNSServer(Simulator pSimulator, Switch pSwitch)
		{
			DNSServer lServer = pSimulator.Add("DNSServer", Global.oDNSServer);
			pSimulator.Connect(lServer, pSwitch);
			lServer.SetIPAddress("192.168.1.10", "255.255.255.0");
			lServer.EnableDNSService = true;
			lServer.ZoneName = "normeren.invalid";
			lServer.AddDNSTableEntry("www", "Host", "192.168.1.20", "normeren.invalid");
			return lServer;
		}

		/// <summary>
		/// An HTTP server (192.168.1.20) with the site in its website table.
		/// </summary>
		private static HTTPServer AddWebServer(Simulator pSimulator, Switch pSwitch)
		{
			HTTPServer lServer = pSimulator.Add("HTTPServer", Global.oHTTPServer);
			pSimulator.Connect(lServer, pSwitch);
			lServer.SetIPAddress("192.168.1.20", "255.255.255.0");
			lServer.AddWebsitesTableEntry("Home", "html", Site);
			return lServer;
		}

		/// <summary>
		/// A host (192.168.1.1, DNS 192.168.1.10) with its HTTP window opened from its menu; with
		/// no switch given, the host has no cable.
		/// </summary>
		private static HTTP OpenBrowser(Simulator pSimulator, Switch pSwitch)
		{
			HostPC lHost = pSimulator.Add("HostPC", Global.oHostPC);
			if (pSwitch != null)
				pSimulator.Connect(lHost, pSwitch);
			lHost.SetIPAddress("192.168.1.1", "255.255.255.0");
			lHost.PrimaryDNS = "192.168.1.10";
			Simulator.Set(pSimulator.Window, "selectedDevice", lHost);
			Simulator.Call(pSimulator.Window, "mnuHTTPSimulation_Click", null, EventArgs.Empty);
			return Newest<HTTP>();
		}

		private static T Newest<T>() where T : Form
		{
			T lFound = null;
			foreach (Form lForm in Application.OpenForms)
				if (lForm is T)
					lFound = (T)lForm;
			return lFound;
		}

		/// <summary>
		/// Types the address into the HTTP window, presses GO and returns the page shown.
		/// </summary>
		private static string Fetch(HTTP pBrowser, string pAddress)
		{
			((TextBox)Simulator.Field(pBrowser, "tbURL")).Text = pAddress;
			Simulator.Call(pBrowser, "btnCapture_Click", null, EventArgs.Empty);
			return ((Control)Simulator.Field(pBrowser, "htmlEditor1")).Text;
		}

		/// <summary>
		/// Opens a View menu item of a window and returns the text of the viewer it shows.
		/// </summary>
		private static string View(Form pForm, string pMenuHandler)
		{
			Simulator.Call(pForm, pMenuHandler, null, EventArgs.Empty);
			NotepadViewer lViewer = Newest<NotepadViewer>();
			string lText = ((TextBox)Simulator.Field(lViewer, "txtText")).Text;
			lViewer.Close();
			return lText;
		}

		private static int Count(string pText, string pPart)
		{
			return pText.Split(new string[] { pPart }, StringSplitOptions.None).Length - 1;
		}

		[Fact]
		public void HostFetchesASiteByNameAndShowsItsRequestAndResponse()
		{
			using (Simulator lSimulator = new Simulator())
			{
				Switch lSwitch = lSimulator.Add("Switch", Global.oSwitch);
				AddDNSServer(lSimulator, lSwitch);
				AddWebServer(lSimulator, lSwitch);
				HTTP lBrowser = OpenBrowser(lSimulator, lSwitch);

				Assert.Contains("Simulation successfully completed!", Fetch(lBrowser, "http://" + Site));
				Assert.StartsWith("GET http://" + Site + " HTTP/1.1", View(lBrowser, "mnuViewRequest_Click"));
				string lResponse = View(lBrowser, "mnuViewSource_Click");
				Assert.StartsWith("HTTP/1.1 200 OK", lResponse);
				Assert.Equal(1, Count(lResponse, "Content: "));
				Assert.Equal(lResponse, View(lBrowser, "mnuViewSource_Click"));

				string lActivity = ActivityWindow();
				Assert.Contains("[work0] Successfully resolved " + Site, lActivity);
				Assert.Contains("[HTTPServer0] Requested website found", lActivity);
				Assert.Contains("[work0] Requested Website received", lActivity);

				// An https address and one without a scheme name the same site; an empty one names none.
				Assert.Contains("Simulation successfully completed!", Fetch(lBrowser, "https://" + Site));
				Assert.Contains("Simulation successfully completed!", Fetch(lBrowser, Site));
				Assert.Contains("Error establishing connection with Server", Fetch(lBrowser, ""));
			}
		}

		[Fact]
		public void TheRealFetchKeepsCharactersWholeAndFreesItsConnection()
		{
			using (Simulator lSimulator = new Simulator())
			using (HttpListener lListener = new HttpListener())
			{
				// The page's "é" is split by the window's 255-byte reads.
				byte[] lPage = Encoding.UTF8.GetBytes(new string('a', 254) + "é");
				lListener.Prefixes.Add("http://127.0.0.1:18765/");
				lListener.Start();
				System.Threading.Tasks.Task.Run(() =>
				{
					while (true)
					{
						HttpListenerContext lContext = lListener.GetContext();
						lContext.Response.ContentLength64 = lPage.Length;
						lContext.Response.OutputStream.Write(lPage, 0, lPage.Length);
						lContext.Response.Close();
					}
				});
				HTTP lBrowser = OpenBrowser(lSimulator, lSimulator.Add("Switch", Global.oSwitch));

				// More fetches than the two connections that a host may hold open at once.
				for (int i = 0; i < 3; i++)
					Assert.Equal(Encoding.UTF8.GetString(lPage), Simulator.Call(lBrowser, "GetHTTPRequest", "http://127.0.0.1:18765/"));
			}
		}

		[Fact]
		public void ProxyFetchesTheSiteOnceAndThenAnswersFromItsCache()
		{
			using (Simulator lSimulator = new Simulator())
			{
				// The proxy sits on the host's switch, the server behind a second switch.
				Switch lHostSwitch = lSimulator.Add("Switch", Global.oSwitch);
				Switch lServerSwitch = lSimulator.Add("Switch", Global.oSwitch);
				lSimulator.Connect(lHostSwitch, lServerSwitch);
				AddDNSServer(lSimulator, lHostSwitch);
				AddWebServer(lSimulator, lServerSwitch);
				HTTPIntermediaryProxy lProxy = lSimulator.Add("ProxyServer", Global.oHTTPIntermediaryProxy);
				lSimulator.Connect(lProxy, lHostSwitch);
				lProxy.SetIPAddress("192.168.1.30", "255.255.255.0");
				lProxy.PrimaryDNS = "192.168.1.10";
				lProxy.EnableCache = true;
				HTTP lBrowser = OpenBrowser(lSimulator, lHostSwitch);

				Assert.Contains("Simulation successfully completed!", Fetch(lBrowser, "http://" + Site));
				Assert.Equal(Site, lProxy.GetCacheTableData(0));
				Assert.Contains("Simulation successfully completed!", Fetch(lBrowser, "http://" + Site));

				string lActivity = ActivityWindow();
				Assert.Equal(2, Count(lActivity, "[work0] Proxy Server found"));
				Assert.Contains("[Proxy0] URL not found in Cache", lActivity);
				Assert.Contains("[Proxy0] Successfully found cached website", lActivity);
				Assert.Equal(1, Count(lActivity, "[HTTPServer0] Requested website found"));
			}
		}

		[Fact]
		public void GatewayTakesTheRequestForItsOriginServer()
		{
			using (Simulator lSimulator = new Simulator())
			{
				// The gateway stands in front of the server on the server's own switch.
				Switch lHostSwitch = lSimulator.Add("Switch", Global.oSwitch);
				Switch lServerSwitch = lSimulator.Add("Switch", Global.oSwitch);
				lSimulator.Connect(lHostSwitch, lServerSwitch);
				AddDNSServer(lSimulator, lHostSwitch);
				AddWebServer(lSimulator, lServerSwitch);
				HTTPIntermediaryGateway lGateway = lSimulator.Add("GatewayServer", Global.oHTTPIntermediaryGateway);
				lSimulator.Connect(lGateway, lServerSwitch);
				lGateway.SetIPAddress("192.168.1.40", "255.255.255.0");
				lGateway.OriginServerIP = "192.168.1.20";
				HTTP lBrowser = OpenBrowser(lSimulator, lHostSwitch);

				Assert.Contains("Simulation successfully completed!", Fetch(lBrowser, "http://" + Site));
				Assert.StartsWith("HTTP/1.1 200 OK", View(lBrowser, "mnuViewSource_Click"));

				string lActivity = ActivityWindow();
				Assert.Contains("[work0] TCP Persistent Connection Established with 192.168.1.40 on port 80", lActivity);
				Assert.Contains("[Gateway0] Forwarding request to HTTP Server...", lActivity);
				Assert.Contains("[HTTPServer0] Requested website found", lActivity);
			}
		}

		[Fact]
		public void ASiteTheServerLacksGets404AndAnUnknownNameTheConnectionError()
		{
			using (Simulator lSimulator = new Simulator())
			{
				Switch lSwitch = lSimulator.Add("Switch", Global.oSwitch);
				AddDNSServer(lSimulator, lSwitch).AddDNSTableEntry("shop", "Host", "192.168.1.20", "normeren.invalid");
				AddWebServer(lSimulator, lSwitch);
				HTTP lBrowser = OpenBrowser(lSimulator, lSwitch);

				Assert.Contains("Status Code 404: Requested URI Not Found", Fetch(lBrowser, "http://shop.normeren.invalid"));
				Assert.StartsWith("HTTP/1.1 404 Not Found", View(lBrowser, "mnuViewSource_Click"));
				Assert.Contains("Error establishing connection with Server", Fetch(lBrowser, "http://ftp.normeren.invalid"));
				Assert.Contains("[work0] TCP Connection request failed", ActivityWindow());
				// A host with an address but no cable gets the connection error too.
				Assert.Contains("Error establishing connection with Server", Fetch(OpenBrowser(lSimulator, null), "http://" + Site));
			}
		}

		/// <summary>
		/// Two mail clients, alice and bob, and an SMTP server (192.168.1.25) with their mailboxes
		/// and carol's, all on one switch with a DNS server whose MX record names the mail server.
		/// The server is cabled from the switch's end.
		/// </summary>
		private static SMTPClient[] MailNetwork(Simulator pSimulator)
		{
			Switch lSwitch = pSimulator.Add("Switch", Global.oSwitch);
			DNSServer lDNS = AddDNSServer(pSimulator, lSwitch);
			lDNS.AddDNSTableEntry("mail", "Host", "192.168.1.25", "normeren.invalid");
			lDNS.AddMXTableEntry("normeren.invalid", "MX", "10", "mail.normeren.invalid");
			SMTPServer lServer = pSimulator.Add("SMTPServer", Global.oSMTPServer);
			pSimulator.Connect(lSwitch, lServer);
			lServer.SetIPAddress("192.168.1.25", "255.255.255.0");
			lServer.PrimaryDNS = "192.168.1.10";
			lServer.AddMailboxTableEntry("Alice", "alice@normeren.invalid");
			lServer.AddMailboxTableEntry("Bob", "bob@normeren.invalid");
			lServer.AddMailboxTableEntry("Carol", "carol@normeren.invalid");

			SMTPClient[] lClients = new SMTPClient[2];
			for (int i = 0; i < 2; i++)
			{
				lClients[i] = pSimulator.Add("SMTPClient", Global.oSMTPClient);
				pSimulator.Connect(lClients[i], lSwitch);
				lClients[i].SetIPAddress("192.168.1." + (i + 1), "255.255.255.0");
				lClients[i].PrimaryDNS = "192.168.1.10";
				lClients[i].Mailbox.EmailAddress = (i == 0 ? "alice" : "bob") + "@normeren.invalid";
			}
			return lClients;
		}

		/// <summary>
		/// The client's inbox, opened from its menu.
		/// </summary>
		private static SMTPInbox OpenInbox(Simulator pSimulator, SMTPClient pClient)
		{
			Simulator.Set(pSimulator.Window, "selectedDevice", pClient);
			Simulator.Call(pSimulator.Window, "mnuSMTPClientInbox_Click", null, EventArgs.Empty);
			return Newest<SMTPInbox>();
		}

		/// <summary>
		/// Opens a compose window from an inbox menu handler, fills the fields given (null leaves
		/// a field as the window filled it) and sends; returns the body as sent.
		/// </summary>
		private static string Send(SMTPInbox pInbox, string pMenuHandler, string pTo, string pSubject, string pBody, string pCc = null)
		{
			Simulator.Call(pInbox, pMenuHandler, null, EventArgs.Empty);
			SMTPComposeEmail lCompose = Newest<SMTPComposeEmail>();
			if (pTo != null) ((TextBox)Simulator.Field(lCompose, "tbxToField")).Text = pTo;
			if (pCc != null) ((TextBox)Simulator.Field(lCompose, "tbxCcField")).Text = pCc;
			if (pSubject != null) ((TextBox)Simulator.Field(lCompose, "tbxSubjectField")).Text = pSubject;
			if (pBody != null) ((TextBox)Simulator.Field(lCompose, "tbxBodyField")).Text = pBody;
			string lBody = ((TextBox)Simulator.Field(lCompose, "tbxBodyField")).Text;
			Simulator.Call(lCompose, "mnuFileSend_Click", null, EventArgs.Empty);
			return lBody;
		}

		/// <summary>
		/// "Check Email", then the inbox rows as "sender / subject".
		/// </summary>
		private static string[] Rows(SMTPInbox pInbox)
		{
			Simulator.Call(pInbox, "mnuCheckMail_Click", null, EventArgs.Empty);
			ListView lList = (ListView)Simulator.Field(pInbox, "lvInboxTable");
			string[] lRows = new string[lList.Items.Count];
			for (int i = 0; i < lRows.Length; i++)
				lRows[i] = lList.Items[i].SubItems[0].Text + " / " + lList.Items[i].SubItems[1].Text;
			return lRows;
		}

		/// <summary>
		/// A right-click on an inbox row, which picks the message for Reply and Forward.
		/// </summary>
		private static void RightClick(SMTPInbox pInbox, int pRow)
		{
			ListView lList = (ListView)Simulator.Field(pInbox, "lvInboxTable");
			System.Drawing.Rectangle lBounds = lList.Items[pRow].Bounds;
			Simulator.Call(pInbox, "lvInboxTable_MouseDown", lList, new MouseEventArgs(MouseButtons.Right, 1, lBounds.X + 5, lBounds.Y + lBounds.Height / 2, 0));
		}

		[Fact]
		public void MailReachesAnotherMailboxAndIsRepliedToAndForwarded()
		{
			using (Simulator lSimulator = new Simulator())
			{
				SMTPClient[] lClients = MailNetwork(lSimulator);
				SMTPInbox lAlice = OpenInbox(lSimulator, lClients[0]);
				SMTPInbox lBob = OpenInbox(lSimulator, lClients[1]);

				Send(lAlice, "mnuNewEmail_Click", "bob@normeren.invalid", "Lunch", "Lunch at noon?", "carol@normeren.invalid");
				Assert.Equal(new string[] { "alice@normeren.invalid / Lunch" }, Rows(lBob));
				Assert.Equal("Lunch", Global.oSMTPServer[0].GetMailbox(2).GetEmailReceived(0).SubjectHeader);

				// A right-click below the rows leaves nothing to delete.
				ListView lList = (ListView)Simulator.Field(lBob, "lvInboxTable");
				Simulator.Call(lBob, "lvInboxTable_MouseDown", lList, new MouseEventArgs(MouseButtons.Right, 1, 5, lList.Height - 5, 0));
				Assert.False(((MenuItem)Simulator.Field(lBob, "mnuDeleteEmail")).Enabled);
				RightClick(lBob, 0);
				Assert.True(((MenuItem)Simulator.Field(lBob, "mnuDeleteEmail")).Enabled);
				Send(lBob, "mnuReplyEmail_Click", null, null, null);
				string lForwarded = Send(lBob, "mnuForwardEmail_Click", "alice@normeren.invalid", null, null);
				Assert.Contains("To: <bob@normeren.invalid>", lForwarded);
				Assert.Equal(new string[] { "bob@normeren.invalid / RE: Lunch", "bob@normeren.invalid / FWD: Lunch" }, Rows(lAlice));

				string lActivity = ActivityWindow();
				Assert.Contains("[SMTPServer0] SMTP Message successfully sent to bob@normeren.invalid", lActivity);
				Assert.Equal(2, Count(lActivity, "[SMTPServer0] SMTP Message successfully sent to alice@normeren.invalid"));
			}
		}

		[Fact]
		public void MailToAnUnknownAddressComesBackAndAnInboxWithNoServerOpensEmpty()
		{
			using (Simulator lSimulator = new Simulator())
			{
				SMTPClient[] lClients = MailNetwork(lSimulator);
				SMTPInbox lAlice = OpenInbox(lSimulator, lClients[0]);

				Send(lAlice, "mnuNewEmail_Click", "nobody@normeren.invalid", "Hello", "Anyone there?");
				Assert.Equal(new string[] { "mail-daemon@normeren / Delivery Status Notification (Failure)" }, Rows(lAlice));
				Assert.Contains("[SMTPServer0] Sending REPLY CODE 550", ActivityWindow());

				// No server has the client's domain: the inbox looks through every server slot.
				lClients[1].DomainName = "elsewhere";
				Assert.Empty(Rows(OpenInbox(lSimulator, lClients[1])));
			}
		}

		/// <summary>
		/// A bad address ahead of bob's: one the server lacks, and one of a domain whose mail host DNS
		/// can't find (its bounce comes back before bob's copy is filed).
		/// </summary>
		[Fact]
		public void AKnownRecipientGetsTheMailWhateverAddressComesBeforeIt()
		{
			using (Simulator lSimulator = new Simulator())
			{
				SMTPClient[] lClients = MailNetwork(lSimulator);
				SMTPInbox lAlice = OpenInbox(lSimulator, lClients[0]);
				SMTPInbox lBob = OpenInbox(lSimulator, lClients[1]);
				// A bare host name, as a lab file may hold it.
				Global.oDNSServer[0].AddMXTableEntry("elsewhere.invalid", "MX", "10", "mail");

				Send(lAlice, "mnuNewEmail_Click", "nobody@normeren.invalid, bob@normeren.invalid", "One", "1");
				Send(lAlice, "mnuNewEmail_Click", "nobody@elsewhere.invalid, bob@normeren.invalid", "Two", "2");
				Assert.Equal(new string[] { "alice@normeren.invalid / One", "alice@normeren.invalid / Two" }, Rows(lBob));
				Assert.Equal(2, Rows(lAlice).Length);
			}
		}

		[Fact]
		public void DeletingFromAFullTableLeavesNoCopyOfItsLastRow()
		{
			using (Simulator lSimulator = new Simulator())
			{
				HTTPServer lWebServer = lSimulator.Add("HTTPServer", Global.oHTTPServer);
				HTTPIntermediaryProxy lProxy = lSimulator.Add("ProxyServer", Global.oHTTPIntermediaryProxy);
				SMTPServer lMailServer = lSimulator.Add("SMTPServer", Global.oSMTPServer);
				DNSServer lDNSServer = lSimulator.Add("DNSServer", Global.oDNSServer);
				for (int i = 0; i < Global.MAX_DNS_ENTRIES; i++)
					lDNSServer.AddDNSTableEntry("www" + i, "Host", "192.168.1." + i, "normeren.invalid");
				for (int i = 0; i < Global.MAX_MX_ENTRIES; i++)
					lDNSServer.AddMXTableEntry("d" + i + ".invalid", "MX", "10", "mail.d" + i + ".invalid");
				for (int i = 0; i < Global.MAX_WEBSITES_ENTRIES; i++)
					lWebServer.AddWebsitesTableEntry("site" + i, "html", "www" + i + ".normeren.invalid");
				for (int i = 0; i < Global.MAX_CACHE_ENTRIES; i++)
					lProxy.CacheResponse("www" + i + ".normeren.invalid");
				for (int i = 0; i < Global.MAX_MAILBOX_ENTRIES; i++)
					lMailServer.AddMailboxTableEntry("user" + i, "user" + i + "@normeren.invalid");

				lWebServer.DeleteWebsiteTableEntry(0);
				lProxy.DeleteCacheTableEntry(0);
				lMailServer.DeleteMailboxTableEntry(0);
				lDNSServer.DeleteDNSTableEntry(0);
				lDNSServer.DeleteMXTableEntry(0);

				Assert.Equal("", lWebServer.GetWebsitesTableName(Global.MAX_WEBSITES_ENTRIES - 1));
				Assert.Equal("", lProxy.GetCacheTableType(Global.MAX_CACHE_ENTRIES - 1));
				Assert.Equal("www" + (Global.MAX_CACHE_ENTRIES - 1) + ".normeren.invalid", lProxy.GetCacheTableData(Global.MAX_CACHE_ENTRIES - 2));
				Assert.Equal("", lMailServer.GetMailboxTableName(Global.MAX_MAILBOX_ENTRIES - 1));
				Assert.Equal("user1", lMailServer.GetMailboxTableName(0));
				Assert.Equal("", lDNSServer.GetDNSTableName(Global.MAX_DNS_ENTRIES - 1));
				Assert.Equal("", lDNSServer.GetMXTableDomain(Global.MAX_MX_ENTRIES - 1));
			}
		}

		/// <summary>
		/// Hands the server a message for pAddress as a client's delivery does.
		/// </summary>
		private static void Deliver(SMTPServer pServer, string pAddress)
		{
			SMTPMessage lMessage = new SMTPMessage();
			lMessage.SenderAddress = "postmaster@normeren.invalid";
			lMessage.SetRecipientAddress(pAddress);
			pServer.ReceiveSMTPMessage(lMessage);
		}

		[Fact]
		public void AChangedOrRemovedMailboxStopsTakingMailForItsOldAddress()
		{
			using (Simulator lSimulator = new Simulator())
			{
				SMTPServer lServer = lSimulator.Add("SMTPServer", Global.oSMTPServer);
				lServer.AddMailboxTableEntry("Alice", "alice@normeren.invalid");
				lServer.AddMailboxTableEntry("Bob", "bob@normeren.invalid");
				Deliver(lServer, "alice@normeren.invalid");
				Deliver(lServer, "bob@normeren.invalid");
				Mailbox lBob = lServer.GetMailbox(1);

				// Alice's row becomes Carol's: Carol gets a mailbox of her own.
				lServer.ModifyMailboxTableEntry(0, "Carol", "carol@normeren.invalid");
				Deliver(lServer, "carol@normeren.invalid");
				Assert.Equal("carol@normeren.invalid", lServer.GetMailbox(0).EmailAddress);
				Assert.Null(lServer.GetMailbox(0).GetEmailReceived(1));

				// Carol's row goes: Bob's row and mailbox move up, and a new row gets a new mailbox.
				lServer.DeleteMailboxTableEntry(0);
				Assert.Same(lBob, lServer.GetMailbox(0));
				lServer.AddMailboxTableEntry("Dave", "dave@normeren.invalid");
				Deliver(lServer, "dave@normeren.invalid");
				Assert.Equal("dave@normeren.invalid", lServer.GetMailbox(1).EmailAddress);
				Assert.NotNull(lServer.GetMailbox(1).GetEmailReceived(0));
			}
		}
	}
}
