// Stand-in for the ADOX COM library (ADO Extensions for DDL and security): only the members the program
// calls, working on the same SQLite database files as the Jet stand-in (stubs/Jet). Linked tables are
// kept the way that stand-in keeps them (JetLinks).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using JetStandIn;
using Mono.Data.Sqlite;

namespace ADOX
{
	public enum DataTypeEnum
	{
		adEmpty = 0, adSmallInt = 2, adInteger = 3, adSingle = 4, adDouble = 5, adCurrency = 6, adDate = 7,
		adBoolean = 11, adUnsignedTinyInt = 17, adGUID = 72, adBinary = 128, adWChar = 130, adNumeric = 131,
		adVarWChar = 202, adLongVarWChar = 203, adLongVarBinary = 205
	}

	public enum KeyTypeEnum
	{
		adKeyPrimary = 1,
		adKeyForeign = 2,
		adKeyUnique = 3
	}

	public enum RuleEnum
	{
		adRINone = 0,
		adRICascade = 1,
		adRISetNull = 2,
		adRISetDefault = 3
	}

	public class Catalog
	{
		private JetConnection connection;

		/// <summary>Takes an open ADODB.Connection or a connection string (then opens its own connection).</summary>
		public void let_ActiveConnection(object pVal)
		{
			if (pVal is ADODB.Connection ado)
				connection = ado.DbConnection ?? throw new InvalidOperationException("Operation is not allowed when the object is closed.");
			else
			{
				connection = new JetConnection(Convert.ToString(pVal));
				connection.Open();
			}
		}

		/// <summary>Creates a new, empty database file; fails if the file exists.</summary>
		public object Create(string ConnectString)
		{
			var probe = new JetConnection(ConnectString);
			string path = JetPath.Resolve(probe.DataSource);
			if (File.Exists(path))
				throw new IOException("Database already exists.");
			JetConnection.OpenFile(path, false).Dispose();
			let_ActiveConnection(ConnectString);
			return connection;
		}

		internal JetConnection Connection => connection ?? throw new InvalidOperationException("The catalog has no active connection.");

		public Tables Tables => new Tables(this);
	}

	public class Tables : IEnumerable
	{
		private readonly Catalog catalog;
		private readonly List<Table> items;

		internal Tables(Catalog catalog)
		{
			this.catalog = catalog;
			items = JetSchema.Tables(catalog.Connection).Select(t => new Table(catalog, t)).ToList();
		}

		public int Count => items.Count;

		public Table this[object Item] => Item is string name
			? items.FirstOrDefault(t => t.Name.Equals(name, StringComparison.OrdinalIgnoreCase)) ?? throw new IndexOutOfRangeException("Item cannot be found in the collection corresponding to the requested name or ordinal.")
			: items[Convert.ToInt32(Item)];

		public IEnumerator GetEnumerator() => items.GetEnumerator();

		/// <summary>Appends a table; one with "Jet OLEDB:Create Link" = true becomes a linked table.</summary>
		public void Append(object Item)
		{
			var t = (Table)Item;
			// Only a table whose Create Link property is true can be appended here, unlike ADOX,
			// which also creates local tables from a Table and its Columns.
			if (!(t.Properties.Find(LinkProps.CreateLink)?.Value is bool link && link))
				throw new NotSupportedException("Only linked tables can be appended.");
			JetLinks.AddLink(catalog.Connection, t.Name, Convert.ToString(t.Properties.Find(LinkProps.LinkDatasource)?.Value),
				Convert.ToString(t.Properties.Find(LinkProps.RemoteTableName)?.Value), Convert.ToString(t.Properties.Find(LinkProps.LinkProviderString)?.Value));
		}

		/// <summary>Deletes a linked table, a query or a table.</summary>
		public void Delete(object Item)
		{
			string name = Item is string s ? s : this[Item].Name;
			var t = this[name];
			if (!JetLinks.Remove(catalog.Connection, name))
				using (var cmd = catalog.Connection.CreateCommand())
				{
					cmd.CommandText = $"DROP {(t.Type == "VIEW" ? "VIEW" : "TABLE")} [{name}]";
					cmd.ExecuteNonQuery();
				}
		}
	}

	/// <summary>Names of the provider properties of a table.</summary>
	internal static class LinkProps
	{
		internal const string CreateLink = "Jet OLEDB:Create Link", LinkDatasource = "Jet OLEDB:Link Datasource",
			LinkProviderString = "Jet OLEDB:Link Provider String", RemoteTableName = "Jet OLEDB:Remote Table Name",
			CacheLinkNamePassword = "Jet OLEDB:Cache Link Name/Password";
	}

	public class Table
	{
		private Catalog parent;
		private readonly string type;
		private Properties properties = new Properties();

		public Table() { }

		internal Table(Catalog catalog, JetSchema.TableInfo info)
		{
			Name = info.Name;
			type = info.Type;
			ParentCatalog = catalog;
			bool link = info.Type == "LINK" || info.Type == "PASS-THROUGH";
			properties[LinkProps.CreateLink].Value = link;
			properties[LinkProps.LinkDatasource].Value = info.LinkDatasource;
			properties[LinkProps.LinkProviderString].Value = info.LinkProviderString;
			properties[LinkProps.RemoteTableName].Value = info.RemoteTableName;
		}

		public string Name { get; set; }

		/// <summary>TABLE, SYSTEM TABLE, VIEW, LINK or PASS-THROUGH.</summary>
		public string Type => type ?? "TABLE";

		/// <summary>Binding the table to a catalog makes the provider's properties available.</summary>
		public Catalog ParentCatalog
		{
			get => parent;
			set
			{
				parent = value;
				foreach (var (name, v) in new (string, object)[] { (LinkProps.CreateLink, false), (LinkProps.LinkDatasource, ""), (LinkProps.LinkProviderString, ""), (LinkProps.RemoteTableName, ""), (LinkProps.CacheLinkNamePassword, false) })
					if (properties.Find(name) == null)
						properties.Add(new Property(name, v is bool ? DataTypeEnum.adBoolean : DataTypeEnum.adVarWChar, v));
			}
		}

		public Properties Properties => properties;

		public Columns Columns => new Columns(parent == null ? new List<Column>() :
			JetSchema.Columns(parent.Connection, Name).Select(c => new Column(parent.Connection, Name, c, null)));

		/// <summary>Primary key, unique indexes and foreign keys of a local table.</summary>
		public Keys Keys
		{
			get
			{
				var keys = new List<Key>();
				if (parent == null || Type != "TABLE")
					return new Keys(keys);
				var conn = parent.Connection;
				var cols = JetSchema.Columns(conn, Name);
				var pk = cols.Where(c => c.PrimaryKey).Select(c => new Column(conn, Name, c, null)).ToList();
				if (pk.Count > 0)
					keys.Add(new Key("PrimaryKey", KeyTypeEnum.adKeyPrimary, "", pk, RuleEnum.adRINone, RuleEnum.adRINone));
				foreach (var idx in Query(conn, $"PRAGMA index_list([{Name}])").Where(r => Convert.ToInt32(r["unique"]) != 0 && Convert.ToString(r["origin"]) == "u"))
				{
					var names = Query(conn, $"PRAGMA index_info([{idx["name"]}])").Select(r => Convert.ToString(r["name"]));
					keys.Add(new Key(Convert.ToString(idx["name"]), KeyTypeEnum.adKeyUnique, "",
						names.Select(n => new Column(conn, Name, cols.First(c => c.Name == n), null)).ToList(), RuleEnum.adRINone, RuleEnum.adRINone));
				}
				foreach (var fk in Query(conn, $"PRAGMA foreign_key_list([{Name}])").GroupBy(r => Convert.ToInt32(r["id"])))
				{
					var first = fk.First();
					keys.Add(new Key($"{first["table"]}{Name}", KeyTypeEnum.adKeyForeign, Convert.ToString(first["table"]),
						fk.Select(r => new Column(conn, Name, cols.First(c => c.Name.Equals(Convert.ToString(r["from"]), StringComparison.OrdinalIgnoreCase)), Convert.ToString(r["to"]))).ToList(),
						Rule(first["on_update"]), Rule(first["on_delete"])));
				}
				return new Keys(keys);
			}
		}

		private static RuleEnum Rule(object action)
		{
			switch (Convert.ToString(action).ToUpperInvariant())
			{
				case "CASCADE": return RuleEnum.adRICascade;
				case "SET NULL": return RuleEnum.adRISetNull;
				case "SET DEFAULT": return RuleEnum.adRISetDefault;
				default: return RuleEnum.adRINone;
			}
		}

		internal static List<Dictionary<string, object>> Query(JetConnection conn, string sql)
		{
			var rows = new List<Dictionary<string, object>>();
			using (var cmd = new SqliteCommand(sql, conn.Inner))
			using (var r = cmd.ExecuteReader())
				while (r.Read())
				{
					var row = new Dictionary<string, object>();
					for (int i = 0; i < r.FieldCount; i++)
						row[r.GetName(i)] = r.GetValue(i);
					rows.Add(row);
				}
			return rows;
		}
	}

	public class Column
	{
		internal Column(JetConnection conn, string table, JetSchema.ColumnInfo info, string relatedColumn)
		{
			Name = info.Name;
			Type = (DataTypeEnum)JetSchema.TypeCode(info.DeclaredType, true);
			RelatedColumn = relatedColumn ?? "";
			// An INTEGER PRIMARY KEY is SQLite's row id: it counts up as Jet's AutoNumber does.
			bool auto = info.PrimaryKey && info.DeclaredType.Equals("INTEGER", StringComparison.OrdinalIgnoreCase);
			int seed = 1;
			if (auto)
				seed = Convert.ToInt32(Table.Query(conn, $"SELECT COALESCE(MAX([{info.Name}]), 0) + 1 AS s FROM [{table}]")[0]["s"]);
			Properties.Add(new Property("Autoincrement", DataTypeEnum.adBoolean, auto));
			Properties.Add(new Property("Seed", DataTypeEnum.adInteger, seed));
			// Increment is always 1 in this stub, whereas ADOX reads the column's own increment,
			// which Jet allows to differ from 1.
			Properties.Add(new Property("Increment", DataTypeEnum.adInteger, 1));
			Properties.Add(new Property("Nullable", DataTypeEnum.adBoolean, !info.NotNull && !info.PrimaryKey));
		}

		public string Name { get; }

		public DataTypeEnum Type { get; }

		public string RelatedColumn { get; }

		public Properties Properties { get; } = new Properties();
	}

	public class Columns : IEnumerable
	{
		private readonly List<Column> items;

		internal Columns(IEnumerable<Column> items)
		{
			this.items = items.ToList();
		}

		public int Count => items.Count;

		public IEnumerator GetEnumerator() => items.GetEnumerator();
	}

	public class Key
	{
		internal Key(string name, KeyTypeEnum type, string relatedTable, List<Column> columns, RuleEnum updateRule, RuleEnum deleteRule)
		{
			Name = name;
			Type = type;
			RelatedTable = relatedTable;
			Columns = new Columns(columns);
			UpdateRule = updateRule;
			DeleteRule = deleteRule;
		}

		public string Name { get; }
		public KeyTypeEnum Type { get; }
		public string RelatedTable { get; }
		public Columns Columns { get; }
		public RuleEnum UpdateRule { get; }
		public RuleEnum DeleteRule { get; }
	}

	public class Keys : IEnumerable
	{
		private readonly List<Key> items;

		internal Keys(List<Key> items)
		{
			this.items = items;
		}

		public int Count => items.Count;

		public IEnumerator GetEnumerator() => items.GetEnumerator();
	}

	public class Property
	{
		internal Property(string name, DataTypeEnum type, object value)
		{
			Name = name;
			Type = type;
			Value = value;
		}

		public string Name { get; }
		public DataTypeEnum Type { get; }
		public object Value { get; set; }
	}

	public class Properties : IEnumerable
	{
		private readonly List<Property> items = new List<Property>();

		public int Count => items.Count;

		public Property this[object Item] => Item is string name
			? Find(name) ?? throw new IndexOutOfRangeException("Item cannot be found in the collection corresponding to the requested name or ordinal.")
			: items[Convert.ToInt32(Item)];

		internal Property Find(string name) => items.FirstOrDefault(p => p.Name.Equals(name, StringComparison.OrdinalIgnoreCase));

		internal void Add(Property p) => items.Add(p);

		public IEnumerator GetEnumerator() => items.GetEnumerator();
	}
}
