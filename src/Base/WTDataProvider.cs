using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using GalviDex.Base.Data.ADO;

namespace GalviDex.Base
{
	/// <summary>
	/// Access to one database (an Access/Jet file or an SQL Server database) through ADO.NET.
	/// Subclasses name the provider factory and build the connection string; everything else
	/// (commands, parameters, tables, scalars, schema, links) is shared here.
	/// </summary>
	/// <remarks>
	/// The provider may hold one shared connection (<see cref="OpenConnection"/>); while it is open,
	/// every call without an explicit connection runs on it, one call at a time under the provider's
	/// lock (<see cref="GetLock"/>). Otherwise each call opens and closes a connection of its own.
	/// </remarks>
	public abstract class WTDataProvider : ConnectionData
	{
		private static readonly Logger log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		/// <summary>OLE DB provider of the Access (Jet) engine, as written in connection strings.</summary>
		public const string CONN_OLEDB_PROVIDER_TOKEN = "Microsoft.Jet.OLEDB.4.0";

		/// <summary>Schema collections read by <see cref="GetSchema"/>.</summary>
		public enum DbSchemaTarget { Tables, Columns }

		private readonly object syncRoot = new object();

		/// <summary>Column schema per table, read once for building command parameters.</summary>
		private readonly ConcurrentDictionary<string, DataTable> columnsSchemaCache =
			new ConcurrentDictionary<string, DataTable>(StringComparer.OrdinalIgnoreCase);

		/// <summary>The ADO.NET provider the connections, commands and parameters come from.</summary>
		protected abstract DbProviderFactory Factory { get; }

		/// <summary>Connection string of the database this provider points at.</summary>
		protected abstract string GetConnectionString();

		#region Instances
		/// <summary>The application's provider (<see cref="DrabeRel.WTDP"/>).</summary>
		public static WTDataProvider WTDP => DrabeRel.WTDP;

		/// <summary>The application's provider (<see cref="DrabeRel.WTDP"/>); null before the start has set it.</summary>
		public static WTDataProvider GetDefaultInstance() => DrabeRel.WTDP;

		/// <summary>
		/// Returns a provider for a data source: an SQL Server connection string (SqlClient, OLE DB or
		/// ODBC "DRIVER=SQL Server;...") gives a <see cref="WTMSSQLDataProvider"/>; a file path or a Jet
		/// OLE DB connection string gives a <see cref="WTOleDbDataProvider"/>.
		/// </summary>
		public static WTDataProvider GetInstance(string datasource, string sysDBPath = null, string userId = "", string password = "", bool useIntegratedSecurity = false)
		{
			var gds = new GenericDataSource(datasource);
			if (gds.IsSQL || gds.ConnectionType == ConnectionTypes.OleDb && gds.Provider.IndexOf("SQL", StringComparison.OrdinalIgnoreCase) >= 0)
				return new WTMSSQLDataProvider(datasource, userId, password, useIntegratedSecurity);
			return new WTOleDbDataProvider(gds.Datasource, string.IsNullOrEmpty(sysDBPath) ? gds.SystemDb : sysDBPath, userId, password);
		}

		/// <summary>
		/// Returns a provider opened on the database that the linked table <paramref name="linkName"/>
		/// of this database points at, with this provider's credentials (and workgroup file, unless
		/// <paramref name="sysDBPath"/> names another).
		/// </summary>
		public WTDataProvider GetInstanceForLink(string linkName, string sysDBPath = null)
		{
			string source = getLinkSource(linkName);
			if (string.IsNullOrEmpty(source))
				throw new WTDataProviderException($"'{linkName}' is not a linked table of {this}");
			return GetInstance(source, sysDBPath ?? (this as WTOleDbDataProvider)?.SysDBPath, UserId, Password, UseIntegratedSecurity);
		}

		/// <summary>
		/// The data source (file path or connection string) that the linked table
		/// <paramref name="linkName"/> points at, or null when it is no linked table. Only Access
		/// databases have linked tables.
		/// </summary>
		public virtual string getLinkSource(string linkName) => null;
		#endregion

		#region Server
		/// <summary>The database file, or the server, this provider points at.</summary>
		public virtual string ServerPath => Datasource;

		/// <summary>Whether the database can be reached.</summary>
		public abstract bool ServerExists { get; }

		/// <summary>Size of the database in bytes.</summary>
		public abstract long DBSize { get; }

		/// <summary>Version of the database as written in its table WTData (MainVersion.Version).</summary>
		public Version Version
		{
			get
			{
				using (DataTable dt = FillDataTable("SELECT MainVersion, Version FROM WTData"))
				{
					if (dt.IsEmpty())
						throw new WTRecordNotFoundException($"No version is found in WTData of {this}");
					return new Version(dt.FValue<int>("MainVersion"), dt.FValue<int>("Version"));
				}
			}
		}

		/// <summary>
		/// Waits until the linked table yields data, which takes a while after the links of an Access
		/// database have been changed; gives up after <see cref="WTADOExtensions.MdbSyncTimeout"/> ms.
		/// </summary>
		public void WaitForDataFromLinkedTable(string linkName)
		{
			Exception lastError = null;
			for (var sw = Stopwatch.StartNew(); ; Thread.Sleep(500))
			{
				try
				{
					if (ScalarExists($"SELECT TOP 1 1 FROM [{linkName}]"))
						return;
				}
				catch (DbException e)
				{
					lastError = e;
				}
				if (sw.ElapsedMilliseconds >= WTADOExtensions.MdbSyncTimeout)
					throw new WTDataNotReadyException($"No data from linked table '{linkName}' of {this}", lastError);
				log.Debug("Waiting for data from linked table '{0}'", linkName);
			}
		}

		/// <summary>The query provider of this database's SQL dialect.</summary>
		public WTGenericQueryProvider GetQuery => WTGenericQueryProvider.GetInstance(this);
		#endregion

		#region Connections and locks
		/// <summary>The shared connection, opened by <see cref="OpenConnection"/>; null while there is none.</summary>
		public DbConnection WTConnection { get; private set; }

		public bool IsConnectionActive => WTConnection != null && WTConnection.State == ConnectionState.Open;

		/// <summary>Opens the shared connection unless it is open already.</summary>
		public void OpenConnection()
		{
			lock (syncRoot)
			{
				if (!IsConnectionActive)
				{
					WTConnection?.Dispose();
					WTConnection = CreateOpenConnection();
				}
			}
		}

		/// <summary>Closes the shared connection; later calls open connections of their own.</summary>
		public void CloseConnection()
		{
			lock (syncRoot)
			{
				WTConnection?.Dispose();
				WTConnection = null;
			}
		}

		/// <summary>
		/// Returns an open connection: the shared one when it is open, unless
		/// <paramref name="newConnection"/> asks for one of its own. Give it back with
		/// <see cref="ReleaseConnection"/>.
		/// </summary>
		public DbConnection GetConnection(bool newConnection = false)
		{
			return !newConnection && IsConnectionActive ? WTConnection : CreateOpenConnection();
		}

		/// <summary>Closes a connection got from <see cref="GetConnection"/>; the shared one stays open.</summary>
		public void ReleaseConnection(DbConnection conn)
		{
			if (conn != null && conn != WTConnection)
				conn.Dispose();
		}

		/// <summary>
		/// Takes the provider's lock until the result is disposed; the same thread may take it again.
		/// Calls on the shared connection take it too, so a transaction under the lock is not mixed
		/// with other threads' commands.
		/// </summary>
		public IDisposable GetLock()
		{
			Monitor.Enter(syncRoot);
			return new LockHolder(syncRoot);
		}

		private sealed class LockHolder : IDisposable
		{
			private object lockObject;

			public LockHolder(object lockObject) { this.lockObject = lockObject; }

			public void Dispose()
			{
				object o = Interlocked.Exchange(ref lockObject, null);
				if (o != null)
					Monitor.Exit(o);
			}
		}

		protected DbConnection CreateOpenConnection()
		{
			DbConnection conn = Factory.CreateConnection();
			conn.ConnectionString = GetConnectionString();
			try
			{
				conn.Open();
			}
			catch
			{
				conn.Dispose();
				throw;
			}
			return conn;
		}

		/// <summary>
		/// Runs <paramref name="action"/> with the command on <paramref name="conn"/>, else on the
		/// shared connection (under the lock), else on a connection opened for this call alone.
		/// </summary>
		private T Run<T>(DbCommand cmd, DbConnection conn, DbTransaction trans, Func<DbCommand, T> action)
		{
			bool own = conn == null && !IsConnectionActive;
			DbConnection c = conn ?? (own ? CreateOpenConnection() : WTConnection);
			bool shared = c == WTConnection;
			if (shared)
				Monitor.Enter(syncRoot);
			try
			{
				cmd.Connection = c;
				cmd.Transaction = trans;
				PrepareCommand(cmd);
				return action(cmd);
			}
			finally
			{
				cmd.Transaction = null;
				if (shared)
					Monitor.Exit(syncRoot);
				if (own)
					c.Dispose();
			}
		}

		/// <summary>Adjusts parameter values to what the engine takes, just before a command runs.</summary>
		protected virtual void PrepareCommand(DbCommand cmd) { }
		#endregion

		#region Commands and parameters
		/// <summary>
		/// Creates a command; <paramref name="sqlParamNames"/> and <paramref name="paramValues"/> give its
		/// parameters in the order they appear in the text.
		/// </summary>
		public DbCommand GetCommand(string cmdText, string[] sqlParamNames = null, object[] paramValues = null)
		{
			DbCommand cmd = Factory.CreateCommand();
			cmd.CommandText = cmdText;
			for (int i = 0; sqlParamNames != null && i < sqlParamNames.Length; i++)
				cmd.Parameters.Add(GetDbParameter(sqlParamNames[i], paramValues?[i]));
			return cmd;
		}

		/// <summary>A parameter with a value; null is passed as DBNull, an enum as its number.</summary>
		public DbParameter GetDbParameter(string name, object value)
		{
			if (value is DateTime dt)
				return GetDbParameterOfDateTime(name, dt);
			DbParameter p = Factory.CreateParameter();
			p.ParameterName = name;
			p.Value = value is Enum ? Convert.ChangeType(value, Enum.GetUnderlyingType(value.GetType())) : value ?? DBNull.Value;
			return p;
		}

		/// <summary>A typed parameter without a value, bound to <paramref name="sourceColumn"/>.</summary>
		public DbParameter GetDbParameter(string name, DbType type, int size, string sourceColumn)
		{
			DbParameter p = Factory.CreateParameter();
			p.ParameterName = name;
			p.DbType = type;
			if (size > 0)
				p.Size = size;
			p.SourceColumn = sourceColumn;
			return p;
		}

		public DbParameter GetDbParameterOfDateTime(string name, DateTime value)
		{
			DbParameter p = Factory.CreateParameter();
			p.ParameterName = name;
			p.DbType = DbType.DateTime;
			p.Value = value;
			return p;
		}

		/// <summary>
		/// Replaces the parameters of <paramref name="cmd"/> by one per field, named as
		/// <see cref="WTDataBoundMetaDescriptor.FieldNameToParamName"/> gives and typed as the column of
		/// <paramref name="tableName"/> is.
		/// </summary>
		public void AddCommandParameters(DbCommand cmd, string tableName, string[] fieldNames)
		{
			DataTable columns = columnsSchemaCache.GetOrAdd(DBMetaConfigReader.UnwrapFName(tableName),
				t => GetSchema(DbSchemaTarget.Columns, t));
			cmd.Parameters.Clear();
			foreach (string fieldName in fieldNames)
			{
				DbParameter p = cmd.CreateParameter();
				p.ParameterName = WTDataBoundMetaDescriptor.FieldNameToParamName(fieldName);
				p.SourceColumn = fieldName;
				DataRow col = columns.AsEnumerable().FirstOrDefault(r =>
					string.Equals(r["COLUMN_NAME"] as string, fieldName, StringComparison.OrdinalIgnoreCase));
				if (col != null)
					p.DbType = GetFieldTypeByProviderDbType(col["DATA_TYPE"]);
				cmd.Parameters.Add(p);
			}
		}

		/// <summary>
		/// Returns the insert command to execute: the command itself where the engine takes the values
		/// of every column as given.
		/// </summary>
		public virtual DbCommand WrapInsertCommand(DbCommand insertCommand) => insertCommand;
		#endregion

		#region Execution
		public int ExecuteNonQuery(DbCommand cmd, DbConnection conn = null, DbTransaction trans = null, bool commitTransaction = false)
		{
			log.Debug("Executing '{0}'", cmd.CommandText);
			int affected = Run(cmd, conn, trans, c => c.ExecuteNonQuery());
			if (commitTransaction)
				trans?.Commit();
			return affected;
		}

		public int ExecuteNonQuery(string cmdText, string[] sqlParamNames = null, object[] paramValues = null, DbConnection conn = null, DbTransaction trans = null, bool commitTransaction = false)
		{
			using (DbCommand cmd = GetCommand(cmdText, sqlParamNames, paramValues))
				return ExecuteNonQuery(cmd, conn, trans, commitTransaction);
		}

		/// <summary>With <paramref name="useTransaction"/>, runs the statement in a transaction of its own.</summary>
		public int ExecuteNonQuery(string cmdText, string[] sqlParamNames, object[] paramValues, bool useTransaction)
		{
			if (!useTransaction)
				return ExecuteNonQuery(cmdText, sqlParamNames, paramValues);
			using (GetLock())
			{
				DbConnection conn = GetConnection(true);
				DbTransaction trans = conn.BeginTransaction();
				try
				{
					return ExecuteNonQuery(cmdText, sqlParamNames, paramValues, conn, trans, true);
				}
				catch
				{
					try { trans.Rollback(); } catch (InvalidOperationException) { }
					throw;
				}
				finally
				{
					ReleaseConnection(conn);
				}
			}
		}

		/// <summary>First column of the first row; null when there is no row.</summary>
		public object ExecuteScalar(DbCommand cmd, DbConnection conn = null, DbTransaction trans = null, bool commitTransaction = false)
		{
			object value = Run(cmd, conn, trans, c => c.ExecuteScalar());
			if (commitTransaction)
				trans?.Commit();
			return value;
		}

		public object ExecuteScalar(string cmdText, string[] sqlParamNames = null, object[] paramValues = null)
		{
			using (DbCommand cmd = GetCommand(cmdText, sqlParamNames, paramValues))
				return ExecuteScalar(cmd);
		}

		public DataTable FillDataTable(DbCommand cmd, DbConnection conn = null)
		{
			return Run(cmd, conn, null, c =>
			{
				using (DbDataAdapter da = Factory.CreateDataAdapter())
				{
					da.SelectCommand = c;
					var dt = new DataTable();
					da.Fill(dt);
					return dt;
				}
			});
		}

		public DataTable FillDataTable(string cmdText, string[] sqlParamNames = null, object[] paramValues = null, DbConnection conn = null)
		{
			using (DbCommand cmd = GetCommand(cmdText, sqlParamNames, paramValues))
				return FillDataTable(cmd, conn);
		}

		/// <summary>The scalar as <typeparamref name="T"/>; <paramref name="defaultValue"/> when there is no row or it is NULL.</summary>
		public T GetScalar<T>(string cmdText, T defaultValue = default(T))
		{
			return GetScalar(cmdText, null, null, defaultValue);
		}

		public T GetScalar<T>(string cmdText, string[] sqlParamNames, object[] paramValues, T defaultValue = default(T))
		{
			object value = ExecuteScalar(cmdText, sqlParamNames, paramValues);
			return value == null || value is DBNull ? defaultValue : DataExtensions.ToFieldType<T>(value);
		}

		/// <summary>False when there is no row or the scalar is NULL.</summary>
		public bool TryGetScalar<T>(string cmdText, out T value)
		{
			object scalar = ExecuteScalar(cmdText);
			bool found = scalar != null && !(scalar is DBNull);
			value = found ? DataExtensions.ToFieldType<T>(scalar) : default(T);
			return found;
		}

		/// <summary>Whether the query yields a row whose first column is not NULL.</summary>
		public bool ScalarExists(string cmdText, string[] sqlParamNames = null, object[] paramValues = null)
		{
			object value = ExecuteScalar(cmdText, sqlParamNames, paramValues);
			return value != null && !(value is DBNull);
		}

		/// <summary>The first three columns of the first row; defaults when there is no row.</summary>
		public (T1, T2, T3) GetValues<T1, T2, T3>(string cmdText)
		{
			using (DataTable dt = FillDataTable(cmdText))
			{
				if (dt.IsEmpty())
					return (default(T1), default(T2), default(T3));
				DataRow dr = dt.Rows[0];
				return (dr.FValue<T1>(0), dr.FValue<T2>(1), dr.FValue<T3>(2));
			}
		}

		/// <summary>Whether a row of <paramref name="inTable"/> refers to <paramref name="value"/> by <paramref name="byField"/>.</summary>
		public bool HasReferences(string inTable, string byField, long value)
		{
			return ScalarExists($"SELECT TOP 1 1 FROM {inTable} WHERE {byField}=@value", new[] { "@value" }, new object[] { value });
		}

		/// <summary>
		/// The values of <paramref name="displayedValueFieldName"/> of the rows of
		/// <paramref name="fromClause"/> that refer to <paramref name="lookupValue"/>.
		/// </summary>
		public List<string> ListOfReferences(string fromClause, string lookupValueFieldName, long lookupValue, string displayedValueFieldName)
		{
			using (DataTable dt = FillDataTable($"SELECT {displayedValueFieldName} FROM {fromClause} WHERE {lookupValueFieldName}=@lookupValue",
				new[] { "@lookupValue" }, new object[] { lookupValue }))
				return dt.AsEnumerable().Select(dr => dr.FValue<string>(0)).ToList();
		}

		/// <summary>(Re)creates the view <paramref name="viewName"/> as <paramref name="selectQuery"/>.</summary>
		public void CreateView(string viewName, string selectQuery)
		{
			if (GetSchema(DbSchemaTarget.Tables, viewName).AsEnumerable().Any(r => "VIEW".Equals(r["TABLE_TYPE"] as string, StringComparison.OrdinalIgnoreCase)))
				ExecuteNonQuery($"DROP VIEW [{viewName}]");
			ExecuteNonQuery($"CREATE VIEW [{viewName}] AS {selectQuery}");
		}
		#endregion

		#region Field values
		/// <summary>The field's value; null for DBNull.</summary>
		public static object GetFieldValue(DataRow dr, string fieldName) => dr.FValue<object>(fieldName);

		/// <summary>The field's value as <typeparamref name="T"/>; default(T) for DBNull.</summary>
		public static T GetFieldValue<T>(DataRow dr, string fieldName) => dr.FValue<T>(fieldName);
		#endregion

		#region Schema
		/// <summary>
		/// The schema collection <paramref name="target"/>, restricted to one table (null: all), with the
		/// ADO.NET provider's columns (TABLE_NAME, TABLE_TYPE; COLUMN_NAME, DATA_TYPE, IS_NULLABLE, ...).
		/// </summary>
		public DataTable GetSchema(DbSchemaTarget target, string tableName)
		{
			DbConnection conn = GetConnection();
			try
			{
				lock (syncRoot)
					return conn.GetSchema(target.ToString(), new[] { null, null, tableName, null });
			}
			finally
			{
				ReleaseConnection(conn);
			}
		}

		/// <summary>The DbType of a column from the DATA_TYPE of the provider's column schema.</summary>
		public abstract DbType GetFieldTypeByProviderDbType(object providerDataType);

		/// <summary>Whether a column may be NULL, from the IS_NULLABLE of the provider's column schema.</summary>
		public abstract bool IsNullableField(object isNullable);

		/// <summary>Whether a table (with <paramref name="includeLinked"/>, also a linked table) of that name exists.</summary>
		public bool TableExists(string tableName, bool includeLinked = false)
		{
			return GetSchema(DbSchemaTarget.Tables, tableName).AsEnumerable().Any(r =>
				string.Equals(r["TABLE_NAME"] as string, tableName, StringComparison.OrdinalIgnoreCase) &&
				(IsTableType(r["TABLE_TYPE"] as string) || includeLinked && IsLinkType(r["TABLE_TYPE"] as string)));
		}

		/// <summary>Whether the schema holds a table (not a view or a link) of that name.</summary>
		public bool TableMetaExists(string tableName) => TableExists(tableName, false);

		private static bool IsTableType(string type) => type == "TABLE" || type == "BASE TABLE";

		private static bool IsLinkType(string type) => type == "LINK" || type == "PASS-THROUGH";

		/// <summary>The schema row (ColumnName, ColumnSize, DataType, ...) of one column of a table.</summary>
		public DataRow GetFieldProperties(string tableName, string fieldName)
		{
			using (DbCommand cmd = GetCommand($"SELECT {DBMetaConfigReader.WrapFName(fieldName)} FROM {tableName}"))
				return Run(cmd, null, null, c =>
				{
					using (DbDataReader reader = c.ExecuteReader(CommandBehavior.SchemaOnly))
						return reader.GetSchemaTable().Rows[0];
				});
		}

		/// <summary>Names of the columns of <paramref name="tableName"/> that meet <paramref name="dataColumnCriteria"/>.</summary>
		public List<string> GetColumnsByType(string tableName, Func<DataColumn, bool> dataColumnCriteria)
		{
			using (DbCommand cmd = GetCommand($"SELECT * FROM {tableName} WHERE 1=0"))
			using (DataTable dt = FillDataTable(cmd))
				return dt.Columns.Cast<DataColumn>().Where(dataColumnCriteria).Select(c => c.ColumnName).ToList();
		}
		#endregion

		public override string ToString() => $"{GetType().Name}({ServerPath})";
	}
}
