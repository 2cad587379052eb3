using System;
using System.Windows.Forms;

namespace brameTec
{
	/// <summary>
	/// Summary description for brameTec.
	/// This class acts as the main area for the entire program
	/// it describes the GUI layout and is the home for all the
	/// toolbar buttons and menus.
	/// </summary>
	public partial class brameTec : Form
	{
		// Main method of the program
		// First method to be executed
		[STAThread]
		static void Main() 
		{
			// Application.Run keeps the message loop alive until the main form closes or
			// Application.Exit is called.
			Application.Run(new brameTec());
		}


		/// <summary>
		/// This method removes all devices from the workspace and
		/// clears them from memory (while still providing a memory cleanup)
		/// </summary>
		private void NewFile(){
			
			// Each kind is cleared by visiting every slot up to its maximum and removing only the
			// occupied ones. Empty slots are skipped, so running this on an already empty
			// workspace does nothing.
			for (int i=0; i<Global.MAX_CLIENTS; i++)
				if(Global.oHostPC[i] != null)
					RemoveHostPC(i);
			
			for (int i=0; i<Global.MAX_CLIENTS; i++)
				if(Global.oSMTPClient[i] != null)
					RemoveSMTPClient(i);
			for (int i=0; i<Global.MAX_SERVER; i++)
				if(Global.oDHCPServer[i] != null)
					RemoveDHCPServer(i);
			for (int i=0; i<Global.MAX_SERVER; i++)
				if(Global.oDNSServer[i] != null)
					RemoveDNSServer(i);
			for (int i=0; i<Global.MAX_SERVER; i++)
				if(Global.oHTTPServer[i] != null)
					RemoveHTTPServer(i);
			for (int i=0; i<Global.MAX_SERVER; i++)
				if(Global.oSMTPServer[i] != null)
					RemoveSMTPServer(i);
			for (int i=0; i<Global.MAX_INTERMEDIARY; i++)
				if(Global.oHTTPIntermediaryProxy[i] != null)
					RemoveProxy(i);
			for (int i=0; i<Global.MAX_INTERMEDIARY; i++)
				if(Global.oHTTPIntermediaryGateway[i] != null)
					RemoveGateway(i);
			// There is no RemoveTunnel, so a tunnel is removed here as RemoveGateway removes a gateway.
			for (int i=0; i<Global.MAX_INTERMEDIARY; i++)
				if(Global.oHTTPIntermediaryTunnel[i] != null) {
					if (Global.oHTTPIntermediaryTunnel[i].CableConnected())
						RemoveCable(Global.oHTTPIntermediaryTunnel[i].CableID);
					pnlMain.Controls.Remove(Global.oHTTPIntermediaryTunnel[i]);
					Global.oHTTPIntermediaryTunnel[i] = null;
				}
			for (int i=0; i<Global.MAX_SWITCH; i++)
				if(Global.oSwitch[i] != null)
					RemoveSwitch(i);
			for (int i=0; i<Global.MAX_ROUTER; i++)
				if(Global.oRouter[i] != null)
					RemoveRouter(i);
			for (int i=0; i<Global.MAX_FIREWALL; i++)
				if(Global.oFirewall[i] != null)
					RemoveFirewall(i);
			for (int i=0; i<Global.MAX_WIRELESSROUTER; i++)
				if(Global.oWirelessRouter[i] != null)
					RemoveWirelessRouter(i);
			for (int i=0; i<Global.MAX_WIRELESSWS; i++)
				if(Global.oWirelessWS[i] != null)
					RemoveWirelessWS(i);
		}

		/// <summary>
		/// This method is called when the user wants to open a file
		/// The method activates the open file dialog box and sends
		/// the chosen file to the Storage class to extract the data
		/// and display all the devices
		/// </summary>
		private void OpenFile()
		{
			// The dialog is created fresh on each call and disposed at the end, whether or not the
			// user picked a file.
			OpenFileDialog dlgOpen = new OpenFileDialog();
			
			dlgOpen.Title = "Load Existing iNetwork Plan";
			// Only files with the .pla extension are shown. The save dialog uses the same filter
			// and default extension, so saved plans can be opened again.
			dlgOpen.Filter = "iNetwork Plans (*.pla)|*.pla";
			if(dlgOpen.ShowDialog() == DialogResult.OK) {
				// The workspace is emptied before loading, so every array slot starts free and
				// loaded devices do not land on top of the current ones. Clearing happens only
				// after the user confirms with OK, so a cancelled dialog leaves the plan as it
				// was.
				NewFile();
				// A separate Storage object is built for each load and disposed right afterwards,
				// so no file stays held between operations.
				Storage saveFile = new Storage(dlgOpen.FileName);
				// The form itself is handed to the loader. The Initialise methods are public while
				// the Create methods are private, so outside code can attach handlers and panel
				// membership to devices it builds.
				saveFile.LoadFromFile(this);
				saveFile.Dispose();
				saveFile = null;
			}
			
			dlgOpen.Dispose();
			dlgOpen = null;
		}

		/// <summary>
		/// This method is called when the user chooses to save the iNetwork Plan
		/// The user chooses a directory/filename and the class is sent off to the
		/// Storage class that extracts the information that needs to be saved and
		/// then writes it all to the specified file.
		/// </summary>
		private void SaveFile()
		{
			SaveFileDialog dlgSave = new SaveFileDialog();

			dlgSave.Title="Saving iNetwork Plan";
			// The default extension adds ".pla" when the user types a name without one, which
			// keeps the file visible to the open dialog filter.
			dlgSave.DefaultExt = "pla";
			dlgSave.Filter = "iNetwork Plans (*.pla)|*.pla";
			if(dlgSave.ShowDialog() == DialogResult.OK) {
				Storage saveFile = new Storage(dlgSave.FileName);
				// Saving needs no reference to the form. Only the file path is passed to Storage.
				saveFile.SaveToFile();
				saveFile.Dispose();
				saveFile = null;
			}

			dlgSave.Dispose();
			dlgSave = null;
		}

		/*
		 * This method is called when the user chooses
		 * to print the file. It calls the activation
		 * of the printing class
		 */
		private void PrintFile()
		{
			// The printer gets both the status bar and the panel that holds every placed device.
			Printer newPrint = new Printer(stbMain, pnlMain);
			newPrint.Print();
		}

		/*
		 * This method is called when the user wishes to view the
		 * activity log. The class will be instatiated into a new
		 * form that will be created.
		 */ 
		private void ShowActivityLog()
		{
			ActivityLog newLog = new ActivityLog();
			// The log opens modelessly, so the user can keep working while it stays open.
			newLog.Show();
			newLog = null;
		}

		/*
		 * This method is called when the user wishes to
		 * view the options for the software.
		 */
		private void ShowOptions()
		{
			SoftwareOptions theOptions = new SoftwareOptions();
			// Options open modally, so the workspace cannot be used until that window closes.
			theOptions.ShowDialog();
			theOptions = null;
		}

		/*
		 * This method is called when the user wants to view
		 * the help for the software
		 */
		private void ShowHelp()
		{
			// The help file is found relative to Global.programDirectory, so it must sit in that
			// folder.
			Help.ShowHelp(this, Global.programDirectory + "/GettingStarted.chm");
		}

		/*
		 * This method is called when the user wants to view the quiz for the software
		 */
		private void ShowQuiz()
		{
			Quiz newQuiz = new Quiz();
			// Setting Visible shows the quiz modelessly, the same way Show would.
			newQuiz.Visible = true;
		}

		/*
		 * This method is called when the user  wants to
		 * see details about this software
		 */
		private void ShowAbout()
		{
			About newAbout = new About();
			newAbout.Show();
		}

		
		/*
		 * This method is invoked when any of the buttons on the toolbar
		 * are clicked.
		 */
		private void tbrMain_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{ 
			// Each toolbar button is matched by reference. A button that matches none of these
			// does nothing.
			if (e.Button == this.tbbNew) 
			{
				// The New button clears the workspace straight away, without asking for
				// confirmation.
				NewFile();
			} 
			else if (e.Button == this.tbbOpen)
			{
				OpenFile();
			}
			else if (e.Button == this.tbbSave)
			{
				SaveFile();
			}
			else if (e.Button == this.tbbPrint)
			{
				PrintFile();
			}
			else if (e.Button == this.tbbActivity)
			{
				ShowActivityLog();
			}
			else if (e.Button == this.tbbOptions)
			{
				ShowOptions();
			}
			else if (e.Button == this.tbbHelp)
			{
				ShowHelp();
			}
			else if (e.Button == this.tbbQuiz)
			{
				ShowQuiz();
			}
			else if (e.Button == this.tbbAbout)
			{
				ShowAbout();
			}
			else if (e.Button == this.tbbExit)
			{
				// Application.Exit ends the message loop for the whole program, not just this
				// window.
				Application.Exit();
			}
		}

		
		/*
		 * When the 'add HostPC' is clicked the method activates
		 * and a new HostPC is instantiated.
		 */
		private void mnuAddHostPC_Click(object sender, System.EventArgs e)
		{
			// New devices appear at the stored cursor position rather than at a fixed point.
			CreateHostPC(cursorX, cursorY);
		}

		/*
		 * When the 'add SMTPClient' is clicked the method activates
		 * and a new SMTPClient is instantiated.
		 */
		private void mnuAddSMTPClient_Click(object sender, System.EventArgs e)
		{
			CreateSMTPClient(cursorX, cursorY);
		}


		/*
		 * When the 'add DHCPServer' is clicked the method activates
		 * and a new DHCPServer is instantiated.
		 */
		private void mnuAddDHCPServer_Click(object sender, System.EventArgs e)
		{
			CreateDHCPServer(cursorX, cursorY);
		}


		/*
		 * When the 'add DNSServer' is clicked the method activates
		 * and a new DNSServer is instantiated.
		 */
		private void mnuAddDNSServer_Click(object sender, System.EventArgs e)
		{
			CreateDNSServer(cursorX, cursorY);
		}


		/*
		 * When the 'add HTTPServer' is clicked the method activates
		 * and a new HTTPServer is instantiated.
		 */
		private void mnuAddHTTPServer_Click(object sender, System.EventArgs e)
		{
			CreateHTTPServer(cursorX, cursorY);
		}

		/*
		 * When the 'add SMTPServer' is clicked the method activates
		 * and a new SMTPServer is instantiated.
		 */
		private void mnuAddSMTPServer_Click(object sender, System.EventArgs e)
		{
			CreateSMTPServer(cursorX, cursorY);
		}


		/*
		 * When the 'add Proxy' is clicked the method activates
		 * and a new Proxy is instantiated.
		 */
		private void mnuAddProxyServer_Click(object sender, System.EventArgs e)
		{
			CreateProxyServer(cursorX, cursorY);
		}

		/*
		 * When the 'add Gateway' is clicked the method activates
		 * and a new Gateway is instantiated.
		 */
		private void mnuAddGatewayServer_Click(object sender, System.EventArgs e)
		{
			CreateGatewayServer(cursorX, cursorY);
		}

		/*
		 * When the 'add Tunnel' is clicked the method activates
		 * and a new Tunnel is instantiated.
		 */
		private void mnuAddTunnelServer_Click(object sender, System.EventArgs e)
		{
			CreateTunnel(cursorX, cursorY);
		}

		/*
		 * When the 'add Switch' is clicked the method activates
		 * and a new Switch is instantiated.
		 */
		private void mnuAddSwitch_Click(object sender, System.EventArgs e)
		{
			CreateSwitch(cursorX, cursorY);
		}


		/*
		 * When the 'add Router' is clicked the method activates
		 * and a new Router is instantiated.
		 */
		private void mnuAddRouter_Click(object sender, System.EventArgs e)
		{
			CreateRouter(cursorX, cursorY);
		}


		/*
		 * When the 'add Firewall' is clicked the method activates
		 * and a new Firewall is instantiated.
		 */
		private void mnuAddFirewall_Click(object sender, System.EventArgs e)
		{
			CreateFirewall(cursorX, cursorY);
		}

		/*
		 * When the 'add WirelessRouter' is clicked the method activates
		 * and a new WirelessRouter is instantiated.
		 */
		private void mnuAddWirelessRouter_Click(object sender, System.EventArgs e)
		{
			CreateWirelessRouter(cursorX, cursorY);
		}

		/*
		 * When the 'add WirelessWS' is clicked the method activates
		 * and a new WirelessWS is instantiated.
		 */
		private void mnuAddWirelessWS_Click(object sender, System.EventArgs e)
		{
			CreateWirelessWS(cursorX, cursorY);
		}
		
		/*
		 * Parameters : x - X coordinate that the device is to be instantiated at
		 *				y - Y coordinate that the device is to be instantiated at
		 *
		 * Description : This method instantiates a new HostPC into a C# control (form).
		 * Once the HostPC has been instantiated, the constructor of the HostPC as well
		 * as this classes Initialisation method is called and the form instantiated
		 * above is displayed. 
		 */
		private void CreateHostPC(int x, int y){
			// The device takes the first empty slot, and that index becomes its ID. Deleted
			// devices leave gaps that are reused first. For example, with slots 0 and 2 filled,
			// the new device goes into slot 1.
			for(int i=0; i<Global.MAX_CLIENTS; i++) {
				if(Global.oHostPC[i] == null) {
					Global.oHostPC[i] = new HostPC(i);
					Global.oHostPC[i].Left = x;
					Global.oHostPC[i].Top = y;
					// The name comes from the device ID, so a device whose DeviceID is 3 is named
					// "work3".
					Global.oHostPC[i].ComputerName = "work" + Global.oHostPC[i].DeviceID;
					Global.oHostPC[i].DomainName = "normeren";
					// Each device asks for its own MAC address, keyed by the device kind string,
					// at the moment it is created.
					Global.oHostPC[i].MACAddress = CustomFunction.GetUniqueMACAddress("HostPC");
					// Initialisation runs only after position, names and address are set, so the
					// device is complete when it is added to the panel.
					InitialiseHostPC(i);
					break;
				} else {
					//maximum number of devices
					if(i == Global.MAX_CLIENTS -1)
						MessageBox.Show("Unable to create anymore clients");
				}
			}
		}

		/*
		 * Parameters : x - X coordinate that the device is to be instantiated at
		 *				y - Y coordinate that the device is to be instantiated at
		 *
		 * Description : This method instantiates a new SMTPClient into a C# control (form).
		 * Once the SMTPClient has been instantiated, the constructor of the SMTPClient as well
		 * as this classes Initialisation method is called and the form instantiated
		 * above is displayed. 
		 */
		private void CreateSMTPClient(int x, int y)
		{
			// Host PCs and SMTP clients use separate arrays but the same MAX_CLIENTS bound, so
			// each kind may hold that many devices on its own.
			for(int i=0; i<Global.MAX_CLIENTS; i++) {
				if(Global.oSMTPClient[i] == null) {
					Global.oSMTPClient[i] = new SMTPClient(i);
					Global.oSMTPClient[i].Left = x;
					Global.oSMTPClient[i].Top = y;
					// The naming pattern matches host PCs, so "work" + DeviceID names come from
					// both client kinds.
					Global.oSMTPClient[i].ComputerName = "work" + Global.oSMTPClient[i].DeviceID;
					Global.oSMTPClient[i].DomainName = "normeren";
					Global.oSMTPClient[i].MACAddress = CustomFunction.GetUniqueMACAddress("SMTPClient");
					InitialiseSMTPClient(i);
					break;
				} else {
					//maximum number of devices
					if(i == Global.MAX_CLIENTS -1)
						MessageBox.Show("Unable to create anymore clients");
				}
			}
		}

		/*
		 * Parameters : x - X coordinate that the device is to be instantiated at
		 *				y - Y coordinate that the device is to be instantiated at
		 *
		 * Description : This method instantiates a new DHCPServer into a C# control (form).
		 * Once the DHCPServer has been instantiated, the constructor of the DHCPServer as well
		 * as this classes Initialisation method is called and the form instantiated
		 * above is displayed. 
		 */
		private void CreateDHCPServer(int x, int y){
			for(int i=0; i<Global.MAX_SERVER; i++) {
				if(Global.oDHCPServer[i] == null) {
					// The second constructor argument is the server type, passed on to
					// InitialiseDHCPServer.
					Global.oDHCPServer[i] = new DHCPServer(i, (int)Global.ServerType.DHCP);
					Global.oDHCPServer[i].Left = x;
					Global.oDHCPServer[i].Top = y;
					// Server names join the device type text and the ID, so the type string comes
					// first and the slot-derived ID follows.
					Global.oDHCPServer[i].ComputerName = Global.oDHCPServer[i].DeviceType + Global.oDHCPServer[i].DeviceID;
					Global.oDHCPServer[i].DomainName = "normeren";
					Global.oDHCPServer[i].MACAddress = CustomFunction.GetUniqueMACAddress("DHCPServer");
					InitialiseDHCPServer(i, (int)Global.ServerType.DHCP);
					break;
				} else {
					//maximum number of devices
					if(i == Global.MAX_SERVER -1)
						MessageBox.Show("Unable to create anymore servers");
				}
			}
		}

		/*
		 * Parameters : x - X coordinate that the device is to be instantiated at
		 *				y - Y coordinate that the device is to be instantiated at
		 *
		 * Description : This method instantiates a new DNSServer into a C# control (form).
		 * Once the DNSServer has been instantiated, the constructor of the DNSServer as well
		 * as this classes Initialisation method is called and the form instantiated
		 * above is displayed. 
		 */
		private void CreateDNSServer(int x, int y){
			for(int i=0; i<Global.MAX_SERVER; i++) {
				if(Global.oDNSServer[i] == null) {
					Global.oDNSServer[i] = new DNSServer(i, (int)Global.ServerType.DNS);
					Global.oDNSServer[i].Left = x;
					Global.oDNSServer[i].Top = y;
					Global.oDNSServer[i].ComputerName = Global.oDNSServer[i].DeviceType + Global.oDNSServer[i].DeviceID;
					Global.oDNSServer[i].DomainName = "normeren";
					Global.oDNSServer[i].MACAddress = CustomFunction.GetUniqueMACAddress("DNSServer");
					InitialiseDNSServer(i, (int)Global.ServerType.DNS);
					break;
				} else {
					//maximum number of devices
					if(i == Global.MAX_SERVER -1)
						MessageBox.Show("Unable to create anymore servers");
				}
			}
		}

		/*
		 * Parameters : x - X coordinate that the device is to be instantiated at
		 *				y - Y coordinate that the device is to be instantiated at
		 *
		 * Description : This method instantiates a new HTTPServer into a C# control (form).
		 * Once the HTTPServer has been instantiated, the constructor of the HTTPServer as well
		 * as this classes Initialisation method is called and the form instantiated
		 * above is displayed. 
		 */
		private void CreateHTTPServer(int x, int y){
			for(int i=0; i<Global.MAX_HTTPSERVER; i++) {
				if(Global.oHTTPServer[i] == null) {
					Global.oHTTPServer[i] = new HTTPServer(i, (int)Global.ServerType.HTTP);
					Global.oHTTPServer[i].Left = x;
					Global.oHTTPServer[i].Top = y;
					Global.oHTTPServer[i].ComputerName = Global.oHTTPServer[i].DeviceType + Global.oHTTPServer[i].DeviceID;
					Global.oHTTPServer[i].DomainName = "normeren";
					Global.oHTTPServer[i].MACAddress = CustomFunction.GetUniqueMACAddress("HTTPServer");
					InitialiseHTTPServer(i, (int)Global.ServerType.HTTP);
					break;
				} else {
					//maximum number of devices
					if(i == Global.MAX_HTTPSERVER -1)
						MessageBox.Show("Unable to create anymore servers");
				}
			}
		}

		/*
		 * Parameters : x - X coordinate that the device is to be instantiated at
		 *				y - Y coordinate that the device is to be instantiated at
		 *
		 * Description : This method instantiates a new SMTPServer into a C# control (form).
		 * Once the SMTPServer has been instantiated, the constructor of the SMTPServer as well
		 * as this classes Initialisation method is called and the form instantiated
		 * above is displayed. 
		 */
		private void CreateSMTPServer(int x, int y){
			for(int i=0; i<Global.MAX_SMTPSERVER; i++) {
				if(Global.oSMTPServer[i] == null) {
					Global.oSMTPServer[i] = new SMTPServer(i, (int)Global.ServerType.SMTP);
					Global.oSMTPServer[i].Left = x;
					Global.oSMTPServer[i].Top = y;
					Global.oSMTPServer[i].ComputerName = Global.oSMTPServer[i].DeviceType + Global.oSMTPServer[i].DeviceID;
					Global.oSMTPServer[i].DomainName = "normeren";
					Global.oSMTPServer[i].MACAddress = CustomFunction.GetUniqueMACAddress("SMTPServer");
					InitialiseSMTPServer(i, (int)Global.ServerType.SMTP);
					break;
				} else {
					//maximum number of devices
					if(i == Global.MAX_SMTPSERVER -1)
						MessageBox.Show("Unable to create anymore servers");
				}
			}
		}


		/*
		 * Parameters : x - X coordinate that the device is to be instantiated at
		 *				y - Y coordinate that the device is to be instantiated at
		 *
		 * Description : This method instantiates a new Proxy into a C# control (form).
		 * Once the Proxy has been instantiated, the constructor of the Proxy as well
		 * as this classes Initialisation method is called and the form instantiated
		 * above is displayed. 
		 */
		private void CreateProxyServer(int x, int y){
			for(int i=0; i<Global.MAX_INTERMEDIARY; i++) {
				// The three intermediary kinds share one index space. A slot is free only when the
				// proxy, gateway and tunnel arrays are all empty at that index, so no two
				// intermediaries ever have the same index. Filling one kind therefore uses up room
				// for the others.
				if(Global.oHTTPIntermediaryProxy[i] == null &&
					Global.oHTTPIntermediaryGateway[i] == null &&
					Global.oHTTPIntermediaryTunnel[i] == null) {
					Global.oHTTPIntermediaryProxy[i] = new HTTPIntermediaryProxy(i, (int)Global.IntermediaryType.PROXY);
					Global.oHTTPIntermediaryProxy[i].Left = x;
					Global.oHTTPIntermediaryProxy[i].Top = y;
					Global.oHTTPIntermediaryProxy[i].ComputerName = Global.oHTTPIntermediaryProxy[i].DeviceType + Global.oHTTPIntermediaryProxy[i].DeviceID;
					Global.oHTTPIntermediaryProxy[i].DomainName = "normeren";
					Global.oHTTPIntermediaryProxy[i].MACAddress = CustomFunction.GetUniqueMACAddress("Proxy");
					InitialiseHTTPProxy(i, (int)Global.IntermediaryType.PROXY);
					break;
				} else {
					//maximum number of devices
					if(i == Global.MAX_INTERMEDIARY -1)
						MessageBox.Show("Unable to create anymore intermediaries");
				}
			}
		}

		/*
		 * Parameters : x - X coordinate that the device is to be instantiated at
		 *				y - Y coordinate that the device is to be instantiated at
		 *
		 * Description : This method instantiates a new Gateway into a C# control (form).
		 * Once the Gateway has been instantiated, the constructor of the Gateway as well
		 * as this classes Initialisation method is called and the form instantiated
		 * above is displayed. 
		 */
		private void CreateGatewayServer(int x, int y){
			for(int i=0; i<Global.MAX_INTERMEDIARY; i++) {
				// This test matches the proxy and tunnel creators. It keeps an index held by any
				// intermediary kind from being reused for a gateway.
				if(Global.oHTTPIntermediaryProxy[i] == null &&
					Global.oHTTPIntermediaryGateway[i] == null &&
					Global.oHTTPIntermediaryTunnel[i] == null) {
					Global.oHTTPIntermediaryGateway[i] = new HTTPIntermediaryGateway(i, (int)Global.IntermediaryType.GATEWAY);
					Global.oHTTPIntermediaryGateway[i].Left = x;
					Global.oHTTPIntermediaryGateway[i].Top = y;
					Global.oHTTPIntermediaryGateway[i].ComputerName = Global.oHTTPIntermediaryGateway[i].DeviceType + Global.oHTTPIntermediaryGateway[i].DeviceID;
					Global.oHTTPIntermediaryGateway[i].DomainName = "normeren";
					Global.oHTTPIntermediaryGateway[i].MACAddress = CustomFunction.GetUniqueMACAddress("Gateway");
					InitialiseHTTPGateway(i, (int)Global.IntermediaryType.GATEWAY);
					break;
				} else {
					//maximum number of devices
					if(i == Global.MAX_INTERMEDIARY -1)
						MessageBox.Show("Unable to create anymore intermediaries");
				}
			}
		}

		/*
		 * Parameters : x - X coordinate that the device is to be instantiated at
		 *				y - Y coordinate that the device is to be instantiated at
		 *
		 * Description : This method instantiates a new Tunnel into a C# control (form).
		 * Once the Tunnel has been instantiated, the constructor of the Tunnel as well
		 * as this classes Initialisation method is called and the form instantiated
		 * above is displayed. 
		 */
		private void CreateTunnel(int x, int y){
			for(int i=0; i<Global.MAX_INTERMEDIARY; i++) {
				// This shared free-slot test matches the proxy and gateway creators, so the tunnel
				// takes the first index none of the three kinds holds.
				if(Global.oHTTPIntermediaryProxy[i] == null &&
					Global.oHTTPIntermediaryGateway[i] == null &&
					Global.oHTTPIntermediaryTunnel[i] == null) {
					Global.oHTTPIntermediaryTunnel[i] = new HTTPIntermediaryTunnel(i, (int)Global.IntermediaryType.TUNNEL);
					Global.oHTTPIntermediaryTunnel[i].Left = x;
					Global.oHTTPIntermediaryTunnel[i].Top = y;
					Global.oHTTPIntermediaryTunnel[i].ComputerName = Global.oHTTPIntermediaryTunnel[i].DeviceType + Global.oHTTPIntermediaryTunnel[i].DeviceID;
					Global.oHTTPIntermediaryTunnel[i].DomainName = "normeren";
					Global.oHTTPIntermediaryTunnel[i].MACAddress = CustomFunction.GetUniqueMACAddress("Tunnel");
					InitialiseHTTPTunnel(i, (int)Global.IntermediaryType.TUNNEL);
					break;
				} else {
					//maximum number of devices
					if(i == Global.MAX_INTERMEDIARY -1)
						MessageBox.Show("Unable to create anymore intermediaries");
				}
			}
		}


		/*
		 * Parameters : x - X coordinate that the device is to be instantiated at
		 *				y - Y coordinate that the device is to be instantiated at
		 *
		 * Description : This method instantiates a new Switch into a C# control (form).
		 * Once the Switch has been instantiated, the constructor of the Switch as well
		 * as this classes Initialisation method is called and the form instantiated
		 * above is displayed. 
		 */
		private void CreateSwitch(int x, int y){
			for(int i=0; i< Global.MAX_SWITCH; i++) {
				if(Global.oSwitch[i] == null) {
					Global.oSwitch[i] = new Switch(i);
					Global.oSwitch[i].Left = x;
					Global.oSwitch[i].Top = y;
					// Switches set the control's Name rather than a ComputerName, and they are
					// given no MAC address or domain here.
					Global.oSwitch[i].Name = Global.oSwitch[i].DeviceType + Global.oSwitch[i].DeviceID;
					InitialiseSwitch(i);
					break;
				} else {
					//maximum number of devices
					if(i == Global.MAX_SWITCH -1)
						MessageBox.Show("Unable to create anymore switch");
				}
			}
		}

		/*
		 * Parameters : x - X coordinate that the device is to be instantiated at
		 *				y - Y coordinate that the device is to be instantiated at
		 *
		 * Description : This method instantiates a new Router into a C# control (form).
		 * Once the Router has been instantiated, the constructor of the Router as well
		 * as this classes Initialisation method is called and the form instantiated
		 * above is displayed. 
		 */
		private void CreateRouter(int x, int y){
			for(int i=0; i< Global.MAX_ROUTER; i++) {
				if(Global.oRouter[i] == null) {
					Global.oRouter[i] = new Router(i);
					Global.oRouter[i].Left = x;
					Global.oRouter[i].Top = y;
					// A router gets one MAC address per port rather than one per device. With
					// MAX_ROUTER_PORTS ports, the generator is called that many times for each
					// router.
					for (int j=0; j<Global.MAX_ROUTER_PORTS; j++)
						Global.oRouter[i].Port[j].MACAddress = CustomFunction.GetUniqueMACAddress("Router");
					InitialiseRouter(i);
					break;
				} else {
					//maximum number of devices
					if(i == Global.MAX_ROUTER -1)
						MessageBox.Show("Unable to create anymore routers");
				}
			}
		}

		/*
		 * Parameters : x - X coordinate that the device is to be instantiated at
		 *				y - Y coordinate that the device is to be instantiated at
		 *
		 * Description : This method instantiates a new Firewall into a C# control (form).
		 * Once the Firewall has been instantiated, the constructor of the Firewall as well
		 * as this classes Initialisation method is called and the form instantiated
		 * above is displayed. 
		 */
		private void CreateFirewall(int x, int y){
			for(int i=0; i<Global.MAX_FIREWALL; i++) {
				if(Global.oFirewall[i] == null) {
					Global.oFirewall[i] = new Firewall(i);
					Global.oFirewall[i].Left = x;
					Global.oFirewall[i].Top = y;
					// Firewalls are named through the control Name, like switches, but they also
					// receive a single MAC address.
					Global.oFirewall[i].Name = Global.oFirewall[i].DeviceType + Global.oFirewall[i].DeviceID;
					Global.oFirewall[i].MACAddress = CustomFunction.GetUniqueMACAddress("Firewall");
					InitialiseFirewall(i);
					break;
				} else {
					//maximum number of devices
					if(i == Global.MAX_FIREWALL -1)
						MessageBox.Show("Unable to create any more firewalls.");
				}
			}
		}

		/*
		 * Parameters : x - X coordinate that the device is to be instantiated at
		 *				y - Y coordinate that the device is to be instantiated at
		 *
		 * Description : This method instantiates a new WirelessRouter into a C# control (form).
		 * Once the Wireless Router has been instantiated, the constructor of the WirelessRouter as well
		 * as this classes Initialisation method is called and the form instantiated
		 * above is displayed. 
		 */
		private void CreateWirelessRouter(int x, int y){
			for(int i=0; i<Global.MAX_WIRELESSROUTER; i++) {
				if(Global.oWirelessRouter[i] == null) {
					Global.oWirelessRouter[i] = new WirelessRouter(i);
					Global.oWirelessRouter[i].Left = x;
					Global.oWirelessRouter[i].Top = y;
					Global.oWirelessRouter[i].DomainName= "normeren";
					// Wireless routers get both a domain name and a control Name built from the
					// type text and ID.
					Global.oWirelessRouter[i].Name = Global.oWirelessRouter[i].DeviceType + Global.oWirelessRouter[i].DeviceID;
					Global.oWirelessRouter[i].MACAddress = CustomFunction.GetUniqueMACAddress("WirelessRouter");
					InitialiseWirelessRouter(i);
					break;
				} else {
					//maximum number of devices
					if(i == Global.MAX_WIRELESSROUTER -1)
						MessageBox.Show("Unable to create any more wireless routers.");
				}
			}
		}

		/*
		 * Parameters : x - X coordinate that the device is to be instantiated at
		 *				y - Y coordinate that the device is to be instantiated at
		 *
		 * Description : This method instantiates a new WirelessWS into a C# control (form).
		 * Once the Wireless Workstation has been instantiated, the constructor of the WirelessWS as well
		 * as this classes Initialisation method is called and the form instantiated
		 * above is displayed. 
		 */
		private void CreateWirelessWS(int x, int y){
			for(int i=0; i<Global.MAX_WIRELESSWS; i++) {
				if(Global.oWirelessWS[i] == null) {
					Global.oWirelessWS[i] = new WirelessWS(i);
					Global.oWirelessWS[i].Left = x;
					Global.oWirelessWS[i].Top = y;
					Global.oWirelessWS[i].MACAddress = CustomFunction.GetUniqueMACAddress("WirelessWS");
					// Wireless workstation names use the prefix "wirelessWS" followed by the ID,
					// for example "wirelessWS0" for slot 0.
					Global.oWirelessWS[i].ComputerName = "wirelessWS" + Global.oWirelessWS[i].DeviceID;
					Global.oWirelessWS[i].DomainName = "normeren";
					InitialiseWirelessWS(i);
					break;
				} else {
					//maximum number of devices
					if(i == Global.MAX_WIRELESSWS -1)
						MessageBox.Show("Unable to create any more wireless workstations.");
				}
			}
		}

		/*
		 * Parameters : pID - Device ID, indicating which device was to be instantiated
		 *
		 * Description : This method attaches the function to the event of the device.
		 * This will usually contain functions relating to the mouse being pressed,
		 * then released followed by the mouse being moved across the device. This
		 * ensured that whenever the device was selected, there would be functions for
		 * moving it around. This also contains other functionality.
		 */
		public void InitialiseHostPC(int pID)
		{
			//attactching main events to device
			Global.oHostPC[pID].MouseUp += new System.Windows.Forms.MouseEventHandler(this.device_MouseUp);
			// All devices share the same mouse handlers, so those handlers have to work out which
			// device raised the event from the sender. Every kind is wired the same way, which
			// keeps dragging uniform across the workspace.
			Global.oHostPC[pID].MouseMove += new System.Windows.Forms.MouseEventHandler(this.device_MouseMove);
			Global.oHostPC[pID].MouseDown += new System.Windows.Forms.MouseEventHandler(this.device_MouseDown);
			Global.oHostPC[pID].MouseEnter += new EventHandler(this.device_MouseEnter);
			Global.oHostPC[pID].MouseLeave += new EventHandler(this.device_MouseLeave);
			// The context menu is chosen per kind, so right-clicking offers the actions for that
			// kind of device.
			Global.oHostPC[pID].ContextMenu = mnuHostPC;
            
			// Adding the device to pnlMain is what makes it visible. It is done last so the device
			// is fully wired before it can be seen and clicked. The panel is also the surface
			// handed to the printer.
			this.pnlMain.Controls.Add(Global.oHostPC[pID]);
		}

		/*
		 * Parameters : pID - Device ID, indicating which device was to be instantiated
		 *
		 * Description : This method attaches the function to the event of the device.
		 * This will usually contain functions relating to the mouse being pressed,
		 * then released followed by the mouse being moved across the device. This
		 * ensured that whenever the device was selected, there would be functions for
		 * moving it around. This also contains other functionality.
		 */
		public void InitialiseSMTPClient(int pID)
		{
			//attactching main events to device
			Global.oSMTPClient[pID].MouseUp += new System.Windows.Forms.MouseEventHandler(this.device_MouseUp);
			Global.oSMTPClient[pID].MouseMove += new System.Windows.Forms.MouseEventHandler(this.device_MouseMove);
			Global.oSMTPClient[pID].MouseDown += new System.Windows.Forms.MouseEventHandler(this.device_MouseDown);
			Global.oSMTPClient[pID].MouseEnter += new EventHandler(this.device_MouseEnter);
			Global.oSMTPClient[pID].MouseLeave += new EventHandler(this.device_MouseLeave);
			Global.oSMTPClient[pID].ContextMenu = mnuSMTPClient;
            
			this.pnlMain.Controls.Add(Global.oSMTPClient[pID]);
		}

		/*
		 * Parameters : pID - Device ID, indicating which device was to be instantiated
		 *				pType - The type of pre-defined server that needs to be instantiated
		 *
		 * Description : This method attaches the function to the event of the device.
		 * This will usually contain functions relating to the mouse being pressed,
		 * then released followed by the mouse being moved across the device. This
		 * ensured that whenever the device was selected, there would be functions for
		 * moving it around. This also contains other functionality.
		 */
		public void InitialiseDNSServer(int pID, int pType)
		{
			//attactching main events to device
			Global.oDNSServer[pID].MouseUp += new System.Windows.Forms.MouseEventHandler(this.device_MouseUp);
			Global.oDNSServer[pID].MouseMove += new System.Windows.Forms.MouseEventHandler(this.device_MouseMove);
			Global.oDNSServer[pID].MouseDown += new System.Windows.Forms.MouseEventHandler(this.device_MouseDown);
			Global.oDNSServer[pID].MouseEnter += new EventHandler(this.device_MouseEnter);
			Global.oDNSServer[pID].MouseLeave += new EventHandler(this.device_MouseLeave);
			Global.oDNSServer[pID].ContextMenu = mnuDNSServer;
			// As with the other kinds, the device joins the panel only after its handlers and menu
			// are attached.
			this.pnlMain.Controls.Add(Global.oDNSServer[pID]);
		}

		/*
		 * Parameters : pID - Device ID, indicating which device was to be instantiated
		 *				pType - The type of pre-defined server that needs to be instantiated
		 *
		 * Description : This method attaches the function to the event of the device.
		 * This will usually contain functions relating to the mouse being pressed,
		 * then released followed by the mouse being moved across the device. This
		 * ensured that whenever the device was selected, there would be functions for
		 * moving it around. This also contains other functionality.
		 */
		public void InitialiseDHCPServer(int pID, int pType)
		{
			//attactching main events to device
			Global.oDHCPServer[pID].MouseUp += new System.Windows.Forms.MouseEventHandler(this.device_MouseUp);
			Global.oDHCPServer[pID].MouseMove += new System.Windows.Forms.MouseEventHandler(this.device_MouseMove);
			Global.oDHCPServer[pID].MouseDown += new System.Windows.Forms.MouseEventHandler(this.device_MouseDown);
			Global.oDHCPServer[pID].MouseEnter += new EventHandler(this.device_MouseEnter);
			Global.oDHCPServer[pID].MouseLeave += new EventHandler(this.device_MouseLeave);
			Global.oDHCPServer[pID].ContextMenu = mnuDHCPServer;
			this.pnlMain.Controls.Add(Global.oDHCPServer[pID]);
		}

		/*
		 * Parameters : pID - Device ID, indicating which device was to be instantiated
		 *				pType - The type of pre-defined server that needs to be instantiated
		 *
		 * Description : This method attaches the function to the event of the device.
		 * This will usually contain functions relating to the mouse being pressed,
		 * then released followed by the mouse being moved across the device. This
		 * ensured that whenever the device was selected, there would be functions for
		 * moving it around. This also contains other functionality.
		 */
		public void InitialiseHTTPServer(int pID, int pType)
		{
			//attactching main events to device
			Global.oHTTPServer[pID].MouseUp += new System.Windows.Forms.MouseEventHandler(this.device_MouseUp);
			Global.oHTTPServer[pID].MouseMove += new System.Windows.Forms.MouseEventHandler(this.device_MouseMove);
			Global.oHTTPServer[pID].MouseDown += new System.Windows.Forms.MouseEventHandler(this.device_MouseDown);
			Global.oHTTPServer[pID].MouseEnter += new EventHandler(this.device_MouseEnter);
			Global.oHTTPServer[pID].MouseLeave += new EventHandler(this.device_MouseLeave);
			Global.oHTTPServer[pID].ContextMenu = mnuHTTPServer;
			this.pnlMain.Controls.Add(Global.oHTTPServer[pID]);
		}

		/*
		 * Parameters : pID - Device ID, indicating which device was to be instantiated
		 *				pType - The type of pre-defined server that needs to be instantiated
		 *
		 * Description : This method attaches the function to the event of the device.
		 * This will usually contain functions relating to the mouse being pressed,
		 * then released followed by the mouse being moved across the device. This
		 * ensured that whenever the device was selected, there would be functions for
		 * moving it around. This also contains other functionality.
		 */
		public void InitialiseSMTPServer(int pID, int pType)
		{
			//attactching main events to device
			Global.oSMTPServer[pID].MouseUp += new System.Windows.Forms.MouseEventHandler(this.device_MouseUp);
			Global.oSMTPServer[pID].MouseMove += new System.Windows.Forms.MouseEventHandler(this.device_MouseMove);
			Global.oSMTPServer[pID].MouseDown += new System.Windows.Forms.MouseEventHandler(this.device_MouseDown);
			Global.oSMTPServer[pID].MouseEnter += new EventHandler(this.device_MouseEnter);
			Global.oSMTPServer[pID].MouseLeave += new EventHandler(this.device_MouseLeave);
			Global.oSMTPServer[pID].ContextMenu = mnuSMTPServer;
			this.pnlMain.Controls.Add(Global.oSMTPServer[pID]);
		}

		/*
		 * Parameters : pID - Device ID, indicating which device was to be instantiated
		 *				pType - The type of pre-defined server that needs to be instantiated
		 *
		 * Description : This method attaches the function to the event of the device.
		 * This will usually contain functions relating to the mouse being pressed,
		 * then released followed by the mouse being moved across the device. This
		 * ensured that whenever the device was selected, there would be functions for
		 * moving it around. This also contains other functionality.
		 */
		public void InitialiseHTTPProxy(int pID, int pType)
		{
			//attactching main events to device
			Global.oHTTPIntermediaryProxy[pID].MouseUp += new System.Windows.Forms.MouseEventHandler(this.device_MouseUp);
			Global.oHTTPIntermediaryProxy[pID].MouseMove += new System.Windows.Forms.MouseEventHandler(this.device_MouseMove);
			Global.oHTTPIntermediaryProxy[pID].MouseDown += new System.Windows.Forms.MouseEventHandler(this.device_MouseDown);
			Global.oHTTPIntermediaryProxy[pID].MouseEnter += new EventHandler(this.device_MouseEnter);
			Global.oHTTPIntermediaryProxy[pID].MouseLeave += new EventHandler(this.device_MouseLeave);
			Global.oHTTPIntermediaryProxy[pID].ContextMenu = mnuProxyServer;
			this.pnlMain.Controls.Add(Global.oHTTPIntermediaryProxy[pID]);
		}

		/*
		 * Parameters : pID - Device ID, indicating which device was to be instantiated
		 *				pType - The type of pre-defined server that needs to be instantiated
		 *
		 * Description : This method attaches the function to the event of the device.
		 * This will usually contain functions relating to the mouse being pressed,
		 * then released followed by the mouse being moved across the device. This
		 * ensured that whenever the device was selected, there would be functions for
		 * moving it around. This also contains other functionality.
		 */
		public void InitialiseHTTPGateway(int pID, int pType)
		{
			//attactching main events to device
			Global.oHTTPIntermediaryGateway[pID].MouseUp += new System.Windows.Forms.MouseEventHandler(this.device_MouseUp);
			Global.oHTTPIntermediaryGateway[pID].MouseMove += new System.Windows.Forms.MouseEventHandler(this.device_MouseMove);
			Global.oHTTPIntermediaryGateway[pID].MouseDown += new System.Windows.Forms.MouseEventHandler(this.device_MouseDown);
			Global.oHTTPIntermediaryGateway[pID].MouseEnter += new EventHandler(this.device_MouseEnter);
			Global.oHTTPIntermediaryGateway[pID].MouseLeave += new EventHandler(this.device_MouseLeave);
			Global.oHTTPIntermediaryGateway[pID].ContextMenu = mnuGatewayServer;
			this.pnlMain.Controls.Add(Global.oHTTPIntermediaryGateway[pID]);
		}

		/*
		 * Parameters : pID - Device ID, indicating which device was to be instantiated
		 *				pType - The type of pre-defined server that needs to be instantiated
		 *
		 * Description : This method attaches the function to the event of the device.
		 * This will usually contain functions relating to the mouse being pressed,
		 * then released followed by the mouse being moved across the device. This
		 * ensured that whenever the device was selected, there would be functions for
		 * moving it around. This also contains other functionality.
		 */
		public void InitialiseHTTPTunnel(int pID, int pType)
		{
			//attactching main events to device
			Global.oHTTPIntermediaryTunnel[pID].MouseUp += new System.Windows.Forms.MouseEventHandler(this.device_MouseUp);
			Global.oHTTPIntermediaryTunnel[pID].MouseMove += new System.Windows.Forms.MouseEventHandler(this.device_MouseMove);
			Global.oHTTPIntermediaryTunnel[pID].MouseDown += new System.Windows.Forms.MouseEventHandler(this.device_MouseDown);
			Global.oHTTPIntermediaryTunnel[pID].MouseEnter += new EventHandler(this.device_MouseEnter);
			Global.oHTTPIntermediaryTunnel[pID].MouseLeave += new EventHandler(this.device_MouseLeave);
			Global.oHTTPIntermediaryTunnel[pID].ContextMenu = mnuTunnelServer;												   
			this.pnlMain.Controls.Add(Global.oHTTPIntermediaryTunnel[pID]);
		}


		/*
		 * Parameters : pID - Device ID, indicating which device was to be instantiated
		 *
		 * Description : This method attaches the function to the event of the device.
		 * This will usually contain functions relating to the mouse being pressed,
		 * then released followed by the mouse being moved across the device. This
		 * ensured that whenever the device was selected, there would be functions for
		 * moving it around. This also contains other functionality.
		 */
		public void InitialiseSwitch(int pID)
		{
			//attactching main events to device
			Global.oSwitch[pID].MouseUp += new System.Windows.Forms.MouseEventHandler(this.device_MouseUp);
			Global.oSwitch[pID].MouseMove += new System.Windows.Forms.MouseEventHandler(this.device_MouseMove);
			Global.oSwitch[pID].MouseDown += new System.Windows.Forms.MouseEventHandler(this.device_MouseDown);
			Global.oSwitch[pID].MouseEnter += new EventHandler(this.device_MouseEnter);
			Global.oSwitch[pID].MouseLeave += new EventHandler(this.device_MouseLeave);
			Global.oSwitch[pID].ContextMenu = mnuSwitch;												   
			this.pnlMain.Controls.Add(Global.oSwitch[pID]);
		}


		/*
		 * Parameters : pID - Device ID, indicating which device was to be instantiated
		 *
		 * Description : This method attaches the function to the event of the device.
		 * This will usually contain functions relating to the mouse being pressed,
		 * then released followed by the mouse being moved across the device. This
		 * ensured that whenever the device was selected, there would be functions for
		 * moving it around. This also contains other functionality.
		 */
		public void InitialiseRouter(int pID)
		{
			//attactching main events to device
			Global.oRouter[pID].MouseUp += new System.Windows.Forms.MouseEventHandler(this.device_MouseUp);
			Global.oRouter[pID].MouseMove += new System.Windows.Forms.MouseEventHandler(this.device_MouseMove);
			Global.oRouter[pID].MouseDown += new System.Windows.Forms.MouseEventHandler(this.device_MouseDown);
			Global.oRouter[pID].MouseEnter += new EventHandler(this.device_MouseEnter);
			Global.oRouter[pID].MouseLeave += new EventHandler(this.device_MouseLeave);
			Global.oRouter[pID].ContextMenu = mnuRouter;												   
			// The router joins the panel after its handlers are wired. Its port addresses were
			// already assigned by the creator.
			this.pnlMain.Controls.Add(Global.oRouter[pID]);
		} 


		/*
		 * Parameters : pID - Device ID, indicating which device was to be instantiated
		 *
		 * Description : This method attaches the function to the event of the device.
		 * This will usually contain functions relating to the mouse being pressed,
		 * then released followed by the mouse being moved across the device. This
		 * ensured that whenever the device was selected, there would be functions for
		 * moving it around. This also contains other functionality.
		 */
		public void InitialiseFirewall(int pID)
		{
			//attactching main events to device
			Global.oFirewall[pID].MouseUp += new System.Windows.Forms.MouseEventHandler(this.device_MouseUp);
			Global.oFirewall[pID].MouseMove += new System.Windows.Forms.MouseEventHandler(this.device_MouseMove);
			Global.oFirewall[pID].MouseDown += new System.Windows.Forms.MouseEventHandler(this.device_MouseDown);
			Global.oFirewall[pID].MouseEnter += new EventHandler(this.device_MouseEnter);
			Global.oFirewall[pID].MouseLeave += new EventHandler(this.device_MouseLeave);
			Global.oFirewall[pID].ContextMenu = mnuFirewall;												   
			this.pnlMain.Controls.Add(Global.oFirewall[pID]);
		}

		/*
		 * Parameters : pID - Device ID, indicating which device was to be instantiated
		 *
		 * Description : This method attaches the function to the event of the device.
		 * This will usually contain functions relating to the mouse being pressed,
		 * then released followed by the mouse being moved across the device. This
		 * ensured that whenever the device was selected, there would be functions for
		 * moving it around. This also contains other functionality.
		 */
		public void InitialiseWirelessRouter(int pID)
		{
			//attactching main events to device
			Global.oWirelessRouter[pID].MouseUp += new System.Windows.Forms.MouseEventHandler(this.device_MouseUp);
			Global.oWirelessRouter[pID].MouseMove += new System.Windows.Forms.MouseEventHandler(this.device_MouseMove);
			Global.oWirelessRouter[pID].MouseDown += new System.Windows.Forms.MouseEventHandler(this.device_MouseDown);
			Global.oWirelessRouter[pID].MouseEnter += new EventHandler(this.device_MouseEnter);
			Global.oWirelessRouter[pID].MouseLeave += new EventHandler(this.device_MouseLeave);
			Global.oWirelessRouter[pID].ContextMenu = mnuWirelessRouter;												   
			this.pnlMain.Controls.Add(Global.oWirelessRouter[pID]);
		}
	}
}
