/*
 * Reads and writes QuizTopic rows through a new DataAccess per call, based on the stored
 * directory. Failures come back as an empty DataSet or false, as DataAccess reports them, and
 * deleteTopic also clears the topic's questions.
 */
using System;
using System.Data;
using System.Data.OleDb;

namespace syneTix
{
    public class QuizTopicManager
    {
        private string workingDirectory = "";

        public QuizTopicManager(string programDirectory)
        {
            workingDirectory = programDirectory;
        }

        /// <summary>
        /// The literal "all" returns every topic. Any other value is matched exactly against Title,
        /// so a topic titled "all" cannot be fetched alone, and a null request throws on Equals.
        /// </summary>
        public DataSet viewTopic(string request)
        {
            
            String q = null;
            if(request.Equals("all"))
                q = "select * from QuizTopic";
            else
                 q = "select * from QuizTopic where Title = ?";
            DataAccess db = new DataAccess(workingDirectory);

            DataSet ds;
            if (request.Equals("all"))
                ds = db.executeQuery(q, "QuizTopic");
            else
                ds = db.executeQuery(q, "QuizTopic", DataAccess.createParameter(request));
            return ds;
        }

        public bool addTopic(String title, String relatedChapters, String description)
        {
            String q = "insert into QuizTopic (Title, RelatedChapters, Description) values(?, ?, ?)";
            DataAccess db = new DataAccess(workingDirectory);
            if (db.executeCommand(q, DataAccess.createParameter(title), DataAccess.createParameter(relatedChapters),
                DataAccess.createParameter(description)))
                return true;

            return false;
        }
        /// <summary>
        /// Returns false when the update fails.
        /// </summary>
        public bool editTopic(String topicID, String newTopic, String newRelatedChapters, String description)
        {
            DataAccess db = new DataAccess(workingDirectory);

            String q = "update QuizTopic set Title = ?" +
                    ", RelatedChapters = ?" +
                    ", Description = ?" +
                    " where ID = ?";


            // topicID goes last to match the final placeholder, in the WHERE clause.
            return db.executeCommand(q, DataAccess.createParameter(newTopic), DataAccess.createParameter(newRelatedChapters),
                DataAccess.createParameter(description), DataAccess.createParameter(topicID));
        }

        /// <summary>
        /// The topic row is deleted first. Because &amp;&amp; short-circuits, its questions are
        /// removed only if that delete succeeds. If the second delete fails, the topic is already
        /// gone and its questions remain.
        /// </summary>
        public bool deleteTopic(String topicID)
        {
            DataAccess db = new DataAccess(workingDirectory);
            if (db.executeCommand("delete from QuizTopic where ID = ?", DataAccess.createParameter(topicID)) &&
                db.executeCommand("delete from QuizQuestion where TopicID = ?", DataAccess.createParameter(topicID)))
                return true;

            return false;
        }


    }
}
