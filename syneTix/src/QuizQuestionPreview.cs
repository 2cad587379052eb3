/*
 * Shows a quiz question in a window as an HTML page. The caller sets question and
 * questionImagePath before the form loads, and the Load handler builds a page with the text, the
 * image, or both, in an embedded HtmlEditor with design mode and scripts turned off.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using HtmlApp.Html;


namespace syneTix
{
    public class QuizQuestionPreview : Form
	{
		private System.Windows.Forms.HelpProvider helpProvider1;
		private HtmlEditor htmlEditor1;
		/// <summary>
		/// Both this and questionImagePath must be non-null before Load runs, since the handler
		/// calls methods on them.
		/// </summary>
		public string question;
		public string questionImagePath;

		private System.ComponentModel.Container components = null;

		public QuizQuestionPreview()
		{
			InitializeComponent();
		}
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.helpProvider1 = new System.Windows.Forms.HelpProvider();
			this.htmlEditor1 = new HtmlApp.Html.HtmlEditor();
			this.SuspendLayout();
			// 
			// htmlEditor1
			// 
			this.htmlEditor1.AbsolutePositioningEnabled = false;
			this.htmlEditor1.AllowInPlaceNavigation = false;
			this.htmlEditor1.Border3d = false;
			this.htmlEditor1.BordersVisible = false;
			this.htmlEditor1.DesignModeEnabled = false;
			this.htmlEditor1.FlatScrollBars = false;
			this.htmlEditor1.Location = new System.Drawing.Point(8, 8);
			this.htmlEditor1.MultipleSelectionEnabled = false;
			this.htmlEditor1.Name = "htmlEditor1";
			this.htmlEditor1.ScriptEnabled = false;
			this.htmlEditor1.ScriptObject = null;
			this.htmlEditor1.ScrollBarsEnabled = true;
			this.htmlEditor1.Size = new System.Drawing.Size(640, 648);
			this.htmlEditor1.TabIndex = 5;
			this.htmlEditor1.Text = "htmlEditor1";
			// 
			// QuizQuestionPreview
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(656, 661);
			this.Controls.Add(this.htmlEditor1);
			this.Name = "QuizQuestionPreview";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "QuizQuestionPreview";
			this.Load += new System.EventHandler(this.QuizQuestionPreview_Load);
			this.ResumeLayout(false);

		}

		private void QuizQuestionPreview_Load(object sender, System.EventArgs e)
		{
			// Turns newlines into br tags so the question's line breaks show in the HTML.
			string tempResponse = question.Replace("\n","<br>");
			if (question != "" && questionImagePath.Equals("")) //if question exists but no question image
			{
				htmlEditor1.LoadHtml("<html><head></head><body><p>" + tempResponse + "</p></body></html>");
			}
			else if (question.Equals("") && questionImagePath != "")//not question but image
			{
				htmlEditor1.LoadHtml("<html><head></head><body><image src='" + questionImagePath + "'></img></body></html>");
			}
			else //question with image
			{
				// Reached when both values are set, and also when both are empty strings.
				htmlEditor1.LoadHtml("<html><head></head><body><p>" + tempResponse + "</p><image src='" + questionImagePath + "'></img></body></html>");
			}
		}

	}
}
