/*
 * Covers add-ons attached to jobs. It holds the persisted row, an extended variant that resolves
 * ToolNr and DuploNr through the linked JobDuplos and ToolDuplo rows, and a list loader keyed by
 * JobId. It also holds in-memory entries for net calculations, built from a tool's part list.
 */
namespace GalviDex.Platform.WTEntities
{
    using System.ComponentModel.DataAnnotations;
    using System.Linq;
    using GalviDex.Base;

    [DBTable("", "ID", TableName = "JobAddOn", KeyName = "Nr")]
    public class JobAddOn : AddOn, ITempSettingBound
    {
        public JobAddOn() : base(null) { }
        public JobAddOn(GalviDex.Base.WTDataProvider _wtdp = null, long activeNr = 0) : base( _wtdp, activeNr) { }

        private int _JobId;
        [DBFieldInt]
        public int JobId { get => _JobId; set => SetField(ref _JobId, value); }
        private int? _JobDuploId;
        [DBFieldNullableInt(Copyable = false)]
        public int? JobDuploId { get => _JobDuploId; set => SetField(ref _JobDuploId, value); }

        // ITempSetting
        public string SettingName()
        {
            // Returns the same key for every instance.
            return "ActiveJobAddOn";
        }

        public int GetMaxPos()
        {
            return WTDataProvider.GetDefaultInstance().GetScalar<int>($"SELECT Max(Pos) FROM JobAddOn WHERE JobAddOn.JobId = {JobId}");
        }
    }

    public class JobAddOnExt : JobAddOn
    {
        private JobDuplos _jobDuplo;
        protected JobDuplos JobDuplo
        {
            get
            {
                // Reloads when JobDuploId has changed; a null id leaves the cache null.
                if (_jobDuplo?.ID != JobDuploId)
                {
                    _jobDuplo = JobDuploId == null ? null : new JobDuplos(WTDP, (int)JobDuploId);
                    _jobDuplo?.FillData(false);
                }
                return _jobDuplo;
            }
        }

        private ToolDuplo _toolDuplo;
        protected ToolDuplo ToolDuplo
        {
            get
            {
                // Reading JobDuplo here refreshes it first. The tool duplo is then reloaded when
                // its key no longer matches the job duplo's DuploId, e.g. after JobDuploId was
                // switched.
                if (JobDuplo?.ID != JobDuploId || _toolDuplo?.IDAsInt != JobDuplo?.DuploId)
                {
                    _toolDuplo = JobDuploId == null || JobDuplo?.DuploId == null ? null : new ToolDuplo(WTDP, (int)JobDuplo.DuploId);
                    _toolDuplo?.FillData(false);
                }
                return _toolDuplo;
            }
        }

        /// <summary>
        /// Null when no job duplo is linked or when it has no DuploId.
        /// </summary>
        public int? ToolNr => ToolDuplo?.ToolNr;
        public int? DuploNr => ToolDuplo?.DuploNr;
    }

    public class JobAddOnsList : AddOnsList<JobAddOnExt>
    {
        /// <summary>
        /// Loads the rows whose JobId equals jobId, ordered by Pos.
        /// </summary>
        public JobAddOnsList(GalviDex.Base.WTDataProvider wtdp = null, int jobId = 0) : base(wtdp: wtdp, parentId: jobId, refKeyName: "JobId") { }
    }

    /// <summary>
    /// special jobaddon class which does not consist in database and is used as a type of NettoCalcJobAddOnList
    /// </summary>
    public class NettoCalcJobAddOn : JobAddOn
    {
        public string MID { get; set; }
        /// <summary>
        /// Hides AddOn's part-backed Descript with a settable one; code reading through an AddOn or
        /// JobAddOn reference still gets the part's description.
        /// </summary>
        public string Descript { get; set; }
    }

    /// <summary>
    /// class which consist only objects and not in database. It is used to return a job calculation which can be changed
    /// without changing database
    /// </summary>
    public class NettoCalcJobAddOnList : System.Collections.Generic.List<NettoCalcJobAddOn>
    {
        public NettoCalcJobAddOnList(int jobId = 0, int toolNr = 0)
        {
            this.jobId = jobId;
            this.toolNr = toolNr;
        }


        private readonly int jobId;
        private readonly int toolNr;
        public void LoadPossibleAddOns(bool cuttersOnly = true)
        {
            // The part list is loaded before Clear, so a failing load leaves the current entries
            // in place.
            ToolPartList tpl = new ToolPartList(null, toolNr: toolNr);
            tpl.Load();
            Clear();
            // Adds one entry per tool part, limited to cutter parts unless cuttersOnly is false.
            // Each entry carries this list's job id, and its Pos stays 0.
            AddRange(from tp in tpl where (!cuttersOnly || tp.Part.Cutter) select new NettoCalcJobAddOn()
            {
                APartID = tp.PartID,
                JobId = jobId,
                MID = tp.MID,
                Descript = tp.Descript
            });
        }
    }
}
