using GalviDex.Base;

namespace GalviDex.Platform.WTEntities
{
    /// <summary>
    /// Objects of an NC folder the program keeps itself instead of as a file: tool lists (WZL)
    /// and NC folders held in another folder. NCObjectTypes.InternalServerType.
    /// </summary>
    public enum INTERNAL_SERVER_TYPE
    {
        UNDEFINED = 0,
        WZL = 1,
        NCFOLDER = 2
    }

    /// <summary>
    /// What the file name of an NC object of a type must be: the folder name, the folder number,
    /// the folder's machine program number, or the folder name with a "_a".."_z" index.
    /// </summary>
    public enum FILENAME_TYPE
    {
        Free = 0,
        NCFName = 1,
        Autonum = 2,
        NPMachine = 3,
        IdentIndex = 4
    }

    /// <summary>
    /// Why a file name was refused. NCLANG_MSGS_MIN, the first of the NC file-name messages, is
    /// the name that is too long.
    /// </summary>
    public enum NC_FILENAME_ERROR
    {
        UNDEFINED = 0,
        NCLANG_MSGS_MIN = 1,
        FILENAME_TOO_SHORT = 2,
        INCONSISTENT_FILENAME = 3
    }

    /// <summary>
    /// A type of the objects in NC folders (table NCObjectTypes), with the rules for the file
    /// names of its objects.
    /// </summary>
    [DBTable("NCObjectTypes", "ID", KeyName = "Nr")]
    public class NCObjectTypeBase : WTAutoNrEntity
    {
        private string _Caption;
        [DBFieldString]
        public string Caption { get => _Caption; set => SetField(ref _Caption, value); }

        private short _InternalServerTypeNr;
        [DBFieldShort("InternalServerType")]
        public short InternalServerTypeNr { get => _InternalServerTypeNr; set => SetField(ref _InternalServerTypeNr, value); }

        public INTERNAL_SERVER_TYPE InternalServerType => (INTERNAL_SERVER_TYPE)InternalServerTypeNr;

        private bool _EnableRCTool;
        [DBFieldBool]
        public bool EnableRCTool { get => _EnableRCTool; set => SetField(ref _EnableRCTool, value); }

        private string _FileExtension;
        [DBFieldString]
        public string FileExtension { get => _FileExtension; set => SetField(ref _FileExtension, value); }

        private short _FileNameLengthMax;
        [DBFieldShort]
        public short FileNameLengthMax { get => _FileNameLengthMax; set => SetField(ref _FileNameLengthMax, value); }

        private bool _FileNameLengthFixed;
        [DBFieldBool]
        public bool FileNameLengthFixed { get => _FileNameLengthFixed; set => SetField(ref _FileNameLengthFixed, value); }

        private short _FileNameTypeNr;
        [DBFieldShort("FileNameType")]
        public short FileNameTypeNr { get => _FileNameTypeNr; set => SetField(ref _FileNameTypeNr, value); }

        public FILENAME_TYPE FileNameType => (FILENAME_TYPE)FileNameTypeNr;

        private bool _FileNameTypeFixed;
        [DBFieldBool]
        public bool FileNameTypeFixed { get => _FileNameTypeFixed; set => SetField(ref _FileNameTypeFixed, value); }

        public NCObjectTypeBase() : base(null, 0) { }

        public NCObjectTypeBase(WTDataProvider wtdp, long nr) : base(wtdp, nr) { }

        /// <summary>The internal server type of the object type; 0 (UNDEFINED) for an unknown type.</summary>
        public static short GetInternalServerType(int ncObjectTypeNr)
        {
            return WTDataProvider.GetDefaultInstance().GetScalar<short>(
                "SELECT InternalServerType FROM NCObjectTypes WHERE Nr=@nr", new[] { "@nr" }, new object[] { ncObjectTypeNr }, (short)0);
        }
    }

    /// <summary>
    /// Something a user can do with NC objects, e.g. open or print (table NCObjectVerbs).
    /// </summary>
    [DBTable("NCObjectVerbs", "ID", KeyName = "Nr")]
    public class NCObjectVerb : WTAutoNrEntity
    {
        private string _Caption;
        [DBFieldString]
        public string Caption { get => _Caption; set => SetField(ref _Caption, value); }

        public NCObjectVerb() : base(null, 0) { }
    }
}
