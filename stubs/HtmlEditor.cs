// Stand-in for the outside HTML editor control HtmlApp.Html.HtmlEditor, a browser-engine renderer that
// cannot be had here. It keeps the HTML given to LoadHtml and shows it as plain, read-only text; the
// settings the forms make are kept and have no other effect.
using System.Windows.Forms;

namespace HtmlApp.Html
{
	public class HtmlEditor : TextBox
	{
		public HtmlEditor()
		{
			Multiline = true;
			ReadOnly = true;
			ScrollBars = ScrollBars.Both;
		}

		public bool AbsolutePositioningEnabled { get; set; }
		public bool AllowInPlaceNavigation { get; set; }
		public bool Border3d { get; set; }
		public bool BordersVisible { get; set; }
		public bool DesignModeEnabled { get; set; }
		public bool FlatScrollBars { get; set; }
		public bool MultipleSelectionEnabled { get; set; }
		public bool ScriptEnabled { get; set; }
		public object ScriptObject { get; set; }
		public bool ScrollBarsEnabled { get; set; }

		public void LoadHtml(string html)
		{
			Text = html;
		}
	}
}
