/*
 * NettoCalcDuplo extends a tool duplo with the planning data for one job. It holds the job, the
 * next location and place, and the tool list entry as ids, and loads each referenced entity lazily
 * with only the fields it needs. It derives tool-life figures and placement dimensions from those
 * entities. AssignTo writes the duplo to its job as a JobDuplos row, then saves any add-ons with a
 * positive count under that row. LogisticsPart and RequiredPartsList hold one row per part,
 * summing required counts against site stock, loaded from the query in GetRequiredPartsList.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Data;
using System.Data.Common;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using GalviDex.Base;

namespace GalviDex.Platform.WTEntities
{
    [DebuggerDisplay("Duplo={Nr}, ToolNr={ToolNr}, NextPlace={NextLocationPlaceId}, Dim1={NextLocationPlaceDim1}")]
    public class NettoCalcDuplo : ToolDuplo, ICloneable
    {
        public int JobId { get; set; }

        /// <summary>
        /// Caches for the Limited* getters, passed by ref to GetReferencedEntity together with the
        /// matching id property.
        /// </summary>
        private Job _LimitedJob;
        private SimplestLocation _LimitedNextLocation;
        private LocationPlace _LimitedNextLocationPlace;
        private ToolListToolExt _LimitedToolListTool;

        public Job LimitedJob
        {
            // Only Status and Qty are filled on the loaded job. The setter reads IDAsInt from the
            // value, so it needs a non-null job.
            get { return GetReferencedEntity(JobId, ref this._LimitedJob, job => (Job)job.FillSomeData("Status", "Qty")); }
            set { this._LimitedJob = value; this.JobId = this._LimitedJob.IDAsInt; }
        }

        /// <summary>
        /// Reads 0 when no job is referenced.
        /// </summary>
        public int JobStatus => LimitedJob?.Status ?? 0;

        public int NextLocationId { get; set; }

        public string NextLocationName => this.LimitedNextLocation?.Name;

        public SimplestLocation LimitedNextLocation
        {
            get { return GetReferencedEntity(NextLocationId, ref this._LimitedNextLocation, loc => (SimplestLocation)loc.FillSomeData("Name")); }
            // Setting null stores 0. LocationId is a long and is cast down to the int id.
            set { this._LimitedNextLocation = value; NextLocationId = (int)(_LimitedNextLocation?.LocationId ?? 0L); }
        }

        private LocationPlace LimitedNextLocationPlace
        {
            // Only the dimensions and the default tool and duplo numbers are filled, which is all
            // that Fixed and the Dim getters read.
            get { return GetReferencedEntity(NextLocationPlaceId, ref this._LimitedNextLocationPlace, place => (LocationPlace)place.FillSomeData("Dim1", "Dim2", "Dim3", "DefTool", "DefDuploNr"), null); }
        }

        /// <summary>
        /// False when NextLocationPlaceId has no place, as the Dim getters read 0 then.
        /// </summary>
        public bool Fixed => LimitedNextLocationPlace?.DefTool == ToolNr && (LimitedNextLocationPlace.DefDuploNr == 0L ||
                                                                            LimitedNextLocationPlace.DefDuploNr == DuploNr);

        public int? NextLocationPlaceId { get; set; }

        public int NextLocationPlaceDim1 => this.LimitedNextLocationPlace?.Dim1 ?? 0;

        public int NextLocationPlaceDim2 => this.LimitedNextLocationPlace?.Dim2 ?? 0;

        public int NextLocationPlaceDim3 => this.LimitedNextLocationPlace?.Dim3 ?? 0;

        public int ToolListToolNr { get; set; }
        /// <summary>
        /// Both strings read empty when ToolListToolNr refers to no tool list entry.
        /// </summary>
        public string ToolListToolRem => this.LimitedToolListTool?.Rem ?? string.Empty;

        public string ToolListToolHow => this.LimitedToolListTool?.How ?? string.Empty;

        private ToolListToolExt LimitedToolListTool
        {
            get
            {
                // The field list names the properties to fill. The second argument gives the
                // matching select list, with Rem qualified by its ToolList table.
                return GetReferencedEntity(ToolListToolNr, ref this._LimitedToolListTool,
                    tlt => (ToolListToolExt)tlt.FillSomeData(new[] { "Rem", "How", "Time", "OperatingTime", "ToolNr" },
                        "ToolList.Rem, How, Time, OperatingTime, ToolNr"));
            }
        }

        public short? DisassemblyState { get; set; }

        private DAction _dAction;
        public DAction DAction
        {
            get { return this._dAction; }
            set { this.SetField(ref _dAction, value); }
        }

        private string _category;
        public string Category
        {
            // On first read, Category is stored from DAction.ToString() through the setter. A
            // later change to DAction does not change Category unless Category is set back to
            // null.
            get { return this._category ?? (this.Category = this.DAction.ToString()); }
            set { this.SetField(ref _category, value); }
        }

        public int? RebuildToolNr { get; set; }

        public int? RebuildDuploNr { get; set; }

        public NettoCalcDuplo ReplacedDuplo { get; set; }

        public DuploRelationType RelationType { get; set; }

        public List<AlternativeTool> AlternativeTools { get; set; }

        /// <summary>
        /// Plain counters, read here only by AlternativeCounterString: 3 available of 5 shows as "3
        /// (5)".
        /// </summary>
        public int AlternativesCount = 0;
        public int AvailableAlternativesCount = 0;

        public string AlternativeCounterString => $"{this.AvailableAlternativesCount} ({this.AlternativesCount})";

        /// <summary>
        /// Multiplies the entry's fraction of tool life per piece by the job quantity, with a
        /// quantity of 0 counted as 1. A fraction of 0.02 and a Qty of 50 give 1.0. Qty is read
        /// from LimitedJob directly, so JobId must resolve to a job.
        /// </summary>
        public float RequiredToolLife => ((LimitedToolListTool?.RequiredToolLife ?? 0)) *
                                         (LimitedJob.Qty == 0 ? 1 : LimitedJob.Qty);

        /// <summary>
        /// Goes negative when the job needs more than the duplo's ToolLife.
        /// </summary>
        public float RemainingToolLife => ToolLife - RequiredToolLife;

        public float? OriginalToolLife { get; set; }

        public int? SiblingToolListToolNr { get; set; }

        public override string ToString()
        {
            return
                $"{this.GetType().Name}({this.ID}): JobId={this.JobId}, ToolNr='{ToolNr}', DuploNr={DuploNr}, {this.DAction}, OS={GetOriginStatesString(this.OriginState)}, DS={GetOriginStatesString(DisassemblyState)}";
        }

        /// <summary>
        /// Writes the sign apart from the absolute value. For -2 it gives "-" followed by the
        /// OriginStates name of 2, or "-2" when 2 is not defined. A null state is shown as 0.
        /// </summary>
        private static string GetOriginStatesString(short? state)
        {
            var negString = state < 0 ? "-" : "";
            short originState = Math.Abs((state ?? 0));
            return negString + (Enum.IsDefined(typeof(OriginStates), originState)
                       ? ((OriginStates)originState).ToString()
                       : originState.ToString());
        }

        public int? NewPlace => this.NextLocationPlaceId;

        /// <summary>
        /// A Size of 0 is read as 1.
        /// </summary>
        public int UsableSize => this.Size == 0 ? 1 : this.Size;

        public string RequiredToolLifeString { get; set; }

        public MarkColor AmountMarkColor = MarkColor.Gray;


        /// <summary>
        /// MemberwiseClone makes a shallow copy, so the copy shares the cached entities,
        /// AlternativeTools, ReplacedDuplo and the add-on and parts lists.
        /// </summary>
        public NettoCalcDuplo GetCopy()
        {
            return (NettoCalcDuplo)this.Clone();
        }

        public static NettoCalcDuplo GetNewInstance(int toolNr)
        {
            return (NettoCalcDuplo)new NettoCalcDuplo().UpdateNewInstance(toolNr);
        }
        /// <summary>
        /// These four read through LimitedTool of the base duplo and need it to load.
        /// </summary>
        public string Descript => this.LimitedTool.Descript;

        public byte[] Drawing => this.LimitedTool.Drawing;

        public string Sort => this.LimitedTool.Sort;

        public TimeSpan OrgToolLife => this.LimitedTool.ToolLife;

        public NettoCalcDuplo() { }

        public NettoCalcDuplo(WTDataProvider _wtdp = null, long duploId = 0L) : base(_wtdp, duploId) { }

        /// <summary>
        /// Each public property of the source's runtime type is looked up by name on this type and
        /// copied when it is writable here. ToolNr is assigned before the first reflected copy.
        /// </summary>
        public NettoCalcDuplo(ToolDuplo baseToBeCopied)
        {
            var props = baseToBeCopied.GetType().GetProperties().ToList();
            props.ForEach(prop =>
            {
                this.ToolNr = baseToBeCopied.ToolNr;
                if (this.GetType().GetProperty(prop.Name).CanWrite)
                    this.GetType().GetProperty(prop.Name).SetValue(this, prop.GetValue(baseToBeCopied, null), null);
            });
        }

        private NettoCalcJobAddOnList _additionalAddOnList;
        public NettoCalcJobAddOnList AdditionalAddOnList
        {
            get
            {
                // The list is created once, with the JobId and ToolNr current at first access.
                // Each read then keeps it in step with ToolListToolNr: it loads possible add-ons
                // when an entry is set and the list is empty, and clears the list when no entry is
                // set.
                if (this._additionalAddOnList == null) this._additionalAddOnList = new NettoCalcJobAddOnList(this.JobId, ToolNr);
                if (this.ToolListToolNr != 0 && !this._additionalAddOnList.Any())
                {
                    this._additionalAddOnList.LoadPossibleAddOns(true);
                }
                else if (this.ToolListToolNr == 0 && this._additionalAddOnList.Any())
                {
                    this._additionalAddOnList.Clear();
                }
                return this._additionalAddOnList;
            }
        }

        public object Clone()
        {
            return this.MemberwiseClone();
        }

        private RequiredPartsList requiredParts;
        /// <summary>
        /// Built on first read for the duplo's ToolNr: measure-point parts are left out and only
        /// parts with UActiv set are kept.
        /// </summary>
        public RequiredPartsList RequiredParts => requiredParts ??
            (requiredParts = GetRequiredPartsList("Parts.MeasurePoint = 0 AND Parts.UActiv <> 0", ToolNr));

        private RequiredPartsList requiredInserts;
        /// <summary>
        /// Built on first read from cutter parts that are not name-giving.
        /// </summary>
        public RequiredPartsList RequiredInserts => requiredInserts ??
            (requiredInserts = GetRequiredPartsList("Parts.Cutter <> 0 AND Parts.NameGiving = 0", ToolNr));


        /// <summary>
        /// Sums ToolParts.Nbr per part of the tool and joins each part's Stock and Available for
        /// siteNr, or Site.CurrentNr when siteNr is null. The LEFT JOIN keeps parts that have no
        /// SiteParts row, and those come back with null stock values. whereClause is placed into
        /// the SQL as written.
        /// </summary>
        private static RequiredPartsList GetRequiredPartsList(string whereClause, int toolNr, int? siteNr = null)
        {
            var query = $@"SELECT ToolParts.PartId, SUM(ToolParts.Nbr) AS Required, Parts.Descript, Stock, Available 
FROM (ToolParts INNER JOIN Parts ON Parts.Id = ToolParts.PartId) 
    INNER JOIN 
                (SELECT Parts.ID AS PartId, Stock, Available 
                 FROM Parts LEFT JOIN (SELECT PartId, Stock, Available FROM SiteParts
                                       WHERE SiteNr = {siteNr ?? Site.CurrentNr}) AS SP 
                                ON Parts.ID=SP.PartId) AS FSP 
            ON FSP.PartId = Parts.Id 
WHERE {whereClause} AND ToolParts.ToolNr = {toolNr}
GROUP BY ToolParts.PartId, Descript, Stock, Available";
            return new RequiredPartsList().Load(WTDataProvider.GetDefaultInstance().FillDataTable(query));
        }

        public void AssignTo(Job job)
        {
            // A ToolListToolNr of 0 is stored as a null ToolListTool.
            JobDuplos joborganizer = new JobDuplos()
            {
                JobId = (int)job.ID,
                DuploId = this.IDAsInt,
                ToolListTool = this.ToolListToolNr == 0 ? (int?)null : this.ToolListToolNr,
                How = this.How
            };
            // The JobDuplos row is written first, as its IDAsInt becomes the JobDuploId of each
            // add-on saved below.
            joborganizer.DBUpdateOrInsert();
            if (this.AdditionalAddOnList.Exists(addOn => addOn.Nbr > 0))
                IncludeJobAddOns(this.AdditionalAddOnList.Where(addOn => addOn.Nbr > 0), joborganizer.IDAsInt);
        }

        private static void IncludeJobAddOns(IEnumerable<NettoCalcJobAddOn> addOnList, int? jobDuploId = null)
        {
            foreach (var addOn in addOnList)
            {
                addOn.JobDuploId = jobDuploId;
                // Each add-on takes the position one past GetMaxPos and is saved before the next
                // one is handled.
                addOn.Pos = (short)(addOn.GetMaxPos() + 1);
                addOn.DBUpdateOrInsert();
            }
        }
    }


    /// <summary>
    /// One part row from the required-parts query, with Stock and Available taken from
    /// BookingInfoBase.
    /// </summary>
    public class LogisticsPart : BookingInfoBase
    {
        public int PartId { get; set; }

        /// <summary>
        /// Required is stored in the base Ordered value.
        /// </summary>
        public int Required
        {
            get { return this.Ordered; }
            set { this.Ordered = value; }
        }

        public override string ToString()
        {
            return $"{this.GetType().Name}({this.PartId}): Stock={this.Stock}, Available={this.Available}, Required={this.Required}";
        }
    }

    public class RequiredPartsList : List<LogisticsPart>
    {
        public RequiredPartsList Load(DataTable dt)
        {
            // PartId is read with Field<int>, while the other columns go through FValue. An
            // InvalidCastException is written to the console and rethrown, so a bad row ends the
            // load with the earlier rows already added.
            foreach (DataRow row in dt.AsEnumerable())
            {
                try
                {
                    this.Add(new LogisticsPart()
                    {
                        Available = row.FValue<int>("Available"),
                        Stock = row.FValue<int>("Stock"),
                        PartId = row.Field<int>("PartId"),
                        Required = row.FValue<int>("Required")
                    });
                }
                catch (InvalidCastException e)
                {
                    Console.WriteLine(e);
                    throw;
                }
            }
            // Returns the list itself so it can be loaded and returned in one expression.
            return this;
        }
    }
}
