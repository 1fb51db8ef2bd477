/*
 * Maps a row of the Tools table, keyed by Nr, with tool life, T-number, coolant type and size
 * fields, and connects it to the cutting data, revision and tracking behaviour of its base class.
 * It declares CustomData as a child relation on ToolNr with DeleteChild set. Tracking follows the
 * global TrackTools setting, revisions use ToolRevision, and the cutter is built lazily from this
 * tool's Nr.
 */
#region

using System;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using GalviDex.Base;

#endregion

namespace GalviDex.Platform.WTEntities
{
    /// <summary>
    /// Entity for the database TOOLS
    /// </summary>
    [DBTable("Tools", "ID", KeyName = "Nr"), ChildRelation("CustomData", "ToolNr", false, DeleteChild = true), EntityContext(EntityContext.Tool), LoggedEntity]
    public class Tool : ToolAndPartBase, ITempSettingBound
    {

        private TimeSpan _ToolLife;
        [DBFieldLong(Copyable = false)]
        public override long Nr { get => _Nr; set => this.SetField(ref this._Nr, value); }


        [DBFieldTimeSpan(DefaultValue = null)]
        public TimeSpan ToolLife
        {
            get
            {
                return this._ToolLife;
            }
            set { this.SetField(ref this._ToolLife, value); }
        }

        /// <summary>
        /// Shows and accepts ToolLife in the "s" display format; text that WTTimeSpanFormatter
        /// cannot parse is ignored and ToolLife stays unchanged.
        /// </summary>
        public string ToolLifeString
        {
            get
            {
                return ToolLife.ToDisplayString("s");
            }
            set
            {
                if (WTTimeSpanFormatter.TryParse(value, "s", out TimeSpan val))
                {
                    ToolLife = val;
                }
            }
        }

        private int _TNumber;
        private int? _CoolentType;


        /// <summary>
        /// The column name is bracketed because T-Number contains a hyphen.
        /// </summary>
        [DBFieldInt(DBFieldName = "[T-Number]")]
        public int TNumber
        {
            get
            {
                return _TNumber;
            }
            set { SetField(ref this._TNumber, value); }
        }

        [DBFieldInt(DefaultValue = null)]
        public int? CoolentType
        {
            get
            {
                return this._CoolentType;
            }
            set { this.SetField(ref this._CoolentType, value); }
        }

        private float _Size;

        [DBFieldFloat(DBFieldName = "[Size]")]
        public float Size
        {
            get
            {
                return this._Size;
            }
            set { this.SetField(ref this._Size, value); }
        }


        /// <summary>
        /// Truncates toward zero: 2.7 gives 2 and 0.4 gives 0, which RealSizeAsInt then turns into
        /// 1.
        /// </summary>
        private int sizeAsInt { get => (int)Size; }

        /// <summary>
        /// returns an integer version of the size parameter which is never 0
        /// </summary>
        public int RealSizeAsInt { get => (sizeAsInt != 0 ? sizeAsInt : 1); }

        /// <summary>
        /// The backing field holds the opposite of the property: setting NonMetric to true stores
        /// false in _NonMetric, and the getter negates it back.
        /// </summary>
        [DBFieldBool]
        public override bool NonMetric
        {
            get
            {
                return !_NonMetric;
            }
            set { SetField(ref this._NonMetric, !value); }
        }


        /// <summary>
        /// This property is used as the parent ID for the cutting data list
        /// </summary>
        protected override int CutDataListParentValue
        {
            get
            {
                // The cutting data list is keyed by this tool's number, as an int.
                return NrAsInt;
            }
        }

        public override Cutter TPCutter
        {
            get
            {
                // Built on the first read from the Nr at that moment, filled once, and reused on
                // every later read.
                if (_TPCutter == null)
                {
                    _TPCutter = new ToolCutter(WTDP, Nr);
                    ((ToolCutter)_TPCutter).FillData();
                }
                return _TPCutter;
            }
        }

        public override string CutDataWTReportingLocation
        {
            get => "2-Tools";
        }

        /// <summary>
        /// Constructs a Tool instance.
        /// </summary>
        public Tool() : base() { }

        public Tool(WTDataProvider wtdp = null, long activeNr = 0) : base(wtdp, activeNr)
        {
            EntityName = "Tool";

            // Raises the tracking change on this tool whenever the global TrackTools setting
            // changes, without the settings singleton keeping the tool alive.
            FollowTrackingSetting("TrackTools");

            // The cutting data list is created here with parent 0 rather than with Nr.
            this._CutDataList = new ToolCutDataList(WTDP, 0);
        }

        /// <summary>
        /// Read from the settings on every access, so a change to TrackTools applies at once.
        /// </summary>
        public override bool IsRCTracked => AppSettings.GetInstance().TrackTools;

        #region Revision related overrides

        /// <summary>
        /// Revision rows refer to the tool through the ToolsNr column, and their table name comes
        /// from the ToolRevision metadata.
        /// </summary>
        public override string RevisionEntityFieldName => "ToolsNr";
        public override string RevisionEntityName => "AssembledTool";
        public override string RevisionEntityDescription => Nr.ToString() + "   " + Descript;
        public override string RevisionsTableName =>
            GetDBMeta(typeof(ToolRevision), null).TableName;

        public override RevisionBase GetRevisionInstance(WTDataProvider wtdp = null, int nr = 0)
        {
            return new ToolRevision(wtdp, nr);
        }

        public override bool HasCascaded()
        {
            // True when the cascade query for this Nr returns a value.
            return WTDP.ScalarExists(WTDataProvider.WTDP.GetQuery.S_ToolHasCascade(this.Nr));
        }

        public override DbCommand GetCascadedCommand()
        {
            // Uses the shared cascade query and binds this tool's Nr to its ToolNr parameter
            // before the command is returned.
            DbCommand cmd = WTDP.GetCommand(WTDataProvider.WTDP.GetQuery.S_GetCascade());
            
            DbParameter param = WTDP.GetDbParameter("ToolNr", DbType.Int32, 0, "ToolNr");
            param.Value = this.Nr;
            cmd.Parameters.Add(param);
            return cmd;
        }
        #endregion Revision related overrides

        /// <summary>
        /// True if the Toollimit given by LanriNor Version has been reached, False otherwise.
        /// </summary>
        public static bool ToolLimitReached
        {
            // Uses the default provider because it is static. It is true only without a valid tool
            // library license and with more than 200 tools: 200 tools gives false and 201 gives
            // true, while a valid license always gives false.
            get => !WTLicenseProxy.IsToolLibraryLicenseValid
                   && WTDataProvider.GetDefaultInstance().GetScalar<int>(WTDataProvider.WTDP.GetQuery.S_ToolCount(), 0) > 200;
        }

        public string SettingName()
        {
            // The setting key under which the active tool number is kept for ITempSettingBound.
            return "ActiveToolNr";
        }

    }
}
