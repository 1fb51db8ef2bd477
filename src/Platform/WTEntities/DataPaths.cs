/*
 * Represents a named storage path in the DataPaths table, optionally tied to one workstation,
 * whose key Nr is assigned by this code rather than by the database. GetDataPathByName finds a row
 * by DPName, plus WorkstationId when one is given, and loads it. Init uses that lookup to either
 * adopt the stored row or allocate the next Nr, then localizes DisplayName, fills a default
 * DataPath when it is empty, and saves. Saves through DBUpdate and DBUpdateOrInsert first mirror
 * DPName and DataPath into the registry via WTDataPaths.SetRegistry.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using GalviDex.Base;

namespace GalviDex.Platform.WTEntities
{
    [DBTable("DataPaths", "ID", KeyName = "Nr")]
    public class DataPaths : WTDataBoundWithNumNoAutoKey
    {
        private long _Nr = 0;
        [DBFieldInt()]
        public new long Nr
        {
            get { return this._Nr; }
            set { this.SetField<long>(ref _Nr, value, "Nr"); }
        }

        public int NrAsInt
        {
            // Narrows Nr with an explicit cast, for callers that need an int.
            get { return (int)this.Nr; }
        }

        private int? _UpNr;
        [DBFieldNullableLong()]
        public int? UpNr
        {
            get { return this._UpNr; }
            set { this.SetField<int?>(ref this._UpNr, value, "UpNr"); }
        }

        private int _Pos = 0;
        [DBFieldInt()]
        public int Pos
        {
            get { return this._Pos; }
            set { this.SetField<int>(ref _Pos, value, "Pos"); }
        }

        private string _DPName = null;
        [DBFieldString]
        public string DPName
        {
            get { return this._DPName; }
            set { this.SetField<string>(ref this._DPName, value, "DPName"); }
        }

        private bool _IsDataPath = false;
        [DBFieldBool()]
        public bool IsDataPath
        {
            get { return this._IsDataPath; }
            set { this.SetField<bool>(ref this._IsDataPath, value, "IsDataPath"); }
        }

        private string _DisplayName;
        [DBFieldString()]
        public string DisplayName
        {
            get { return this._DisplayName; }
            set { this.SetField<string>(ref this._DisplayName, value, "DisplayName"); }
        }

        private string _DataPath;
        [DBFieldString()]
        public string DataPath
        {
            get { return this._DataPath; }
            set { this.SetField<string>(ref this._DataPath, value, "DataPath"); }
        }

        public string DataPathExpanded
        {
            // Replaces %NAME% environment references; for example, %TEMP%\Cam becomes the temp
            // folder followed by \Cam. A null DataPath makes ExpandEnvironmentVariables throw
            // ArgumentNullException.
            get { return Environment.ExpandEnvironmentVariables(this.DataPath); }
        }

        private int? _WorkstationId;
        [DBFieldNullableLong()]
        public int? WorkstationId
        {
            get { return this._WorkstationId; }
            set { this.SetField<int?>(ref this._WorkstationId, value, "WorkstationId"); }
        }

        public DataPaths() : base()
        { }

        public DataPaths(WTDataProvider _wtdp = null, int _activeNr = 0)
            : base(_wtdp)
        {
            // Only the key is set; the other fields stay empty until FillData or Init fills them.
            this.Nr = _activeNr;
        }

        public static DataPaths GetDataPathByName(WTDataProvider wtdp, string dpName, long? workstationId = null)
        {
            // Values are passed as parameters rather than written into the SQL text. Without
            // workstationId only DPName filters, so a name stored for several workstations can
            // match more than one row, and the Nr that FValue reads from the table is the one
            // loaded. Returns null when nothing matches.
            const string basicSql = "SELECT Nr FROM DataPaths WHERE DPName = @dpName";

            string sql;
            string[] paramNames;
            object[] paramValues;

            if (!workstationId.HasValue)
            {
                sql = basicSql;
                paramNames = new[] { "@dpName" };
                paramValues = new object[] { dpName };
            }
            else
            {
                sql = basicSql + " AND WorkstationId = @wksId";
                paramNames = new[] { "@dpName", "@wksId" };
                paramValues = new object[] { dpName, workstationId };
            }

            using (DataTable dt = wtdp.FillDataTable(sql, paramNames, paramValues))
            {
                // The table is disposed once the Nr has been read and the entity loaded with
                // FillData(true).
                return dt.IsEmpty() ? null : (DataPaths)new DataPaths(wtdp, dt.FValue<int>("Nr")).FillData(true);
            }
        }

        internal DataPaths Init()
        {
            // Set DPName, plus WorkstationId or DontSetPathOnInit if needed, before calling Init,
            // because the lookup and the default-path step read them.
            DataPaths existingPath = this.WorkstationId == null ? GetDataPathByName(WTDP, DPName) : GetDataPathByName(WTDP, DPName, this.WorkstationId);
            if (existingPath != null)
            {
                // Found row: its Nr, DisplayName and DataPath are adopted.
                Nr = existingPath.Nr;
                DisplayName = existingPath.DisplayName;
                DataPath = existingPath.DataPath;
            }
            else
            {
                // No row: Nr becomes the last key plus one (a last key of 7 gives 8), and
                // DisplayName starts as DPName.
                Nr = GetLastKey(false) + 1;
                DisplayName = DPName;
            }

            // Runs on both branches, so even an adopted DisplayName is replaced by the result of
            // the caption lookup keyed by DPName under DataPaths, which receives the current
            // DisplayName as its final argument.
            DisplayName = WTLanguage.GetInstance("DB").GetCaptionSafe(null, "DataPaths", this.DPName, this.DisplayName);

            // A stored DataPath is kept; only an empty one gets the default, and only when
            // DontSetPathOnInit is false.
            if (string.IsNullOrEmpty(DataPath) && !DontSetPathOnInit)
            { // default-Pfad ermitteln
                DataPath = DataPathHelper.RealPath(DataPathHelper.GetDefaultPath(this.DPName));
            }

            // Writes both the row and the registry entry; returning this lets callers chain Init
            // after construction.
            this.DBUpdateOrInsert();
            return this;
        }

        /// <summary>
        /// Read only by Init; set it before Init to leave an empty DataPath empty.
        /// </summary>
        public bool DontSetPathOnInit = false;

        public override int DBUpdate()
        {
            // The registry is written before the database call, so it is already updated if the
            // database write that follows throws.
            WTDataPaths.SetRegistry(this.DPName, this.DataPath);
            return base.DBUpdate();
        }

        public override int DBUpdateOrInsert()
        {
            // Same order as DBUpdate: registry first, then the base update-or-insert.
            WTDataPaths.SetRegistry(this.DPName, this.DataPath);
            return base.DBUpdateOrInsert();
        }

        public override string ToString()
        {
            return string.Format("DataPaths instance(Nr={0}, UpNr={1}, DPName='{2}', DataPath='{3}')", Nr, UpNr, DPName, DataPath);
        }
    }
}
