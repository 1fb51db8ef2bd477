// Stand-in for the Jet OLE DB engine: command, parameters and transaction. The command text is rewritten
// from the Jet dialect (JetSqlRewriter) and run on SQLite.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace JetStandIn
{
	public sealed class JetCommand : DbCommand
	{
		private readonly JetParameterCollection parameters = new JetParameterCollection();

		public override string CommandText { get; set; } = "";
		public override int CommandTimeout { get; set; } = 30;
		public override CommandType CommandType { get; set; } = CommandType.Text;
		public override bool DesignTimeVisible { get; set; }
		public override UpdateRowSource UpdatedRowSource { get; set; } = UpdateRowSource.None;
		public new JetConnection Connection { get; set; }
		public new JetTransaction Transaction { get; set; }
		public new JetParameterCollection Parameters => parameters;

		protected override DbConnection DbConnection
		{
			get => Connection;
			set => Connection = (JetConnection)value;
		}

		protected override DbTransaction DbTransaction
		{
			get => Transaction;
			set => Transaction = (JetTransaction)value;
		}

		protected override DbParameterCollection DbParameterCollection => parameters;

		/// <summary>
		/// Does nothing, so a running command is never stopped; OleDbCommand asks the provider to
		/// cancel it.
		/// </summary>
		public override void Cancel() { }

		/// <summary>
		/// Does nothing and needs no open connection, unlike OleDbCommand.Prepare, which throws
		/// InvalidOperationException when the connection is closed.
		/// </summary>
		public override void Prepare() { }

		protected override DbParameter CreateDbParameter() => new JetParameter();

		private static readonly Regex CreateView = new Regex(@"^\s*CREATE\s+VIEW\s+(\[[^\]]+\]|\w+)\s+AS\s+(.*?)[\s;]*$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
		private static readonly Regex DropObject = new Regex(@"^\s*DROP\s+(TABLE|VIEW)\s+(\[[^\]]+\]|\w+)[\s;]*$", RegexOptions.IgnoreCase);

		/// <summary>
		/// The SQLite command for the text: stored queries (CREATE VIEW) and dropping links or queries go to JetLinks, the rest
		/// is rewritten. Parameters bind by name when every @name has a parameter of that name, else by
		/// position as OLE DB does.
		/// </summary>
		private SqliteCommand Build()
		{
			if (Connection == null || Connection.State != ConnectionState.Open)
				throw new InvalidOperationException("ExecuteReader requires an open and available Connection.");
			string text = CommandText ?? "";
			if (CommandType == CommandType.TableDirect)
				text = "SELECT * FROM [" + text + "]";
			var m = CreateView.Match(text);
			if (m.Success)
			{
				JetLinks.CreateQuery(Connection, m.Groups[1].Value.Trim('[', ']'), m.Groups[2].Value);
				return Connection.Inner.CreateCommand();
			}
			// As in Jet, dropping a linked table removes the link, not the table of the back end.
			m = DropObject.Match(text);
			if (m.Success && JetLinks.Remove(Connection, m.Groups[2].Value.Trim('[', ']')))
				return Connection.Inner.CreateCommand();

			var rw = new JetSqlRewriter(text, (t, c) => JetSchema.HasColumn(Connection, t, c), (t, c) => JetSchema.IsTextColumn(Connection, t, c));
			var given = parameters.Cast<JetParameter>().ToList();
			bool byName = rw.Parameters.All(p => p.StartsWith("@") && given.Any(g => SameName(g.ParameterName, p)));
			if (!byName && rw.Parameters.Count > given.Count)
				throw new InvalidOperationException("No value given for one or more required parameters.");
			string sql = rw.Rewrite(!byName);
			var cmd = Connection.Inner.CreateCommand();
			cmd.CommandTimeout = CommandTimeout;
			// There is no check that this is the connection's pending transaction; OleDbCommand
			// throws InvalidOperationException when the two differ or when the connection has one
			// and the command has none.
			cmd.Transaction = Transaction?.Inner;
			if (byName)
				foreach (var g in given)
					cmd.Parameters.Add(new SqliteParameter("@" + g.ParameterName.TrimStart('@', ':', '?'), g.SqliteValue()));
			else
				foreach (var g in given.Take(rw.Parameters.Count))
					cmd.Parameters.Add(new SqliteParameter { Value = g.SqliteValue() });
			cmd.CommandText = sql;
			return cmd;
		}

		private static bool SameName(string a, string b) => string.Equals(a?.TrimStart('@', ':', '?'), b.TrimStart('@'), StringComparison.OrdinalIgnoreCase);

		/// <summary>
		/// Runs the command. A link or query another connection added since this one opened is not known
		/// here yet: on "no such table" outside a transaction the links are read again and the command
		/// runs once more.
		/// </summary>
		private T Run<T>(Func<SqliteCommand, T> run, bool dispose = true)
		{
			for (int attempt = 0; ; attempt++)
			{
				var cmd = Build();
				try
				{
					T result = run(cmd);
					if (dispose)
						cmd.Dispose();
					return result;
				}
				catch (SqliteException e) when (attempt == 0 && Transaction == null && e.Message.Contains("no such table"))
				{
					cmd.Dispose();
					JetLinks.Refresh(Connection);
				}
				catch
				{
					cmd.Dispose();
					throw;
				}
			}
		}

		public override int ExecuteNonQuery() => Run(cmd => string.IsNullOrEmpty(cmd.CommandText) ? 0 : cmd.ExecuteNonQuery());

		public override object ExecuteScalar()
		{
			using (var r = ExecuteDbDataReader(CommandBehavior.Default))
				return r.Read() ? r.GetValue(0) : null;
		}

		protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) => Run(cmd =>
		{
			if (string.IsNullOrEmpty(cmd.CommandText))
				cmd.CommandText = "SELECT 1 WHERE 0";
			return new JetDataReader(cmd.ExecuteReader(behavior), cmd, behavior.HasFlag(CommandBehavior.CloseConnection) ? Connection : null);
		}, false);

		public new JetDataReader ExecuteReader() => (JetDataReader)ExecuteDbDataReader(CommandBehavior.Default);
	}

	public sealed class JetParameter : DbParameter
	{
		public override DbType DbType { get; set; } = DbType.Object;
		public override ParameterDirection Direction { get; set; } = ParameterDirection.Input;
		public override bool IsNullable { get; set; }
		public override string ParameterName { get; set; } = "";
		public override int Size { get; set; }
		public override string SourceColumn { get; set; } = "";
		public override bool SourceColumnNullMapping { get; set; }
		public override DataRowVersion SourceVersion { get; set; } = DataRowVersion.Current;
		public override object Value { get; set; }

		public override void ResetDbType() => DbType = DbType.Object;

		/// <summary>The value as SQLite stores it; Jet takes a missing value as Null.</summary>
		internal object SqliteValue()
		{
			object v = Value ?? DBNull.Value;
			if (v is Enum)
				return Convert.ToInt32(v);
			if (v is DateTime d)
				return d.ToString("yyyy-MM-dd HH:mm:ss.FFFFFFF", System.Globalization.CultureInfo.InvariantCulture);
			return v;
		}
	}

	public sealed class JetParameterCollection : DbParameterCollection
	{
		private readonly List<JetParameter> list = new List<JetParameter>();

		public override int Count => list.Count;
		public override object SyncRoot => list;

		public override int Add(object value)
		{
			list.Add((JetParameter)value);
			return list.Count - 1;
		}

		public override void AddRange(Array values)
		{
			foreach (object v in values)
				Add(v);
		}

		public override void Clear() => list.Clear();
		public override bool Contains(object value) => list.Contains((JetParameter)value);
		public override bool Contains(string value) => IndexOf(value) >= 0;
		public override void CopyTo(Array array, int index) => ((ICollection)list).CopyTo(array, index);
		public override IEnumerator GetEnumerator() => list.GetEnumerator();
		public override int IndexOf(object value) => list.IndexOf((JetParameter)value);
		public override int IndexOf(string parameterName) => list.FindIndex(p => string.Equals(p.ParameterName, parameterName, StringComparison.OrdinalIgnoreCase));
		public override void Insert(int index, object value) => list.Insert(index, (JetParameter)value);
		public override void Remove(object value) => list.Remove((JetParameter)value);
		public override void RemoveAt(int index) => list.RemoveAt(index);
		public override void RemoveAt(string parameterName) => list.RemoveAt(IndexOf(parameterName));
		protected override DbParameter GetParameter(int index) => list[index];
		/// <summary>
		/// An unknown name gives ArgumentOutOfRangeException from the list, where
		/// OleDbParameterCollection throws IndexOutOfRangeException.
		/// </summary>
		protected override DbParameter GetParameter(string parameterName) => list[IndexOf(parameterName)];
		protected override void SetParameter(int index, DbParameter value) => list[index] = (JetParameter)value;
		protected override void SetParameter(string parameterName, DbParameter value) => list[IndexOf(parameterName)] = (JetParameter)value;
	}

	public sealed class JetTransaction : DbTransaction
	{
		private readonly JetConnection connection;

		internal JetTransaction(JetConnection connection, SqliteTransaction inner)
		{
			this.connection = connection;
			Inner = inner;
		}

		internal SqliteTransaction Inner { get; }

		protected override DbConnection DbConnection => connection;

		public override IsolationLevel IsolationLevel => Inner.IsolationLevel;

		public override void Commit() => Live.Commit();

		public override void Rollback() => Live.Rollback();

		// As ADO.NET providers do, a completed transaction refuses with InvalidOperationException.
		private SqliteTransaction Live => Inner.Connection != null ? Inner : throw new InvalidOperationException("The transaction has completed; it is no longer usable.");

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				Inner.Dispose();
			base.Dispose(disposing);
		}
	}
}
