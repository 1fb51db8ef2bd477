// Stand-in for the ADODB COM library: only the members the program calls.
// Connection runs its SQL through the Jet stand-in provider (stubs/Jet) on SQLite files.
using System;
using System.Data;
using JetStandIn;

namespace ADODB
{
	public enum ConnectionStateEnum
	{
		adStateClosed = 0,
		adStateOpen = 1
	}

	public enum ExecuteOptionEnum
	{
		adAsyncFetchNonBlocking = 64,
		adExecuteNoRecords = 128
	}

	public class Connection
	{
		private JetConnection conn;
		private JetTransaction trans;

		public string ConnectionString { get; set; } = "";

		public int State => conn != null && conn.State == System.Data.ConnectionState.Open ? (int)ConnectionStateEnum.adStateOpen : (int)ConnectionStateEnum.adStateClosed;

		/// <summary>The open stand-in connection (used by the ADOX stand-in).</summary>
		internal JetConnection DbConnection => conn;

		/// <summary>
		/// UserID, Password and Options are ignored here, whereas ADO uses them to log on and to
		/// open asynchronously.
		/// </summary>
		public void Open(string ConnectionString = "", string UserID = "", string Password = "", int Options = -1)
		{
			if (State == (int)ConnectionStateEnum.adStateOpen)
				throw new InvalidOperationException("Operation is not allowed when the object is open.");
			if (!string.IsNullOrEmpty(ConnectionString))
				this.ConnectionString = ConnectionString;
			conn = new JetConnection(this.ConnectionString);
			conn.Open();
		}

		public void Close()
		{
			if (conn == null)
				throw new InvalidOperationException("Operation is not allowed when the object is closed.");
			trans = null;
			conn.Dispose();
			conn = null;
		}

		public Recordset Execute(string CommandText, out object RecordsAffected, int Options = -1)
		{
			if (conn == null)
				throw new InvalidOperationException("Operation is not allowed when the object is closed.");
			using (var cmd = conn.CreateCommand())
			{
				cmd.CommandText = CommandText;
				cmd.Transaction = trans;
				if ((Options & (int)ExecuteOptionEnum.adExecuteNoRecords) != 0)
				{
					RecordsAffected = cmd.ExecuteNonQuery();
					return null;
				}
				var table = new DataTable();
				using (var reader = cmd.ExecuteReader())
				{
					table.Load(reader);
					RecordsAffected = reader.RecordsAffected;
				}
				return new Recordset(table);
			}
		}

		public int BeginTrans()
		{
			if (conn == null)
				throw new InvalidOperationException("Operation is not allowed when the object is closed.");
			if (trans != null)
				throw new InvalidOperationException("Only one transaction is supported.");
			trans = conn.BeginTransaction();
			return 1;
		}

		public void CommitTrans()
		{
			if (trans == null)
				throw new InvalidOperationException("No transaction is active.");
			trans.Commit();
			trans = null;
		}

		public void RollbackTrans()
		{
			if (trans == null)
				throw new InvalidOperationException("No transaction is active.");
			trans.Rollback();
			trans = null;
		}
	}

	/// <summary>The rows a query returned, positioned on the first one.</summary>
	public class Recordset
	{
		private readonly DataTable table;

		internal Recordset(DataTable table)
		{
			this.table = table;
			Fields = new Fields(this);
		}

		public bool EOF => table.Rows.Count == 0;

		public Fields Fields { get; }

		internal DataTable Table => table;

		/// <summary>
		/// This is always the first row, with no MoveNext, unlike an ADO Recordset, whose cursor
		/// moves through the rows.
		/// </summary>
		internal DataRow Current => EOF ? throw new InvalidOperationException("Either BOF or EOF is True, or the current record has been deleted.") : table.Rows[0];
	}

	public class Fields
	{
		private readonly Recordset rs;

		internal Fields(Recordset rs)
		{
			this.rs = rs;
		}

		public Field this[object Index] => new Field(rs, Index is string s ? rs.Table.Columns[s] : rs.Table.Columns[Convert.ToInt32(Index)]);
	}

	public class Field
	{
		private readonly Recordset rs;
		private readonly DataColumn col;

		internal Field(Recordset rs, DataColumn col)
		{
			this.rs = rs;
			this.col = col ?? throw new IndexOutOfRangeException("Item cannot be found in the collection.");
		}

		public object Value => rs.Current[col];
	}
}
