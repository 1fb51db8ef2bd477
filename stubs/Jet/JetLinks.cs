// Stand-in for the Jet OLE DB engine: linked tables and stored queries. As in Jet, a database file keeps
// them in its table MSysObjects: Type 6 = linked table of another database file (Database = its path,
// ForeignName = the table there), Type 4 = linked table of a server (Connect = provider string; it cannot
// be reached here), Type 5 = stored query (Sql = its SELECT). On Open every back-end file is ATTACHed, so
// a linked table that keeps its remote name resolves to the back end without any rewriting (SQLite looks
// up unqualified names in main, then in the attached files); a link under another name, and every stored
// query, becomes a TEMP VIEW of the connection.
using System;
using System.Collections.Generic;
using System.IO;
using Mono.Data.Sqlite;

namespace JetStandIn
{
	public static class JetLinks
	{
		public const string TableName = "MSysObjects";
		public const int TypeQuery = 5, TypeFileLink = 6, TypeServerLink = 4;

		internal sealed class Entry
		{
			public string Name, Database, ForeignName, Connect, Sql;
			public int Type;
		}

		private static bool MainHasTable(SqliteConnection c, string name)
		{
			using (var cmd = new SqliteCommand("SELECT 1 FROM main.sqlite_master WHERE type='table' AND name=@n COLLATE NOCASE", c))
			{
				cmd.Parameters.Add(new SqliteParameter("@n", name));
				return cmd.ExecuteScalar() != null;
			}
		}

		internal static List<Entry> Read(JetConnection c)
		{
			var list = new List<Entry>();
			if (!MainHasTable(c.Inner, TableName))
				return list;
			using (var cmd = new SqliteCommand($"SELECT Name, Type, Database, ForeignName, Connect, Sql FROM main.{TableName} WHERE Type IN (4, 5, 6) ORDER BY Name", c.Inner))
			using (var r = cmd.ExecuteReader())
				while (r.Read())
					list.Add(new Entry
					{
						Name = r.GetString(0),
						Type = Convert.ToInt32(r.GetValue(1)),
						Database = r.IsDBNull(2) ? "" : r.GetString(2),
						ForeignName = r.IsDBNull(3) ? "" : r.GetString(3),
						Connect = r.IsDBNull(4) ? "" : r.GetString(4),
						Sql = r.IsDBNull(5) ? "" : r.GetString(5)
					});
			return list;
		}

		private static void Exec(SqliteConnection c, string sql, string param = null)
		{
			using (var cmd = new SqliteCommand(sql, c))
			{
				if (param != null)
					cmd.Parameters.Add(new SqliteParameter("@p", param));
				cmd.ExecuteNonQuery();
			}
		}

		/// <summary>Attaches the back ends of the links and creates the views of renamed links and stored queries.</summary>
		internal static void Attach(JetConnection c)
		{
			var aliases = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
			foreach (var e in Read(c))
			{
				if (e.Type == TypeFileLink)
				{
					string path = JetPath.Resolve(e.Database);
					if (string.IsNullOrEmpty(path) || !File.Exists(path))
						continue;	// as in Jet, the link fails only when it is used
					path = Path.GetFullPath(path);
					if (!aliases.TryGetValue(path, out string alias))
					{
						alias = "lnk" + (aliases.Count + 1);
						Exec(c.Inner, $"ATTACH DATABASE @p AS {alias}", path);
						aliases[path] = alias;
					}
					if (!e.Name.Equals(e.ForeignName, StringComparison.OrdinalIgnoreCase))
						Exec(c.Inner, $"CREATE TEMP VIEW [{e.Name}] AS SELECT * FROM {alias}.[{e.ForeignName}]");
				}
			}
			foreach (var e in Read(c))
				if (e.Type == TypeQuery)
					Exec(c.Inner, $"CREATE TEMP VIEW [{e.Name}] AS " + new JetSqlRewriter(e.Sql).Rewrite(false));
		}

		/// <summary>Detaches and attaches again after the links or queries of the file changed.</summary>
		internal static void Refresh(JetConnection c)
		{
			var drops = new List<string>();
			using (var cmd = new SqliteCommand("SELECT 'DROP VIEW temp.[' || name || ']' FROM temp.sqlite_master WHERE type='view' UNION ALL SELECT 'DETACH DATABASE ' || name FROM pragma_database_list WHERE name LIKE 'lnk%'", c.Inner))
			using (var r = cmd.ExecuteReader())
				while (r.Read())
					drops.Add(r.GetString(0));
			foreach (string sql in drops)
				Exec(c.Inner, sql);
			Attach(c);
		}

		private static void EnsureTable(JetConnection c)
		{
			Exec(c.Inner, $"CREATE TABLE IF NOT EXISTS main.{TableName} (Id INTEGER PRIMARY KEY, Name VARCHAR(255) COLLATE NOCASE NOT NULL UNIQUE, Type SMALLINT NOT NULL, Database TEXT, ForeignName VARCHAR(255), Connect TEXT, Sql TEXT)");
		}

		/// <summary>Adds a linked table: type 6 with the path of a database file, or type 4 with a provider string.</summary>
		public static void AddLink(JetConnection c, string name, string database, string foreignName, string connect)
		{
			if (Exists(c, name))
				throw new InvalidOperationException($"Table '{name}' already exists.");
			EnsureTable(c);
			using (var cmd = new SqliteCommand($"INSERT INTO main.{TableName} (Name, Type, Database, ForeignName, Connect) VALUES (@n, @t, @d, @f, @c)", c.Inner))
			{
				bool file = !string.IsNullOrEmpty(database);
				cmd.Parameters.Add(new SqliteParameter("@n", name));
				cmd.Parameters.Add(new SqliteParameter("@t", file ? TypeFileLink : TypeServerLink));
				cmd.Parameters.Add(new SqliteParameter("@d", file ? database : null));
				cmd.Parameters.Add(new SqliteParameter("@f", foreignName));
				cmd.Parameters.Add(new SqliteParameter("@c", file ? ";DATABASE=" + database : connect));
				cmd.ExecuteNonQuery();
			}
			Refresh(c);
		}

		/// <summary>Stores a query (CREATE VIEW of the Jet dialect) and makes it a view of this connection.</summary>
		public static void CreateQuery(JetConnection c, string name, string select)
		{
			if (Exists(c, name))
				throw new InvalidOperationException($"Table '{name}' already exists.");
			EnsureTable(c);
			using (var cmd = new SqliteCommand($"INSERT INTO main.{TableName} (Name, Type, Sql) VALUES (@n, {TypeQuery}, @s)", c.Inner))
			{
				cmd.Parameters.Add(new SqliteParameter("@n", name));
				cmd.Parameters.Add(new SqliteParameter("@s", select));
				cmd.ExecuteNonQuery();
			}
			Exec(c.Inner, $"CREATE TEMP VIEW [{name}] AS " + new JetSqlRewriter(select).Rewrite(false));
		}

		/// <summary>Removes a link or stored query of that name; false if there is none.</summary>
		public static bool Remove(JetConnection c, string name)
		{
			if (!MainHasTable(c.Inner, TableName))
				return false;
			using (var cmd = new SqliteCommand($"DELETE FROM main.{TableName} WHERE Name=@p AND Type IN (4, 5, 6)", c.Inner))
			{
				cmd.Parameters.Add(new SqliteParameter("@p", name));
				if (cmd.ExecuteNonQuery() == 0)
					return false;
			}
			Refresh(c);
			return true;
		}

		private static bool Exists(JetConnection c, string name)
		{
			return MainHasTable(c.Inner, name) || Read(c).Exists(x => x.Name.Equals(name, StringComparison.OrdinalIgnoreCase));
		}
	}
}
