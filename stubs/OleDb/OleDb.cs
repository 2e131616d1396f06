// Stand-in for the Jet OLE DB engine: the System.Data.OleDb members that ZalveVex calls, compiled
// into ZalveVex in place of Mono's (which throw "OleDb is not implemented"). The work is handed to
// SQLite through Mono.Data.Sqlite, on the file that the connection string's Data Source names.
// The given SQL runs as it is; what the callers rely on from Jet is kept: Count(*) and keys come
// back as Int32, '?' markers bind in order, '@NAME' markers by name, enums as their numbers.
using System;
using System.Collections;
using System.IO;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
	public enum OleDbType
	{
		Double = 5
	}

	public class OleDbConnection
	{
		internal SqliteConnection Sqlite;

		public OleDbConnection(string connectionString)
		{
			string file = Regex.Match(connectionString, @"Data Source=([^;]*)", RegexOptions.IgnoreCase).Groups[1].Value;
			file = file.Replace('\\', Path.DirectorySeparatorChar);
			Sqlite = new SqliteConnection("Data Source=" + file + ";Version=3;FailIfMissing=True");
		}

		public void Open()
		{
			Sqlite.Open();
		}

		public void Close()
		{
			Sqlite.Close();
		}
	}

	public class OleDbParameter
	{
		public string ParameterName;
		public object Value;

		public OleDbParameter(string name, object value)
		{
			ParameterName = name;
			Value = value;
		}

		public OleDbParameter(string name, OleDbType dbType)
		{
			ParameterName = name;
		}
	}

	public class OleDbParameterCollection : CollectionBase
	{
		public OleDbParameter Add(OleDbParameter parameter)
		{
			List.Add(parameter);
			return parameter;
		}

		public OleDbParameter this[int index]
		{
			get { return (OleDbParameter)List[index]; }
		}

		public OleDbParameter this[string name]
		{
			get
			{
				foreach (OleDbParameter p in List)
					if (p.ParameterName == name)
						return p;
				throw new IndexOutOfRangeException(name);
			}
		}
	}

	public class OleDbCommand
	{
		public string CommandText;
		public OleDbConnection Connection;
		private OleDbParameterCollection parameters = new OleDbParameterCollection();

		public OleDbCommand(string commandText, OleDbConnection connection)
		{
			CommandText = commandText;
			Connection = connection;
		}

		public OleDbParameterCollection Parameters
		{
			get { return parameters; }
		}

		private SqliteCommand Build()
		{
			SqliteCommand cmd = new SqliteCommand(CommandText, Connection.Sqlite);
			bool positional = CommandText.IndexOf('?') >= 0;
			ArrayList bound = new ArrayList();
			foreach (OleDbParameter p in parameters)
			{
				// A name used twice in the SQL takes the first value given for it.
				if (!positional && (bound.Contains(p.ParameterName) || CommandText.IndexOf(p.ParameterName) < 0))
					continue;
				object value = p.Value ?? DBNull.Value;
				if (value is Enum)
					value = Convert.ToInt32(value);
				if (positional)
					cmd.Parameters.Add(new SqliteParameter { Value = value });
				else
					cmd.Parameters.Add(new SqliteParameter(p.ParameterName, value));
				bound.Add(p.ParameterName);
			}
			return cmd;
		}

		public object ExecuteScalar()
		{
			object value = Build().ExecuteScalar();
			return value is long ? (object)Convert.ToInt32(value) : value;
		}

		public int ExecuteNonQuery()
		{
			return Build().ExecuteNonQuery();
		}

		public OleDbDataReader ExecuteReader()
		{
			return new OleDbDataReader(Build().ExecuteReader());
		}
	}

	public class OleDbDataReader
	{
		private SqliteDataReader reader;

		internal OleDbDataReader(SqliteDataReader sqliteReader)
		{
			reader = sqliteReader;
		}

		public bool Read()
		{
			return reader.Read();
		}

		public object this[string name]
		{
			get
			{
				object value = reader[name];
				return value is long ? (object)Convert.ToInt32(value) : value;
			}
		}

		public DateTime GetDateTime(int ordinal)
		{
			return reader.GetDateTime(ordinal);
		}

		public void Close()
		{
			reader.Close();
		}
	}
}
