/*
 * Simulates a browser request from one simulated computer and shows the result in an embedded HTML
 * view. Pressing GO or Enter runs ProcessHTTPRequest. It first asks whether the computer's switch
 * or wireless router leads to a proxy; if so, the request goes to the first proxy intermediary.
 * Otherwise a simulated TCP connection on port 80 yields a server address, and the request goes to
 * the gateway intermediary or to the HTTP server with that address. A simulated status of 200
 * triggers a real HttpWebRequest for the typed address, other codes load built-in error pages, and
 * the request and response texts are kept in fields for the View menu.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using HtmlApp;
using System.Net;
using System.IO;
using System.Text;


namespace brameTec
{
	/// <summary>
	/// Summary description for HTTP.
	/// </summary>
	public class HTTP : System.Windows.Forms.Form
	{
        private System.Windows.Forms.Button btnCapture;
		private System.Windows.Forms.TextBox tbURL;
		private HtmlApp.Html.HtmlEditor htmlEditor1;
		private System.Windows.Forms.MainMenu mnuInternetExplorer;
		private System.Windows.Forms.MenuItem mnuFileClose;
		private System.Windows.Forms.MenuItem mnuFile;
		private System.Windows.Forms.MenuItem mnuView;
		private System.Windows.Forms.ToolBar toolBar1;
		private System.Windows.Forms.Label lb_Address;
		private System.Windows.Forms.StatusBar statusBar;
		private System.Windows.Forms.MenuItem mnuResponse;
		private System.Windows.Forms.MenuItem mnuViewRequest;

		#region Variable Declaration

		/// <summary>
		/// The simulated machine behind every request; it supplies the device type, cable, name and
		/// addresses used in routing checks, logging and DNS packets.
		/// </summary>
		private Computer				oComputer;
		/// <summary>
		/// Rebuilt only when a request is actually sent, so after a failed TCP connection the
		/// Request Message view still shows the previous request, or an empty string on the first
		/// try.
		/// </summary>
		private string					requestMessage = "";
		/// <summary>
		/// Filled only when a proxy, gateway or server answers, otherwise kept from the previous
		/// request; shown together with pageSource by the Response Message item.
		/// </summary>
		private string					responseMessage = "";
		private string					URLString = "";
		private string					pageSource = "";

		#endregion

		/// <summary>
		/// The client is stored as the Computer used for all routing; nothing is sent until GO is
		/// pressed.
		/// </summary>
		public HTTP(Client pClient)
		{
			oComputer = pClient;
			InitializeComponent();
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.tbURL = new System.Windows.Forms.TextBox();
			this.btnCapture = new System.Windows.Forms.Button();
			this.htmlEditor1 = new HtmlApp.Html.HtmlEditor();
			this.mnuInternetExplorer = new System.Windows.Forms.MainMenu();
			this.mnuFile = new System.Windows.Forms.MenuItem();
			this.mnuFileClose = new System.Windows.Forms.MenuItem();
			this.mnuView = new System.Windows.Forms.MenuItem();
			this.mnuResponse = new System.Windows.Forms.MenuItem();
			this.toolBar1 = new System.Windows.Forms.ToolBar();
			this.lb_Address = new System.Windows.Forms.Label();
			this.statusBar = new System.Windows.Forms.StatusBar();
			this.mnuViewRequest = new System.Windows.Forms.MenuItem();
			this.SuspendLayout();
			// 
			// tbURL
			// 
			this.tbURL.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.tbURL.Location = new System.Drawing.Point(72, 8);
			this.tbURL.Name = "tbURL";
			this.tbURL.Size = new System.Drawing.Size(672, 23);
			this.tbURL.TabIndex = 0;
			this.tbURL.Text = "http://";
			// 
			// btnCapture
			// 
			this.btnCapture.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnCapture.Location = new System.Drawing.Point(752, 8);
			this.btnCapture.Name = "btnCapture";
			this.btnCapture.Size = new System.Drawing.Size(40, 23);
			this.btnCapture.TabIndex = 2;
			this.btnCapture.Text = "GO";
			this.btnCapture.Click += new System.EventHandler(this.btnCapture_Click);
			// 
			// htmlEditor1
			// 
			this.htmlEditor1.AbsolutePositioningEnabled = false;
			this.htmlEditor1.AllowInPlaceNavigation = false;
			this.htmlEditor1.Border3d = false;
			this.htmlEditor1.BordersVisible = false;
			this.htmlEditor1.DesignModeEnabled = false;
			this.htmlEditor1.FlatScrollBars = false;
			this.htmlEditor1.Location = new System.Drawing.Point(0, 40);
			this.htmlEditor1.MultipleSelectionEnabled = false;
			this.htmlEditor1.Name = "htmlEditor1";
			this.htmlEditor1.ScriptEnabled = false;
			this.htmlEditor1.ScriptObject = null;
			this.htmlEditor1.ScrollBarsEnabled = true;
			this.htmlEditor1.Size = new System.Drawing.Size(800, 544);
			this.htmlEditor1.TabIndex = 4;
			this.htmlEditor1.Text = "htmlEditor1";
			// 
			// mnuInternetExplorer
			// 
			this.mnuInternetExplorer.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																								 this.mnuFile,
																								 this.mnuView});
			// 
			// mnuFile
			// 
			this.mnuFile.Index = 0;
			this.mnuFile.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					this.mnuFileClose});
			this.mnuFile.Text = "File";
			// 
			// mnuFileClose
			// 
			this.mnuFileClose.Index = 0;
			this.mnuFileClose.Text = "Close";
			this.mnuFileClose.Click += new System.EventHandler(this.mnuFileClose_Click);
			// 
			// mnuView
			// 
			this.mnuView.Index = 1;
			this.mnuView.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					this.mnuViewRequest,
																					this.mnuResponse});
			this.mnuView.Text = "View";
			// 
			// mnuResponse
			// 
			this.mnuResponse.Index = 1;
			this.mnuResponse.Text = "Response Message";
			this.mnuResponse.Click += new System.EventHandler(this.mnuViewSource_Click);
			// 
			// toolBar1
			// 
			this.toolBar1.ButtonSize = new System.Drawing.Size(39, 30);
			this.toolBar1.DropDownArrows = true;
			this.toolBar1.Location = new System.Drawing.Point(0, 0);
			this.toolBar1.Name = "toolBar1";
			this.toolBar1.ShowToolTips = true;
			this.toolBar1.Size = new System.Drawing.Size(800, 36);
			this.toolBar1.TabIndex = 5;
			// 
			// lb_Address
			// 
			this.lb_Address.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lb_Address.Location = new System.Drawing.Point(8, 11);
			this.lb_Address.Name = "lb_Address";
			this.lb_Address.Size = new System.Drawing.Size(56, 23);
			this.lb_Address.TabIndex = 6;
			this.lb_Address.Text = "Address";
			// 
			// statusBar
			// 
			this.statusBar.Location = new System.Drawing.Point(0, 523);
			this.statusBar.Name = "statusBar";
			this.statusBar.Size = new System.Drawing.Size(800, 22);
			this.statusBar.TabIndex = 7;
			// 
			// mnuViewRequest
			// 
			this.mnuViewRequest.Index = 0;
			this.mnuViewRequest.Text = "Request Message";
			this.mnuViewRequest.Click += new System.EventHandler(this.mnuViewRequest_Click);
			// 
			// HTTP
			// 
			this.AcceptButton = this.btnCapture;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(800, 545);
			this.Controls.Add(this.statusBar);
			this.Controls.Add(this.lb_Address);
			this.Controls.Add(this.btnCapture);
			this.Controls.Add(this.tbURL);
			this.Controls.Add(this.toolBar1);
			this.Controls.Add(this.htmlEditor1);
			this.Menu = this.mnuInternetExplorer;
			this.Name = "HTTP";
			this.Text = "Simple HTTP Request";
			this.ResumeLayout(false);

		}


		/// <summary>
		/// Runs synchronously on the UI thread, including the blocking real download in
		/// GetHTTPRequest, so the form waits until the whole request finishes.
		/// </summary>
		private void ProcessHTTPRequest()
		{
			URLString = tbURL.Text;
			string requestHeader = "GET " + URLString + " HTTP/1.1";
			string URL = "";
			string serverConnectionIP = null;
			string pageLoaded = "";
			
			// Reset so the hop total logged at the end of this method covers only the calls made
			// for this one request.
			Global.numberOfHops = 0;

			// The scheme, when there is one, is dropped from the name of the site.
			URL = (URLString.IndexOf("://") != -1) ? URLString.Substring(URLString.IndexOf("://") + 3) : URLString;

			// CHECK FOR PROXY SERVER
			if(SendProxyCheck(oComputer.CableID))
			{
				ActivityLog.AddToLog(oComputer.ComputerName, "Proxy Server found" + Environment.NewLine + "Forwarding request to Proxy Server", (int)Global.LogType.HTTPInfo);
			
				requestMessage = "GET " + URLString + " HTTP/1.1" + Environment.NewLine + 
					"Host: " + URLString + Environment.NewLine + "Connection: keep alive" + Environment.NewLine + 
					"User-agent: Internet Explorer 6.0 iNetworks";

				ActivityLog.AddToLog(oComputer.ComputerName, "Sending Request Message:" + Environment.NewLine + requestMessage, (int)Global.LogType.HTTPInfo);

				// A status of 0 means the first proxy slot is empty, which falls to the default
				// branch and the connection-error page.
				switch(SendHTTPRequestToProxy("GET", URL))
				{
					case 200: // OK - Website successfully Retrieved
						ActivityLog.AddToLog(oComputer.ComputerName, "Requested Website received", (int)Global.LogType.HTTPInfo);
						// Only a simulated 200 causes a real download, and it uses URLString with
						// its scheme rather than the stripped URL, since WebRequest.Create needs
						// an absolute URI.
						pageLoaded = GetHTTPRequest(URLString);
						break;
					case 404: // NOT FOUND - Website not Found
						ActivityLog.AddToLog(oComputer.ComputerName, "Requested Website not found", (int)Global.LogType.HTTPInfo);
						pageLoaded = LoadNotFoundWebsite();
						statusBar.Text = "Error Loading HTTP request " + URLString;
						break;
					default:
						ActivityLog.AddToLog(oComputer.ComputerName, "Error Requesting Website", (int)Global.LogType.HTTPInfo);
						pageLoaded = LoadErrorWebsite();
						statusBar.Text = "Error Loading HTTP request " + URLString;
						break;
				}
			}
			else
			{
				// Establish TCP Connection
				serverConnectionIP = EstablishTCPConnection(URL);

				// Only null counts as failure here; an empty address passes on, and
				// SendHTTPRequest turns it into status 400 and the error page.
				if(serverConnectionIP == null)
				{
					ActivityLog.AddToLog(oComputer.ComputerName, "TCP Connection request failed", (int)Global.LogType.TCPInfo);
					pageLoaded = LoadErrorWebsite();
					statusBar.Text = "Error Loading HTTP request " + URLString;
				}
				else
				{
					// Load HTTP file
					requestMessage = "GET " + URLString + " HTTP/1.1" + Environment.NewLine + 
						"Host: " + URLString + Environment.NewLine + "Connection: keep alive" + Environment.NewLine + 
						"User-agent: Internet Explorer 6.0 iNetworks";

					ActivityLog.AddToLog(oComputer.ComputerName, "Sending Request Message:" + Environment.NewLine + requestMessage, (int)Global.LogType.HTTPInfo);

					switch(SendHTTPRequest(serverConnectionIP, URL))
					{
						case 200: // OK - Website successfully Retrieved
							ActivityLog.AddToLog(oComputer.ComputerName, "Requested Website received", (int)Global.LogType.HTTPInfo);
							pageLoaded = GetHTTPRequest(URLString);
							break;
						case 404: // NOT FOUND - Website not Found
							ActivityLog.AddToLog(oComputer.ComputerName, "Requested Website not found", (int)Global.LogType.HTTPInfo);
							pageLoaded = LoadNotFoundWebsite();
							statusBar.Text = "Error Loading HTTP request " + URLString;
							break;
						default:
							ActivityLog.AddToLog(oComputer.ComputerName, "Error Requesting Website", (int)Global.LogType.HTTPInfo);
							pageLoaded = LoadErrorWebsite();
							statusBar.Text = "Error Loading HTTP request " + URLString;
							break;
					}

					ActivityLog.AddToLog(oComputer.ComputerName, "TCP Persistent Connection closed", (int)Global.LogType.TCPInfo);
				}
			}

			// Kept for the Response Message view, including when the page is an error page.
			pageSource = pageLoaded;
			
			// Pages returned by GetHTTPRequest never equal the two built-in error pages, so its
			// default page or status-only text still ends with Done below.
			htmlEditor1.LoadHtml(pageLoaded);
			// An error page keeps the error text that its branch put in the status bar.
			if(pageLoaded != LoadNotFoundWebsite() && pageLoaded != LoadErrorWebsite())
				statusBar.Text = "Done";

			ActivityLog.AddToLog(oComputer.ComputerName, "Number of hops between HTTP components = " + Global.numberOfHops, (int)Global.LogType.HTTPInfo);
		}

		/// <summary>
		/// Only the first proxy slot is used; when it is empty the status stays 0 and
		/// responseMessage keeps its old value.
		/// </summary>
		private int SendHTTPRequestToProxy(string requestMethod, string URL)
		{
			int	status = 0;

			if(Global.oHTTPIntermediaryProxy[0] != null)
			{
				status = Global.oHTTPIntermediaryProxy[0].ProcessRequest(requestMethod, URL, oComputer);
				responseMessage = Global.oHTTPIntermediaryProxy[0].GetResponseMessage();
			}

			return status;
		}

		/// <summary>
		/// Looks one step from the computer. For a HostPC, the cable's to-end is tested first and
		/// the from-end only when the to-end is not a switch. A switch or router that is on but
		/// reports -1 from CheckForIntermediary returns false with no log entry, unlike a
		/// powered-off device, which is logged.
		/// </summary>
		private bool SendProxyCheck(int pSourceCable)
		{
			string			fromNodeType = "";
			string			toNodeType = "";
			int				fromNodeId = 0;
			int				toNodeId = 0;
		
			// Only HostPC and WirelessWS devices can find a proxy. Any other device type, or a
			// HostPC with no cable, returns false and goes on to the TCP path.
			if(oComputer.DeviceType == "HostPC" && pSourceCable != -1)
			{
				// Both ends are read because the computer may sit at either end of its cable.
				toNodeType = Global.oCable[oComputer.CableID].NodeToType;
				fromNodeType = Global.oCable[oComputer.CableID].NodeFromType;
				toNodeId = Global.oCable[oComputer.CableID].NodeToID;
				fromNodeId = Global.oCable[oComputer.CableID].NodeFromID;
				
				if(toNodeType == "Switch")
				{
					// Check if Switch is powered ON
					if(Global.oSwitch[toNodeId].DeviceOn)
					{
						// check if Receiver is an intermediary - if not Fail
						if(Global.oSwitch[toNodeId].CheckForIntermediary() != -1)
							return true;
					}
					else
					{
						ActivityLog.AddToLog(oComputer.DeviceType+" "+oComputer.DeviceID, "Transmission failed!, " + Global.oSwitch[toNodeId].DeviceType + Global.oSwitch[toNodeId].DeviceID + " is off", (int)Global.LogType.General);
						return false;
					}															
				}
				else if(fromNodeType == "Switch")
				{
					// Check if Switch is powered ON
					if(Global.oSwitch[fromNodeId].DeviceOn)
					{
						// check if Receiver is an intermediary - if not Fail
						if(Global.oSwitch[fromNodeId].CheckForIntermediary() != -1)
							return true;
					}
					else
					{
						ActivityLog.AddToLog(oComputer.DeviceType+" "+oComputer.DeviceID, "Transmission failed!, " + Global.oSwitch[fromNodeId].DeviceType + Global.oSwitch[fromNodeId].DeviceID + " is off", (int)Global.LogType.General);
						return false;
					}	
				}
				else
					ActivityLog.AddToLog(oComputer.DeviceType+" "+oComputer.DeviceID, "is not connected to a switch", (int)Global.LogType.General);
			}
			else if(oComputer.DeviceType == "WirelessWS")
			{
				// An index of -1 sends control to the not-connected log entry and then to the
				// final false.
				int oWirelessRouterIndex = Global.oWirelessWS[oComputer.DeviceID].WirelessRouterConnected();

				if(oWirelessRouterIndex != -1)
				{
					// Check if Wireless Router is powered ON
					if(Global.oWirelessRouter[oWirelessRouterIndex].DeviceOn)
					{
						// check if Receiver is an intermediary - if not Fail
						if(Global.oWirelessRouter[oWirelessRouterIndex].CheckForIntermediary() != -1)
							return true;
					}
					else
					{
						ActivityLog.AddToLog(oComputer.DeviceType+" "+oComputer.DeviceID, "Transmission failed!, " + Global.oWirelessRouter[oWirelessRouterIndex].DeviceType + Global.oWirelessRouter[oWirelessRouterIndex].DeviceID + " is off", (int)Global.LogType.General);
						return false;
					}	
				}
				else
					ActivityLog.AddToLog(oComputer.DeviceType+" "+oComputer.DeviceID, "is not connected to a wireless router", (int)Global.LogType.General);
			}

			return false;
		}

		/// <summary>
		/// The gateway intermediary is checked before any server, so if it shares an address with a
		/// server, the gateway answers. An empty address, or one that matches nothing, returns 400,
		/// which the caller treats as a connection error.
		/// </summary>
		private int SendHTTPRequest(string serverIP, string URL)
		{
			int		status = 0;

			if(serverIP != "")
			{
				// connect to intermediary
				if((Global.oHTTPIntermediaryGateway[0] != null) && (serverIP == Global.oHTTPIntermediaryGateway[0].IPAddress))
				{
					status = Global.oHTTPIntermediaryGateway[0].ProcessRequest("GET", URL, oComputer);
					responseMessage = Global.oHTTPIntermediaryGateway[0].GetResponseMessage();
					
					return status;
				}

				// connect to host
				for(int i = 0; i < Global.MAX_HTTPSERVER; i++)
				{
					if((Global.oHTTPServer[i] != null) && (serverIP == Global.oHTTPServer[i].IPAddress))
					{
						status = Global.oHTTPServer[i].ProcessRequest("GET", URL, oComputer);
						responseMessage = Global.oHTTPServer[i].GetResponseMessage();
						
						return status;
					}
				}
			}

			return 400;
		}

		/// <summary>
		/// The port is fixed at 80, and the URL, path included, is passed to PingNode as given; a
		/// null result means the connection failed.
		/// </summary>
		private string EstablishTCPConnection(string url)
		{
			string serverConnectionIP = "";
			int urlPort = 80;
			
			TCPConnection oTCPConnection = new TCPConnection(oComputer);

			serverConnectionIP = oTCPConnection.PingNode(oComputer, url, urlPort);
			
			if(serverConnectionIP != null)
				return serverConnectionIP;
			else
			{
				oTCPConnection = null;
				return null;
			}
		}

		/// <summary>
		/// Retrieves HTML page using WEB Request object
		/// </summary>
		private string GetHTTPRequest(string URL)
		{
			HttpWebRequest	webRequest;
			HttpWebResponse webResponse;
			string			webPage = "";
			string			HTTPHeader = "";
			Stream			RSStream;
			// Reads 255 bytes at a time; lChars is sized with GetMaxCharCount so one decoded chunk
			// fits in it.
			byte[]			readBuffer = new byte[255];
			int				count;
			// The decoder keeps the bytes of a character that a read splits until the next read.
			Decoder			lDecoder = Encoding.UTF8.GetDecoder();
			char[]			lChars = new char[Encoding.UTF8.GetMaxCharCount(readBuffer.Length)];

			try
			{
				statusBar.Text = "Loading HTTP request " + URL;
			
				webRequest = (HttpWebRequest)WebRequest.Create(URL);
				webResponse = (HttpWebResponse)webRequest.GetResponse();
				RSStream = webResponse.GetResponseStream();
	
				HTTPHeader = ((int)webResponse.StatusCode).ToString() + " ";
				HTTPHeader += webResponse.StatusDescription.ToString() + " ";
				HTTPHeader += webResponse.ResponseUri.ToString() + " ";
				HTTPHeader += webRequest.Headers.ToString() + " ";
			}
			catch(Exception e)
			{
				statusBar.Text = "Error Loading HTTP request " + URL;
				e.ToString();
				// For an HTTP error, the page becomes only the numeric status and its description,
				// for example "404 Not Found ". When there is no HTTP response, such as a host
				// that does not resolve, the inner catch returns the default page instead.
				// An address that is no http URL throws no WebException and has no response either.
				WebException we = e as WebException;
				HttpWebResponse errorResponse = (we != null) ? (HttpWebResponse) we.Response : null;
				try
				{
					webPage = ((int)errorResponse.StatusCode).ToString() + " ";
					webPage += errorResponse.StatusDescription.ToString() + " ";
					errorResponse.Close();

					return webPage;
				}
				catch(Exception ex)
				{
					ex.ToString(); // site could not resolve host

					webPage = LoadDefaultWebsite();

					return webPage;
				}
			}

			while(true)
			{
				// Read returns 0 at the end of the stream, which ends the loop; the response is
				// closed only after the whole body has been read.
				count = RSStream.Read(readBuffer, 0, readBuffer.Length);
				if(count <= 0)
				{
					break;
				}

				webPage += new string(lChars, 0, lDecoder.GetChars(readBuffer, 0, count, lChars, 0));
			}
			webResponse.Close();

			return webPage;
		}

		/// <summary>
		/// Returned when no HTTP response arrives at all, so the simulation still ends with a page.
		/// </summary>
		private string LoadDefaultWebsite()
		{
			return "<html><h1 color=blue align=center>iNetworks</h1></br></br><h3>Default Website Loaded</h3></br></br></br><body>Simulation successfully completed!</body></html>";
		}

		/// <summary>
		/// ProcessHTTPRequest compares page text with the exact output of this method and
		/// LoadErrorWebsite to decide the status bar text, so both sides stay in step only because
		/// they call the same methods.
		/// </summary>
		private string LoadNotFoundWebsite()
		{
			return "<html><h1 color=blue align=center>iNetworks</h1></br></br><h3>Error Website Loaded</h3></br></br></br><body>Status Code 404: Requested URI Not Found</body></html>";
		}

		private string LoadErrorWebsite()
		{
			return "<html><h1 color=blue align=center>iNetworks</h1></br></br><h3>Error Website Loaded</h3></br></br></br><body>Error establishing connection with Server</body></html>";
		}

		/// <summary>
		/// A name with no dot gets the computer's domain appended; for example intranet with domain
		/// corp.local becomes intranet.corp.local. The answer is read from the same packet right
		/// after TransmitPacket, so an empty string comes back when the packet does not succeed.
		/// </summary>
		private string GetHTTPServerIP(Computer pComputer, string pDNSServer, string pWebsiteName)
		{
			string hostIP = "";

			string[] domainArray;
			domainArray = pWebsiteName.Split('.');

			if(domainArray.Length == 1)
				pWebsiteName = pWebsiteName + "." + pComputer.DomainName;

			Packet oPacket = new Packet(pComputer);
		
			oPacket.PacketType = (int)Global.PacketType.DNS_QUERY;
			oPacket.MessageType = (int)Global.MessageType.SendMsg;
			oPacket.SourceIP = pComputer.IPAddress;
			oPacket.SourceMAC = pComputer.MACAddress;		
			oPacket.DestinationIP = pDNSServer;
			oPacket.DNSQueryName = pWebsiteName;
			oPacket.TransmitPacket();

			if(oPacket.Success)
				hostIP = oPacket.DNSResponseName;
			
			oPacket = null;
			return hostIP;
		}

		/// <summary>
		/// Linear search over all MAX_HTTPSERVER slots, skipping empty ones; the first server with
		/// the address wins, and null means no match.
		/// </summary>
		private HTTPServer GetHTTPServer(string HTTPServerIP)
		{
			for(int i = 0; i < Global.MAX_HTTPSERVER; i++)
			{
				if((Global.oHTTPServer[i] != null) && (HTTPServerIP == Global.oHTTPServer[i].IPAddress))
					return Global.oHTTPServer[i];
			}
			
			return null;
		}

		/// <summary>
		/// Also runs on Enter, because this button is the form's AcceptButton.
		/// </summary>
		private void btnCapture_Click(object sender, System.EventArgs e)
		{
			ProcessHTTPRequest();
		}

		private void mnuFileClose_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Attached to the Response Message item; shows the last response text, a blank line, then
		/// the page content under a Content heading, in a window titled with the typed address.
		/// </summary>
		private void mnuViewSource_Click(object sender, System.EventArgs e)
		{
			NotepadViewer myNotepad = new NotepadViewer(URLString, responseMessage + Environment.NewLine + Environment.NewLine + "Content: " + Environment.NewLine + pageSource);
			myNotepad.Show();
		}

		private void mnuViewRequest_Click(object sender, System.EventArgs e)
		{
			// Shows requestMessage, which stays empty until a request is actually sent.
			NotepadViewer myNotepad = new NotepadViewer(URLString, requestMessage);
			myNotepad.Show();
		}
	}
}
