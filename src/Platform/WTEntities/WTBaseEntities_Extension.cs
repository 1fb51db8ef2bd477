/*
 * Holds session-scoped scratch tables and translation entries. WTID stamps each row with the
 * session's WTGUID, and with a PTS timestamp on insert. Its static helpers delete rows by GUID or
 * rows older than 24 hours, and build the IDList and NCTextFile views that show one GUID's rows.
 * WTDIDListEntry and WTDNCTextFileEntry are the two row types, and the latter numbers its lines by
 * the highest key within its GUID. The WTDIDListOfItems lists load entities by joining their
 * tables with WTDIDList for the current GUID, either directly or through ToolListTool.
 * WTLanguageEntryEntity is a Translations row looked up by Application, Object and Name.
 */
namespace GalviDex.Platform.WTEntities
{
    using System;
    using System.Data;
    using System.Data.Common;
    using System.Linq;
    using System.Reflection;
    using Base;
    using Base.UserAccess;
    using HSMService;
    using WTCommandInterpreter;

    public abstract class WTID : WTDataBoundWithNoAutoKey
    {
        public override int DBInsert()
        {
            // PTS is set to the insert time; DBDeleteAllByOldTimeStamp later removes rows whose
            // PTS lies more than 24 hours back.
            PTS = DateTime.Now;
            using (WTDP.GetLock()) {
                DbConnection conn = WTDP.GetConnection(true);
                try {
                    DbTransaction trans = conn.BeginTransaction();
                    AssignValuesToInsertParameters();
                    return SetUnchangedOnSuccess(WTDP.ExecuteNonQuery(InsertCommand, conn, trans, true), EntityState.Added);
                } finally {
                    WTDP.ReleaseConnection(conn);
                }
            }
        }

        public override int DBDeleteAll()
        {
            // Returns the total rows removed: first this entity's GUID rows in its own table, then
            // rows older than 24 hours; a row matching both is removed by the first statement and
            // counted once.
            return DBDeleteAllByGUID(WTDP, TableName, WTGUID) + DBDeleteAllByOldTimeStamp(WTDP, TableName);
        }

        private static int DBDeleteAllByGUID(WTDataProvider wtdp, string tableName, string guid)
        {
            DbCommand command = wtdp.GetCommand("DELETE  FROM " + tableName + " WHERE WTGUID = @WTGUID;");
            DbParameter p = command.CreateParameter();
            p.ParameterName = "@WTGUID";
            // A null guid is sent as DBNull; in SQL, WTGUID = NULL is never true, so no rows are
            // deleted.
            p.Value = (object)guid ?? DBNull.Value;
            command.Parameters.Add(p);
            return wtdp.ExecuteNonQuery(command);
        }
        public static void ClearAllByWTGUID(WTDataProvider wtdp)
        {
            // Clears both scratch tables for the current session GUID taken from TempSettings.
            DBDeleteAllByGUID(wtdp, "WTDIDList", TempSettings.GetInstance().WTGUID);
            DBDeleteAllByGUID(wtdp, "WTDNCTextFile", TempSettings.GetInstance().WTGUID);
        }

        public static void ClearAllByOldTimeStamp(WTDataProvider wtdp)
        {
            DBDeleteAllByOldTimeStamp(wtdp, "WTDIDList");
            DBDeleteAllByOldTimeStamp(wtdp, "WTDNCTextFile");
        }
        public static int DBDeleteAllByOldTimeStamp(WTDataProvider wtdp, string tableName)
        {
            DbCommand command = wtdp.GetCommand($"DELETE FROM {tableName} WHERE PTS < @OldPTS;");
            // The cutoff is now minus 24 hours, passed as a parameter: at 10:00, rows stamped
            // before 10:00 the previous day are removed.
            DbParameter p = wtdp.GetDbParameterOfDateTime("@OldPTS", DateTime.Now.AddHours(-24));
            command.Parameters.Add(p);
            return wtdp.ExecuteNonQuery(command);
        }
        /// <summary>
        /// CreateCompatibilityViews erstellt die zwei Views IDList und NCTextFile.
        /// </summary>
        /// <param name="WTDP">Die zu verwendende WTDataProvider instanz</param>
        public static void CreateCompatibilityViews(WTDataProvider WTDP)
        {
            if (!WTDP.IsConnectionActive) WTDP.OpenConnection();
            // A table already holding the view's name is dropped first so CreateView can use the
            // name.
            if (WTDP.TableMetaExists("IDList")) {
                WTDP.ExecuteNonQuery("DROP TABLE IDList", null, null);
            }
            // The current GUID is baked into the view text as a literal, so the view keeps showing
            // the rows of the GUID it was built with.
            WTDP.CreateView(
                "IDList",
                "SELECT ID, Param1 FROM WTDIDList WHERE WTGUID = '" + TempSettings.GetInstance().WTGUID + "'");

            if (WTDP.TableMetaExists("NCTextFile")) {
                WTDP.ExecuteNonQuery("DROP TABLE NCTextFile", null, null);
            }

            WTDP.CreateView(
                "NCTextFile",
                "SELECT Nr, TextLine FROM WTDNCTextFile WHERE WTGUID = '" + TempSettings.GetInstance().WTGUID + "'");
        }

        /// <summary>
        /// Both constructors take the session GUID from TempSettings, so each new row is tagged
        /// with the current session.
        /// </summary>
        protected WTID()
            : base(null)
        {
            WTGUID = TempSettings.GetInstance().WTGUID;
        }

        public WTID(WTDataProvider wtdp)
            : base(wtdp)
        {
            WTGUID = TempSettings.GetInstance().WTGUID;
        }
        private string _WTGUID;
        [DBFieldString]
        public string WTGUID {
            get { return _WTGUID; }
            set {
                SetField(ref _WTGUID, value);
            }
        }

        private DateTime _PTS;
        [DBFieldDateTime]
        public DateTime PTS {
            get { return _PTS; }
            set {
                SetField(ref _PTS, value);
            }
        }
    }

    [DBTable("WTDIDList", "ID", KeyName = "ID")]
    public class WTDIDListEntry : WTID
    {
        private long _ID;
        [DBFieldLong]
        public long ID {
            get { return _ID; }
            set { SetField(ref _ID, value); }
        }

        private long _AppUserId;
        [DBFieldLong]
        public long AppUserId {
            get { return _AppUserId; }
            set { SetField(ref _AppUserId, value); }
        }

        private string _Param1;
        [DBFieldString]
        public string Param1 {
            get { return _Param1; }
            set { SetField(ref _Param1, value); }
        }

        private string _Param2;
        [DBFieldString]
        public string Param2 {
            get { return _Param2; }
            set { SetField(ref _Param2, value); }
        }

        private string _Param3;
        [DBFieldString]
        public string Param3 {
            get { return _Param3; }
            set { SetField(ref _Param3, value); }
        }

        public static WTDIDListEntry GetFrom(object val)
        {
            // An existing entry is returned as is; any other value is converted to a long and used
            // as the ID of a new entry on the default provider WTDataProvider.WTDP.
            return val is WTDIDListEntry ide ? ide : new WTDIDListEntry(WTDataProvider.WTDP, Convert.ToInt64(val));
        }

        public WTDIDListEntry(WTDataProvider _wtdp = null, long _activeNr = 0) : base(_wtdp)
        {
            ID = _activeNr;
            // AppUserId comes from the logged-in application user; if none is set, the user is
            // looked up by the TempSettings user name through this entry's provider.
            if (WTTechApplication.appUser != null) AppUserId = WTTechApplication.appUser.AppUserId;
            else {
                AppUser au = AppUser.GetUserByName(WTDP, TempSettings.GetInstance().UserName);
                AppUserId = au.AppUserId;
            }
        }

    }

    [DBTable("WTDNCTextFile", "ID", KeyName = "Nr")]
    public class WTDNCTextFileEntry : WTID
    {
        private int _Nr;
        [DBFieldInt]
        public int Nr {
            get { return _Nr; }
            set { SetField(ref _Nr, value); }
        }

        private string _TextLine;
        [DBFieldString]
        public string TextLine {
            get { return _TextLine; }
            set { SetField(ref _TextLine, value); }
        }

        /// <summary>
        /// Chains to the parameterless WTID constructor, which still stamps the session GUID, then
        /// assigns the provider.
        /// </summary>
        public WTDNCTextFileEntry(WTDataProvider _wtdp)
        {
            WTDP = _wtdp;
        }

        public override int DBInsert()
        {
            // The property named by KeyName is set to the last key plus one, e.g. 4 becomes 5,
            // before WTID.DBInsert stamps PTS and writes the row.
            SetFieldOrPropertyValueByName(KeyName, GetLastKey(false) + 1);
            return base.DBInsert();
        }

        protected override string GetLastKeyCommandText()
        {
            // Returns the highest KeyName value among rows carrying this entry's WTGUID, so rows
            // of other sessions do not raise it.
            return "SELECT Max(" + KeyName + ") AS LastKey FROM " + TableName + " WHERE WTGUID = '" + WTGUID + "';";
        }
    }

    public class WTDIDListOfItems<T>
        : WTDataBoundList<T>, IWTDataBoundList where T : WTEntity, new()
    {
        public WTDIDListOfItems(WTDataProvider wtdp = null)
            : base(wtdp)
        { }

        protected override string GetQuery()
        {
            var tmp = (WTEntity)GetItemInstance();

            // The key column is selected first and skipped in the field list so it is not
            // repeated; only rows listed for the current session GUID come back, in WTDIDList.ID
            // order.
            return $"SELECT {tmp.TableName}.{tmp.KeyName}, {tmp.DBMeta.GetFieldsAsString(skipKeyField: true)} FROM {tmp.TableName} INNER JOIN WTDIDList ON {tmp.TableName}.{tmp.KeyName} = WTDIDList.ID WHERE WTDIDList.WTGUID = '{TempSettings.GetInstance().WTGUID}' ORDER BY WTDIDList.ID";
        }
    }

    public class WTDIDListOfTWDInToolList<T>
        : WTDIDListOfItems<T> where T : WTEntity, new()
    {
        public WTDIDListOfTWDInToolList(WTDataProvider wtdp)
            : base(wtdp)
        { }

        protected override string GetQuery()
        {
            var tmp = (WTEntity)GetItemInstance();

            // Two joins lead from the entity table through ToolListTool (entity key = ToolNr) to
            // WTDIDList (ID = ToolListNr), ordered by list ID and then Pos; every " Nr," substring
            // is then removed from the finished text.
            return $"SELECT {tmp.DBMeta.GetFieldsAsString(prefixWithTableName: true)} FROM ({tmp.TableName} INNER JOIN {WTDataBound.GetDBMeta(typeof(ToolListTool)).TableName} ON {tmp.TableName}.{tmp.KeyName} = {WTDataBound.GetDBMeta(typeof(ToolListTool)).TableName}.ToolNr) INNER JOIN WTDIDList ON WTDIDList.ID = {WTDataBound.GetDBMeta(typeof(ToolListTool)).TableName}.ToolListNr WHERE WTDIDList.WTGUID = '{TempSettings.GetInstance().WTGUID}' ORDER BY WTDIDList.ID, {WTDataBound.GetDBMeta(typeof(ToolListTool)).TableName}.Pos;"
                .Replace(" Nr,", "");
        }

    }

    [DBTable("Translations", "ID", KeyName = "Key"),
     DBMetaDescriptor(typeof(WTLanguageEntryEntity.WTLangEntryEntityMetaDescriptor))]
    public class WTLanguageEntryEntity : WTDataBoundWithNoAutoKey, IWTLangEntry
    {
        private static readonly Logger log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private sealed class WTLangEntryEntityMetaDescriptor : WTDataBoundMetaDescriptor
        {
            /// <summary>
            /// Composite lookup key; the same array builds the WHERE clause and gives the select
            /// parameter names, so both follow one order.
            /// </summary>
            private readonly string[] Keys = { "Application", "Object", "Name" };

            public WTLangEntryEntityMetaDescriptor(WTDataProvider wtdp) : base(wtdp) { }

            public override string GetFieldsAsString(string[] explicitPropsArray = null, bool skipAutonumbered = false,
                bool skipKeyField = false, bool skipReadOnly = false, bool prefixWithTableName = false)
            {
                return string.Join(", ", GetFields(explicitPropsArray, skipAutonumbered, skipKeyField, skipReadOnly).Select(fName => fName.WrapSquareBrackets()));
            }

            protected override string GetSelectQuery()
            {
                // Produces "[Application]=@Application AND [Object]=@Object AND [Name]=@Name" for
                // the three keys.
                string whereClause = string.Join(" AND ", Keys.Select(k => $"[{k}]={"@"}{k}").ToArray());
                return "SELECT " + GetFieldsAsString(skipReadOnly: true) + " FROM " + TableName + " WHERE " + whereClause + ";";
            }

            protected override string[] GetSelectParamNames() { return Keys; }
        }

        /// <summary>
        /// Concatenates the three key parts with no separator, e.g. "A", "B" and "C" give "ABC".
        /// </summary>
        public string Key => Application + Object + Name;

        public WTLanguageEntryEntity() : base(null) { }
        public WTLanguageEntryEntity(WTDataProvider wtdp) : base(wtdp) { }

        private string _Application;
        [DBFieldString]
        public string Application {
            get => _Application;
            set => SetField(ref _Application, value);
        }

        private string _Object;
        [DBFieldString("[Object]", DefaultValue = "")]
        public string Object {
            get => _Object;
            set => SetField(ref _Object, value);
        }

        private string _Name;
        [DBFieldString]
        public string Name {
            get => _Name;
            set => SetField(ref _Name, value);
        }

        private string _Caption;
        [DBFieldString]
        public string Caption {
            get => _Caption;
            set => SetField(ref _Caption, value);
        }

        private string _ToolTip;
        [DBFieldString]
        public string ToolTip {
            get => _ToolTip;
            set => SetField(ref _ToolTip, value);
        }

        private Int32 _HelpContextId;
        [DBFieldInt]
        public Int32 HelpContextId {
            get => _HelpContextId;
            set => SetField(ref _HelpContextId, value);
        }

        public override string TableName => "Translations";

        protected override void AssignValuesToSelectParameters(DbCommand selectCommand)
        {
            // Select parameters are filled by the general command-parameter assignment from this
            // entity's own values.
            AssignValuesToCommandParameters(selectCommand);
        }

        public bool Found { get; set; }

        public override IWTDataBound FillData(bool beQuiet = false)
        {
            // Only records in Found whether a matching row exists, then returns the same instance.
            Found = Exists(true);
            return this;
        }

        public override string ToString() => this.AsString(nameof(WTLanguageEntryEntity));

        
        /// <summary>
        /// The default value compares by Key alone; any other value selects the weighted
        /// field-by-field comparison.
        /// </summary>
        public CompareLanguageEntriesBy CompareBy;
        /// <summary>
        /// Example in detailed mode: a lower Key gives -64, and even if every other field is
        /// greater the other terms add at most 32+16+8+4+2+1 = 63, so the sum is -1 and stays
        /// negative.
        /// </summary>
        public int CompareTo(Object obj)
        {
            // obj must be a WTLanguageEntryEntity; the cast throws for any other type.
            var x = (WTLanguageEntryEntity)obj;
            // In detailed mode each comparison result is weighted by a left shift, so the key
            // counts most and HelpContextId least. Only the sign of the sum is meant to order
            // entries. Each ordinal comparison is reduced to its sign first, so a lower-weighted
            // field cannot change that sign.
            return CompareBy == default(CompareLanguageEntriesBy)
                ? string.CompareOrdinal(Key, x.Key)
                : (Math.Sign(string.CompareOrdinal(Key, x.Key)) << 6)
                  + (Math.Sign(string.CompareOrdinal(Application, x.Application)) << 5)
                  + (Math.Sign(string.CompareOrdinal(Object, x.Object)) << 4)
                  + (Math.Sign(string.CompareOrdinal(Name, x.Name)) << 3)
                  + (Math.Sign(string.CompareOrdinal(Caption, x.Caption)) << 2)
                  + (Math.Sign(string.CompareOrdinal(ToolTip, x.ToolTip)) << 1)
                  + Math.Sign(HelpContextId.CompareTo(x.HelpContextId));
        }

        public string Comment { get; set; }
    }
}
