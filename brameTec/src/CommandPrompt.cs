/*
 * Runs a simulated command-line console inside a text box for one simulated computer, which is a
 * Client, Server or HTTPIntermediary stored as a Computer. Each typed key is added to buffer as
 * well as shown in the box. Enter passes the buffer to CheckCommand, which splits it into a
 * lowercased command name plus its non-empty arguments and sends it to a matching command method.
 * Each command method checks its argument count, then has a helper object write results into the
 * same text box or show that helper's error text. After each command a new prompt is written and
 * the buffer is cleared, unless exit has closed the form.
 */
namespace brameTec
{
	using System;
	using System.Drawing;
	using System.Collections;
	using System.ComponentModel;
	using System.Windows.Forms;
	
	public class CommandPrompt : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TextBox tbxDOS;
		private Computer oComputer;

		// Required designer variable.
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Holds only the characters typed since the last prompt, so it must match the text after
		/// the prompt; the key and mouse handlers keep the caret at the end for this reason.
		/// </summary>
		private string buffer = "";
		/// <summary>
		/// Set by exit so the Enter handler does not write a new prompt to a form that has just
		/// been closed.
		/// </summary>
		private bool closingForm = false;
		public CommandPrompt(Client pClient)
		{
			oComputer = pClient;
			InitializeComponent();
			SetupGUI();
		}
		public CommandPrompt(Server pServer)
		{
			oComputer = pServer;
			InitializeComponent();
			SetupGUI();
		}
		public CommandPrompt(HTTPIntermediary pIntermediary)
		{
			oComputer = pIntermediary;
			InitializeComponent();
			SetupGUI();
		}

		/**
		 * Clean up any resources being used.
		 */
		protected override void Dispose( bool disposing )
		{
			if ( disposing )
			{
				if ( components != null )
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		/**
		 * Required method for Designer support - do not modify
		 * the contents of this method with the code editor.
		 */
		private void InitializeComponent()
		{
			this.tbxDOS = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// tbxDOS
			// 
			this.tbxDOS.BackColor = System.Drawing.Color.Black;
			this.tbxDOS.Font = new System.Drawing.Font("Lucida Console", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.tbxDOS.ForeColor = System.Drawing.Color.White;
			this.tbxDOS.Location = new System.Drawing.Point(0, 0);
			this.tbxDOS.Multiline = true;
			this.tbxDOS.Name = "tbxDOS";
			this.tbxDOS.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.tbxDOS.Size = new System.Drawing.Size(672, 384);
			this.tbxDOS.TabIndex = 0;
			this.tbxDOS.Text = "";
			this.tbxDOS.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbxDOS_KeyDown);
			this.tbxDOS.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tbxDOS_MouseDown);
			this.tbxDOS.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbxDOS_KeyPress);
			// 
			// CommandPrompt
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(672, 382);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {this.tbxDOS});
			this.MaximizeBox = false;
			this.Name = "CommandPrompt";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Command Prompt";
			this.Resize += new System.EventHandler(this.CommandPrompt_Resize);
			this.ResumeLayout(false);

		} //InitializeComponent

		/**
		 * Set up the appearence of the DOS window
		 */
		private void SetupGUI(){
			tbxDOS.Text = "Microsoft Windows XP [Version 5.1.2600]" + Environment.NewLine;
			tbxDOS.AppendText("(C) Copyright 1985-2001 Microsoft Corp" + Environment.NewLine + Environment.NewLine);
			tbxDOS.AppendText("C:\\WINDOWS>");
		} //SetupGUI

		private void tbxDOS_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e){
			// A click would move the caret, so it is put back at the end to keep typed text after
			// the prompt.
			tbxDOS.SelectionStart = tbxDOS.Text.Length;
		} //tbxDOS_MouseDown

		/// <summary>
		/// Blocking Left, Up, Home and PageUp keeps the caret at the end of the text, so every typed
		/// character lands after the prompt and matches what is added to buffer.
		/// </summary>
		private void tbxDOS_KeyDown(object sender, KeyEventArgs e){
			e.Handled = e.KeyCode == Keys.Left || e.KeyCode == Keys.Up || e.KeyCode == Keys.Home || e.KeyCode == Keys.PageUp;
		} //tbxDOS_KeyDown

		private void tbxDOS_KeyPress(object sender, KeyPressEventArgs e){
			switch (e.KeyChar){
				// Enter. Handled is set only when a new prompt is written, which stops the box
				// from adding its own newline.
				case '\r':
					if (!CheckCommand())
						tbxDOS.AppendText(Environment.NewLine + "Bad command or file name" + Environment.NewLine);
					if (!closingForm){
						tbxDOS.AppendText(Environment.NewLine + "C:\\WINDOWS>");
						buffer = "";
						e.Handled = true;
					} //if
					break;
				case '\b':
					// Backspace on an empty buffer is swallowed so it cannot erase the prompt.
					// Otherwise the last buffered character is dropped as the box removes the same
					// character.
					if (buffer.Length == 0){
						e.Handled = true;
						break;
					} //if
					buffer = buffer.Substring(0, buffer.Length-1);
					break;
				default:
					// Any other character, including anything the KeyDown handler let through, is
					// added to the buffer.
					buffer += e.KeyChar;
					break;
			} //switch
		} //tbxDOS_KeyPress

		/**
		 * Returns false if the command doesn't exist
		 */
		private bool CheckCommand(){
			string[] cmd;
			ArrayList command = new ArrayList();
			buffer = buffer.Trim();			
			cmd = buffer.Split(' ');
			// A blank line left after Trim counts as valid, so only a new prompt appears.
			if (cmd[0] == "")
				return true;			
			// Only the command name is lowercased. Arguments keep their case, so ipconfig matches
			// "/all" exactly, while route and arp lowercase their own arguments.
			command.Add( cmd[0].ToLower() );
			for (int i = 1; i < cmd.Length; i++)
				if (cmd[i] != "")
					command.Add(cmd[i]);
			switch ((string)command[0]){
				case "ping":
					PingCommand(command);
					break;
				case "ipconfig":
					IPConfigCommand(command);
					break;					
				case "tracert":
					TracertCommand(command);
					break;
				case "route":
					RouteCommand(command);
					break;
				case "arp":
					ARPCommand(command);
					break;
				case "tcpconnection":
					TCPCommand(command);
					break;
				case "mail":
					MailCommand(command);
					break;
				case "exit":					
					this.Close();
					// Close runs first, and the flag then stops the Enter handler from adding a
					// prompt.
					closingForm = true;
					break;
				default:					
					return false;
			} //switch
			return true;
		} //CheckCommand

		private void MailCommand(ArrayList pCommand){
			TCPConnection tcp = new TCPConnection(oComputer);
			// With no addresses the error text is shown; otherwise each argument is contacted on
			// port 25 in turn.
			if (pCommand.Count == 1)
				tcp.DisplayError();
			else
				for (int i = 1; i < pCommand.Count; i++)
					tcp.PingNode(oComputer, (string)pCommand[i], 25);
			tcp = null;
		} //MailCommand

		private void TCPCommand(ArrayList pCommand){
			TCPConnection tcp = new TCPConnection(oComputer);
			// Exactly one target is accepted, and it is contacted on port 80.
			if (pCommand.Count == 1 || pCommand.Count > 2)
				tcp.DisplayError();
			else
				tcp.PingNode(oComputer, (string)pCommand[1], 80);
			tcp = null;
		} //TCPCommand

		private void PingCommand(ArrayList pCommand){
			CmdPing ping = new CmdPing(tbxDOS);
			if (pCommand.Count == 1 || pCommand.Count > 2)
				ping.DisplayError();
			else
				ping.PingNode(oComputer, (string)pCommand[1]);
			ping = null;
		} //PingCommand

		private void IPConfigCommand(ArrayList pCommand){
			CmdIPConfig ipConfig = new CmdIPConfig(tbxDOS);
			// With no argument the short view is shown; "/all" on its own shows the full view.
			if (pCommand.Count == 1)
				ipConfig.Display(oComputer);
			else if (pCommand.Count > 2)
				ipConfig.DisplayError();
			else if (pCommand.Count == 2)
				if ((string)pCommand[1] == "/all")
					ipConfig.DisplayAll(oComputer);
				else
					ipConfig.DisplayError();
		} //IPConfigCommand

		private void TracertCommand(ArrayList pCommand){
			CmdTracert tracert = new CmdTracert(tbxDOS);
			if (pCommand.Count != 2)
				tracert.DisplayError();
			else
				tracert.TracertNode(oComputer, (string)pCommand[1]);			
		} //TracertCommand

		private void RouteCommand(ArrayList pCommand){
			CmdRoute cmdRoute = new CmdRoute(tbxDOS);
			if (pCommand.Count != 2)
				cmdRoute.DisplayError();
			else if (pCommand[1].ToString().ToLower() == "print")
				cmdRoute.DisplayPrint(oComputer);
			else
				cmdRoute.DisplayError();
		} //RouteCommand

		private void ARPCommand(ArrayList pCommand){
			CmdARP cmdARP = new CmdARP(tbxDOS);
			// arp accepts -a alone to show the table, -d with no host or one host to delete all
			// entries or one, and -s with two values to add an entry. Any other form shows the
			// error text.
			if (pCommand.Count == 1 || pCommand.Count > 4)
				cmdARP.DisplayError();
			else if (pCommand[1].ToString().ToLower() == "-a")
				if (pCommand.Count > 2)
					cmdARP.DisplayError();
				else
					cmdARP.DisplayTable(oComputer);
			else if (pCommand[1].ToString().ToLower() == "-d")
				if (pCommand.Count == 2)
					cmdARP.DeleteAll(oComputer);
				else if (pCommand.Count == 3)
					cmdARP.DeleteHost(oComputer, (string)pCommand[2]);
				else
					cmdARP.DisplayError();
			else if (pCommand[1].ToString().ToLower() == "-s")
				if (pCommand.Count != 4)
					cmdARP.DisplayError();
				else
					cmdARP.AddHost(oComputer, (string)pCommand[2], (string)pCommand[3]);
			else
				cmdARP.DisplayError();
		} //ARPCommand

		/// <summary>
		/// Keeps the text box filling the window, minus fixed offsets of 8 and 32 pixels.
		/// </summary>
		private void CommandPrompt_Resize(object sender, System.EventArgs e){
			tbxDOS.Width = this.Width - 8;
			tbxDOS.Height = this.Height - 32;
		} //CommandPrompt_Resize
	} //Class: CommandPrompt
} //namespace: brameTec
