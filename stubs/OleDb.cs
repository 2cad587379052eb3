// Replacement for the System.Data.OleDb types that the quiz code calls, because Jet/Access OLE DB does
// not exist under Mono ("OleDb is not implemented"). It hands the work on to SQLite (Mono.Data.Sqlite):
// the database is the file named by the connection string's "Data source", and a file that does not
// exist yet is created from the quiz schema (iNetwork.sql, embedded beside this code). The "?"
// placeholders are bound by position, as OLE DB binds them. Compiled as source into the projects that
// use OleDb, these types take the place of System.Data's (compiler warning CS0436).
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
	public class OleDbConnection
	{
		internal readonly SqliteConnection Sqlite;
		private readonly string file;

		public OleDbConnection(string connectionString)
		{
			foreach (string part in connectionString.Split(';'))
			{
				string[] pair = part.Split(new[] { '=' }, 2);
				if (pair.Length == 2 && pair[0].Trim().Equals("Data source", StringComparison.OrdinalIgnoreCase))
					file = pair[1].Trim().Replace('\\', Path.DirectorySeparatorChar);
			}
			if (file == null)
				throw new ArgumentException("The connection string names no Data source.");
			Sqlite = new SqliteConnection("Data Source=" + file);
		}

		public void Open()
		{
			bool isNew = !File.Exists(file);
			Sqlite.Open();
			if (isNew)
				using (Stream schema = typeof(OleDbConnection).Assembly.GetManifestResourceStream("iNetwork.sql"))
				using (SqliteCommand create = new SqliteCommand(new StreamReader(schema).ReadToEnd(), Sqlite))
					create.ExecuteNonQuery();
		}

		public void Close()
		{
			Sqlite.Close();
		}
	}

	public class OleDbParameter
	{
		public OleDbParameter(string name, object value)
		{
			Value = value;
		}

		public object Value { get; set; }
	}

	public class OleDbParameterCollection
	{
		internal readonly List<OleDbParameter> Items = new List<OleDbParameter>();

		public OleDbParameter Add(OleDbParameter parameter)
		{
			Items.Add(parameter);
			return parameter;
		}

		public OleDbParameter AddWithValue(string name, object value)
		{
			return Add(new OleDbParameter(name, value));
		}

		public void AddRange(OleDbParameter[] parameters)
		{
			Items.AddRange(parameters);
		}
	}

	public class OleDbCommand
	{
		private readonly string commandText;
		private readonly OleDbConnection connection;

		public OleDbCommand(string commandText, OleDbConnection connection)
		{
			this.commandText = commandText;
			this.connection = connection;
		}

		public OleDbParameterCollection Parameters { get; } = new OleDbParameterCollection();

		public int ExecuteNonQuery()
		{
			using (SqliteCommand command = ToSqlite())
				return command.ExecuteNonQuery();
		}

		// The command for SQLite: each "?" outside a quoted literal becomes a named parameter bound to
		// the value in the same position.
		internal SqliteCommand ToSqlite()
		{
			StringBuilder sql = new StringBuilder();
			SqliteCommand command = new SqliteCommand(connection.Sqlite);
			char quote = '\0';
			foreach (char c in commandText)
			{
				if (quote != '\0')
				{
					if (c == quote) quote = '\0';
				}
				else if (c == '\'' || c == '"')
					quote = c;
				else if (c == '?')
				{
					int position = command.Parameters.Count;
					if (position >= Parameters.Items.Count)
						throw new InvalidOperationException("No value given for parameter " + (position + 1) + ".");
					command.Parameters.Add(new SqliteParameter("@p" + position, Parameters.Items[position].Value ?? DBNull.Value));
					sql.Append("@p" + position);
					continue;
				}
				sql.Append(c);
			}
			command.CommandText = sql.ToString();
			return command;
		}
	}

	public class OleDbDataAdapter
	{
		public OleDbDataAdapter()
		{
		}

		public OleDbDataAdapter(OleDbCommand selectCommand)
		{
			SelectCommand = selectCommand;
		}

		public OleDbCommand SelectCommand { get; set; }

		public int Fill(DataSet dataSet, string srcTable)
		{
			using (SqliteCommand command = SelectCommand.ToSqlite())
			using (SqliteDataAdapter adapter = new SqliteDataAdapter(command))
				return adapter.Fill(dataSet, srcTable);
		}
	}

	public class OleDbCommandBuilder
	{
		public OleDbCommandBuilder(OleDbDataAdapter adapter)
		{
		}
	}
}
