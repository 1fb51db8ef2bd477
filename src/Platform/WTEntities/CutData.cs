using System;
using System.Linq;
using GalviDex.Base;

namespace GalviDex.Platform.WTEntities
{
    /// <summary>
    /// A cutting data record (table CutData) of a part (PartId) or of a tool (ToolNr), for a
    /// material class. MaskNr is not stored: it is taken over from the part or tool the record is
    /// shown for.
    /// </summary>
    [DBTable("CutData", "ID", KeyName = "Nr")]
    [ChildRelation("CustomData", "CutDataNr", false, DeleteChild = true)]
    public class CutData : WTAutoNrEntity
    {
        private int? _PartId;
        [DBFieldNullableInt("PartID", DefaultValue = null)]
        public int? PartId { get => _PartId; set => SetField(ref _PartId, value); }

        private int? _ToolNr;
        [DBFieldNullableInt(DefaultValue = null)]
        public int? ToolNr { get => _ToolNr; set => SetField(ref _ToolNr, value); }

        private int? _MatClassNr;
        [DBFieldNullableInt(DefaultValue = null)]
        public int? MatClassNr { get => _MatClassNr; set => SetField(ref _MatClassNr, value); }

        private float _DMC;
        [DBFieldFloat]
        public float DMC { get => _DMC; set => SetField(ref _DMC, value); }

        private float _ap;
        [DBFieldFloat]
        public float ap { get => _ap; set => SetField(ref _ap, value); }

        private float _ae;
        [DBFieldFloat]
        public float ae { get => _ae; set => SetField(ref _ae, value); }

        private string _Rem;
        [DBFieldString(DefaultValue = null)]
        public string Rem { get => _Rem; set => SetField(ref _Rem, value); }

        public short MaskNr { get; set; }

        public CutData(WTDataProvider wtdp = null, long nr = 0) : base(wtdp, nr) { }

        public CutData() : base(null, 0) { }

        /// <summary>
        /// Makes this record the active cutting data of parts or of tools, depending on whom it
        /// belongs to.
        /// </summary>
        public virtual void StoreActiveCutDataNrPT()
        {
            if (PartId.HasValue)
                ActiveEntity<PartCutData>.KeyValue = NrAsInt;
            else
                ActiveEntity<ToolCutData>.KeyValue = NrAsInt;
        }

        /// <summary>
        /// Whether both records hold the same cutting values (material class, diameter, ap, ae),
        /// whoever they belong to.
        /// </summary>
        public bool IsEq(CutData other)
        {
            return other != null && MatClassNr == other.MatClassNr && DMC == other.DMC && ap == other.ap && ae == other.ae;
        }

        public override string ToString() => $"{base.ToString()}, PartID={PartId}, ToolNr={ToolNr}, MatClassNr={MatClassNr}, DMC={DMC}, ap={ap}, ae={ae}";
    }

    /// <summary>
    /// Cutting data of one part.
    /// </summary>
    public class PartCutDataList : CutDataList
    {
        public PartCutDataList(WTDataProvider wtdp = null, long partId = 0) : base(wtdp, partId, "PartID") { }
    }

    /// <summary>
    /// Cutting data of one tool.
    /// </summary>
    public class ToolCutDataList : CutDataList
    {
        public ToolCutDataList(WTDataProvider wtdp = null, long toolNr = 0) : base(wtdp, toolNr, "ToolNr") { }
    }

    /// <summary>
    /// Cutting data of every tool the part is built into; a tool without any cutting data gives
    /// one empty record (Nr 0) carrying its ToolNr.
    /// </summary>
    public class PartRelatedToolsCutDataList : CutDataList
    {
        public PartRelatedToolsCutDataList(int partId) : base(null, partId) { }

        protected override string GetQuery()
        {
            var fields = ItemDBMeta.GetFields(null, false, true)
                .Select(field => field == nameof(CutData.ToolNr) ? "ToolParts.ToolNr AS ToolNr" : "CutData." + field);
            return $"SELECT DISTINCT CutData.{ItemKeyName} AS {ItemKeyName}, {string.Join(", ", fields)} " +
                $"FROM ToolParts LEFT JOIN CutData ON CutData.ToolNr = ToolParts.ToolNr " +
                $"WHERE ToolParts.PartID = {ParentId} ORDER BY ToolParts.ToolNr, CutData.{ItemKeyName};";
        }
    }
}
