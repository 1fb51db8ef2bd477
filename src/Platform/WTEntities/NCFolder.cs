using System;
using System.Data.Common;
using GalviDex.Base;

namespace GalviDex.Platform.WTEntities
{
    /// <summary>
    /// An NC folder (table NCFolders): the NC programs and tool lists of one workpiece on one NC
    /// machine. Its revisions are kept in RCNCFolders.
    /// </summary>
    [DBTable("NCFolders", "ID", KeyName = "Nr")]
    [ChildRelation("CustomData", "NCFolderNr", false, DeleteChild = true)]
    [EntityContext(EntityContext.NCFolder)]
    public class NCFolder : RevisionedEntity, ITempSettingBound, ITimestamp
    {
        /// <summary>
        /// The database assigns Nr. Like the insert and modify stamps below, it is marked Copyable
        /// = false, so a copied folder does not take it over from its source.
        /// </summary>
        [DBFieldLong(Autonumber = true, Copyable = false)]
        public override long Nr { get => _Nr; set => SetField(ref _Nr, value); }

        private string _Name;
        [DBFieldString]
        public string Name { get => _Name; set => SetField(ref _Name, value); }

        private string _Descript1;
        [DBFieldString(DefaultValue = null)]
        public string Descript1 { get => _Descript1; set => SetField(ref _Descript1, value); }

        private int _NCMachineNr;
        [DBFieldInt]
        public int NCMachineNr { get => _NCMachineNr; set => SetField(ref _NCMachineNr, value); }

        private int? _No;
        [DBFieldNullableInt(DefaultValue = null)]
        public int? No { get => _No; set => SetField(ref _No, value); }

        private DateTime? _GDate;
        /// <summary>
        /// GDate, GUser, MDate and MUser are stored under other column names (DateInserted,
        /// UserIDInserted, DateModified, UserIDModified), and SQL must use those column names.
        /// </summary>
        [DBFieldDateTime(DefaultValue = null, DBFieldName = "DateInserted", Copyable = false)]
        public DateTime? GDate { get => _GDate; set => SetField(ref _GDate, value); }

        private string _GUser;
        [DBFieldString(DBFieldName = "UserIDInserted", Copyable = false)]
        public string GUser { get => _GUser; set => SetField(ref _GUser, value); }

        private DateTime? _MDate;
        [DBFieldDateTime(DefaultValue = null, DBFieldName = "DateModified", Copyable = false)]
        public DateTime? MDate { get => _MDate; set => SetField(ref _MDate, value); }

        private string _MUser;
        [DBFieldString(DBFieldName = "UserIDModified", Copyable = false)]
        public string MUser { get => _MUser; set => SetField(ref _MUser, value); }

        /// <summary>
        /// A call new NCFolder() binds here, not to the constructor with optional arguments. Such
        /// an instance therefore gets neither EntityName nor the tracking setting.
        /// </summary>
        public NCFolder() : base(null, 0) { }

        public NCFolder(WTDataProvider wtdp = null, long nr = 0) : base(wtdp, nr)
        {
            EntityName = "NCFolder";
            FollowTrackingSetting(nameof(AppSettings.TrackNCFolder));
        }

        /// <summary>
        /// This is read from the settings at every call, so a change of TrackNCFolder applies at
        /// once to existing folders.
        /// </summary>
        public override bool IsRCTracked => AppSettings.GetInstance().TrackNCFolder;

        public override string RevisionEntityFieldName => "NCFoldersNr";

        public override string RevisionEntityName => "NCFolder";

        /// <summary>
        /// Three spaces separate the parts, and a null Descript1 gives an empty text: Name "F1"
        /// yields "F1   ".
        /// </summary>
        public override string RevisionEntityDescription => $"{Name}   {Descript1}";

        public override string RevisionsTableName => GetDBMeta(typeof(NCFolderRevision)).TableName;

        public override RevisionBase GetRevisionInstance(WTDataProvider wtdp = null, int nr = 0) => new NCFolderRevision(wtdp, nr);

        /// <summary>
        /// The files of a folder have revisions of their own and are not cascaded.
        /// </summary>
        public override bool HasCascaded() => false;

        /// <summary>
        /// This is reached only if a caller ignores HasCascaded(), which is always false here.
        /// </summary>
        public override DbCommand GetCascadedCommand()
        {
            throw new WTEntityException("Error! NCFolder: the method GetCascadedCommand() must not ever be called!");
        }

        public string SettingName() => "ActiveNCFolderNr";

        public override string ToString() => $"{base.ToString()}, Name='{Name}', NCMachineNr={NCMachineNr}";
    }

    /// <summary>
    /// A status an NC folder can have (table NCFolderStati), listed in the order of Pos.
    /// </summary>
    [DBTable("NCFolderStati", "ID", KeyName = "Nr")]
    [EntityContext(EntityContext.NCFolderStatus)]
    public class NCFolderStatus : WTNrEntity
    {
        private string _Descript;
        [DBFieldString(DefaultValue = null)]
        public string Descript { get => _Descript; set => SetField(ref _Descript, value); }

        private short _Pos;
        [DBFieldShort]
        public short Pos { get => _Pos; set => SetField(ref _Pos, value); }

        public NCFolderStatus() : base(null, 0) { }

        public NCFolderStatus(WTDataProvider wtdp, long nr) : base(wtdp, nr) { }
    }

    /// <summary>
    /// Link of an NC object file to an NC folder it belongs to (table NCFoldersObjectsFiles).
    /// </summary>
    [DBTable("NCFoldersObjectsFiles", "ID", KeyName = "Nr")]
    public class NCFolderObjectFile : WTAutoNrEntity
    {
        private int _NCFolderNr;
        [DBFieldInt]
        public int NCFolderNr { get => _NCFolderNr; set => SetField(ref _NCFolderNr, value); }

        private int _NCObjectsFilesNr;
        [DBFieldInt]
        public int NCObjectsFilesNr { get => _NCObjectsFilesNr; set => SetField(ref _NCObjectsFilesNr, value); }

        public NCFolderObjectFile() : base(null, 0) { }
    }
}
