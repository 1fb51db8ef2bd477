/*
 * Maps CAM rows, whose long ID is set by the caller, and CAMTools rows, which pair a CAM with a
 * tool number and carry Transferred and UserModel flags. Two static helpers work per tool: one
 * clears the tool's Transferred flags, the other adds any missing CAM pairings.
 */
using static GalviDex.Base.WTDataBoundMetaDescriptor;
using GalviDex.Base;
using System.Data.Common;

namespace GalviDex.Platform.WTEntities
{
    [DBTable("CAMs", KeyName = "ID")]
    public class CAM : WTDataBoundWithNumNoAutoKey
    {
        public CAM() { }
        /// <summary>
        /// Stores the given id directly, since this key is not marked as autonumbered.
        /// </summary>
        public CAM(WTDataProvider _wtdp = null, long id = 0) : base(_wtdp) { ID = id; }


        #region data fields - public

        long _ID;
        [DBFieldLong(nameof(ID))]
        public long ID { get => _ID; set => SetField(ref _ID, value); }

        string _Name;
        [DBFieldString]
        public string Name { get => _Name; set => SetField(ref _Name, value); }

        string _Tag;
        [DBFieldString]
        public string Tag { get => _Tag; set => SetField(ref _Tag, value); }

        bool _Visible;
        [DBFieldBool]
        public bool Visible { get => _Visible; set => SetField(ref _Visible, value); }

        #endregion

        public override string ToString() => $"{GetType().Name} instance: ID={ID}, Name='{Name}', Tag='{Tag}', Visible={Visible};";

    }

    public class CAMsList : WTDataBoundList<CAM>
    {
        public CAMsList(WTDataProvider wtdp) : base(wtdp) { }
    }

    [DBTable("CAMTools", KeyName = "ID")]
    public class CAMTools : WTEntity
    {
        public CAMTools() : base() { }

        public CAMTools(WTDataProvider _wtdp, int id) : base(_wtdp)
        {
            ID = id;
        }

        #region data fields - public

        [DBFieldInt("ID", Autonumber = true)]
        public int ID { get => NrAsInt; set { SetField(ref _Nr, value); } }

        int _CamID;
        [DBFieldInt]
        public int CamID { get => _CamID; set => SetField(ref _CamID, value); }

        int _ToolNr;
        [DBFieldInt]
        public int ToolNr { get => _ToolNr; set => SetField(ref _ToolNr, value); }

        bool _Transferred;
        [DBFieldBool]
        public bool Transferred { get => _Transferred; set => SetField(ref _Transferred, value); }

        bool _UserModel;
        [DBFieldBool]
        public bool UserModel { get => _UserModel; set => SetField(ref _UserModel, value); }

        /// <summary>
        /// Clears the flag on every CAMTools row of the tool in a single update; toolNr is written
        /// into the SQL as a number.
        /// </summary>
        public static void ResetTransferred(int toolNr)
        {
            WTDataProvider.WTDP.ExecuteNonQuery($"UPDATE {nameof(CAMTools)} SET {nameof(Transferred)}=0 WHERE {nameof(ToolNr)}={toolNr}");
        }

        /// <summary>
        /// For each CAM that has no CAMTools row for this tool yet, inserts a row with both flags
        /// set to 0, and reports whether any row was inserted. Example: with CAMs 1, 2 and 3, where
        /// only CAM 2 is paired with tool 5, rows for CAMs 1 and 3 are added and the result is
        /// true; a second call inserts nothing and returns false.
        /// </summary>
        public static bool UpdateForTool(long toolNr)
        {
            var sql =
                $"INSERT INTO {nameof(CAMTools)} (CAMId, ToolNr, Transferred, UserModel) " +
                $"SELECT ID, {toolNr} AS ToolNr, 0 AS T, 0 AS UM FROM CAMs WHERE NOT ID IN " +
                $"(SELECT CamID FROM {nameof(CAMTools)} INNER JOIN CAMs ON CAMs.{nameof(CAM.ID)}={nameof(CAMTools)}.{nameof(CamID)} WHERE {nameof(ToolNr)}={toolNr})";

            return WTDataProvider.GetDefaultInstance().ExecuteNonQuery(sql) > 0;
        }

        #endregion

        public override string ToString() => $"ID={ID}, CamID={CamID}, ToolNr={ToolNr}";
    }
}
