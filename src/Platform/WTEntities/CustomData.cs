/*
 * Maps one CustomData table row, keyed by Nr, onto a record holding a CNamespace/CName pair, an
 * optional Pos and ValD, the GDate/GUser and MDate/MUser pairs, and optional numeric links
 * (PartID, ToolNr, ToolListNr, CutDataNr, NCFolderNr). Every setter goes through the inherited
 * SetField instead of writing its backing field directly, so whatever handling AnyTypeData
 * attaches to SetField applies to each property alike.
 */
using System;
using GalviDex.Base;
using GalviDex.WTPlugins;

namespace GalviDex.Platform.WTEntities
{
    [DBTable("CustomData", "ID", KeyName = "Nr")]
    public class CustomData : AnyTypeData, ICustomData
    {
        private string _CNamespace;
        private string _CName;
        /// <summary>
        /// All numeric columns are nullable so an absent value can be held as null, and each of
        /// their DBFieldInt attributes declares DefaultValue = null.
        /// </summary>
        private int? _Pos, _PartID, _ToolNr, _ToolListNr, _CutDataNr, _NCFolderNr;
        private DateTime? _ValD, _GDate, _MDate;
        private string _GUser, _MUser;

        /// <summary>
        /// CNamespace and CName are stored exactly as given, without the trimming that FieldName
        /// gets in the PartsDefaults and PartsDimming entities.
        /// </summary>
        [DBFieldString(DefaultValue = null)]
        public string CNamespace { 
            get => _CNamespace;
            set => SetField(ref _CNamespace, value);
        }

        [DBFieldString(DefaultValue = null)]
        public string CName
        {
            get => _CName;
            set => SetField(ref _CName, value);
        }

        [DBFieldInt(DefaultValue = null)]
        public int? Pos
        {
            get => _Pos;
            set => SetField(ref _Pos, value);
        }

        [DBFieldDateTime]
        public DateTime? ValD
        {
            get => _ValD;
            set => SetField(ref _ValD, value);
        }

        /// <summary>
        /// GDate and MDate are the only fields marked Copyable = false; GUser and MUser carry no
        /// such flag.
        /// </summary>
        [DBFieldDateTime(Copyable = false)]
        public DateTime? GDate
        {
            get => _GDate;
            set => SetField(ref _GDate, value);
        }

        [DBFieldString]
        public string GUser
        {
            get => _GUser;
            set => SetField(ref _GUser, value);
        }

        [DBFieldDateTime(Copyable = false)]
        public DateTime? MDate
        {
            get => _MDate;
            set => SetField(ref _MDate, value);
        }

        [DBFieldString]
        public string MUser
        {
            get => _MUser;
            set => SetField(ref _MUser, value);
        }

        [DBFieldInt(DefaultValue = null)]
        public int? PartID
        {
            get => _PartID;
            set => SetField(ref _PartID, value);
        }

        [DBFieldInt(DefaultValue = null)]
        public int? ToolNr
        {
            get => _ToolNr;
            set => SetField(ref _ToolNr, value);
        }

        [DBFieldInt(DefaultValue = null)]
        public int? ToolListNr
        {
            get => _ToolListNr;
            set => SetField(ref _ToolListNr, value);
        }

        [DBFieldInt(DefaultValue = null)]
        public int? CutDataNr
        {
            get => _CutDataNr;
            set => SetField(ref _CutDataNr, value);
        }

        [DBFieldInt(DefaultValue = null)]
        public int? NCFolderNr
        {
            get => _NCFolderNr;
            set => SetField(ref _NCFolderNr, value);
        }


    }
}
