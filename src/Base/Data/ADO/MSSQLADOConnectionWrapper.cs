using System;
using System.Reflection;
using System.Data.OleDb;

namespace GalviDex.Base.Data.ADO {
    /// <summary>
    /// SQL Server connection wrapper; its provider is always MSOLEDBSQL.
    /// </summary>
    public class MSSQLADOConnectionWrapper : WTADOConnectionWrapper
    {
        private static readonly Logger log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
       
        /// <summary>
        /// The getter overwrites the base value on every read, so a provider copied in by Init is
        /// replaced the first time it is read.
        /// </summary>
        public override String Provider
        {
            get
            {
                base.Provider = MSSQLOleDbProvider;
                return base.Provider;
            }
        }
        
        /// <summary>
        /// Integrated security depends on UserId alone: a null or empty UserId means Windows
        /// authentication. Assignments are ignored.
        /// </summary>
        public override bool UseIntegratedSecurity
        {
            get
            {
                return String.IsNullOrEmpty(UserId);
            }
            set
            {
            }
        }

        public MSSQLADOConnectionWrapper()
            : base()
        {            
        }

        public MSSQLADOConnectionWrapper(string datasource)
            : base()
        {
            this.Init(datasource);
        }
        
        public MSSQLADOConnectionWrapper(ConnectionData cd)
            : base(cd)
        {            
        }

        public MSSQLADOConnectionWrapper(GenericDataSource gds)
            : base(gds)
        {      
            this.Init(gds);
        }

        /// <summary>
        /// Hides the base Init so that the source's database name becomes the catalog. A plain
        /// DataDbSpecificInfo is created when none is set yet.
        /// </summary>
        protected new GenericDataSource Init(GenericDataSource genericDS)
        {
            if (this.DbSpecificInfo == null)
                this.DbSpecificInfo = new DataDbSpecificInfo();
            DbSpecificInfo.Catalog = genericDS.Database;

            return base.Init(genericDS);
        }

        /// <summary>
        /// With no UserId this opens with empty credentials; otherwise it passes the stored ones.
        /// </summary>
        public override void Open()
        {
            if (this.UseIntegratedSecurity)
                this.Open("", "", true);
            else
                this.Open(this.UserId, this.Password, false);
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
        public override String GetConnectionString(bool DBM_compatibility_on = true) 
        {
            // The provider is fixed to MSOLEDBSQL here rather than read from Provider.
            OleDbConnectionStringBuilder OleDbCSBilder = new OleDbConnectionStringBuilder();
            OleDbCSBilder.Provider = "MSOLEDBSQL";
            OleDbCSBilder.DataSource = Datasource;

            if (UseIntegratedSecurity)
            {  
                // With compatibility on this writes Trusted_Connection=yes; with it off,
                // Integrated Security=SSPI.
                if (DBM_compatibility_on)
                    OleDbCSBilder["Trusted_Connection"] = "yes";
                else
                    OleDbCSBilder["Integrated Security"] = "SSPI";
            }
            else
            {
                // The base Open always passes false for the flag, so on that path a user ID is
                // written only for accounts with a password. In every case UserId must be
                // non-empty, and the password is written only when IsPasswordless is false.
                if ((DBM_compatibility_on || !IsPasswordless) && !String.IsNullOrEmpty(UserId))
                {
                    OleDbCSBilder["User ID"] = String.Format("{0}", UserId);
                    if (!IsPasswordless)
                        OleDbCSBilder["Password"] = String.Format("{0}", Password);
                }
                    
            }

            // Left out when there is no DbSpecificInfo, so the server's default database for the
            // login applies.
            if (null != DbSpecificInfo)
                OleDbCSBilder["Initial Catalog"] = DbSpecificInfo.Catalog;

            OleDbCSBilder["ConnectionTimeout"] = WTMSSQLDataProvider.GetConnectionTimeout();

            return OleDbCSBilder.ConnectionString;
        }        
    }
}
