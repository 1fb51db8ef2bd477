using System.Linq;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using GalviDex.Base;

namespace GalviDex.Platform.WTEntities
{
    [DBTable("Tools", "ID", KeyName = "Nr")]
    [DBMetaDescriptor(typeof(ToolCutter.ToolCutterMetaDescriptor))]
    [ChildRelation("CustomData", "ToolNr", false, DeleteChild = true)]
    public class ToolCutter : Cutter
    {
        [DBFieldBool]
        public override bool NonMetric
        {
            get => !_NonMetric;
            set => SetField(ref _NonMetric, !value);
        }

        public ToolCutter()
        {
        }

        public ToolCutter(WTDataProvider _wtdp, long _activeNr) : base(_wtdp, _activeNr)
        {
        }

        class ToolCutterMetaDescriptor : WTDataBoundMetaDescriptor
        {
            public ToolCutterMetaDescriptor(WTDataProvider wtdp) : base(wtdp)
            {
            }

            protected override string GetSelectQuery()
            {
                return $@"  
                SELECT TOP 1 Tools.NonMetric, Tools.CWidth, Tools.MaskNr, Tools.DMC, Tools.Teeth, Parts.ZMin, Tools.Nr AS Nr
                FROM   Tools 
                       RIGHT JOIN (Parts 
                                   INNER JOIN ToolParts 
                                           ON Parts.ID = ToolParts.PartID) 
                               ON Tools.Nr = ToolParts.ToolNr 
                WHERE  Tools.Nr = @Nr 
                       AND Parts.NameGiving <> 0 
                ORDER  BY ToolParts.Pos DESC";
            }

            protected override string[] GetSelectParamNames()
            {
                return new[] { "Nr" };
            }
        }
    }

    [DBTable("ToolLists", "ID", KeyName = "Nr")]
    [LoggedEntity]
    public class ToolListSimple : WTAutoNrEntity
    {
        #region Fields

        private string _Ident;
        private int? _MachineNr;
        private Machine machine;

        #endregion Fields

        #region Properties

        [DBFieldString] public string Ident { get => _Ident; set => SetField(ref _Ident, value); }
        [DBFieldInt(DefaultValue = null)] public int? MachineNr { get => _MachineNr; set => SetField(ref _MachineNr, value); }
        public Machine Machine { get => GetReferencedEntity(MachineNr, ref machine); set => machine = value; }

        #endregion Properties

        public ToolListSimple(long nr) : base(null, nr)
        {
        }
    }

    [EntityContext(Base.EntityContext.ToolList)]
    [DBTable("ToolLists", "ID", KeyName = "Nr")]
    [LoggedEntity]
    public class ToolListBase : RevisionedEntity
    {
        #region Fields

        [DBFieldLong(Copyable = false, Autonumber = true)]
        public override long Nr
        {
            get => _Nr;
            set => SetField(ref _Nr, value);
        }


        private string _Ident, _Descript;
        [DBFieldString(Copyable = false)] public string Ident { get => _Ident; set => SetField(ref _Ident, value); }
        [DBFieldString] public string Descript { get => _Descript; set => SetField(ref _Descript, value); }

        private int? _MatClassNr;
        [DBFieldInt(DefaultValue = null)]
        public int? MatClassNr
        {
            get => _MatClassNr;
            set
            {
                if(SetField(ref _MatClassNr, value))
                    RefreshMatClassName();
            }
        }
        private int? _MaterialNr;
        [DBFieldInt(DefaultValue = null)]
        public int? MaterialNr
        {
            get => _MaterialNr;
            set
            {
                if(SetField(ref _MaterialNr, value))
                    MaterialName = null;
            }
        }
        private MatClass _matClass;
        private MatClass matClass => GetReferencedEntity(MatClassNr == 0 ? null : MatClassNr, ref _matClass);
        private string _MatClassName;
        public string MatClassName => _MatClassName; //readonly

        private void RefreshMatClassName()
        {
            var val = matClass == null ? "" : matClass.Description + " / " + matClass.Quality;
            SetField(ref _MatClassName, val);
        }

        private string _MaterialName;
        public string MaterialName
        {
            get => _MaterialName;
            set
            {
                string val;
                try
                {
                    val = WTDP.GetScalar<string>($"SELECT [{AppSettings.GetInstance().MaterialField1}] FROM Materials WHERE Nr = {MaterialNr}");
                }
                catch
                {
                    val = "";
                }
                SetField(ref _MaterialName, val);
            }
        }

        private int? _MachineNr;
        private Machine machine;
        [DBFieldInt(DefaultValue = null)]
        public int? MachineNr { get => _MachineNr; set => SetField(ref _MachineNr, value); }
        public Machine Machine { get => GetReferencedEntity(MachineNr, ref machine); set { machine = value; MachineNr = machine?.NrAsInt; } }

        public bool ShowFS => Machine?.ShowFS ?? false;
        public string PresetFileDef => Machine?.PresetFileDef ?? "";

        #endregion Fields

        #region Constructors

        public ToolListBase()
        {

        }

        public ToolListBase(WTDataProvider wtdp = null, long toolListNr = 0) : base(wtdp, toolListNr)
        {
            EntityName = "ToolList";
            AppSettings.GetInstance().PropertyChanged += (_, args) =>
            {
                if(args.PropertyName == nameof(AppSettings.TrackToolLists))
                    OnIsRCTrackedChanged(IsRCTracked);
            };
            PropertyChanged += OnPropertyChanged;
        }

        #endregion Constructors

        private void OnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if(e.PropertyName == nameof(MachineNr))
                OnMachineChanged(Machine);
        }

        public event System.EventHandler<Machine> MachineChanged;
        private void OnMachineChanged(Machine newMachine)
        {
            MachineChanged?.Invoke(this, newMachine);
        }

        #region RevisionedEntity implementation

        public override bool IsRCTracked => AppSettings.GetInstance().TrackToolLists;

        public override string RevisionEntityName => "ToolList";

        public override string RevisionEntityDescription => Ident + "   " + Descript;

        public override RevisionBase GetRevisionInstance(WTDataProvider wtdp = null, int nr = 0)
        {
            return new ToolListRevision(wtdp, nr);
        }

        public override string RevisionsTableName => "RCToolLists";

        public override string RevisionEntityFieldName => "ToolListsNr";

        public override bool HasCascaded()
        {
            return
                WTDP.ScalarExists(
                    "SELECT TOP 1 Tools.Nr, RCTools.Revision\r\nFROM   (Tools\r\n        INNER JOIN ToolList\r\n                ON Tools.Nr = ToolList.ToolNr)\r\n       LEFT JOIN RCTools\r\n              ON Tools.Nr = RCTools.ToolsNr\r\nWHERE  ToolList.ToolListNr = " + Nr + "\r\n       AND RCTools.Revision IS NULL");
        }

        public override DbCommand GetCascadedCommand()
        {
            var selectCasc = WTDP.GetCommand(@"SELECT RCTools.ID, ToolList.ToolNr, Tools.Descript, MaxRev.MaxRevision AS Revision, RCTools.ChangeToState AS State FROM (RCTools RIGHT JOIN Tools ON RCTools.ToolsNr = Tools.Nr) INNER JOIN (ToolList LEFT JOIN (SELECT RCTools.ToolsNr AS ToolNr, Max(RCTools.Revision) AS MaxRevision FROM RCTools GROUP BY RCTools.ToolsNr) AS MaxRev ON ToolList.ToolNr = MaxRev.ToolNr) ON Tools.Nr = ToolList.ToolNr WHERE (((RCTools.Revision)=[MaxRev].[MaxRevision] OR (RCTools.Revision) Is Null) AND (ToolList.ToolListNr=@ToolListNr)) ORDER BY RCTools.ToolsNr;");

            var parTNr = WTDP.GetDbParameter("ToolListNr", DbType.Int32, 0, "ToolListNr");
            parTNr.Value = Nr;
            selectCasc.Parameters.Add(parTNr);

            return selectCasc;
        }

        public override int DBUpdate()
        {
            Ident = Ident.Trim();
            return base.DBUpdate();
        }

        #endregion RevisionedEntity implementation
    }

    [DBTable("ToolLists", "ID", KeyName = "Nr")]
    [LoggedEntity]
    public class ToolList : ToolListBase, ITempSettingBound, ISettingBound, ITimestamp
    {
        #region Fields

        private string _Order;
        [DBFieldString(DBFieldName = "[Order]")] public string Order { get => _Order; set => SetField(ref _Order, value); }


        private string _Who;
        [DBFieldString] public string Who { get => _Who; set => SetField(ref _Who, value); }


        private string _NCP;
        [DBFieldString] public string NCP { get => _NCP; set => SetField(ref _NCP, value); }


        private string _Rem;
        [DBFieldString] public string Rem { get => _Rem; set => SetField(ref _Rem, value); }


        private string _FileName;
        [DBFieldString] public string FileName { get => _FileName; set => SetField(ref _FileName, value); }


        private string _InfoLink;
        [DBFieldString] public string InfoLink { get => _InfoLink; set => SetField(ref _InfoLink, value); }


        private string _RevisionTag;
        [DBFieldString(DefaultValue = " ")] public string RevisionTag { get => _RevisionTag; set => SetField(ref _RevisionTag, value); }


        private string _TDate;
        [DBFieldString] public string TDate { get => _TDate; set => SetField(ref _TDate, value); }


        private System.DateTime? _GDate;
        [DBFieldDateTime(DefaultValue = null, Copyable = false)] public System.DateTime? GDate { get => _GDate; set => SetField(ref _GDate, value); }


        private string _gUser;
        [DBFieldString(DBFieldName = "GSign", Copyable = false)] public string GUser { get => _gUser; set => SetField(ref _gUser, value); }


        private System.DateTime? _MDate;
        [DBFieldDateTime(DefaultValue = null, Copyable = false)] public System.DateTime? MDate { get => _MDate; set => SetField(ref _MDate, value); }


        private string _mUser;
        [DBFieldString(DBFieldName = "MSign", Copyable = false)] public string MUser { get => _mUser; set => SetField(ref _mUser, value); }


        private bool _IsJobToolList;
        [DBFieldBool] public bool IsJobToolList { get => _IsJobToolList; set => SetField(ref _IsJobToolList, value); }

        readonly ForeignEntitiesList<ToolListTool> _TLTools
            = new ForeignEntitiesList<ToolListTool>(null, 0, "ToolListNr");

        #endregion Fields

        #region Constructors

        public ToolList()
        {

        }

        public ToolList(WTDataProvider wtdp = null, long activeNr = 0) : base(wtdp, activeNr)
        {
            EntityName = "ToolList";
        }

        #endregion Constructors

        public void PrepareAsNew()
        {
            ClearContent(false);
            FileName = "Preset";
        }

        protected static void DeleteAllByIdent(string ident)
        {
            WTDataProvider.GetDefaultInstance().ExecuteNonQuery("DELETE FROM ToolLists WHERE Ident = '" + ident?.Replace("'", "''") + "'");
        }

        public ForeignEntitiesList<ToolListTool> TLTools => (ForeignEntitiesList<ToolListTool>)_TLTools.LoadIfParentChanged(NrAsInt);

        public static List<int> GetToolNrList(int toolListNr)
        {
            var dt = WTDataProvider.GetDefaultInstance().FillDataTable($"SELECT ToolNr FROM ToolList WHERE ToolListNr={toolListNr}");
            return dt.AsEnumerable().Select(dr => dr.Field<int>("ToolNr")).ToList();
        }

        /// <summary> Is ToolNr part of ToolListNr?
        /// Any empty places left in toollist (t1, t2, t..)?
        /// </summary>
        public bool ContainsTool(int toolNr, out int firstAvailableTNr)
        {
            var dr = WTDP.FillDataTable($"SELECT ToolNr, T FROM ToolList WHERE ToolListNr = {Nr} ORDER BY T;").AsEnumerable();
            int i = 1;
            firstAvailableTNr = dr.Select(x => x.Field<int>("T")).TakeWhile(x => x == i++).LastOrDefault() + 1;
            return dr.Any(x => x.Field<int>("ToolNr") == toolNr);
        }

        public int GetMaxPos()
        {
            object pos = WTDP.ExecuteScalar($"SELECT Max(Pos) FROM ToolList GROUP BY ToolListNr HAVING ToolListNr={Nr}");
            return (short)(pos ?? (short)0);
        }

        public ToolList CreateCopy(string newToolListIdent)
        {
            // Alte Nr aufbewahren, damit ich noch eine Kopie der ToolListTools erstellen kann
            int origToolListNr = NrAsInt;

            Nr = GetUnusedNr();
            Ident = newToolListIdent;
            DBInsert();
            CopyToolListToolsFrom(origToolListNr);
            return this;
        }

        public void CopyToolListToolsFrom(int srcToolListNr)
        {
            string toolListFields = string.Join(", ", GalviDex.Base.WTDataBound.GetDBMeta<ToolListToolExt>().GetFields().Except(new[] { "ToolListNr" }));

            WTDP.ExecuteNonQuery($@"INSERT INTO ToolList (ToolListNr, {toolListFields}) 
SELECT {Nr} AS newToolListNr, {toolListFields} 
FROM ToolList WHERE ToolListNr={srcToolListNr};");
        }

        public void CopyToolListAddOnsFrom(int srcToolListNr)
        {
            WTDP.ExecuteNonQuery($@"INSERT INTO ToolListAddOn (ToolListNr, APartID, Pos, Nbr, Rem, How) 
SELECT {Nr} AS NewToolListNr, APartID, Pos, Nbr, Rem, How 
FROM ToolListAddOn WHERE ToolListNr={srcToolListNr};");
        }

        public void IncrementPos(int startPos)
        {
            WTDataProvider.GetDefaultInstance().ExecuteNonQuery($"UPDATE ToolList SET Pos=Pos+1  WHERE ToolListNr={Nr} AND Pos>={startPos};");
        }

        public void OrderPos(bool orderByPos = false)
        {
            using (var dt = WTDP.FillDataTable($"SELECT Nr, Pos FROM ToolList WHERE ((ToolListNr={Nr})) ORDER BY {(orderByPos ? "Pos, " : "")}T"))
            {
                for (int rowCtr = 0 ; rowCtr < dt.Rows.Count ; rowCtr++)
                {
                    int neuPos = rowCtr + 1;
                    if (neuPos != dt.Rows[rowCtr].Field<short>("Pos"))
                    {
                        WTDP.ExecuteNonQuery($"UPDATE ToolList SET Pos={neuPos} WHERE Nr={dt.Rows[rowCtr]["Nr"]};");
                    }
                }
            }
        }

        protected static int? GetNrByIdent(string ident, int? excludeNr = null)
        {
            return GalviDex.Base.DrabeRel.WTDP.GetScalar<int?>(
                "SELECT TOP 1 Nr FROM ToolLists WHERE Ident='" + ident?.Replace("'", "''") + "'" + (excludeNr == null ? "" : $" AND Nr<>{excludeNr}"));
        }

        public static bool IdentExists(string ident, int? excludeNr = null)
        {
            return GetNrByIdent(ident, excludeNr) != null;
        }

        public string SettingName()
        {
            return "ActiveToolListNr";
        }

        public static Dictionary<int, (short? RCState, short? Revision, string RCStateName)> GetRCStatesOfToolLists(int ncFolderNr)
        {
            return RevisionedEntity.GetTuplesFromRCInfoDataTable(
                WTDataProvider.GetDefaultInstance().FillDataTable(
                    @"SELECT DISTINCT ToolLists.Nr AS Nr,  RCState, RCStates.[Name] AS RCStateName, MaxRCTRev AS Version
FROM (((ToolLists INNER JOIN NCObjectsFiles ON ToolLists.Nr = NCObjectsFiles.ToolListNr) LEFT JOIN
    (SELECT RCToolLists.ToolListsNr, RCToolLists.ChangeToState AS RCState, MaxRCTRev
     FROM (SELECT ToolListsNr, Max(RCToolLists.Revision) AS MaxRCTRev FROM RCToolLists GROUP BY ToolListsNr) AS RCMaxRevTable
              INNER JOIN RCToolLists
                         ON RCToolLists.ToolListsNr = RCMaxRevTable.ToolListsNr AND RCToolLists.Revision = RCMaxRevTable.MaxRCTRev
    ) AS RCToolListsTable
    ON ToolLists.Nr = RCToolListsTable.ToolListsNr
         )
         LEFT JOIN RCStates ON RCStates.ID = RCToolListsTable.RCState
	) 
	LEFT JOIN NCFoldersObjectsFiles
               ON NCObjectsFiles.Nr = NCFoldersObjectsFiles.NCObjectsFilesNr
WHERE NCFolderNr=@ncFolderNr;", new[] { "@ncFolderNr" }, new object[] { ncFolderNr }));
        }
    }
}
