// Stand-in for the Jet OLE DB engine: the connection. "Data Source" names the database file (an SQLite
// file); Windows paths are mapped to the local file. Linked tables of the file are resolved on Open
// (see JetLinks).
using System;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Linq;
using Mono.Data.Sqlite;

namespace JetStandIn
{
	public sealed class JetConnection : DbConnection
	{
		private string connectionString = "";
		private SqliteConnection inner;

		static JetConnection()
		{
			JetFunctions.Register();
		}

		public JetConnection() { }

		public JetConnection(string connectionString)
		{
			ConnectionString = connectionString;
		}

		public override string ConnectionString
		{
			get => connectionString;
			set
			{
				if (inner != null)
					throw new InvalidOperationException("The connection is open.");
				connectionString = value ?? "";
			}
		}

		public override string Database => "";

		public override string DataSource
		{
			get
			{
				var csb = new DbConnectionStringBuilder { ConnectionString = connectionString };
				return csb.TryGetValue("Data Source", out object ds) ? Convert.ToString(ds) : "";
			}
		}

		/// <summary>Local path of the database file.</summary>
		public string FilePath => JetPath.Resolve(DataSource);

		public override string ServerVersion => "04.00.0000";

		public override ConnectionState State => inner != null ? ConnectionState.Open : ConnectionState.Closed;

		internal SqliteConnection Inner => inner ?? throw new InvalidOperationException("The connection is not open.");

		protected override DbProviderFactory DbProviderFactory => JetFactory.Instance;

		public override void Open()
		{
			if (inner != null)
				throw new InvalidOperationException("The connection is already open.");
			string path = FilePath;
			if (string.IsNullOrEmpty(path) || !File.Exists(path))
				throw new FileNotFoundException($"Could not find file '{DataSource}'.", DataSource);
			inner = OpenFile(path, true);
			JetLinks.Attach(this);
		}

		internal static SqliteConnection OpenFile(string path, bool failIfMissing)
		{
			// Write-ahead log: readers and one writer of the same file work side by side, as Jet's page
			// locks allowed (the mode is kept in the file; Mono.Data.Sqlite would reset it on every open).
			var csb = new SqliteConnectionStringBuilder { DataSource = path, FailIfMissing = failIfMissing, DefaultTimeout = 30 };
			var c = new SqliteConnection(csb.ConnectionString + ";Journal Mode=WAL");
			c.Open();
			return c;
		}

		public override void Close()
		{
			inner?.Dispose();
			inner = null;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				Close();
			base.Dispose(disposing);
		}

		public override void ChangeDatabase(string databaseName) => throw new NotSupportedException();

		protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel) => new JetTransaction(this, Inner.BeginTransaction());

		public new JetTransaction BeginTransaction() => (JetTransaction)BeginDbTransaction(IsolationLevel.Unspecified);

		protected override DbCommand CreateDbCommand() => new JetCommand { Connection = this };

		public new JetCommand CreateCommand() => (JetCommand)CreateDbCommand();

		public override DataTable GetSchema() => GetSchema("MetaDataCollections");

		public override DataTable GetSchema(string collectionName) => GetSchema(collectionName, null);

		public override DataTable GetSchema(string collectionName, string[] restrictionValues) => JetSchema.Get(this, collectionName, restrictionValues);
	}

	/// <summary>Maps the Windows paths the program writes (C:\dir\file.mdb, dir\file.mdb) to a local file.</summary>
	public static class JetPath
	{
		public static string Resolve(string path)
		{
			if (string.IsNullOrEmpty(path))
				return path;
			path = path.Trim().Trim('"').Replace('\\', '/');
			if (path.Length >= 2 && path[1] == ':' && char.IsLetter(path[0]))
				path = path.Substring(2);
			while (path.Contains("//"))
				path = path.Replace("//", "/");
			if (File.Exists(path) || Directory.Exists(path))
				return path;
			// Find each part ignoring case, as the Windows file system does.
			string dir = path.StartsWith("/") ? "/" : ".";
			foreach (string part in path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
			{
				string next = Path.Combine(dir, part);
				if (!File.Exists(next) && !Directory.Exists(next) && Directory.Exists(dir))
				{
					string found = Directory.EnumerateFileSystemEntries(dir)
						.FirstOrDefault(e => string.Equals(Path.GetFileName(e), part, StringComparison.OrdinalIgnoreCase));
					if (found == null)
						return path;
					next = found;
				}
				dir = next;
			}
			return dir;
		}
	}
}
