using System;
using System.Data;
using System.IO;
using System.Windows.Forms;

namespace syneTixExample
{
	/// <summary>
	/// The caller's part of the quiz authoring dialog: it finds the topic "Example topic" through
	/// QuizTopicManager, adding it when it is not there yet, and opens QuizQuestionForm on it. The
	/// working folder holds iNetwork.mdb and the "question images" folder. The argument is the tab to
	/// open: 0 views the topic's questions (the default), 1 adds a question.
	/// </summary>
	public class Program
	{
		[STAThread]
		static void Main(string[] args)
		{
			string title = "Example topic";
			syneTix.QuizTopicManager topicManager = new syneTix.QuizTopicManager(Directory.GetCurrentDirectory());
			if (topicManager.viewTopic(title).Tables["QuizTopic"].Rows.Count == 0)
				topicManager.addTopic(title, "", "A topic made by the syneTix example");
			DataRow topic = topicManager.viewTopic(title).Tables["QuizTopic"].Rows[0];

			syneTix.QuizQuestionForm questionForm = new syneTix.QuizQuestionForm();
			questionForm.topicID = topic["ID"].ToString();
			questionForm.currentTab = args.Length > 0 ? int.Parse(args[0]) : 0;
			Application.Run(questionForm);
		}
	}
}
