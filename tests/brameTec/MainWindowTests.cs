extern alias syneTix;
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using brameTec;
using SyneTopics = syneTix::syneTix.QuizTopicManager;
using SyneQuestions = syneTix::syneTix.QuizQuestionManager;

namespace Tests
{
	/// <summary>
	/// The jobs of the main window: its canvas (placing, moving, cabling, removing and switching
	/// devices) and its toolbar (New, Save, Open, Options, Quiz, Print), driven through the
	/// window's own handlers and the forms it opens.
	/// </summary>
	public class MainWindowTests
	{
		/// <summary>
		/// A right-click on a device, as the user does before choosing from its menu.
		/// </summary>
		private static void RightClick(Simulator pSimulator, NetworkDevice pDevice)
		{
			Simulator.Call(pSimulator.Window, "device_MouseDown", pDevice, new MouseEventArgs(MouseButtons.Right, 1, 5, 5, 0));
			Simulator.Call(pSimulator.Window, "device_MouseUp", pDevice, new MouseEventArgs(MouseButtons.Right, 1, 5, 5, 0));
		}

		private static MenuItem Menu(Simulator pSimulator, string pName)
		{
			return (MenuItem)Simulator.Field(pSimulator.Window, pName);
		}

		private static NetworkDevice[] Devices(Simulator pSimulator)
		{
			return ((Control)Simulator.Field(pSimulator.Window, "pnlMain")).Controls.OfType<NetworkDevice>().ToArray();
		}

		[Fact]
		public void WindowOpensWithToolbarComponentListCanvasAndTheAboutWindow()
		{
			using (Simulator lSimulator = new Simulator())
			{
				Assert.Equal(new[] { "New", "Open", "Save", "Print", "Activity", "Options", "Help", "Quiz", "About", "Exit" },
					((ToolBar)Simulator.Field(lSimulator.Window, "tbrMain")).Buttons.Cast<ToolBarButton>().Select(b => b.Text).Where(t => t != "").ToArray());
				Assert.Equal(13, ((ListView)Simulator.Field(lSimulator.Window, "lvNetworkComponents")).Items.Count);
				Assert.Contains((Control)Simulator.Field(lSimulator.Window, "pnlMain"), lSimulator.Window.Controls.Cast<Control>());
				About lAbout = Application.OpenForms.OfType<About>().Single();
				Assert.Contains(lAbout.Controls.Cast<Control>(), c => c.Text == lSimulator.Window.Text);
			}
		}

		[Fact]
		public void EachKindInTheComponentListIsPlacedWhereItIsDroppedAndTheAddMenuPlacesAtTheClick()
		{
			using (Simulator lSimulator = new Simulator())
			{
				Control lCanvas = (Control)Simulator.Field(lSimulator.Window, "pnlMain");
				foreach (ListViewItem lItem in ((ListView)Simulator.Field(lSimulator.Window, "lvNetworkComponents")).Items)
				{
					// One kind at a time: the proxy and the gateway share one intermediary slot.
					Simulator.Call(lSimulator.Window, "NewFile");
					Simulator.Call(lSimulator.Window, "pnlMain_DragDrop", lCanvas, new DragEventArgs(
						new DataObject(DataFormats.Text, lItem.Tag), 0, 400, 300, DragDropEffects.Copy, DragDropEffects.Copy));
					NetworkDevice lPlaced = Devices(lSimulator).Single();
					Assert.Equal(lCanvas.PointToClient(new Point(400, 300)), lPlaced.Location);
				}

				Simulator.Call(lSimulator.Window, "NewFile");
				// pnlMain_MouseDown keeps the right-click point before it shows the Add menu.
				Simulator.Set(lSimulator.Window, "cursorX", 120);
				Simulator.Set(lSimulator.Window, "cursorY", 80);
				Menu(lSimulator, "mnuAddSwitch").PerformClick();
				Assert.Equal(new Point(120, 80), Assert.IsType<Switch>(Devices(lSimulator).Single()).Location);

				// A tunnel is added as a tunnel, and New clears it with the rest.
				Simulator.Call(lSimulator.Window, "mnuAddTunnelServer_Click", null, EventArgs.Empty);
				Assert.Equal((int)Global.IntermediaryType.TUNNEL, Global.oHTTPIntermediaryTunnel[0].IntermediaryType);
				Simulator.Call(lSimulator.Window, "NewFile");
				Assert.Empty(Devices(lSimulator));
				Assert.Null(Global.oHTTPIntermediaryTunnel[0]);
			}
		}

		[Fact]
		public void DraggedDeviceMovesAndItsCablesFollow()
		{
			using (Simulator lSimulator = new Simulator())
			{
				HostPC lHost = lSimulator.Add("HostPC", Global.oHostPC);
				Switch lSwitch = lSimulator.Add("Switch", Global.oSwitch);
				lSimulator.Connect(lHost, lSwitch);
				Point lStart = lSwitch.Location;

				Simulator.Call(lSimulator.Window, "device_MouseDown", lSwitch, new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
				Simulator.Call(lSimulator.Window, "device_MouseMove", lSwitch, new MouseEventArgs(MouseButtons.Left, 0, 45, 25, 0));
				Simulator.Call(lSimulator.Window, "device_MouseUp", lSwitch, new MouseEventArgs(MouseButtons.Left, 1, 45, 25, 0));

				Assert.Equal(new Point(lStart.X + 40, lStart.Y + 20), lSwitch.Location);
				Assert.Equal(new Point(lSwitch.DeviceCentreX, lSwitch.DeviceCentreY), Global.oCable[lHost.CableID].ToPoint);
				Assert.Equal(new Point(lHost.DeviceCentreX, lHost.DeviceCentreY), Global.oCable[lHost.CableID].FromPoint);
			}
		}

		[Fact]
		public void CableClickedOnIsRemovedAndARemovedDeviceTakesItsCablesWithIt()
		{
			using (Simulator lSimulator = new Simulator())
			{
				HostPC lFirst = lSimulator.Add("HostPC", Global.oHostPC);
				HostPC lSecond = lSimulator.Add("HostPC", Global.oHostPC);
				Switch lSwitch = lSimulator.Add("Switch", Global.oSwitch);
				lSimulator.Connect(lFirst, lSwitch);
				lSimulator.Connect(lSwitch, lSecond);

				// The cable menu acts on the cable under the right-click, found as pnlMain_MouseDown
				// finds it.
				Cable lCable = Global.oCable[lFirst.CableID];
				Assert.True((bool)Simulator.Call(lSimulator.Window, "CheckCableSelected",
					(lCable.FromPoint.X + lCable.ToPoint.X) / 2, (lCable.FromPoint.Y + lCable.ToPoint.Y) / 2));
				Menu(lSimulator, "mnuRemoveCable").PerformClick();
				Assert.Null(Global.oCable[lCable.CableID]);
				Assert.Equal(-1, lFirst.CableID);
				Assert.True(lSwitch.SparePort());

				// The right-click selects the switch, whichever device the cursor last entered.
				Simulator.Set(lSimulator.Window, "selectedDevice", lSecond);
				RightClick(lSimulator, lSwitch);
				Menu(lSimulator, "mnuRemoveSwitch").PerformClick();
				Assert.Null(Global.oSwitch[lSwitch.DeviceID]);
				Assert.Equal(-1, lSecond.CableID);
				Assert.All(Global.oCable, c => Assert.Null(c));
				Assert.Equal(new NetworkDevice[] { lFirst, lSecond }, Devices(lSimulator));
			}
		}

		[Fact]
		public void DeviceTurnedOffShowsItsOffImageAndMenuUntilTurnedOn()
		{
			using (Simulator lSimulator = new Simulator())
			{
				HostPC lHost = lSimulator.Add("HostPC", Global.oHostPC);
				Image lOnImage = lHost.BackgroundImage;

				RightClick(lSimulator, lHost);
				Assert.True(Menu(lSimulator, "mnuTurnOffHostPC").Enabled);
				Menu(lSimulator, "mnuTurnOffHostPC").PerformClick();
				Assert.False(lHost.DeviceOn);
				Assert.NotSame(lOnImage, lHost.BackgroundImage);

				RightClick(lSimulator, lHost);
				Assert.True(Menu(lSimulator, "mnuTurnOnHostPC").Enabled);
				Assert.False(Menu(lSimulator, "mnuConfigureHostpc").Enabled);
				Menu(lSimulator, "mnuTurnOnHostPC").PerformClick();
				Assert.True(lHost.DeviceOn);
				Assert.Same(lOnImage, lHost.BackgroundImage);
				RightClick(lSimulator, lHost);
				Assert.True(Menu(lSimulator, "mnuConfigureHostpc").Enabled);

				// An addressed wireless workstation's HTTP simulation goes with its power.
				WirelessWS lWorkstation = lSimulator.Add("WirelessWS", Global.oWirelessWS);
				lWorkstation.SetIPAddress("192.168.0.20", "255.255.255.0");
				RightClick(lSimulator, lWorkstation);
				Assert.True(Menu(lSimulator, "mnuWSHTTPSimulation").Enabled);
				Menu(lSimulator, "mnuTurnOffWirelessWS").PerformClick();
				RightClick(lSimulator, lWorkstation);
				Assert.False(Menu(lSimulator, "mnuWSHTTPSimulation").Enabled);
			}
		}

		[Fact]
		public void PlanSavedClearedWithNewAndOpenedAgainIsAsItWas()
		{
			using (WorkingFolder folder = new WorkingFolder())
			using (Simulator lSimulator = new Simulator())
			{
				HostPC lHost = lSimulator.Add("HostPC", Global.oHostPC);
				Switch lSwitch = lSimulator.Add("Switch", Global.oSwitch);
				Router lRouter = lSimulator.Add("Router", Global.oRouter);
				lSimulator.Connect(lHost, lSwitch);
				lSimulator.Connect(lSwitch, lRouter);
				lHost.SetIPAddress("192.168.1.10", "255.255.255.0");
				lRouter.SetIPAddress(0, "192.168.1.1", "255.255.255.0");
				WirelessRouter lWireless = lSimulator.Add("WirelessRouter", Global.oWirelessRouter);
				lWireless.AddToRoutingTable(Global.MAX_ROUTE_ENTRIES - 1, "10.0.0.0", "255.0.0.0", "192.168.1.1", "192.168.1.2", 1);

				// What SaveFile and OpenFile do with the file the dialog names.
				Storage lSave = new Storage("plan.pla");
				lSave.SaveToFile();
				lSave.Dispose();
				Simulator.Call(lSimulator.Window, "NewFile");
				Assert.Empty(Devices(lSimulator));
				Assert.All(Global.oCable, c => Assert.Null(c));
				Storage lOpen = new Storage("plan.pla");
				lOpen.LoadFromFile(lSimulator.Window);
				lOpen.Dispose();

				Assert.Equal(4, Devices(lSimulator).Length);
				Assert.Equal("10.0.0.0", Global.oWirelessRouter[lWireless.DeviceID].RouteTable[Global.MAX_ROUTE_ENTRIES - 1].Destination);
				HostPC lOpenedHost = Global.oHostPC[lHost.DeviceID];
				Assert.Equal("192.168.1.10", lOpenedHost.IPAddress);
				Assert.Equal(lHost.Location, lOpenedHost.Location);
				int lRouterCable = Global.oSwitch[lSwitch.DeviceID].GetCableID(1);
				Assert.Equal(lRouterCable, Global.oRouter[lRouter.DeviceID].Port[0].CableID);
				Assert.Equal("192.168.1.1", Global.oRouter[lRouter.DeviceID].Port[0].IPAddress);
				Assert.Equal("Router", Global.oCable[lRouterCable].NodeToType);
				lSave = new Storage("again.pla");
				lSave.SaveToFile();
				lSave.Dispose();
				Assert.Equal(File.ReadAllText("plan.pla"), File.ReadAllText("again.pla"));
			}
		}

		[Fact]
		public void PlanFileCutShortIsReportedAsCorrupted()
		{
			using (WorkingFolder folder = new WorkingFolder())
			using (Simulator lSimulator = new Simulator())
			{
				// Cut inside a section, and after it.
				foreach (string lEnd in new[] { "", "</HOSTPC>\n" })
				{
					File.WriteAllText("cut.pla", "<NETWORK>\n<HOSTPC>\nDEVICE_ID\n0\n" + lEnd);
					Storage lOpen = new Storage("cut.pla");
					Form lMessage = null;
					Simulator.Answer<Form>(f => lMessage = f);
					// A load that waits for the file's end for ever has its file closed after 10 s.
					bool lWaited = false;
					using (new System.Threading.Timer(s => { lWaited = true; ((Stream)Simulator.Field(lOpen, "fs")).Close(); }, null, 10000, -1))
						lOpen.LoadFromFile(lSimulator.Window);
					Assert.False(lWaited);
					Assert.NotNull(lMessage);
					Simulator.Call(lSimulator.Window, "NewFile");
				}
			}
		}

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

					// A file cut short is read to its end.
					File.WriteAllText("options.cfg", "<OPTIONS>\n<MAX_TRACE_HOPS>\n12\n");
					Assert.True(System.Threading.Tasks.Task.Run(() => new Storage("options.cfg").LoadAdvanceOptions()).Wait(10000));
					Assert.Equal(12, Global.MAX_TRACE_HOPS);
				}
				finally
				{
					Global.MAX_TRACE_HOPS = lHops;
				}
			}
		}

		/// <summary>
		/// A quiz window on a working folder whose iNetwork.mdb holds the topic "Routing" with two
		/// questions, answered "b" and "a". The quiz reads the program's folder.
		/// </summary>
		private static Quiz OpenQuiz(WorkingFolder pFolder)
		{
			new SyneTopics(pFolder.Path).addTopic("Routing", "4", "Routes and routers");
			string lTopic = new SyneTopics(pFolder.Path).viewTopic("Routing").Tables["QuizTopic"].Rows[0]["ID"].ToString();
			new SyneQuestions(pFolder.Path).addQuestion(lTopic, "Which device joins two networks?", "", "b");
			new SyneQuestions(pFolder.Path).addQuestion(lTopic, "Which device learns MAC addresses?", "", "a");
			Global.programDirectory = pFolder.Path;
			Quiz lQuiz = new Quiz();
			lQuiz.Show();
			return lQuiz;
		}

		/// <summary>
		/// Starts the quiz on the selected topic, answers pFirst and pSecond, and finishes it.
		/// </summary>
		private static void TakeQuiz(Quiz pQuiz, string pFirst, string pSecond)
		{
			((Button)Simulator.Field(pQuiz, "StartQuiz")).PerformClick();
			((RadioButton)Simulator.Field(pQuiz, "radioButton" + pFirst)).Checked = true;
			((Button)Simulator.Field(pQuiz, "NextQuestion")).PerformClick();
			((RadioButton)Simulator.Field(pQuiz, "radioButton" + pSecond)).Checked = true;
			((Button)Simulator.Field(pQuiz, "Finish")).PerformClick();
		}

		[Fact]
		public void QuizOnAListedTopicIsTakenAndScored()
		{
			string lProgramDirectory = Global.programDirectory;
			using (WorkingFolder folder = new WorkingFolder())
			{
				try
				{
					// Listed before Routing: Switching with one question, and Addressing with none.
					new SyneTopics(folder.Path).addTopic("Switching", "3", "Switches");
					new SyneQuestions(folder.Path).addQuestion("1", "Which device forwards frames?", "", "c");
					new SyneTopics(folder.Path).addTopic("Addressing", "2", "IP addresses");
					Quiz lQuiz = OpenQuiz(folder);
					DataGrid lGrid = (DataGrid)Simulator.Field(lQuiz, "QuizTopicsGrid");
					DataTable lTopics = ((DataSet)lGrid.DataSource).Tables["QuizTopic"];
					Assert.Equal(new object[] { "Switching", "Addressing", "Routing" }, lTopics.Rows.Cast<DataRow>().Select(r => r["Title"]));

					// A click on the title header sorts the rows: Addressing, Routing, Switching. Addressing has no
					// questions: the quiz says so and stays on the topics.
					Rectangle lTitle = lGrid.GetCellBounds(0, 1);
					Simulator.Call(lGrid, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, lTitle.X + 5, lTitle.Y - 5, 0));
					string lMessage = null;
					Simulator.Answer<Form>(lBox => lMessage = lBox.Text);
					((Button)Simulator.Field(lQuiz, "StartQuiz")).PerformClick();
					Assert.True(lGrid.Visible);
					Assert.Equal("No Questions", lMessage);

					lGrid.CurrentCell = new DataGridCell(1, 0);
					TakeQuiz(lQuiz, "B", "C");
					Assert.Contains("You scored 1 out of 2", ((Control)Simulator.Field(lQuiz, "htmlEditor1")).Text);
					lQuiz.Close();
				}
				finally
				{
					Global.programDirectory = lProgramDirectory;
				}
			}
		}

		[Fact]
		public void QuizTakenAgainFromTheTopicsShowsItsOwnScore()
		{
			string lProgramDirectory = Global.programDirectory;
			using (WorkingFolder folder = new WorkingFolder())
			{
				try
				{
					Quiz lQuiz = OpenQuiz(folder);
					TakeQuiz(lQuiz, "C", "C");
					((Button)Simulator.Field(lQuiz, "QuizTopics")).PerformClick();
					TakeQuiz(lQuiz, "B", "A");
					Assert.False(lQuiz.IsDisposed);
					Assert.Contains("You scored 2 out of 2", ((Control)Simulator.Field(lQuiz, "htmlEditor1")).Text);
					lQuiz.Close();
				}
				finally
				{
					Global.programDirectory = lProgramDirectory;
				}
			}
		}

		[Fact]
		public void PrintedPageHoldsTheTitleAndACopyOfTheCanvas()
		{
			using (Simulator lSimulator = new Simulator())
			{
				HostPC lFirst = lSimulator.Add("HostPC", Global.oHostPC);
				HostPC lSecond = lSimulator.Add("HostPC", Global.oHostPC);
				lSimulator.Connect(lFirst, lSecond);
				lSimulator.Window.Show();
				((Control)Simulator.Field(lSimulator.Window, "pnlMain")).Refresh();
				Application.DoEvents();

				// The page PrintFile's printer draws; sending it on needs an installed printer.
				Printer lPrinter = new Printer((StatusBar)Simulator.Field(lSimulator.Window, "stbMain"), (FastPanel)Simulator.Field(lSimulator.Window, "pnlMain"));
				using (Bitmap lPage = new Bitmap(1100, 850))
				{
					using (Graphics lGraphics = Graphics.FromImage(lPage))
					{
						lGraphics.Clear(Color.White);
						Simulator.Call(lPrinter, "printDoc_PrintPage", null, new PrintPageEventArgs(lGraphics,
							new Rectangle(50, 50, 1000, 750), new Rectangle(0, 0, 1100, 850), new PageSettings()));
					}
					// The title is drawn above the canvas, which is copied to (50, 70) from 3 pixels down; the
					// copy is read off the screen, where the fonts' layout may move it a few pixels.
					Assert.Contains(Enumerable.Range(50, 150), x => lPage.GetPixel(x, 55).R < 128);
					Point lMiddle = new Point((lFirst.DeviceCentreX + lSecond.DeviceCentreX) / 2, (lFirst.DeviceCentreY + lSecond.DeviceCentreY) / 2);
					Assert.Contains(Enumerable.Range(-4, 9), y => lPage.GetPixel(50 + lMiddle.X, 70 + lMiddle.Y - 3 + y).GetBrightness() < 0.5f);
				}
			}
		}
	}
}
