using System;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using brameTec;

namespace Tests
{
	/// <summary>
	/// The simulator's main window, driven as a user drives it: devices are placed through its own
	/// Create methods, cabled through "Connect With Cable" and a click on the far end, and commands
	/// typed into a device's command prompt. A new one starts from an empty plan.
	/// </summary>
	public class Simulator : IDisposable
	{
		public readonly brameTec.brameTec Window;
		private int placed;

		public Simulator()
		{
			Window = new brameTec.brameTec();
			Call(Window, "NewFile");
			ActivityLog lLog = new ActivityLog();
			lLog.ResetActivityLog();
			lLog.Dispose();
		}

		public void Dispose()
		{
			Call(Window, "NewFile");
			foreach (Form lForm in new System.Collections.ArrayList(Application.OpenForms))
				lForm.Close();
			Window.Dispose();
		}

		/// <summary>
		/// Places a device with the window's Create method for its kind ("HostPC", "Switch", ...)
		/// and returns it from the Global array that the method fills.
		/// </summary>
		public T Add<T>(string pKind, T[] pDevices) where T : NetworkDevice
		{
			int lSlot = Array.IndexOf(pDevices, null);
			// Each device gets a place of its own: a cable between two at one place is dropped.
			Call(Window, "Create" + pKind, 20 + 70 * (placed % 8), 20 + 70 * (placed / 8));
			placed++;
			return pDevices[lSlot];
		}

		/// <summary>
		/// Cables two devices as the user does: "Connect With Cable" on the first, then a click on
		/// the second. A router asks for its port and a firewall for its side: pPort answers.
		/// </summary>
		public void Connect(NetworkDevice pFrom, NetworkDevice pTo, int pPort = 0)
		{
			Set(Window, "selectedDevice", pFrom);
			AnswerPort(pFrom, pPort);
			Call(Window, "mnuConnectCable_Click", null, EventArgs.Empty);
			Set(Window, "selectedDevice", pTo);
			AnswerPort(pTo, pPort);
			Call(Window, "device_MouseDown", pTo, new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
		}

		private static void AnswerPort(NetworkDevice pDevice, int pPort)
		{
			if (pDevice is Router)
				Answer<RouterInterface>(lForm => ((RadioButton[])Field(lForm, "RouterPortRadioButton"))[pPort].Checked = true);
			else if (pDevice is Firewall)
				Answer<FirewallPortForm>(lForm => ((RadioButton)Field(lForm, pPort == 0 ? "InternalFirewallPortRadioButton" : "ExternalFirewallPortRadioButton")).Checked = true);
		}

		/// <summary>
		/// Closes the next modal window of type T after pAnswer has filled it in.
		/// </summary>
		public static void Answer<T>(Action<T> pAnswer) where T : Form
		{
			EventHandler lIdle = null;
			lIdle = (sender, e) =>
			{
				foreach (Form lForm in Application.OpenForms)
					if (lForm is T && lForm.Modal)
					{
						Application.Idle -= lIdle;
						pAnswer((T)lForm);
						lForm.Close();
						return;
					}
			};
			Application.Idle += lIdle;
		}

		/// <summary>
		/// Types a command into a command prompt and returns what it wrote in answer.
		/// </summary>
		public static string Type(CommandPrompt pPrompt, string pCommand)
		{
			TextBox lScreen = (TextBox)Field(pPrompt, "tbxDOS");
			int lStart = lScreen.Text.Length;
			foreach (char lKey in pCommand + "\r")
				Call(pPrompt, "tbxDOS_KeyPress", lScreen, new KeyPressEventArgs(lKey));
			return lScreen.Text.Substring(lStart);
		}

		/// <summary>
		/// The rows of a newly opened Activity window, one "[node] description" a line.
		/// </summary>
		public static string ActivityWindow()
		{
			ActivityLog lWindow = new ActivityLog();
			lWindow.Show();
			StringBuilder lRows = new StringBuilder();
			for (int i = 0; lWindow.Controls.Find("tbxNode" + i, true).Length > 0; i++)
				lRows.Append("[" + lWindow.Controls.Find("tbxNode" + i, true)[0].Text + "] " + lWindow.Controls.Find("tbxDescription" + i, true)[0].Text + "\n");
			lWindow.Close();
			return lRows.ToString();
		}

		public static T Find<T>(Form pForm, string pName) where T : Control
		{
			return (T)pForm.Controls.Find(pName, true)[0];
		}

		/// <summary>
		/// Clicks a row button (Add, Modify, Remove) on the page that holds the named field.
		/// </summary>
		public static void ClickRowButton(Form pForm, string pField, string pButton)
		{
			foreach (Control lControl in pForm.Controls.Find(pField, true)[0].Parent.Controls)
				if (lControl is Button && lControl.Text == pButton)
					((Button)lControl).PerformClick();
		}

		/// <summary>
		/// Names and addresses a device made outside the window, as the window's Create methods do.
		/// </summary>
		public static void Prepare(Computer pDevice, string pType)
		{
			pDevice.ComputerName = pDevice.DeviceType + pDevice.DeviceID;
			pDevice.DomainName = "normeren";
			pDevice.MACAddress = CustomFunction.GetUniqueMACAddress(pType);
			pDevice.SetIPAddress("192.168.0.10", "255.255.255.0");
		}

		public static object Field(object pObject, string pName)
		{
			for (Type lType = pObject.GetType(); lType != null; lType = lType.BaseType)
			{
				FieldInfo lField = lType.GetField(pName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (lField != null)
					return lField.GetValue(pObject);
			}
			throw new MissingFieldException(pObject.GetType().Name, pName);
		}

		public static void Set(object pObject, string pName, object pValue)
		{
			for (Type lType = pObject.GetType(); lType != null; lType = lType.BaseType)
			{
				FieldInfo lField = lType.GetField(pName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (lField != null)
				{
					lField.SetValue(pObject, pValue);
					return;
				}
			}
			throw new MissingFieldException(pObject.GetType().Name, pName);
		}

		public static object Call(object pObject, string pMethod, params object[] pArguments)
		{
			for (Type lType = pObject.GetType(); lType != null; lType = lType.BaseType)
				foreach (MethodInfo lMethod in lType.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (lMethod.Name == pMethod && lMethod.GetParameters().Length == pArguments.Length)
						return lMethod.Invoke(pObject, pArguments);
			throw new MissingMethodException(pObject.GetType().Name, pMethod);
		}
	}
}
