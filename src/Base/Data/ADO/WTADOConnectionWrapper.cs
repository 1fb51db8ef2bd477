/*
 * Base for ADO connection wrappers. It owns one COM ADODB.Connection, which each constructor
 * creates and Dispose releases, and it leaves the connection string and the parameterless Open to
 * subclasses. Opening goes through Open(connectionString, userId, password): it first parses the
 * string with Init to refresh Provider, Datasource and credentials, then opens the COM connection,
 * and it keeps the credentials only once the connection reports open. ExecuteNonQuery and
 * GetDataSet hand the wrapper to WTADOExtensions, which runs the SQL on this Connection, so the
 * wrapper must be opened first.
 */
using System;
using System.Data.OleDb;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;

namespace GalviDex.Base.Data.ADO {
    public abstract class WTADOConnectionWrapper : ConnectionData, IDisposable
    {
        private static readonly Logger log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        protected const string MSSQLOleDbProvider = "MSOLEDBSQL";
        
        protected const string MSSQLODBCDriver = "SQL Server";

        /// <summary>
        /// Null unless a subclass sets it; the SQL Server wrapper adds Initial Catalog to its
        /// connection string only when this is present.
        /// </summary>
        protected DataDbSpecificInfo DbSpecificInfo;

        protected static string MSJetOleDbProvider
        {
            get
            {
                return WTDataProvider.CONN_OLEDB_PROVIDER_TOKEN;
            }
        }

        public ADODB.Connection Connection { get; private set; }

        public bool IsOpened
        {
            get
            {
                // State 0 is adStateClosed, so any other state counts as opened; after Dispose,
                // Connection is null and this returns false.
                return (Connection != null) && (Connection.State != 0);
            }
        }

        public String ActiveConnectionString
        {
            get
            {
                return Connection.ConnectionString;
            }
        }

        /// <summary>
        /// Init sets this from the parsed connection string, and the Jet and SQL Server wrappers
        /// override the getter to force their own provider token.
        /// </summary>
        public virtual string Provider
        {
            get; protected set;
        }

        public WTADOConnectionWrapper()
            : base()
        {
            Connection = new ADODB.Connection();
        }

        public WTADOConnectionWrapper(string datasource)
            : this()
        {
            this.Datasource = datasource;
        }

        public abstract void Open();

        /// <summary>
        /// Copies settings through the ConnectionData base and creates its own COM connection,
        /// since this constructor does not chain to the parameterless one.
        /// </summary>
        public WTADOConnectionWrapper(ConnectionData cd)
            : base(cd)
        {
            Connection = new ADODB.Connection();
        }

        /// <summary>
        /// The parameterless constructor runs first, so the COM connection exists before Init
        /// copies the data-source fields.
        /// </summary>
        public WTADOConnectionWrapper(GenericDataSource gds)
            : this()
        {
            this.Init(gds);
        }

        /// <summary>
        ///  http://www.codeproject.com/dotnet/connectionstrings.asp?print=true
        /// http://www.connectionstrings.com/sql-server-2005
        ///	static String SqlOleDbConnectionString = "Provider=SQLOLEDB.1;Data Source=(local);Initial Catalog=Northwind;Integrated Security=SSPI";
        ///
        ///	TCP Sockets
        /// 
        /// "Network Library=DBMSSOCN;Data Source=xxx.xxx.xxx.xxx,1433;Initial Catalog=MyDbName;User ID=MyUserName;Password=MyPassword;"
        /// or "Data Source=xxx.xxx.xxx.xxx,1433;Network Library=DBMSSOCN;Initial Catalog=MyDbName;User ID=MyUserName;Password=MyPassword;"
        /// 
        /// Named Pipes
        /// 
        /// "Data Source=\\ComputerName\PipeName;Network Library=DBNMPNTW;Initial Catalog=MyDbName;User ID=MyUserName;Password=MyPassword;"
        /// or "Network Library=DBNMPNTW;Data Source=\\MachineName\PipeName;Initial Catalog=MyDbName;User ID=MyUserName;Password=MyPassword;"
        /// 
        /// Multiprotocol (an encrypted, password protected TCP connection that requires the client to have a valid certificate). 
        /// When the user logs in they are authenticated as a guest unless they are identified as a valid user in the database.
        /// 
        /// "Network Library=DBMSGNET;Data Source=xxx.xxx.xxx.xxx,1433;Initial Catalog=MyDbName;User ID=MyUserName;Password=MyPassword;"
        /// or "Network Library=DBMSGNET;Data Source=\\MachineName\PipeName;Initial Catalog=MyDbName;User ID=MyUserName;Password=MyPassword;"
        /// 
        /// Local Procedure Calls 
        /// 
        /// "Network Library=DBMSLPCN;Data Source=MachineName;Initial Catalog=MyDbName;User ID=MyUserName; Password=MyPassword;"
        /// or "Network Library=DBMSLPCN;Data Source=(local);Initial Catalog=MyDbName;User ID=MyUserName;Password=MyPassword;"
        /// </summary>
        public virtual String GetConnectionString(bool DBM_compatibility_on = true)
        {
            // Subclasses build the real string; this base result is what Open(userId, password,
            // useIntegratedSecurity) would hand to ADO.
            return "";
        }

        protected GenericDataSource Init(string connectionString)
        {
            return this.Init(new GenericDataSource(connectionString));
        }

        /// <summary>
        /// Overwrites provider, data source, user, password and the integrated-security flag with
        /// the parsed values, so every Open that calls this replaces what was set before.
        /// </summary>
        protected GenericDataSource Init(GenericDataSource genericDS)
        {
            this.Provider = genericDS.Provider;
            this.Datasource = genericDS.Datasource;
            this.UserId = genericDS.UserId;
            this.Password = genericDS.Password;
            this.UseIntegratedSecurity = genericDS.IsIntegratedSecurity;
            return genericDS;
        }
        
        public virtual string GetLinkProviderString
        {
            get
            {
                return Datasource;
            }
        }

        public bool IsJetConnection
        {
            get
            {
                // Compares against the WTDataProvider OLE DB token ignoring case, so the result
                // follows whatever Provider the last Init or subclass getter supplied.
                return Provider.Equals(MSJetOleDbProvider, StringComparison.InvariantCultureIgnoreCase);
            }
        }

        public static bool IsJetDataSource(String datasource)
        {
            // Only an existing file counts as Jet; a server name or a missing .mdb path is treated
            // as a non-Jet source by AddLinkedTable.
            return File.Exists(datasource);
        }

        public void Open(String userId, String password, bool useIntegratedSecurity)
        {
            // Builds the connection string with DBM_compatibility_on set to false and passes user
            // and password to ADO separately.
            Open(GetConnectionString(false), userId, password);
        }

        public void Open(String connectionString, String userId, String password)
        {
            // When the connection is already open nothing happens, so repeated calls leave the
            // connection and the stored credentials untouched.
            if (Connection.State != (int)ADODB.ConnectionStateEnum.adStateOpen)
            {
                this.Init(connectionString);
                try
                {
                    Connection.Open(connectionString, userId, password, 0);
                }
                catch (Exception e)
                {
                    log.Error("Opening ADO connection failed", e);
                    throw new WTADOException("Error during opening of ADO connection has occured", e);
                }
                
                // Credentials are stored only after ADO reports the connection open, and they
                // overwrite the ones Init took from the connection string.
                if (Connection.State == (int)ADODB.ConnectionStateEnum.adStateOpen)
                {
                    log.Debug("Connection opened succesfully, storing UserId & Password");
                    this.UserId = userId;
                    this.Password = password;
                }
            }
        }
       
        public void Close()
        {
            // Close is called only while the state is not closed, so a second call does nothing.
            if (Connection.State != (int)ADODB.ConnectionStateEnum.adStateClosed)
                Connection.Close();
        }

        public int ExecuteNonQuery(string sql)
        {
            return WTADOExtensions.ExecuteNonQuery(this, sql);
        }

        public object GetDataSet(string sql)
        {
            return WTADOExtensions.GetDataSet(this, sql);
        }

        public override string ToString()
        {
            return String.Format("{0}, {1}", base.ToString(), 
                String.IsNullOrEmpty(ActiveConnectionString) ? "no connection string is defined" : ActiveConnectionString);
        }

        #region IDisposable Members
        public virtual void Dispose()
        {            
            // Releases the COM object and drops the reference; after this IsOpened is false and
            // Open can no longer be used because Connection is null.
            Marshal.ReleaseComObject(Connection);
            Connection = null;
        }

        #endregion
    }
}
