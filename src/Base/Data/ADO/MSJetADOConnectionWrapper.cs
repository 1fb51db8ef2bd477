using System;
using System.Reflection;
using System.Data.Common;

namespace GalviDex.Base.Data.ADO {
    /// <summary>
    /// Access (Jet) file connection wrapper; Datasource is the path of the .mdb file.
    /// </summary>
    public class MSJetADOConnectionWrapper : WTADOConnectionWrapper
    {
        private static readonly Logger log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// As in the SQL Server wrapper, the getter forces the Jet provider on every read.
        /// </summary>
        public override string Provider
        {
            get
            {
                base.Provider = WTADOConnectionWrapper.MSJetOleDbProvider;
                return base.Provider;
            }
        }

        public string SystemDB { get; set; }

        public MSJetADOConnectionWrapper(string datasource, string sysDb = "")
            : base(datasource)
        {
            this.SystemDB = sysDb;
        }

        /// For instance, "Data Source=" + _accessdb
        /// where _accessdb is the name of the mdb file that contains your product tables.
        /// This is due to the fact that we don't use real ODBC driver - we use bridge method.Throw-in methodfor all Access files (no matter Access up to 97 or 2000): "Provider=Microsoft.Jet.OLEDB.4.0;"
        /// Examples : 
        /// [OLE DB] [Local] [No Security] Provider=Microsoft.Jet.OLEDB.4.0;Data Source=D:\mydatabase.mdb; 
        /// [OLE DB] [Local] [No Security - bad ADOX compatibility] Provider=Microsoft.Jet.OLEDB.4.0;Data Source=D:\mydatabase.mdb;Persist Security Info=False; 
        /// [OLE DB] [Local] [Password Security] Provider=Microsoft.Jet.OLEDB.4.0;Data Source=D:\mydatabase.mdb;Jet OLEDB:Database Password=MyDbPassword; 
        /// [OLE DB] [UNC] [No Security] Provider=Microsoft.Jet.OLEDB.4.0;Data Source=\\OneComputer\SharedPath\mydatabase.mdb 
        public override String GetConnectionString(bool DBM_compatibility_on = true)
        {
            return GetConnectionString(Datasource, SystemDB);
        }        

        public override void Open()
        {
            // Opens as the Jet default user "Admin" with an empty password. The connection string
            // comes from GetConnectionString, which ignores its flag here.
            Open("Admin", "", true);
        }

        /// <summary>
        /// Builds only Provider and Data Source. The workgroup file key is added only for a
        /// non-empty systemDB, so "" yields a plain file connection.
        /// </summary>
        public static String GetConnectionString(String datasource, string systemDB)
        {
            DbConnectionStringBuilder OleDbCSBilder = new DbConnectionStringBuilder();
            OleDbCSBilder["Provider"] = MSJetOleDbProvider;
            OleDbCSBilder["Data Source"] = datasource;
            if (!String.IsNullOrEmpty(systemDB))
                OleDbCSBilder.Add("Jet OLEDB:System Database", systemDB);
            return OleDbCSBilder.ConnectionString;
        }

        public static string GetConnectionString(String datasource)
        {
            return GetConnectionString(datasource, "");
        }
    }
}
