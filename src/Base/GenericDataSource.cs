using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.Odbc;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.IO;
using ADODB;

namespace GalviDex.Base
{
    /// <summary>
    /// Contains <see cref="ConnectionString"/> and all related properties: 
    /// <see cref="Provider"/>, <see cref="Datasource"/>, <see cref="Database"/>, <see cref="UserId"/>, 
    /// <c>SystemDb</c> (for MS JET OLEDB only).
    /// </summary>
    public class GenericDataSource : ConnectionData, IEquatable<GenericDataSource>
    {
        /// <summary>Connection type. Set by <see cref="ConnectionString"/> when given in the ctor.</summary>
        public ConnectionTypes ConnectionType { get; private set; }

        /// <summary>
        /// Alias for <see cref="ConnectionData.UseIntegratedSecurity"/>
        /// </summary>
        public bool IsIntegratedSecurity
        {
            // The getter and setter pass straight through to the base property, so both names
            // always read and write the same value.
            get { return this.UseIntegratedSecurity; }
            set { this.UseIntegratedSecurity = value; }
        }

        /// <summary>
        /// Returns connection string which should be appended to the main string after ';' to make integrated security when needed.
        /// </summary>
        /// <param name="ct">Connection Type: OleDb, SQLClient, ODBC, or Oracle</param>
        /// <param name="isIntegratedSecurity"></param>
        public static string GetIntegratedSecurityString(ConnectionTypes ct, bool isIntegratedSecurity)
        {
            // For ODBC the result carries no trailing ';', while the other types end with one; a
            // caller appending further parts must add its own separator for ODBC.
            if (ct == ConnectionTypes.ODBC & isIntegratedSecurity) return "Trusted_Connection=Yes";
            if (isIntegratedSecurity && (ct == ConnectionTypes.OleDb || ct == ConnectionTypes.SQLClient || ct == ConnectionTypes.Oracle)) return "Integrated Security=SSPI;";
            return "";
        }

        /// <summary>
        /// Returns connection string which should be appended to the main string after ';' to utilize authentication when needed.
        /// </summary>
        /// <param name="ct">Connection Type: OleDb, SQLClient, ODBC, or Oracle</param>
        /// <param name="userId"></param>
        /// <param name="password"></param>
        /// <param name="isIntegratedSecurity"></param>
        public static string GetAuthString(ConnectionTypes ct, string userId = "", string password = "", bool isIntegratedSecurity = false)
        {
            // Integrated security wins over an explicit user: when it is on, no user or password
            // text is produced even if both are set.
            var isUnauth = !isIntegratedSecurity && !string.IsNullOrEmpty(userId);
            if (isUnauth)
            {
                if (ct == ConnectionTypes.OleDb || ct == ConnectionTypes.SQLClient || ct == ConnectionTypes.Oracle)
                    return $"User Id={userId};Password={password};";
                if (ct == ConnectionTypes.ODBC)
                    return $"UID={userId};PWD={password};";
            }
            return "";
        }

        /// <summary>Connection string given in the ctor</summary>
        public string ConnectionString = "";

        /// <summary>Provider or driver name</summary>
        public string Provider = "";

        /// <summary>Database (catalog) name</summary>
        public string Database = "";

        /// <summary>MS JET OLEDB system database</summary>
        public string SystemDb = "";

        /// <summary>
        /// ctor which parses connection string.
        /// </summary>
        /// <param name="connectionString"></param>
        public GenericDataSource(string connectionString)
        {
            // auth settings will be filled from ConnectionString parse results
            // if some auth is not found there, its current settings wont be changed.

            ConnectionString = connectionString;
            // Every parsed field is reset before parsing, so a value from an earlier state never
            // survives into this instance; UserId and Password are not reset here.
            Provider = "";

            DbConnectionStringBuilder cs = null;
            ConnectionType = ConnectionTypes.MSJet;
            IsIntegratedSecurity = false;
            Database = "";

            // Only MSJet, the type left for unrecognised strings, falls back to integrated
            // security when no user and no password are known.
            void SetIntegratedSecurity()
            {
                if (string.IsNullOrEmpty(this.UserId) && string.IsNullOrEmpty(this.Password) && this.ConnectionType == ConnectionTypes.MSJet)
                    this.IsIntegratedSecurity = true;
            }

            // attempting to recognise the connection string
            if (connectionString.ToUpperInvariant().Contains("DRIVER="))
            {
                // DRIVER= is tested before PROVIDER=, so a string that contains both is treated as
                // ODBC.
                cs = new OdbcConnectionStringBuilder(connectionString); // check if it is ODBC
                ConnectionType = ConnectionTypes.ODBC;
                Provider = (cs as OdbcConnectionStringBuilder).Driver;
            }
            else if (connectionString.ToUpperInvariant().Contains("PROVIDER="))
            {
                cs = new DbConnectionStringBuilder { ConnectionString = connectionString }; // OleDb?
                ConnectionType = ConnectionTypes.OleDb;
                Provider = (string)cs["Provider"];
            }
            else if (connectionString.IndexOf("Data Source=", StringComparison.InvariantCultureIgnoreCase) > -1 && // is it a ADO/SQL thing?...
                     connectionString.IndexOf("Initial Catalog=", StringComparison.InvariantCultureIgnoreCase) > -1)
            {
                // SqlClient is chosen only when both Data Source and Initial Catalog appear; a
                // string with just one of them falls through to the unrecognised case.
                cs = new SqlConnectionStringBuilder(connectionString); // SqlClient
                ConnectionType = ConnectionTypes.SQLClient;
                Provider = "SQL Server"; // no provider argument
            }

            // if the string is compleately unrecognised - do nothing 
            if (cs == null)
            {
                // consider that it is the Datasouce name itself
                Datasource = connectionString;
                // The whole input becomes the Datasource, typically an Access file path, and the
                // type stays MSJet.
                SetIntegratedSecurity();
                return;
            }

            // main part
            if (cs.ContainsKey("Data Source")) Datasource = ((string)cs["Data Source"]).UnwrapQuotes();
            else if (cs.ContainsKey("Server")) Datasource = (string)cs["Server"];


            // Database takes precedence over Initial Catalog when both keys are present.
            if (cs.ContainsKey("Database")) Database = (string)cs["Database"];
            else if (cs.ContainsKey("Initial Catalog")) Database = (string)cs["Initial Catalog"];

            // Auth part: 1: integrated
            if (ConnectionType == ConnectionTypes.ODBC && cs.ContainsKey("Trusted_Connection") && ((string)cs["Trusted_Connection"]).Equals("Yes", StringComparison.InvariantCultureIgnoreCase))
                IsIntegratedSecurity = true;
            else if (ConnectionType == ConnectionTypes.OleDb && cs.ContainsKey("Integrated Security") && ((string)cs["Integrated Security"])
                     .Equals("SSPI", StringComparison.InvariantCultureIgnoreCase))
                IsIntegratedSecurity = true;
            else if (ConnectionType == ConnectionTypes.SQLClient && cs.ContainsKey("Integrated Security"))
                IsIntegratedSecurity = (bool)cs["Integrated Security"];

            // Auth part: 2: userid/password
            if (!IsIntegratedSecurity)
            {
                // The 'as string' casts yield null rather than throwing when a builder stores a
                // non-string value.
                if (cs.ContainsKey("User Id")) UserId = cs["User Id"] as string;
                else if (cs.ContainsKey("UID")) UserId = cs["UID"] as string;

                if (cs.ContainsKey("Password")) Password = cs["Password"] as string;
                else if (cs.ContainsKey("PWD")) Password = cs["PWD"] as string;

                // This runs only when integrated security is still off; for ODBC, OleDb and
                // SqlClient the type check inside makes it do nothing.
                SetIntegratedSecurity();
            }

            // JET OLEDB service db
            if (cs.ContainsKey("Jet OLEDB:System Database"))
                SystemDb = cs["Jet OLEDB:System Database"] as string;
        }

        /// <summary>
        /// Requires authentication due to explicitly given User Id AND NOT-Integrated Security
        /// </summary>
        public bool RequiresAuth
        {
            // Same rule as GetAuthString: a non-empty UserId counts only while integrated security
            // is off.
            get { return !IsIntegratedSecurity && !string.IsNullOrEmpty(UserId); }
        }

        /// <summary>
        /// True if connection will be established to a non-db (MS Access)
        /// and <see cref="Datasource"/> points to a non-existing file.
        /// In all other cases - false.
        /// </summary>
        public bool DataSourceNotFound
        {
            // Only the MSJet type can report a missing file; server types always return false
            // here.
            get { return ConnectionType == ConnectionTypes.MSJet && !this.IsAccess; }
        }

        /// <summary>
        /// Datasource looks to be MS ACCESS (file exists). Use this check to distinguish MSAccess from DBMS servers
        /// with established connection to DBs. This way there definitely should be a file ONLY for MSAccess
        /// and the DBMS cannot come to this code path, because they do not just throw files everywhere.
        /// </summary>
        public bool IsAccess
        {
            // check that the file exists
            get { return File.Exists(Datasource); }
        }
        /// <summary>
        /// Datasource looks to be MS SQL (provider matches patterns). Use this check to distinguish MSSQL from others.
        /// </summary>
        public bool IsSQL { get { return Provider.Contains("SQL Server") || Provider.Contains("SQLNCLI") || Provider.Contains("SQL Native Client") || Provider.Contains("SQL Server Native Client"); } }

        /// <summary>
        /// Datasource appears to be an Oracle server
        /// </summary>
        public bool IsOracle { get { return Provider.Contains("Oracle") || (Provider == "msdaora"); } }

        /// <summary>
        /// OLE DB Connection string to the (specified) datasource
        /// </summary>
        public string OleDbConnectionString
        {
            get
            {
                // The Datasource is wrapped in single quotes so a path or server name containing
                // ';' stays one value. The OleDb provider is always SQLOLEDB, whatever Provider
                // was parsed.
                return $"Provider=SQLOLEDB;Data Source='{Datasource}';Initial Catalog={Database};{GetIntegratedSecurityString(ConnectionTypes.OleDb, IsIntegratedSecurity)}{GetAuthString(ConnectionTypes.OleDb, UserId, Password, IsIntegratedSecurity)}";
            }
        }

        /// <summary>
        /// ADO .Net connection string to the (specified) datasource
        /// </summary>
        public string SQLConnectionString
        {
            get
            {
                // With integrated security off and no UserId, both auth parts are empty and the
                // string ends right after 'Database=...;'.
                return $"Server={Datasource};Database={Database};{GetIntegratedSecurityString(ConnectionTypes.SQLClient, IsIntegratedSecurity)}{GetAuthString(ConnectionTypes.SQLClient, UserId, Password, IsIntegratedSecurity)}";
            }
        }

        /// <summary>
        /// ODBC connection string to the (specified) datasource: the file path for MS Access, a full string for MS SQL
        /// </summary>
        public string OdbcConnectionString
        {
            get
            {
                if (IsAccess)
                {
                    // For Access the bare file path is returned, not a key=value string.
                    return Datasource;
                }
                if (IsSQL)
                {
                    // Access is checked first, so a Datasource that is an existing file is treated
                    // as Access even when the Provider matches SQL.
                    return $"ODBC;DRIVER=SQL Server;SERVER={Datasource};DATABASE={Database};APP=LanriNor;{GetIntegratedSecurityString(ConnectionTypes.ODBC, IsIntegratedSecurity)}{GetAuthString(ConnectionTypes.ODBC, UserId, Password, IsIntegratedSecurity)}";
                }
                // Any source that is neither an existing file nor SQL Server ends here, so callers
                // must check IsAccess or IsSQL first.
                throw new NotImplementedException("ODBC connection string is supported for Access and MS SQL only");
            }
        }

        /// <summary>
        /// Oracle connection string to the (specified) datasource
        /// </summary>
        public string OracleConnectionString
        {
            get
            {
                // No user or password is added for Oracle, and the Database value is not used.
                return $"Data Source={Datasource};{GetIntegratedSecurityString(ConnectionTypes.Oracle, IsIntegratedSecurity)}";
            }
        }

        /// <summary>
        /// Treat <c>GenericDataSource</c> as a provider and return a connection to it.
        /// Currently no connection is created.
        /// </summary>
        /// <returns>null</returns>
        public Connection GetConnection()
        {
            // Always returns null; callers must not expect a live connection from this method.
            return null;
        }

        // EqualityComparer
        #region EqualityComparer

        /// <summary>
        /// Used to compare entire GenericDataSources by value instead of direct object address comparison.
        /// Usefull when searching for a connection in collection or catalogue.
        /// </summary>
        /// <param name="other"></param>
        public bool Equals(GenericDataSource other)
        {
            // Two sources with an empty Datasource are never equal, not even to themselves. Both
            // names are compared ignoring case.
            return other != null && this.Datasource.Length > 0 && other.Datasource.Length > 0 && this.Database.Equals(other.Database, StringComparison.InvariantCultureIgnoreCase) &&
                   this.Datasource.Equals(other.Datasource, StringComparison.InvariantCultureIgnoreCase);
        }

        /// <summary>
        /// GetHashCode is not overridden to match Equals, so hash-based collections do not use this
        /// value equality.
        /// </summary>
        public override string ToString()
        {
            return "GenericDataSource: " + Datasource + " " + Database;
        }

        #endregion
    }
}
