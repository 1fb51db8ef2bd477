/*
 * Carries the catalog name and version table name for one kind of database. The base leaves both
 * empty and each subclass sets fixed values. The SQL Server wrapper writes Catalog into the
 * Initial Catalog part of its connection string.
 */
namespace GalviDex.Base.Data.ADO {
    public class DataDbSpecificInfo
    {
        private string _Catalog;
        
        public DataDbSpecificInfo()
        {
            Catalog = "";
        }       
        
        public string Catalog { get { return _Catalog; } set { _Catalog = value; }  }
        
        /// <summary>
        /// Subclasses override this, and the base returns an empty string.
        /// </summary>
        public virtual string WTVersionTableName { get { return ""; } }
    }

    public class WNCDataDbSpecificInfo : DataDbSpecificInfo
    {
        public WNCDataDbSpecificInfo()
            : base()
        {
            Catalog = "WNCData";
        }

        public override string WTVersionTableName {
            get {
                return "WinNC";
            }
        }
    }

    public class WTDataDbSpecificInfo : DataDbSpecificInfo
    {
        public WTDataDbSpecificInfo()
            : base()
        {
            Catalog = "WTData";
        }

        public override string WTVersionTableName {
            get {
                return "WTData";
            }
        }
    }
}
