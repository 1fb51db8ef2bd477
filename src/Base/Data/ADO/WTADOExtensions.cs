/*
 * Static helpers that work on an Access (Jet) database through ADO and ADOX: creating an .mdb,
 * adding and removing linked tables that point at another .mdb or at a provider string, reading
 * table, column and key metadata, and running SQL on a wrapper's Connection. The catalog helpers
 * bind an ADOX Catalog to the wrapper's Connection, which has to be open; the AddLinkedTables
 * overloads that take a wrapper open it themselves. ADOConnectionAction opens a closed wrapper for
 * a using block and closes it afterwards. LinkedTablesAction builds on it to create links when
 * made and delete them on Dispose. Several paths wait MdbSyncTimeout milliseconds for changes to
 * settle.
 */
using ADODB;
using ADOX;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace GalviDex.Base.Data.ADO
{
    public static class WTADOExtensions
    {
        private static readonly Logger log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #region Constants

        /// <summary>
        /// The following connection properties are used to create a link to your SQL Server database:
        ///  Property name	                Property value	        Description
        /// Jet OLEDB:Create Link	        True	                Tells the Microsoft Jet OLE DB Provider to create a link to an existing SQL Server database.
        /// Jet OLEDB:Link Datasource	    DSN=MySqldb	            Specifies a configured Microsoft ODBC Data Source Name (DSN). This DSN identifies the server and database.
        /// Jet OLEDB:Remote Table Name	    dbo.Table1	            The name of the remote table to link to.
        /// Note that the Jet database engine is not aware of object qualifiers in SQL syntax. 
        /// Therefore, you must refer to remote tables by using the fully qualified name, such as TestDB.dbo.Table1. 
        /// This is equivalent to referring to a table in a local Access database by using the fully qualified name, 
        /// such as Database1.Table1.
        /// </summary>
        public const string JetOleDb_CreateLink_PropKey = "Jet OLEDB:Create Link";
        /// <summary>
        /// Link Datasource names the source file of a Jet link, Link Provider String carries the
        /// connection string of any other source, and Remote Table Name is the table inside that
        /// source.
        /// </summary>
        public const string JetOleDb_LinkDataSource_PropKey = "Jet OLEDB:Link Datasource";
        public const string JetOleDb_LinkProviderString_PropKey = "Jet OLEDB:Link Provider String";
        public const string JetOleDb_RemoteTableName_PropKey = "Jet OLEDB:Remote Table Name";
        /// <summary>
        /// Set to true only for non-Jet links when secureDBDataSource is requested, so the link
        /// caches its user name and password.
        /// </summary>
        public const string JetOleDb_CacheLinkUserData = "Jet OLEDB:Cache Link Name/Password";

        /// <summary>
        /// Put in front of a non-Jet remote table name that lacks it; see AddLinkedTable.
        /// </summary>
        public const string SQL_TableNamePrefix = "dbo.";

        #endregion
    
        /// <summary>
        /// http://msdn.microsoft.com/en-us/library/aa276668(v=sql.60).aspx
        /// </summary>
        #region Add linked tables
        public static void RemoveLinkedTable(WTADOConnectionWrapper connW, string linkName)
        {
            // Binds a new catalog to the wrapper's Connection and deletes one table; the private
            // overload handles retries on "Record is deleted".
            Catalog cat = new Catalog();
            cat.let_ActiveConnection(connW.Connection);
            RemoveLinkedTable(cat, linkName);
        }

        public static void RemoveLinkedTables(WTADOConnectionWrapper connW, string [] linkNames)
        {
            // One catalog serves the whole list, and the first name that cannot be removed throws,
            // leaving later names in place.
            Catalog cat = new Catalog();
            cat.let_ActiveConnection(connW.Connection);
            foreach (string name in linkNames)
            {
                RemoveLinkedTable(cat, name);
            }
        }

        public static void RemoveLinkedTables(WTADOConnectionWrapper connW, string linkPrefix, string[] origTableNames)
        {
            // Counterpart of the prefix overload of AddLinkedTables, which names each link as the
            // prefix followed by the original table name.
            RemoveLinkedTables(connW, StringExtensions.PrefixNames(linkPrefix, origTableNames));
        }

        /// <summary>
        /// Milliseconds already spent retrying the current delete. Each thread keeps its own count.
        /// </summary>
        [ThreadStatic]
        private static int TotalDeleteWaitTime;
     
        /// <summary>
        /// A "Record is deleted" failure is retried every 500 ms while TotalDeleteWaitTime is below
        /// MdbSyncTimeout. Starting at 0, a wait is added at 0, 500, ... 5500, so there are at most
        /// 12 retries and 6000 ms of sleep before the next such error is rethrown. Any other error
        /// is rethrown at once. The counter goes back to 0 when the retries end, whether by success
        /// or by rethrow.
        /// </summary>
        private static void RemoveLinkedTable(Catalog targetADOXCatalog, string linkName)
        {
            try
            {
                targetADOXCatalog.Tables.Delete(linkName);
            }
            catch (Exception e)
            {
                if (e.Message.StartsWith("Record is deleted", StringComparison.InvariantCultureIgnoreCase)
                    && TotalDeleteWaitTime < MdbSyncTimeout)
                {
                    TotalDeleteWaitTime += 500;
                    Thread.Sleep(500);
                    RemoveLinkedTable(targetADOXCatalog, linkName);
                    TotalDeleteWaitTime = 0;
                }
                else
                {
                    TotalDeleteWaitTime = 0;
                    throw;
                }
            }
        }

        private static void AddLinkedTable(Catalog targetADOXCatalog,
            string linkName, string dataDBDatasourceString, 
            string origTableName, bool deleteOldIfExists = true, bool secureDBDataSource = false)
        {
            // With deleteOldIfExists, a table of the same name (compared ignoring case) is removed
            // first, so relinking replaces the old link instead of appending a second table with
            // that name.
            if (deleteOldIfExists && TableMetaExists(targetADOXCatalog, linkName))
                RemoveLinkedTable(targetADOXCatalog, linkName);
 
            Table tbl = new Table();
            
            tbl.Name = linkName;
            // ParentCatalog is set before Properties is touched, because ADOX exposes the
            // Jet-specific table properties only once the table has a catalog.
            tbl.ParentCatalog = targetADOXCatalog;
            tbl.Properties[JetOleDb_CreateLink_PropKey].Value = true;

            // A path to an existing file is linked as a Jet database by file name; anything else
            // is taken as a provider string.
            if (WTADOConnectionWrapper.IsJetDataSource(dataDBDatasourceString))
            {
                tbl.Properties[JetOleDb_LinkDataSource_PropKey].Value = dataDBDatasourceString;

                tbl.Properties[JetOleDb_RemoteTableName_PropKey].Value = origTableName;
            }
            else
            {
                tbl.Properties[JetOleDb_LinkProviderString_PropKey].Value = dataDBDatasourceString;

                // Non-Jet remote names get the dbo. prefix unless they already start with it; for
                // example, Tools becomes dbo.Tools, while dbo.Tools stays as it is.
                if(!origTableName.StartsWith(SQL_TableNamePrefix))
                    tbl.Properties[JetOleDb_RemoteTableName_PropKey].Value = SQL_TableNamePrefix + origTableName;
                else tbl.Properties[JetOleDb_RemoteTableName_PropKey].Value = origTableName;

                if (secureDBDataSource)
                    tbl.Properties[JetOleDb_CacheLinkUserData].Value = true;
            }  
          
            targetADOXCatalog.Tables.Append(tbl);
        } 

        /// <summary>
        /// Each link is named linkPrefix + table name, so prefix L_ and table Tools give L_Tools;
        /// any old link of that name is replaced.
        /// </summary>
        private static void AddLinkedTables(Catalog catDB,
            string linkPrefix, string dataDBDatasourceString, 
            string[] origTableNames, bool secureDBDataSource = false)
        {                
            foreach (string tblName in origTableNames)
            {
                AddLinkedTable(catDB, linkPrefix + tblName, dataDBDatasourceString, tblName,
                    true, secureDBDataSource);
            }
        }

        private static void AddLinkedTables(string targetAccessDB,
            string linkPrefix, string dataDBDatasourceString, 
            string[] origTableNames, bool secureDBDataSource = false)
        {
            Catalog catA = new Catalog();

            // The catalog is opened on the target .mdb through its Jet connection string, with no
            // system database.
            catA.let_ActiveConnection(MSJetADOConnectionWrapper.GetConnectionString(targetAccessDB));

            AddLinkedTables(catA, linkPrefix, dataDBDatasourceString, origTableNames, secureDBDataSource);
        }

        public static void AddLinkedTables(WTADOConnectionWrapper connW,
            string linkPrefix, string dataDBDatasourceString, 
            string[] origTableNames, bool secureDBDataSource = false)
        {
            Catalog cat = new Catalog();
            // The wrapper is opened before the catalog is bound to its Connection; opening a
            // wrapper that is already open leaves it as it is.
            connW.Open();
            cat.let_ActiveConnection(connW.Connection);
            
            AddLinkedTables(cat, linkPrefix, dataDBDatasourceString, origTableNames, secureDBDataSource);
        }

        public static void AddLinkedTables(WTADOConnectionWrapper connW,
            string[] linkNames,
            string dataDBDatasourceString, 
            string[] origTableNames, bool secureDBDataSource = false)
        {
            Catalog cat = new Catalog();
            connW.Open();
            cat.let_ActiveConnection(connW.Connection);

            // Names are paired with origTableNames by index, so that array must be at least as
            // long as linkNames; any extra original names are ignored.
            for (int i = 0; i < linkNames.Length; ++i)
            {
                AddLinkedTable(cat, linkNames[i], dataDBDatasourceString, origTableNames[i],
                true, secureDBDataSource);
            }
        }

        public static void AddLinkedTable(string targetAccessDB,
            string linkPrefix, string dataDBDatasourceString, 
            string origTableName, bool secureDBDataSource = false)
        {
            AddLinkedTables(targetAccessDB, linkPrefix, dataDBDatasourceString, new string[] { origTableName }, secureDBDataSource);
        }

        public static void CreateMdb(String mdbPath)
        {
            Catalog cat = new Catalog();
            // Catalog.Create makes a new empty .mdb at mdbPath through the Jet connection string.
            cat.Create(MSJetADOConnectionWrapper.GetConnectionString(mdbPath));
            cat = null;
        }
        #endregion

        #region Retrieving meta info on Microsoft Access (.mdb) tables
        /// <summary>
        /// One wait in milliseconds serves three uses: the cap on delete retries, the pause after
        /// linking in LinkedTablesAction, and the optional pause in ADOConnectionAction.Dispose.
        /// </summary>
        public const int MdbSyncTimeout = 6000; //ms

        /// <summary>
        /// Asks GetTables for this one name with no column or key data. The result is true only
        /// when exactly one table matched, and false when none did, which GetTables signals with
        /// InvalidOperationException.
        /// </summary>
        internal static bool TableMetaExists(WTADOConnectionWrapper wtadp, String tableName)
        {
            try
            {
                MetaInfo tr = MetaInfo.Tables;
                List<ADOTable> ans = GetTables(wtadp, new string[] { tableName },
                    tr);                
                return (ans.Count == 1);
            }
            catch (InvalidOperationException)
            {
                return false;
            }
        }

        /// <summary>
        /// Scans every table in the catalog and compares names ignoring case; AddLinkedTable uses
        /// this before replacing a link.
        /// </summary>
        private static bool TableMetaExists(Catalog cat, String tableName)
        {
            Tables tables = cat.Tables;

            foreach (Table t in tables)
            {
                if (t.Name.Equals(tableName, StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Opens a Jet wrapper on the .mdb only for the lookup, through ADOConnectionAction, and
        /// returns the link source of the first match: the linked file, or the provider string for
        /// a non-Jet link. Returns null when the table is not found.
        /// </summary>
        public static string GetTableLink(string targetAccessDB, string tableName)
        {
            try
            {
                WTADOConnectionWrapper srcConn = new MSJetADOConnectionWrapper(targetAccessDB);

                WTADOConnectionWrapper connW = srcConn;
                
                using (var con = ADOConnectionAction.GetInstance(connW))
                    return GetTables(connW, new string[] { tableName }, MetaInfo.Tables)[0].LinkDS;
            }
            catch (InvalidOperationException)
            {
                return null;
            }
        }

        /// <summary>
        /// Tables is 0 and asks for names only, Columns is 1, and ColumnProperties is 3, so it
        /// includes Columns. Keys is 4. The default ColumnProperties | Keys is 7, which loads
        /// everything.
        /// </summary>
        [Flags]
        public enum MetaInfo
        { 
            Tables=0, Columns=1, ColumnProperties=1+2, Keys=4
        };

        /// <summary>
        /// Walks every table in the connection's catalog and keeps those whose name is in
        /// tableNames (ignoring case), or all of them when tableNames is null. Throws
        /// InvalidOperationException when nothing matched, so callers never receive an empty list.
        /// </summary>
        public static List<ADOTable> GetTables(WTADOConnectionWrapper connW,
            string[] tableNames = null, MetaInfo retrieveOnly=MetaInfo.ColumnProperties | MetaInfo.Keys)
        {                       
            Catalog cat = new Catalog();
            cat.let_ActiveConnection(connW.Connection);

            List <ADOTable> ret = new List<ADOTable> ();

            foreach (Table t in cat.Tables)
            {
                if(tableNames == null || tableNames.Contains(t.Name, StringComparison.CurrentCultureIgnoreCase))
                {
                    List<ADOColumn> cols = new List<ADOColumn>();
                    List<ADOKey> keys = new List<ADOKey>();

                    try {
                        // ColumnProperties includes the Columns bit, so asking for properties also
                        // loads the columns; the second ADOColumn argument says whether their
                        // properties are read.
                        if ((retrieveOnly & MetaInfo.Columns) == MetaInfo.Columns)
                        { 
                            // A failure while reading columns or keys is only logged and leaves
                            // that list empty or partly filled; the table is still returned.
                            try
                            {
                                cols = new List<ADOColumn>(t.Columns.Count);
                                foreach (Column c in t.Columns)
                                    cols.Add(new ADOColumn(c, 
                                        (retrieveOnly & MetaInfo.ColumnProperties) == MetaInfo.ColumnProperties, true));
                            }
                            catch {
                                log.Error("Error happens when retrieving columns for " + t.Name);
                            }
                        }

                        if ((retrieveOnly & MetaInfo.Keys) == MetaInfo.Keys)
                        {
                            try
                            {
                                keys = new List<ADOKey>(t.Keys.Count);
                                foreach (Key k in t.Keys)
                                    keys.Add(new ADOKey(k));
                            }
                            catch {
                                log.Error("Error happens when retrieving keys for " + t.Name);
                            }
                        }

                    }
                    catch (System.Runtime.InteropServices.COMException ce)
                    {
                        log.Error("COM error for table {0}, skipping, see details below", t.Name);
                        WTDebug.Exception2Console(ce, true);
                    }
                    
                    // The Jet Link Datasource is used when it is set; an empty value falls back to
                    // the Link Provider String, which holds the connection string of a non-Jet
                    // link.
                    string linkDS = "";
                    try
                    {
                        linkDS = t.Properties[JetOleDb_LinkDataSource_PropKey].Value.ToString();
                    }
                    catch (Exception e)
                    {
                        linkDS = "";
                        log.Error("COM error for table {0}, skipping, see details below", t.Name);
                        WTDebug.Exception2Console(e, true);
                    }

                    if(String.IsNullOrEmpty(linkDS))
                        linkDS = t.Properties[JetOleDb_LinkProviderString_PropKey].Value.ToString();

                    ret.Add(new ADOTable(t.Name, t.Type, linkDS, cols, keys));

                    // With explicit names, the scan stops once as many tables were found as names
                    // were asked for; duplicate names in tableNames keep it from stopping early.
                    if (null != tableNames && tableNames.Length == ret.Count)
                        break;
                }
            }

            if (ret.Count == 0)
                throw new InvalidOperationException("The requested table names are not found");

            return ret;
        }
        #endregion

        #region Executing commands through Connection
        internal static object GetDataSet(WTADOConnectionWrapper connw, string sql)
        {
            object RecordsAffected;
            // Returns the Recordset as object, with adAsyncFetchNonBlocking asking ADO to fetch
            // rows asynchronously.
            ADODB.Recordset rs = connw.Connection.Execute(sql, out RecordsAffected, (int)ADODB.ExecuteOptionEnum.adAsyncFetchNonBlocking);
            return rs;
        }

        internal static object ExecuteScalar(WTADOConnectionWrapper connw, String sql)
        {
            object RecordsAffected;
            ADODB.Recordset ans = connw.Connection.Execute(sql, out RecordsAffected, (int)ADODB.ExecuteOptionEnum.adAsyncFetchNonBlocking);

            // A result that is at EOF at once throws WTRecordNotFoundException; otherwise the
            // first field of the first row is returned.
            if (ans.EOF)
                throw new WTRecordNotFoundException("Error! No records found");

            return ans.Fields[0].Value;
        }

        internal static int ExecuteNonQuery(WTADOConnectionWrapper connw, string sql, bool useTransaction = false)
        {
            log.Debug("Executing command '{0}'\n", sql);

            object RecordsAffected;
            try
            {
                // With useTransaction the statement runs between BeginTrans and CommitTrans; the
                // wrapper's ExecuteNonQuery always passes false.
                if (useTransaction)
                    connw.Connection.BeginTrans();

                // adExecuteNoRecords tells ADO not to build a recordset, so only the affected-row
                // count comes back.
                connw.Connection.Execute(sql, out RecordsAffected, (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);

                if (useTransaction)
                    connw.Connection.CommitTrans();
            }
            catch (Exception e)
            {
                if (useTransaction)
                {
                    // A rollback that throws InvalidOperationException is ignored, so the retry
                    // below still runs.
                    try
                    {
                        connw.Connection.RollbackTrans();
                    }
                    catch (InvalidOperationException) { }
                }

                log.Debug("An error while executing non-query has occured: {0}", e.Message);

                // Looks like Access' IDENTITY_INSERT bug, re-opening the connection and performing one more attempt
                log.Debug("Looks like Access' IDENTITY_INSERT bug, re-opening the connection and performing one more attempt");

                // Any failure leads to one retry on a freshly reopened connection, without a
                // transaction; if that retry throws, the exception reaches the caller.
                connw.Close();
                connw.Open();
                connw.Connection.Execute(sql, out RecordsAffected, (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
            }

            log.Debug("Query affected {0} records", RecordsAffected, 0);

            // RecordsAffected arrives as an object and is converted to int, so 3 updated rows
            // return 3.
            return Convert.ToInt32(RecordsAffected);
        }
        #endregion
    }


    /// <summary>
    /// Scopes an open connection. GetInstance opens the wrapper if it was closed and remembers that
    /// it did; Dispose closes the wrapper only in that case and can then sleep MdbSyncTimeout. A
    /// wrapper that was already open stays open.
    /// </summary>
    public class ADOConnectionAction : IDisposable
    {
        private static readonly Logger log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        WTADOConnectionWrapper ConnW { get; set; }

        /// <summary>
        /// True only when GetInstance had to open the connection.
        /// </summary>
        bool CloseAfterCompletion;
        
        /// <summary>
        /// Checked only when this object closes the connection, and then Dispose waits
        /// MdbSyncTimeout ms.
        /// </summary>
        bool SleepAfterCompletion;
        
        private ADOConnectionAction(WTADOConnectionWrapper connw, bool sleepAfterCompletion = false, bool closeAfterCompletion = false)
        {
            ConnW = connw;
            SleepAfterCompletion = sleepAfterCompletion;
        }

        public static ADOConnectionAction GetInstance(WTADOConnectionWrapper connw, 
            bool sleepAfterCompletion = false, bool restoreClosedAfterCompletion = false)
        {
            ADOConnectionAction ans = new ADOConnectionAction(connw, sleepAfterCompletion, restoreClosedAfterCompletion);

            if (!ans.ConnW.IsOpened)
            {
                log.Debug("ADOConnection is closed, opening it and marking for close after usage");
                ans.CloseAfterCompletion = true;
                ans.ConnW.Open();
            }

            return ans;
        }

        public void Dispose()
        {
            if (CloseAfterCompletion)
            {
                log.Debug("Closing ADOConnection");
                ConnW.Close();

                if (SleepAfterCompletion)
                {
                    log.Debug("Thread sleep {0}ms while synchronizing changes among connections", WTADOExtensions.MdbSyncTimeout);
                    Thread.Sleep(WTADOExtensions.MdbSyncTimeout);
                }
            }        
        }
    }

    /// <summary>
    /// Keeps links between a Jet database and another source for the life of a using block.
    /// GetInstance links each entry of LinkNames to the matching LinkedTableNames entry and waits
    /// MdbSyncTimeout, and Dispose removes the same links.
    /// </summary>
    public class LinkedTablesAction : IDisposable
    {
        WTADOConnectionWrapper ConnW { get; set; }

        string[] LinkNames { get; set; }

        string LinkedDBDatasourceString { get; set; }

        string[] LinkedTableNames { get; set; }

        bool SecureDBDataSource { get; set; }

        private LinkedTablesAction(WTADOConnectionWrapper connW,
            string[] linkNames, string linkedDBDatasourceString, string[] linkedTableNames, bool secureDBDataSource = false)
        {
            ConnW = connW;

            LinkNames = linkNames;

            LinkedDBDatasourceString = linkedDBDatasourceString;

            LinkedTableNames = linkedTableNames;

            SecureDBDataSource = secureDBDataSource;
        }

        /// <summary>
        /// The connection is opened, if needed, only around the linking; SleepTime ms pass after it
        /// is restored, and zero skips the pause.
        /// </summary>
        private void LinkTables(int SleepTime)
        {
            using (ADOConnectionAction acAction = 
                ADOConnectionAction.GetInstance(ConnW, false, false))
            {
                WTADOExtensions.AddLinkedTables(ConnW, LinkNames, LinkedDBDatasourceString, LinkedTableNames, SecureDBDataSource);
            }

            if (SleepTime != 0)
            {
                System.Threading.Thread.Sleep(SleepTime);
            }
        }

        public static LinkedTablesAction GetInstance(WTADOConnectionWrapper connW,
            string[] linkNames,
            string linkedDBDatasourceString,
            string[] linkedTableNames,
            bool secureDBDataSource = false)
        {
            LinkedTablesAction ans = new LinkedTablesAction(connW, linkNames, linkedDBDatasourceString, linkedTableNames, secureDBDataSource);
            ans.LinkTables(WTADOExtensions.MdbSyncTimeout);
            return ans;
        }   

        /// <summary>
        /// Removes the links by name only, and the first removal that fails throws, leaving the
        /// rest in place.
        /// </summary>
        public void Dispose()
        {
            using (ADOConnectionAction acAction = ADOConnectionAction.GetInstance(ConnW, false, false))
            {
                WTADOExtensions.RemoveLinkedTables(ConnW, LinkNames);
            }
        }
    }
    
    /// <summary>
    /// Collects related table names in insertion order, duplicates allowed; processed is an
    /// internal flag that starts false.
    /// </summary>
    public class RelatedTables
    {
        public List<string> TableNames { get; private set; }

        internal bool processed;

        public RelatedTables()
        {
            TableNames = new List<string>();
            processed = false;
        }

        public bool HasRelatedTables
        {
            get { return TableNames.Count > 0; }
        }

        public void AddRelation(string relatedTableName)
        {
            TableNames.Add(relatedTableName);
        }

        public override string ToString()
        {
            // For names A and B that are not processed, this gives "related tables = [ A B ], not
            // processed"; the leading space of " processed" makes a double space after "not".
            return "related tables = [ " + String.Join(" ", TableNames) + " ], " + 
                (this.processed ? "" : "not ") + " processed";
        }
    }   
}
