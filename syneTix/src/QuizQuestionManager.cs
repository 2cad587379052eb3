/*
 * Reads and writes QuizQuestion rows, creating a new DataAccess on the stored directory for each
 * call. Lookups join QuizQuestion with QuizTopic on the topic ID and return a DataSet table named
 * QuizQuestion. Adds and edits pass every value as a positional parameter and report success as a
 * bool. Deletion opens and closes its own connection instead of going through executeCommand, so
 * its exceptions reach the caller.
 */
using System;
using System.Data.OleDb;
using System.Data;

namespace syneTix
{
    public class QuizQuestionManager
    {
        private string workingDirectory = "";
        

        public QuizQuestionManager(string programDirectory)
        {
            workingDirectory = programDirectory;
        }


        /// <summary>
        /// Returns the questions whose TopicID equals topicID. The join also drops questions whose
        /// topic row no longer exists.
        /// </summary>
        public DataSet viewQuestions(String topicID)
        {
            String q = "select QuizQuestion.ID, QuizQuestion.TopicID, QuizQuestion.QuestionText, QuizQuestion.QuestionImage, QuizQuestion.AnswerText" +
                          " from QuizQuestion, QuizTopic" +
                          " where QuizQuestion.TopicID = QuizTopic.ID" +
                          " and QuizTopic.ID = ?";
            DataAccess db = new DataAccess(workingDirectory);

            return db.executeQuery(q, "QuizQuestion", DataAccess.createParameter(topicID));
           
        }

        /// <summary>
        /// The parameters are created in the same order as the column list because binding is
        /// positional. A null image path or text is stored as an empty string.
        /// </summary>
        public bool addQuestion(String topicID, String questionText, String questionImagePath, String answerText)
        {
            String q = "insert into QuizQuestion (TopicID, QuestionText, QuestionImage, AnswerText) values(?, ?, ?, ?)";
            DataAccess db = new DataAccess(workingDirectory);
            if (db.executeCommand(q, DataAccess.createParameter(topicID), DataAccess.createParameter(questionText),
                DataAccess.createParameter(questionImagePath), DataAccess.createParameter(answerText)))
                return true;

            return false;
        }

        /// <summary>
        /// questionID is added last because its placeholder comes last in the SQL. TopicID is never
        /// changed, and an ID that matches no row still counts as success.
        /// </summary>
        public bool editQuestion(String questionID, String questionText, String questionImagePath, String answerText)
        {
            DataAccess db = new DataAccess(workingDirectory);          

            String q = "update QuizQuestion set QuestionText = ?" +
                    ", QuestionImage = ?" +
                    ", AnswerText = ?" +
                    " where ID = ?";


            if (db.executeCommand(q, DataAccess.createParameter(questionText), DataAccess.createParameter(questionImagePath),
                DataAccess.createParameter(answerText), DataAccess.createParameter(questionID)))
                return true;

            return false;
        }

        /// <summary>
        /// Exceptions from the delete are not caught here: the finally only closes the connection.
        /// True is returned whenever the delete runs without error, even if no row matched.
        /// </summary>
        public bool deleteQuestion(String questionID)
        {
            DataAccess db = new DataAccess(workingDirectory);
            OleDbConnection conn = db.openConnection();
            OleDbCommand cmd = new OleDbCommand("delete from QuizQuestion where ID = ?", conn);
            cmd.Parameters.Add(DataAccess.createParameter(questionID));
            try
            {
                cmd.ExecuteNonQuery();
            }
            finally
            {
                db.closeConnection(conn);
            }

            return true;
        }

    }
}
