// Stand-in for the Jet OLE DB engine: schema collections (GetSchema) with the columns and type codes of
// Jet's OLE DB schema rowsets, and the column facts the ADOX stand-in reads.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace JetStandIn
{
	public static class JetSchema
	{
		/// <summary>A table as Jet lists it: TABLE, SYSTEM TABLE, VIEW, LINK or PASS-THROUGH.</summary>
		internal sealed class TableInfo
		{
			public string Name, Type, LinkDatasource = "", LinkProviderString = "", RemoteTableName = "";
		}

		internal sealed class ColumnInfo
		{
			public string Name, DeclaredType, Default;
			public int Ordinal;
			public bool NotNull, PrimaryKey;
		}

		internal static List<TableInfo> Tables(JetConnection c)
		{
			var list = new List<TableInfo>();
			using (var cmd = new SqliteCommand("SELECT name, type FROM main.sqlite_master WHERE type IN ('table', 'view') AND name NOT LIKE 'sqlite%'", c.Inner))
			using (var r = cmd.ExecuteReader())
				while (r.Read())
				{
					string name = r.GetString(0);
					list.Add(new TableInfo { Name = name, Type = r.GetString(1) == "view" ? "VIEW" : name.StartsWith("MSys", StringComparison.OrdinalIgnoreCase) ? "SYSTEM TABLE" : "TABLE" });
				}
			foreach (var e in JetLinks.Read(c))
				list.Add(new TableInfo
				{
					Name = e.Name,
					Type = e.Type == JetLinks.TypeQuery ? "VIEW" : e.Type == JetLinks.TypeFileLink ? "LINK" : "PASS-THROUGH",
					LinkDatasource = e.Type == JetLinks.TypeFileLink ? e.Database : "",
					LinkProviderString = e.Type == JetLinks.TypeServerLink ? e.Connect : "",
					RemoteTableName = e.ForeignName
				});
			return list.OrderBy(t => t.Type).ThenBy(t => t.Name, StringComparer.OrdinalIgnoreCase).ToList();
		}

		/// <summary>Columns of a table, link or query as this connection resolves the name.</summary>
		internal static List<ColumnInfo> Columns(JetConnection c, string table)
		{
			var list = new List<ColumnInfo>();
			using (var cmd = new SqliteCommand($"PRAGMA table_info([{table}])", c.Inner))
			using (var r = cmd.ExecuteReader())
				while (r.Read())
					list.Add(new ColumnInfo
					{
						Ordinal = Convert.ToInt32(r["cid"]) + 1,
						Name = Convert.ToString(r["name"]),
						DeclaredType = Convert.ToString(r["type"]),
						NotNull = Convert.ToInt32(r["notnull"]) != 0,
						Default = r["dflt_value"] is DBNull ? null : Convert.ToString(r["dflt_value"]),
						PrimaryKey = Convert.ToInt32(r["pk"]) != 0
					});
			return list;
		}

		public static bool HasColumn(JetConnection c, string table, string column) =>
			Columns(c, table).Any(x => x.Name.Equals(column, StringComparison.OrdinalIgnoreCase));

		public static bool IsTextColumn(JetConnection c, string table, string column) =>
			Columns(c, table).Any(x => x.Name.Equals(column, StringComparison.OrdinalIgnoreCase) && TypeCode(x.DeclaredType, false) == 130);

		/// <summary>The type code (ADO DataTypeEnum numbers) of a declared SQLite type; ado picks ADOX's codes for text and binary.</summary>
		internal static int TypeCode(string declared, bool ado)
		{
			string t = Regex.Replace(declared ?? "", @"\(.*$", "").Trim().ToUpperInvariant();
			switch (t)
			{
				case "INT": case "INTEGER": case "LONG": case "COUNTER": case "AUTOINCREMENT": return 3;
				case "SMALLINT": case "SHORT": return 2;
				case "TINYINT": case "BYTE": return 17;
				case "BIT": case "YESNO": case "BOOLEAN": case "LOGICAL": return 11;
				case "REAL": case "SINGLE": return 4;
				case "DOUBLE": case "FLOAT": return 5;
				case "CURRENCY": case "MONEY": return 6;
				case "DATETIME": case "DATE": case "TIME": return 7;
				case "GUID": case "UNIQUEIDENTIFIER": return 72;
				case "DECIMAL": case "NUMERIC": return 131;
				case "BLOB": case "IMAGE": case "LONGBINARY": case "BINARY": case "VARBINARY": return ado ? 205 : 128;
				default: return ado ? (Length(declared) > 0 ? 202 : 203) : 130;
			}
		}

		/// <summary>The length of a declared text type such as VARCHAR(50); 0 when none is given.</summary>
		internal static int Length(string declared)
		{
			var m = Regex.Match(declared ?? "", @"\(\s*(\d+)");
			return m.Success ? int.Parse(m.Groups[1].Value) : 0;
		}

		private static string Restriction(string[] r, int i) => r != null && r.Length > i && !string.IsNullOrEmpty(r[i]) ? r[i] : null;

		private static bool Match(string value, string restriction) => restriction == null || string.Equals(value, restriction, StringComparison.OrdinalIgnoreCase);

		internal static DataTable Get(JetConnection c, string collection, string[] restrictions)
		{
			string tableR = Restriction(restrictions, 2);
			var dt = new DataTable(collection);
			switch ((collection ?? "").ToUpperInvariant())
			{
				case "METADATACOLLECTIONS":
					dt.Columns.Add("CollectionName", typeof(string));
					dt.Columns.Add("NumberOfRestrictions", typeof(int));
					// Only three collections are offered, and any other name throws at default;
					// OleDbConnection also gives common ones such as DataTypes, Restrictions and
					// Indexes.
					dt.Rows.Add("Tables", 4);
					dt.Rows.Add("Columns", 4);
					dt.Rows.Add("Views", 3);
					break;
				case "TABLES":
				case "VIEWS":
					bool views = collection.Equals("Views", StringComparison.OrdinalIgnoreCase);
					// Only five columns; Jet's TABLES rowset also has TABLE_GUID, TABLE_PROPID,
					// DATE_CREATED and DATE_MODIFIED.
					foreach (string col in new[] { "TABLE_CATALOG", "TABLE_SCHEMA", "TABLE_NAME", views ? "VIEW_DEFINITION" : "TABLE_TYPE", "DESCRIPTION" })
						dt.Columns.Add(col, typeof(string));
					var queries = JetLinks.Read(c).Where(e => e.Type == JetLinks.TypeQuery).ToDictionary(e => e.Name, e => e.Sql, StringComparer.OrdinalIgnoreCase);
					foreach (var t in Tables(c))
						if (Match(t.Name, tableR) && (views ? t.Type == "VIEW" : Match(t.Type, Restriction(restrictions, 3))))
							dt.Rows.Add(null, null, t.Name, views ? (queries.TryGetValue(t.Name, out string sql) ? sql : null) : t.Type, null);
					break;
				case "COLUMNS":
					// The OLE DB COLUMNS rowset also has columns such as COLUMN_FLAGS and
					// NUMERIC_PRECISION, which are absent here.
					dt.Columns.Add("TABLE_CATALOG", typeof(string));
					dt.Columns.Add("TABLE_SCHEMA", typeof(string));
					dt.Columns.Add("TABLE_NAME", typeof(string));
					dt.Columns.Add("COLUMN_NAME", typeof(string));
					dt.Columns.Add("ORDINAL_POSITION", typeof(long));
					dt.Columns.Add("COLUMN_HASDEFAULT", typeof(bool));
					dt.Columns.Add("COLUMN_DEFAULT", typeof(string));
					dt.Columns.Add("IS_NULLABLE", typeof(bool));
					dt.Columns.Add("DATA_TYPE", typeof(int));
					dt.Columns.Add("CHARACTER_MAXIMUM_LENGTH", typeof(long));
					foreach (var t in Tables(c).Where(t => Match(t.Name, tableR) && t.Type != "PASS-THROUGH"))
						foreach (var col in Columns(c, t.Name).Where(x => Match(x.Name, Restriction(restrictions, 3))))
						{
							int code = TypeCode(col.DeclaredType, false);
							dt.Rows.Add(null, null, t.Name, col.Name, col.Ordinal, col.Default != null, col.Default?.Trim('\''), !col.NotNull && !col.PrimaryKey,
								code, code == 130 ? (object)(long)Length(col.DeclaredType) : DBNull.Value);
						}
					break;
				default:
					throw new ArgumentException($"The requested collection ({collection}) is not defined.");
			}
			return dt;
		}
	}
}
