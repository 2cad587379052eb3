extern alias syneTix;
using System;
using System.Data;
using System.IO;
using Xunit;
using SyneTopics = syneTix::syneTix.QuizTopicManager;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	/// <summary>A fresh working folder, whose iNetwork.mdb the replacement creates from the schema.</summary>
	public class WorkingFolder : IDisposable
	{
		public readonly string Path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "brameTecTest" + Guid.NewGuid().ToString("N"));
		private readonly string previous = Directory.GetCurrentDirectory();

		public WorkingFolder()
		{
			Directory.CreateDirectory(Path);
			Directory.SetCurrentDirectory(Path);
		}

		public void Dispose()
		{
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
				Assert.Equal(2, topics.viewTopic("all").Tables["QuizTopic"].Rows.Count);

				DataRow routing = topics.viewTopic("Routing").Tables["QuizTopic"].Rows[0];
				topics.editTopic(routing["ID"].ToString(), "Routing tables", "4", "Tables");
				Assert.Equal("Tables", topics.viewTopic("Routing tables").Tables["QuizTopic"].Rows[0]["Description"]);

				Assert.True(topics.deleteTopic(routing["ID"].ToString()));
				Assert.Equal("DNS", topics.viewTopic("all").Tables["QuizTopic"].Rows[0]["Title"]);
				Assert.Single(topics.viewTopic("all").Tables["QuizTopic"].Rows);
			}
		}
	}
}
