/*
 * Runs SQL against the iNetwork.mdb file in the directory given at construction. Each query or
 * command opens its own connection through openConnection, binds positional parameters made by
 * createParameter, runs, and closes the connection in a finally block. Errors are written to the
 * console instead of being thrown, so queries return a possibly empty DataSet and commands return
 * false.
 */
using System;
using System.Data;
using System.Data.OleDb;

namespace syneTix
{
    public class DataAccess
    {
        private string workingDirectory = "";

        public DataAccess(string programDirectory)
        {
            workingDirectory = programDirectory;
        }


        /// <summary>
        /// Opens a new connection on each call, and the caller must close it with closeConnection.
        /// If Open throws, the exception is printed and the still-closed connection is returned, so
        /// the failure shows up later when a command runs on it.
        /// </summary>
        public OleDbConnection openConnection()
        {
            String connString = "Provider=Microsoft.Jet.OLEDB.4.0; Data source =" + workingDirectory + "\\iNetwork.mdb";
            OleDbConnection conn = new OleDbConnection(connString);
            try
            {
                conn.Open();
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
            }

            return conn;
        }

        /// <summary>
        /// OLE DB binds parameters by position, not by name, so each one is named "?" and must be
        /// added in the order of its placeholder in the SQL. A null value is sent as an empty
        /// string, not as a database null.
        /// </summary>
        public static OleDbParameter createParameter(String value)
        {
            return new OleDbParameter("?", value ?? "");
        }

        public DataSet executeQuery(String queryString, String tableName)
        {
            return executeQuery(queryString, tableName, new OleDbParameter[0]);
        }

        /// <summary>
        /// Fills a table named tableName in a new DataSet. Any exception is printed and the DataSet
        /// is returned as it stands, so callers cannot tell an error from an empty result.
        /// </summary>
        public DataSet executeQuery(String queryString, String tableName, params OleDbParameter[] parameters)
        {
            DataSet ds = new DataSet();

            try
            {
                OleDbConnection conn = openConnection();
                OleDbCommand cmd = new OleDbCommand(queryString, conn);
                if (parameters != null)
                    cmd.Parameters.AddRange(parameters);
                OleDbDataAdapter da = new OleDbDataAdapter();
                OleDbCommandBuilder ocb = new OleDbCommandBuilder(da);
                da.SelectCommand = cmd;

                // insert the returned records into the ds dataset
                try
                {
                    da.Fill(ds, tableName);
                }
                finally
                {
                    closeConnection(conn);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
            }

            return ds;

        }

        public bool executeCommand(String commandString)
        {
            return executeCommand(commandString, new OleDbParameter[0]);
        }

        /// <summary>
        /// Returns false on any error, after writing it to the console.
        /// </summary>
        public bool executeCommand(String commandString, params OleDbParameter[] parameters)
        {
            // If opening fails, ExecuteNonQuery then throws on the closed connection inside the
            // try, and the method returns false.
            OleDbConnection conn = openConnection();
            OleDbDataAdapter da = new OleDbDataAdapter();
            OleDbCommand cmd = new OleDbCommand(commandString, conn);
            if (parameters != null)
                cmd.Parameters.AddRange(parameters);
            try
            {
                cmd.ExecuteNonQuery();
                return true;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                return false;
            }
            finally
            {
                closeConnection(conn);
            }
        }

        public bool closeConnection(OleDbConnection conn)
        {
            conn.Close();
            return true;
        }
    }
}
