/*
 * Tests for the topic and question storage of the syneTix and solratec quiz libraries, each run
 * inside its own WorkingFolder so that it starts on an empty database. WorkingFolder changes the
 * process's current directory for the length of a test, so two tests running at once would move
 * each other's folder; the assembly attribute below therefore runs them one at a time. The syneTix
 * tests hand the folder to each manager, while the solratec test relies on the current directory
 * alone.
 */
extern alias syneTix;
extern alias solratec;
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using SyneTopics = syneTix::syneTix.QuizTopicManager;
using SyneQuestions = syneTix::syneTix.QuizQuestionManager;
using SyneDataAccess = syneTix::syneTix.DataAccess;
using QuizQuestionForm = syneTix::syneTix.QuizQuestionForm;
using QuizQuestionPreview = syneTix::syneTix.QuizQuestionPreview;
using SolTopics = solratec::solratec.QuizTopicManager;
using SolQuestions = solratec::solratec.QuizQuestionManager;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	/// <summary>A fresh working folder, whose iNetwork.mdb the replacement creates from the schema.</summary>
	public class WorkingFolder : IDisposable
	{
		/// <summary>
		/// A GUID in "N" format is 32 hex digits with no hyphens, so every test gets a new, empty
		/// folder name under the temp path.
		/// </summary>
		public readonly string Path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "brameTecTest" + Guid.NewGuid().ToString("N"));
		/// <summary>
		/// Field initializers run before the constructor body, so this captures the directory that
		/// was current before the constructor switches it.
		/// </summary>
		private readonly string previous = Directory.GetCurrentDirectory();

		public WorkingFolder()
		{
			Directory.CreateDirectory(Path);
			Directory.SetCurrentDirectory(Path);
		}

		public void Dispose()
		{
			// Restored first, so the folder is no longer the current directory when it is deleted
			// together with its database and images.
			Directory.SetCurrentDirectory(previous);
			Directory.Delete(Path, true);
		}
	}

	public class SyneTixTopicTests
	{
		[Fact]
		public void TopicsAreAddedListedEditedAndDeleted()
		{
			using (WorkingFolder folder = new WorkingFolder())
			{
				SyneTopics topics = new SyneTopics(folder.Path);
				Assert.True(topics.addTopic("Routing", "4, 5", "Routes and routers"));
				Assert.True(topics.addTopic("DNS", "7", "Names"));
				// "all" lists every topic; any other argument finds topics by title.
				Assert.Equal(2, topics.viewTopic("all").Tables["QuizTopic"].Rows.Count);

				DataRow routing = topics.viewTopic("Routing").Tables["QuizTopic"].Rows[0];
				// The arguments are the ID, new title, related chapters and description; the
				// lookup that follows must use the new title.
				topics.editTopic(routing["ID"].ToString(), "Routing tables", "4", "Tables");
				Assert.Equal("Tables", topics.viewTopic("Routing tables").Tables["QuizTopic"].Rows[0]["Description"]);

				Assert.True(topics.deleteTopic(routing["ID"].ToString()));
				Assert.Equal("DNS", topics.viewTopic("all").Tables["QuizTopic"].Rows[0]["Title"]);
				// Deleting the Routing topic leaves only the DNS topic.
				Assert.Single(topics.viewTopic("all").Tables["QuizTopic"].Rows);
			}
		}
	}

	public class QuizAuthoringTests
	{
		private static T Field<T>(object form, string name)
		{
			// Reads a private instance field by name through reflection; a misspelled name makes
			// GetField return null, and the test then fails with a NullReferenceException.
			return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
		}

		/// <summary>The form's own buttons show a MessageBox on add, edit and delete, so those mostly go through
		/// QuizQuestionManager as the form calls it; viewing, previewing and one edit go through the form.</summary>
		[Fact]
		public void QuestionsAreAddedViewedPreviewedEditedAndDeleted()
		{
			using (WorkingFolder folder = new WorkingFolder())
			{
				// The view tab loads question images from this folder, so the 8 by 6 bitmap saved
				// here is the one whose size is checked below.
				Directory.CreateDirectory(Path.Combine(folder.Path, "question images"));
				using (Bitmap picture = new Bitmap(8, 6))
					picture.Save(Path.Combine(folder.Path, "question images", "router.png"));
				SyneTopics topics = new SyneTopics(folder.Path);
				topics.addTopic("Routing", "4", "Routes");
				string topicID = topics.viewTopic("Routing").Tables["QuizTopic"].Rows[0]["ID"].ToString();
				SyneQuestions questions = new SyneQuestions(folder.Path);
				// The arguments are the topic, question text, image file name and answer, the same
				// order the final assertion reads back.
				Assert.True(questions.addQuestion(topicID, "What is shown?", "router.png", "b"));
				Assert.True(questions.addQuestion(topicID, "Which layer routes?", "", "c"));

				QuizQuestionForm form = new QuizQuestionForm();
				form.topicID = topicID;
				form.currentTab = 0;
				form.Show();
				// The view tab opens on the first question added.
				Assert.Equal("What is shown?", Field<RichTextBox>(form, "viewQuestion").Text);
				Assert.Equal(new Size(8, 6), Field<PictureBox>(form, "viewQuestionImage").Image.Size);
				Assert.True(Field<RadioButton>(form, "radioButton7").Checked);

				// Tab 1 is the add page; the preview wraps the typed text in a paragraph of a bare
				// HTML page.
				Field<TabControl>(form, "questionsTabControl").SelectedIndex = 1;
				Field<RichTextBox>(form, "addQuestionText").Text = "Which layer routes?";
				Field<Button>(form, "PreviewQuestion").PerformClick();
				// Single fails if the click opened no preview or more than one.
				QuizQuestionPreview preview = Application.OpenForms.OfType<QuizQuestionPreview>().Single();
				Assert.Equal("<html><head></head><body><p>Which layer routes?</p></body></html>", preview.Controls.Find("htmlEditor1", true)[0].Text);
				preview.Close();

				// Sorted on the image column, as a click on the edit grid's header sorts it under .NET (Mono's grid
				// finds no column to sort by), the question without an image comes first.
				Field<TabControl>(form, "questionsTabControl").SelectedIndex = 2;
				DataGrid grid = Field<DataGrid>(form, "editQuestionsGrid");
				((DataView)((CurrencyManager)form.BindingContext[grid.DataSource, grid.DataMember]).List).Sort = "QuestionImage";
				// Sorting by image puts the question with an empty image name in row 0, so row 1
				// selects "What is shown?", the question whose text is checked next.
				grid.CurrentCell = new DataGridCell(1, 0);
				Assert.Equal("What is shown?", Field<RichTextBox>(form, "editQuestion").Text);
				Field<RichTextBox>(form, "editQuestion").Text = "What does the picture show?";
				// Handles the message box that Submit Changes shows, so the click does not stay
				// waiting on it.
				Simulator.Answer<Form>(box => { });
				Field<Button>(form, "SubmitChanges").PerformClick();
				form.Close();

				// On a topic with no questions, Submit Changes says so.
				topics.addTopic("Switching", "3", "Switches");
				// A second form on a topic with no questions.
				form = new QuizQuestionForm();
				form.topicID = topics.viewTopic("Switching").Tables["QuizTopic"].Rows[0]["ID"].ToString();
				form.Show();
				Field<TabControl>(form, "questionsTabControl").SelectedIndex = 2;
				string message = null;
				Simulator.Answer<Form>(box => message = box.Text);
				Field<Button>(form, "SubmitChanges").PerformClick();
				Assert.Equal("No Questions to Edit", message);
				form.Close();

				DataTable table = questions.viewQuestions(topicID).Tables["QuizQuestion"];
				// The first question now carries the text that Submit Changes saved, which shows
				// the form's edit reached the database.
				Assert.Equal(new object[] { "What does the picture show?", "Which layer routes?" }, table.Rows.Cast<DataRow>().Select(r => r["QuestionText"]));
				string secondID = table.Rows[1]["ID"].ToString();
				Assert.True(questions.editQuestion(secondID, "Which layer forwards packets?", "router.png", "d"));
				// After the second question is edited and the first deleted, exactly one row must
				// remain, carrying the edited values.
				Assert.True(questions.deleteQuestion(table.Rows[0]["ID"].ToString()));
				DataRow left = questions.viewQuestions(topicID).Tables["QuizQuestion"].Rows.Cast<DataRow>().Single();
				Assert.Equal(new object[] { "Which layer forwards packets?", "router.png", "d" }, new[] { left["QuestionText"], left["QuestionImage"], left["AnswerText"] });
			}
		}
	}

	public class SolratecTests
	{
		[Fact]
		public void TopicsAndQuestionsAreAddedListedEditedAndDeleted()
		{
			using (new WorkingFolder())
			{
				// Constructed without a folder; the topics land in the WorkingFolder because it is
				// the current directory.
				SolTopics topics = new SolTopics();
				Assert.True(topics.addTopic("DNS", "7", "Names"));
				// The ID is kept as an int because deleteTopic at the end takes one, while the
				// other calls take it as a string.
				int topicID = Convert.ToInt32(topics.viewTopic("DNS").Tables["QuizTopic"].Rows[0]["ID"]);
				topics.editTopic(topicID.ToString(), "DNS and DHCP", "7, 8", "Names and addresses");
				Assert.Equal("7, 8", topics.viewTopic("all").Tables["QuizTopic"].Rows[0]["RelatedChapters"]);

				SolQuestions questions = new SolQuestions();
				Assert.True(questions.addQuestion(topicID.ToString(), "Which port does DNS use?", "", "a"));
				string questionID = questions.viewQuestions(topicID.ToString()).Tables["QuizQuestion"].Rows[0]["ID"].ToString();
				Assert.True(questions.editQuestion(questionID, "Which UDP port does DNS use?", "dns.png", "b"));
				Assert.Equal("Which UDP port does DNS use?", questions.viewQuestions(topicID.ToString()).Tables["QuizQuestion"].Rows[0]["QuestionText"]);
				Assert.True(questions.deleteQuestion(questionID));
				Assert.Empty(questions.viewQuestions(topicID.ToString()).Tables["QuizQuestion"].Rows);

				topics.deleteTopic(topicID);
				Assert.Empty(topics.viewTopic("all").Tables["QuizTopic"].Rows);
			}
		}
	}

	public class DataAccessTests
	{
		[Fact]
		public void BadSqlGivesAnEmptyDataSetAndFalse()
		{
			using (WorkingFolder folder = new WorkingFolder())
			{
				SyneDataAccess db = new SyneDataAccess(folder.Path);
				// A failing query yields a DataSet with no tables instead of an exception, and a
				// failing command yields false.
				Assert.Empty(db.executeQuery("select * from NoSuchTable", "NoSuchTable").Tables);
				Assert.False(db.executeCommand("insert into NoSuchTable values (1)"));
			}
		}
	}
}
