/*
 * Maps NCMachinePath rows, which store a file path, path group and template name for one machine
 * and object type. GetMachinePathByMachineAndObjectType loads the row for such a pair, or null if
 * there is none. AddDefaultPath inserts a new row whose FilePath depends on the object type's
 * internal server type. NCMachinePathsAll is the collection type.
 */
using GalviDex.Base;

namespace GalviDex.Platform.WTEntities
{
    [DBTable("NCMachinePath", "ID", KeyName = "Nr")]
    public class NCMachinePath : WTAutoNrEntity
    {
        private int _NCMachineNr;
        [DBFieldInt] public int NCMachineNr { get => _NCMachineNr; set => SetField(ref _NCMachineNr, value, nameof(NCMachineNr)); }

        private int _NCObjectTypeNr;
        [DBFieldInt] public int NCObjectTypeNr { get => _NCObjectTypeNr; set => SetField(ref _NCObjectTypeNr, value, nameof(NCObjectTypeNr)); }

        private string _FilePath;
        [DBFieldString(DefaultValue = null)] public string FilePath { get => _FilePath; set => SetField(ref _FilePath, value, nameof(FilePath)); }

        private string _FilePathGroup;
        [DBFieldString(DefaultValue = null)] public string FilePathGroup { get => _FilePathGroup; set => SetField(ref _FilePathGroup, value, nameof(FilePathGroup)); }

        private string _TemplateName;
        [DBFieldString(DefaultValue = null)] public string TemplateName { get => _TemplateName; set => SetField(ref _TemplateName, value, nameof(TemplateName)); }

        public NCMachinePath() : base(null, 0L) { }

        public NCMachinePath(WTDataProvider _wtdp, int mpID) : base(_wtdp, mpID) { }

        public static NCMachinePath GetMachinePathByMachineAndObjectType(WTDataProvider wtdp, object ncMachineNr, object ncObjectTypeNr)
        {
            var meta = WTDataBound.GetDBMeta<NCMachinePath>();
            // The column list comes from the entity's DB metadata, so newly added DB fields are
            // picked up here automatically.
            using (var dtMachinePath = wtdp.FillDataTable($"SELECT {meta.KeyName}, {meta.GetFieldsAsString(null, false, true, false, false)}" +
                $" FROM NCMachinePath WHERE NCMachineNr={ncMachineNr} AND NCObjectTypeNr={ncObjectTypeNr}", null, null, null))
            {
                if (dtMachinePath.IsEmpty())
                {
                    return null;
                }
                // Only the first row is used when several rows share the same machine and object
                // type.
                var result = new NCMachinePath(wtdp, dtMachinePath.FValue<int>("Nr"));
                result.FillDataFromSource(dtMachinePath.Rows[0]);
                // Changed is cleared after the fill so that the loaded object starts out
                // unmodified.
                result.Changed = false;
                return result;
            }
        }

        public static bool AddDefaultPath(int ncMachineNr, int ncObjectTypeNr, int? internalServerTypeAsInt = null)
        {
            var np = new NCMachinePath() { NCMachineNr = ncMachineNr, NCObjectTypeNr = ncObjectTypeNr, FilePath = GetPathForNCObjectType(ncObjectTypeNr, internalServerTypeAsInt) };
            // Returns true only when the insert reports a positive result.
            return np.DBInsert() > 0;
        }

        /// <summary>
        /// Get the path as string for the ObjectType
        /// </summary>
        /// <param name="ncObjectTypeNr">ObjectType</param>
        /// <param name="internalServerTypeAsShort">Servertype as parameter so can reach this function without bad performance</param>
        /// <returns>Path for ObjectType</returns>
        private static string GetPathForNCObjectType(int ncObjectTypeNr, int? internalServerTypeAsShort = null)
        {
            // A type passed in by the caller is used as is, which skips the NCObjectTypeBase
            // lookup.
            var internalServerType = (INTERNAL_SERVER_TYPE)(internalServerTypeAsShort ?? NCObjectTypeBase.GetInternalServerType(ncObjectTypeNr));
            // WZL and NCFOLDER types get an empty path. Every other server type gets the file
            // server path.
            if (internalServerType != INTERNAL_SERVER_TYPE.WZL &&
                internalServerType != INTERNAL_SERVER_TYPE.NCFOLDER)
            {
                return WTDataPaths.FileServerPath;
            }

            return "";
        }
    }

    public class NCMachinePathsAll : EntitiesList<NCMachinePath>
    {
        public NCMachinePathsAll(WTDataProvider wtdp) : base(wtdp) { }
    }
}
