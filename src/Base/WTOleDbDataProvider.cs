using System;
using System.Configuration;
using System.Data;
using System.Data.Common;
using System.IO;

namespace GalviDex.Base
{
    /// <summary>
    /// Access (Jet) database file through OLE DB. The ADO.NET provider is "System.Data.OleDb" unless
    /// the program's appSettings name another invariant under <see cref="ProviderInvariantSettingKey"/>.
    /// </summary>
    public class WTOleDbDataProvider : WTDataProvider
    {
        /// <summary>appSettings key naming the invariant of the ADO.NET provider for Access files.</summary>
        public const string ProviderInvariantSettingKey = "WTOleDbProviderInvariant";

        public const string DefaultProviderInvariant = "System.Data.OleDb";

        private static DbProviderFactory factory;

        protected override DbProviderFactory Factory =>
            factory ?? (factory = DbProviderFactories.GetFactory(ConfigurationManager.AppSettings[ProviderInvariantSettingKey] ?? DefaultProviderInvariant));

        /// <summary>Workgroup information file (system database); empty for none.</summary>
        public virtual string SysDBPath { get; set; }

        /// <summary>User the database is opened as.</summary>
        public string WTUser => UserId;

        public WTOleDbDataProvider(string serverPath, string sysDBPath, string wtUser, string password)
        {
            Datasource = serverPath;
            SysDBPath = sysDBPath ?? "";
            UserId = wtUser ?? "";
            Password = password ?? "";
        }

        /// <summary>"Provider=Microsoft.Jet.OLEDB.4.0;Data Source=path" with the system database and user when given.</summary>
        protected override string GetConnectionString()
        {
            var csb = new DbConnectionStringBuilder();
            csb["Provider"] = CONN_OLEDB_PROVIDER_TOKEN;
            csb["Data Source"] = ServerPath;
            if (!string.IsNullOrEmpty(SysDBPath))
                csb["Jet OLEDB:System Database"] = SysDBPath;
            if (!string.IsNullOrEmpty(UserId))
            {
                csb["User ID"] = UserId;
                csb["Password"] = Password;
            }
            return csb.ConnectionString;
        }

        public override bool ServerExists => File.Exists(ServerPath);

        public override long DBSize => new FileInfo(ServerPath).Length;

        /// <summary>
        /// The back end of a linked table: the database path of a link to an Access file, else the
        /// connection string of the link without its "ODBC;" prefix. Read from the system table
        /// MSysObjects.
        /// </summary>
        public override string getLinkSource(string linkName)
        {
            using (DataTable dt = FillDataTable("SELECT [Database], [Connect] FROM MSysObjects WHERE [Name]=@Name", new[] { "@Name" }, new object[] { linkName }))
            {
                if (dt.IsEmpty())
                    return null;
                string database = dt.FValue<string>("Database");
                if (!string.IsNullOrEmpty(database))
                    return database;
                string connect = dt.FValue<string>("Connect");
                return connect != null && connect.StartsWith("ODBC;", StringComparison.OrdinalIgnoreCase) ? connect.Substring(5) : connect;
            }
        }

        /// <summary>Jet takes date/time parameters only to the second.</summary>
        protected override void PrepareCommand(DbCommand cmd)
        {
            foreach (DbParameter p in cmd.Parameters)
                if (p.Value is DateTime dt)
                    p.Value = new DateTime(dt.Ticks - dt.Ticks % TimeSpan.TicksPerSecond, dt.Kind);
        }

        /// <summary>Maps the OLE DB type code (DBTYPE) of the column schema to a DbType.</summary>
        public override DbType GetFieldTypeByProviderDbType(object providerDataType)
        {
            switch (Convert.ToInt32(providerDataType))
            {
                case 2: return DbType.Int16;
                case 3: return DbType.Int32;
                case 4: return DbType.Single;
                case 5: return DbType.Double;
                case 6: return DbType.Currency;
                case 7: case 133: case 135: return DbType.DateTime;
                case 11: return DbType.Boolean;
                case 14: case 131: return DbType.Decimal;
                case 17: return DbType.Byte;
                case 20: return DbType.Int64;
                case 72: return DbType.Guid;
                case 128: case 204: case 205: return DbType.Binary;
                case 129: case 200: case 201: return DbType.AnsiString;
                case 130: case 202: case 203: return DbType.String;
                default: return DbType.Object;
            }
        }

        public override bool IsNullableField(object isNullable) => Convert.ToBoolean(isNullable);
    }
}
