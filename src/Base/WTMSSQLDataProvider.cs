using System;
using System.Collections.Concurrent;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Linq;
using System.Text.RegularExpressions;

namespace GalviDex.Base
{
    /// <summary>
    /// SQL Server database through SqlClient. <see cref="ConnectionData.Datasource"/> is the data
    /// source as given (SqlClient, OLE DB or ODBC connection string); credentials it lacks come from
    /// the provider, and without a user Windows authentication is used.
    /// </summary>
    public class WTMSSQLDataProvider : WTDataProvider
    {
        private const int ConnectionTimeoutSeconds = 30;

        /// <summary>Identity column per table (null: none), read once by <see cref="WrapInsertCommand"/>.</summary>
        private readonly ConcurrentDictionary<string, string> identityColumns =
            new ConcurrentDictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        protected override DbProviderFactory Factory => SqlClientFactory.Instance;

        /// <summary>Seconds to wait for a connection to the server.</summary>
        public static int GetConnectionTimeout() => ConnectionTimeoutSeconds;

        /// <summary>
        /// A null user or password is stored as "", which GetConnectionString treats as absent.
        /// </summary>
        public WTMSSQLDataProvider(string datasource, string userId, string password, bool useIntegratedSecurity)
        {
            Datasource = datasource;
            UserId = userId ?? "";
            Password = password ?? "";
            UseIntegratedSecurity = useIntegratedSecurity;
        }

        protected override string GetConnectionString()
        {
            var gds = new GenericDataSource(Datasource);
            // A user given in the data source wins, and its password comes from the data source
            // too; the provider's password only goes with the provider's user.
            bool ownUser = !string.IsNullOrEmpty(gds.UserId);
            string user = ownUser ? gds.UserId : UserId;
            var csb = new SqlConnectionStringBuilder
            {
                DataSource = gds.Datasource,
                ConnectTimeout = GetConnectionTimeout()
            };
            if (!string.IsNullOrEmpty(gds.Database))
                csb.InitialCatalog = gds.Database;
            // With Windows authentication no user or password is written into the connection
            // string.
            if (gds.IsIntegratedSecurity || UseIntegratedSecurity || string.IsNullOrEmpty(user))
                csb.IntegratedSecurity = true;
            else
            {
                csb.UserID = user;
                csb.Password = ownUser ? gds.Password : Password;
            }
            return csb.ConnectionString;
        }

        /// <summary>The server (instance) name.</summary>
        public override string ServerPath => new GenericDataSource(Datasource).Datasource;

        public override bool ServerExists
        {
            get
            {
                try
                {
                    // Opening a connection is the test, which can wait up to
                    // ConnectionTimeoutSeconds (30 s). Only a DbException gives false; other
                    // exceptions pass through.
                    using (CreateOpenConnection())
                        return true;
                }
                catch (DbException)
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// size is in 8 KB pages and is cast to BIGINT before SUM so large files do not overflow
        /// int: 1,280 pages give 10,485,760 bytes. All files of the database count, the log
        /// included.
        /// </summary>
        public override long DBSize => Convert.ToInt64(ExecuteScalar("SELECT SUM(CAST(size AS BIGINT)) * 8192 FROM sys.database_files"));

        /// <summary>
        /// An insert that gives a value to the table's identity column runs with IDENTITY_INSERT on,
        /// as Access takes values for its autonumber columns.
        /// </summary>
        public override DbCommand WrapInsertCommand(DbCommand insertCommand)
        {
            // Only "INSERT INTO table (columns)" is recognised; any other command is returned
            // unchanged.
            Match m = Regex.Match(insertCommand.CommandText, @"^\s*INSERT\s+INTO\s+(\S+)\s*\(([^)]*)\)", RegexOptions.IgnoreCase);
            if (!m.Success)
                return insertCommand;
            string table = m.Groups[1].Value;
            // Looked up once per table name, ignoring case; a table without an identity column
            // keeps null.
            string identity = identityColumns.GetOrAdd(table, t => GetScalar<string>(
                "SELECT name FROM sys.identity_columns WHERE object_id = OBJECT_ID(@table)", new[] { "@table" }, new object[] { t }));
            // Names are unwrapped before comparing, so a bracketed column name matches the bare
            // identity name.
            if (identity == null || !m.Groups[2].Value.Split(',').Any(c => DBMetaConfigReader.UnwrapFName(c.Trim()).Equals(identity, StringComparison.OrdinalIgnoreCase)))
                return insertCommand;
            // A clone carries the new text, so the caller's command keeps its own. IDENTITY_INSERT
            // is switched off again in the same batch.
            var cmd = (DbCommand)((ICloneable)insertCommand).Clone();
            cmd.CommandText = $"SET IDENTITY_INSERT {table} ON; {insertCommand.CommandText} SET IDENTITY_INSERT {table} OFF;";
            return cmd;
        }

        /// <summary>Maps the type name of the column schema (DATA_TYPE) to a DbType.</summary>
        public override DbType GetFieldTypeByProviderDbType(object providerDataType)
        {
            // Matched ignoring case; any other type name gives DbType.Object.
            switch (Convert.ToString(providerDataType).ToLowerInvariant())
            {
                case "bit": return DbType.Boolean;
                case "tinyint": return DbType.Byte;
                case "smallint": return DbType.Int16;
                case "int": return DbType.Int32;
                case "bigint": return DbType.Int64;
                case "real": return DbType.Single;
                case "float": return DbType.Double;
                case "money": case "smallmoney": return DbType.Currency;
                case "decimal": case "numeric": return DbType.Decimal;
                case "date": return DbType.Date;
                case "time": return DbType.Time;
                case "datetime": case "datetime2": case "smalldatetime": return DbType.DateTime;
                case "char": case "varchar": case "text": return DbType.AnsiString;
                case "nchar": case "nvarchar": case "ntext": return DbType.String;
                case "binary": case "varbinary": case "image": return DbType.Binary;
                case "uniqueidentifier": return DbType.Guid;
                default: return DbType.Object;
            }
        }

        /// <summary>
        /// Only "YES", in any case, counts as nullable; null or any other value does not.
        /// </summary>
        public override bool IsNullableField(object isNullable) => "YES".Equals(Convert.ToString(isNullable), StringComparison.OrdinalIgnoreCase);
    }
}
