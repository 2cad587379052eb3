/*
 * Reads and writes quiz questions and topics in the Jet database file iNetwork.mdb. The file is
 * found in the process's current working directory. Each manager method creates a new DataAccess,
 * which opens its own OleDb connection for that one call and closes it in a finally block. Values
 * are bound to positional "?" placeholders, so they must be passed in the same order the
 * placeholders appear in the SQL. ID strings go through idParameter, which turns numeric text into
 * int values.
 */
using System;
using System.Data;
using System.Data.OleDb;

namespace solratec
{
    public class DataAccess
    {
        public DataAccess()
        {
        }

        public OleDbConnection openConnection()
        {
            // The path comes from Directory.GetCurrentDirectory, so which database file is used
            // depends on the directory the program is started from.
            string strconn = "Provider=Microsoft.Jet.OLEDB.4.0; Data source =" + System.IO.Directory.GetCurrentDirectory() + "\\iNetwork.mdb";
            OleDbConnection objConn = new OleDbConnection(strconn);
            try
            {
                objConn.Open();
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex);
            }
            return objConn;
        }



        /// <summary>
        /// Runs SQL with no bound values. Rows go into a table named tableName inside the new
        /// DataSet. Exceptions from Fill reach the caller after the connection is closed.
        /// </summary>
        public DataSet executeQuery(string queryString, string tableName)//data set is returned from the SELECT queries
        {
            DataSet dataSet = new DataSet();
            OleDbConnection connection = openConnection();
            OleDbCommand command = new OleDbCommand(queryString, connection);
            OleDbDataAdapter adapter = new OleDbDataAdapter();
            OleDbCommandBuilder objCommBuilder = new OleDbCommandBuilder(adapter);
            adapter.SelectCommand = command;
            try
            {
                // Fill creates the tableName table in the DataSet if it is not there yet, then
                // adds the rows.
                adapter.Fill(dataSet, tableName);
            }
            finally
            {
                closeConnection(connection);
            }
            return dataSet;
        }

        /// <summary>
        /// Same as the overload above, except that parameters are bound through createCommand in
        /// the order they are given.
        /// </summary>
        public DataSet executeQuery(string queryString, string tableName, params object[] parameters)
        {
            DataSet dataSet = new DataSet();
            OleDbConnection connection = openConnection();
            OleDbCommand command = createCommand(queryString, connection, parameters);
            OleDbDataAdapter adapter = new OleDbDataAdapter(command);
            try
            {
                adapter.Fill(dataSet, tableName);
            }
            finally
            {
                closeConnection(connection);
            }
            return dataSet;
        }

        /// <summary>
        /// Returns true if ExecuteNonQuery completes and false after logging any exception. The
        /// finally block closes the connection in both cases before the result reaches the caller.
        /// </summary>
        public bool executeCommand(string commandString)
        {
            OleDbConnection objConn = openConnection();
            OleDbCommand command = new OleDbCommand(commandString, objConn);
            try
            {
                command.ExecuteNonQuery();

                return true;
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex);
                return false;
            }
            finally
            {
                closeConnection(objConn);
            }
        }

        public bool executeCommand(string commandString, params object[] parameters)
        {
            OleDbConnection objConn = openConnection();
            OleDbCommand command = createCommand(commandString, objConn, parameters);
            try
            {
                command.ExecuteNonQuery();

                return true;
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex);
                return false;
            }
            finally
            {
                closeConnection(objConn);
            }
        }

        /// <summary>
        /// Always returns true. The return value carries no information.
        /// </summary>
        public bool closeConnection(OleDbConnection conn)
        {
            conn.Close();
            return true;
        }

        private static OleDbCommand createCommand(string commandText, OleDbConnection conn, object[] parameters)
        {
            OleDbCommand command = new OleDbCommand(commandText, conn);
            // A null array binds nothing. A null element is bound as an empty string. OLE DB
            // matches placeholders by position, so the "?" name is ignored. For example, (5, null)
            // binds 5 and then "".
            if (parameters != null)
                foreach (object value in parameters)
                    command.Parameters.AddWithValue("?", value ?? string.Empty);
            return command;
        }

        /// <summary>
        /// "42" becomes int 42, "abc" stays the string "abc", and null becomes the empty string.
        /// </summary>
        internal static object idParameter(string id)
        {
            int value;
            if (int.TryParse(id, out value))
                return value;
            return id ?? string.Empty;
        }

    }

    public class QuizQuestionManager
    {
        public QuizQuestionManager()
        {
        }

        public DataSet viewQuestions(string topicID)
        {
            // The join with QuizTopic means only questions whose topic row exists are returned.
            string queryString = "select QuizQuestion.ID, QuizQuestion.TopicID, QuizQuestion.QuestionText, QuizQuestion.QuestionImage, QuizQuestion.AnswerText"
                + " from QuizQuestion, QuizTopic where QuizQuestion.TopicID = QuizTopic.ID and QuizTopic.ID = ?";
            DataAccess objquery = new DataAccess();
            return objquery.executeQuery(queryString, "QuizQuestion", DataAccess.idParameter(topicID));
        }

        public bool addQuestion(string topicID, string questionText, string questionImagePath, string answerText)
        {
            string strSQL = "insert into QuizQuestion (TopicID, QuestionText, QuestionImage, AnswerText) values(?, ?, ?, ?)";
            
            DataAccess objCommand = new DataAccess();
            // The arguments follow the insert's column list: topic, text, image path, answer.
            if (objCommand.executeCommand(strSQL, DataAccess.idParameter(topicID), questionText, questionImagePath, answerText))
                return true;
            else
                return false;
           
        }
        public bool editQuestion(string questionID, string questionText, string questionImagePath, string answerText)
        {
            DataAccess objCommand = new DataAccess();
            string strSQL = "update QuizQuestion set QuestionText = ?, QuestionImage = ?, AnswerText = ? where ID = ?";

            // The ID is passed last because the where-clause placeholder comes after the three set
            // placeholders.
            if (objCommand.executeCommand(strSQL, questionText, questionImagePath, answerText, DataAccess.idParameter(questionID)))
                return true;
            else
                return false;
        }
        /// <summary>
        /// Unlike editQuestion, this builds its own command. Exceptions from ExecuteNonQuery reach
        /// the caller. It returns true whenever no exception occurs, even if no row matched.
        /// </summary>
        public bool deleteQuestion(string questionID)
        {
            DataAccess objQuery = new DataAccess();
            OleDbConnection conn = objQuery.openConnection();
            OleDbCommand command = new OleDbCommand("delete from QuizQuestion where ID = ?", conn);
            command.Parameters.AddWithValue("?", DataAccess.idParameter(questionID));
            try
            {
                command.ExecuteNonQuery();
            }
            finally
            {
                objQuery.closeConnection(conn);
            }
            return true;
        }
    }
    public class QuizTopicManager
    {
        public QuizTopicManager()
        {
        }

        public DataSet viewTopic( string request)
        {
            string strSQL = null;
            DataAccess objCommand = new DataAccess();
            DataSet resultSet;
            // Only the exact, case-sensitive text "all" selects every topic. Any other value is
            // matched against Title. A null request throws at Equals.
            if (request.Equals("all"))
            {
                strSQL = "select * from QuizTopic";
                resultSet = objCommand.executeQuery(strSQL, "QuizTopic");
            }
            else
            {
                strSQL = "select * from QuizTopic where Title = ?";
                resultSet = objCommand.executeQuery(strSQL, "QuizTopic", request);
            }
            return resultSet;
        }
        public bool addTopic(string title, string relatedChapters, string description)
        {
            string strSQL = "insert into QuizTopic (Title, RelatedChapters, Description) values(?, ?, ?)";
            DataAccess objCommand = new DataAccess();
            // Values bind in column order: Title, RelatedChapters, Description.
            if (objCommand.executeCommand(strSQL, title, relatedChapters, description))
                return true;
            else
                return false;
        }
        /// <summary>
        /// Returns the success flag from executeCommand, so callers can tell whether the update
        /// ran.
        /// </summary>
        public bool editTopic(string topicID, string newTopic, string newRelatedChapters, string description)
        {
            DataAccess objQuery = new DataAccess();
            string strSQL = "update QuizTopic set Title = ?, RelatedChapters = ?, Description = ? where ID = ?";
            // The topic ID is the fourth value because it fills the where-clause placeholder.
            return objQuery.executeCommand(strSQL, newTopic, newRelatedChapters, description, DataAccess.idParameter(topicID));
        }
        /// <summary>
        /// Nothing is returned. Exceptions from ExecuteNonQuery reach the caller after the
        /// connection is closed.
        /// </summary>
        public void deleteTopic(int topicID)
        {
            DataAccess objQuery = new DataAccess();
            OleDbConnection conn = objQuery.openConnection();
            // The int ID is written into the SQL text instead of being bound. For example, 7 gives
            // "delete from QuizTopic where ID = 7".
            OleDbCommand command = new OleDbCommand("delete from QuizTopic where ID = " + topicID, conn);
            try
            {
                command.ExecuteNonQuery();
            }
            finally
            {
                objQuery.closeConnection(conn);
            }
        }
    }
}
