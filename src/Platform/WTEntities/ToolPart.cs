/*
 * Maps rows of the ToolParts table (a part placed at a position in a tool) and rows of the Parts
 * table onto data-bound objects. Attributes tell the base classes which properties are columns,
 * which values are defaults and which fields form the key. ToolPart adds columns that list queries
 * pull in from Parts and Owner, but its metadata writes back only ToolParts columns. The list
 * classes fill instances by running a joined SELECT and mapping each row, and related data (the
 * PartData record, site prices, cut data) is fetched lazily on first access. Static helpers derive
 * default quantities along a tool's ordered parts and store the ones that changed, and two
 * comparers order or match parts by position and part.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Text.RegularExpressions;

using GalviDex.Base;

namespace GalviDex.Platform.WTEntities
{
    /// <summary>
    /// Row of ToolParts keyed by the pair ToolNr and Pos, so one tool holds at most one part per
    /// position; every setter goes through SetField.
    /// </summary>
    [DBTable("", "ID", TableName = "ToolParts", KeyName = "ToolNr, Pos")]
    public class ToolPartBase : WTDataBoundWithCompoundKey
    {
        private long _ToolNr;

        private short _Pos;

        private Int32 _PartID;

        private Int16 _Nbr;

        private string _How;

        private Nullable<float> _AdjDMVal;

        private Nullable<float> _AdjZVal;

        private Nullable<float> _AdjArcVal;

        private Nullable<float> _AdjXVal;

        public ToolPartBase() : base() { }

        public ToolPartBase(WTDataProvider wtdp) : base(wtdp) { }

        /// <summary>
        /// A call passing only a provider reaches the one-argument constructor, because C# prefers
        /// the overload that needs no default values; this one also sets the key pair. toolNr is an
        /// int widened into the long key.
        /// </summary>
        public ToolPartBase(WTDataProvider wtdp = null, int toolNr = 0, short pos = 0) : base(wtdp)
        {
            ToolNr = toolNr;
            Pos = pos;
        }
        
        [DBFieldLong]
        public long ToolNr
        {
            get { return _ToolNr; }
            set { SetField(ref _ToolNr, value); }
        }

        [DBFieldShort(DefaultValue = null)]
        public Int16 Pos
        {
            get { return _Pos; }
            set { SetField(ref _Pos, value); }
        }

        [DBFieldInt(DefaultValue = null)]
        public Int32 PartID
        {
            get { return _PartID; }
            set { SetField(ref _PartID, value); }
        }

        /// <summary>
        /// A row that takes the default counts one piece; RecalcNbrs overwrites this with the value
        /// derived from the Following chain.
        /// </summary>
        [DBFieldShort(DefaultValue = (short)1)]
        public Int16 Nbr
        {
            get { return _Nbr; }
            set { SetField(ref _Nbr, value); }
        }
        [DBFieldString(DefaultValue = null)]
        public string How
        {
            get { return _How;  }
            set { SetField(ref _How, value); }
        }

        /// <summary>
        /// The four Adj values are nullable with default null, so a row can hold no value at all
        /// for any of them instead of a number.
        /// </summary>
        [DBFieldFloat(DefaultValue = null)]
        public float? AdjDMVal
        {
            get { return _AdjDMVal; }
            set { SetField(ref _AdjDMVal, value); }
        }

        [DBFieldFloat(DefaultValue = null)]
        public Nullable<float> AdjZVal
        {
            get { return _AdjZVal; }
            set { SetField(ref _AdjZVal, value); }
        }
        [DBFieldFloat(DefaultValue = null)]
        public Nullable<float> AdjArcVal
        {
            get { return _AdjArcVal; }
            set { SetField(ref _AdjArcVal, value); }
        }
        [DBFieldFloat(DefaultValue = null)]
        public Nullable<float> AdjXVal
        {
            get { return _AdjXVal; }
            set { SetField(ref _AdjXVal, value); }
        }

        /// <summary>
        /// Adds the key pair and the part to the base text, so log lines identify the exact row.
        /// </summary>
        public override string ToString()
        {
            return $"{base.ToString()}: ToolNr={ToolNr}, PartID={PartID}, Pos={Pos}";
        }
    }

    /// <summary>
    /// Record of the Parts table keyed by ID. It is either loaded whole through FillData, as
    /// ToolPart.Part does, or built partly by the tool-part list loaders, which set only
    /// NameGiving, Cutter and sometimes MeasurePoint.
    /// </summary>
    [DBTable("Parts", "ID", KeyName = "ID")]
    public class PartData : WTDataBound
    {
        private Int32 _ID;

        private string _How;

        private bool _NonMetric;

        private bool _Coolent;

        private bool _AdjDM;

        private bool _DMChange;

        private bool _NameGiving;

        private bool _MeasurePoint;

        private float _DMC;

        private float _DMMin;

        private float _DMMax;

        private bool _AdjArc;

        private float _CArc;

        private Int16 _ArcInfluence;

        private float _ZInfluence;

        private float _XInfluence;

        private bool _AdjZ;

        private float _ZMax;

        private float _ZMin;

        private bool _Adapter;

        private bool _Clutch;

        private bool _Cutter;

        private Int16 _MaskNr;

        private string _InfoLink2;

        private string _InfoLink3;

        /// <summary>
        /// Cached across accesses; CutDataList decides when it is reloaded.
        /// </summary>
        protected PartCutDataList _CutDataList;

        public PartData(WTDataProvider wtdp = null, int id = 0) : base(wtdp)
        {
            ID = id;
        }

        [DBFieldInt(Copyable = false)]
        public Int32 ID
        {
            get { return _ID; }
            set { SetField(ref _ID, value); }
        }

        [DBFieldString(DefaultValue = null)]
        public string How
        {
            get { return _How; }
            set { SetField(ref _How, value); }
        }

        [DBFieldBool]
        public bool NonMetric
        {
            get { return _NonMetric; }
            set { SetField(ref _NonMetric, value); }
        }

        [DBFieldBool]
        public bool Coolent
        {
            get { return _Coolent; }
            set { SetField(ref _Coolent, value); }
        }

        [DBFieldBool]
        public bool AdjDM
        {
            get { return _AdjDM; }
            set { SetField(ref _AdjDM, value); }
        }

        [DBFieldBool]
        public bool DMChange
        {
            get { return _DMChange; }
            set { SetField(ref _DMChange, value); }
        }

        [DBFieldBool]
        public bool NameGiving
        {
            get { return _NameGiving; }
            set { SetField(ref _NameGiving, value); }
        }

        [DBFieldBool]
        public bool MeasurePoint
        {
            get { return _MeasurePoint; }
            set { SetField(ref _MeasurePoint, value); }
        }

        [DBFieldFloat]
        public float DMC
        {
            get { return _DMC; }
            set { SetField(ref _DMC, value); }
        }

        [DBFieldFloat]
        public float DMMin
        {
            get { return _DMMin; }
            set { SetField(ref _DMMin, value); }
        }

        [DBFieldFloat]
        public float DMMax
        {
            get { return _DMMax; }
            set { SetField(ref _DMMax, value); }
        }

        [DBFieldBool]
        public bool AdjArc
        {
            get { return _AdjArc; }
            set { SetField(ref _AdjArc, value); }
        }

        [DBFieldFloat]
        public float CArc
        {
            get { return _CArc; }
            set { SetField(ref _CArc, value); }
        }

        [DBFieldShort]
        public short ArcInfluence
        {
            get { return _ArcInfluence; }
            set { SetField(ref _ArcInfluence, value); }
        }

        [DBFieldFloat]
        public float ZInfluence
        {
            get { return _ZInfluence; }
            set { SetField(ref _ZInfluence, value); }
        }

        [DBFieldFloat]
        public float XInfluence
        {
            get { return _XInfluence; }
            set { SetField(ref _XInfluence, value); }
        }

        [DBFieldBool]
        public bool AdjZ
        {
            get { return _AdjZ; }
            set { SetField(ref _AdjZ, value); }
        }

        [DBFieldFloat]
        public float ZMax
        {
            get { return _ZMax; }
            set { SetField(ref _ZMax, value); }
        }

        [DBFieldFloat]
        public float ZMin
        {
            get { return _ZMin; }
            set { SetField(ref _ZMin, value); }
        }
        [DBFieldBool]
        public bool Adapter
        {
            get { return _Adapter; }
            set { SetField(ref _Adapter, value); }
        }

        [DBFieldBool]
        public bool Clutch
        {
            get { return _Clutch; }
            set { SetField(ref _Clutch, value); }
        }

        [DBFieldBool]
        public bool Cutter
        {
            get { return _Cutter; }
            set { SetField(ref _Cutter, value); }
        }

        [DBFieldShort]
        public short MaskNr
        {
            get { return _MaskNr; }
            set { SetField(ref _MaskNr, value); }
        }

        [DBFieldString(DefaultValue = null)]
        public string InfoLink2
        {
            get { return _InfoLink2; }
            set { SetField(ref _InfoLink2, value); }
        }

        [DBFieldString(DefaultValue = null)]
        public string InfoLink3
        {
            get { return _InfoLink3; }
            set { SetField(ref _InfoLink3, value); }
        }

        /// <summary>
        /// Built on first use with this record's provider, then reloaded whenever its ParentId
        /// differs from ID, so changing ID makes the next read fetch that part's cuts. MaskNr is
        /// copied onto each cut only on such a reload: if MaskNr changes while ID stays the same,
        /// cuts already loaded keep the old mask number. Example: ID 42 with the list last loaded
        /// for 17 runs Load(42) and stamps every cut with this part's MaskNr.
        /// </summary>
        public PartCutDataList CutDataList
        {
            get
            {
                if (_CutDataList == null)
                {
                    _CutDataList = new PartCutDataList(WTDP);
                }
                if (_CutDataList.ParentId != ID)
                {
                    _CutDataList.Load(ID);
                    foreach (var cut in _CutDataList)
                    {
                        cut.MaskNr = MaskNr;
                    }
                }
                return _CutDataList;
            }
        }
    }

    /// <summary>
    /// Orders tool parts by Pos alone, so two entries at the same position compare as equal.
    /// </summary>
    public class PosComparer : IComparer<ToolPart>
    {
        public int Compare(ToolPart x, ToolPart y)
        {
            return x.Pos.CompareTo(y.Pos);
        }
    }
    /// <summary>
    /// Treats two entries as equal only when both PartID and Pos match, ordering by PartID first
    /// and Pos second; GetHashCode uses the same two values, so it agrees with Equals in hash sets
    /// and Distinct.
    /// </summary>
    public class PartPosComparer : IEqualityComparer<ToolPart>, IComparer<ToolPart>
    {
        public int Compare(ToolPart x, ToolPart y)
        {
            if (x.PartID != y.PartID)
                return x.PartID.CompareTo(y.PartID);
            return x.Pos.CompareTo(y.Pos);
        }

        public bool Equals(ToolPart x, ToolPart y)
        {
            return Compare(x, y) == 0;
        }

        public int GetHashCode(ToolPart obj)
        {
            // PartID is shifted above Pos inside a long before hashing, e.g. PartID 3 and Pos 2
            // give 3 * 65536 + 2 = 196610; equal pairs always give equal hashes.
            return (((long)obj.PartID << 16) + obj.Pos).GetHashCode();
        }
    }

    /// <summary>
    /// Tool part joined with its Parts and Owner columns for display and calculation; the fields
    /// marked with a column comment are filled from those joined columns and are not stored in
    /// ToolParts.
    /// </summary>
    [DBMetaDescriptor(typeof(ToolPartMetaDescriptor))]
    public class ToolPart : ToolPartBase, IMatchingPart
    {
        private class ToolPartMetaDescriptor : WTDataBoundWithCompoundKeyMetaDescriptor
        {
            public ToolPartMetaDescriptor(WTDataProvider wtdp) : base(wtdp)
            { }

            /// <summary>
            /// Updates write only columns that live in ToolParts. The key pair is left out because
            /// it selects the row, and joined values such as MID or Owner are never written back.
            /// </summary>
            protected override IEnumerable<string> GetUpdateFields(string[] updateProps = null)
            {
                return new string[] { nameof(PartID), nameof(Nbr), nameof(How),
                    nameof(AdjDMVal), nameof(AdjZVal), nameof(AdjArcVal), nameof(AdjXVal) };
            }
            /// <summary>
            /// An insert also needs the key pair, so Pos and ToolNr are appended to the update
            /// list.
            /// </summary>
            protected override IEnumerable<string> GetInsertFields()
            {
                return new List<string>(GetUpdateFields()) { nameof(Pos), nameof(ToolNr) };
            }
        }

        private AppUserSelections AUS = AppUserSelections.GetInstance();

        private string _Owner; // Owner.OName

        private int? _UNr; // Parts.UNr

        private string _MID; // Parts.MID

        private string _Descript; // Parts.Descript

        private string _Sort; // Parts.Sort

        private string _Design; // Parts.Design

        private string _UID; // Parts.UID

        private bool _NonMetric; // Parts.NonMetric

        private float _ZInfluence; // Parts.ZInfluence

        private Int16 _OwnerNr; // Parts.OwnerNr

        private float _PRTWeight; // Parts.Weight

        private float _OPrice; // Parts.OPrice

        private SitePartsList _SiteParts;
                
        private bool _AddOn;

        private Int16 _Following;

        private Int16 _ArcInfluence;

        private bool _Coolent;

        private float _XInfluence;

        private PartData _Part;

        public ToolPart() { }

        public ToolPart(WTDataProvider wtdp) : base(wtdp) { }

        /// <summary>
        /// ToolPart has no single-row load, and calling this always throws; data comes from the
        /// list loaders below or from property setters.
        /// </summary>
        public override IWTDataBound FillData(bool beQuiet = false)
        {
            throw new NotImplementedException("Filled from list only, to  implement - override FillFromDataSource");
        }

        [DBFieldString(DefaultValue = null)]
        public string Owner
        {
            get { return _Owner; }
            set { SetField(ref _Owner, value); }
        }

        [DBFieldInt(DefaultValue = null)]
        public int? UNr
        {
            get { return _UNr; }
            set { SetField(ref _UNr, value); }
        }

        [DBFieldString]
        public string MID
        {
            get { return _MID; }
            set { SetField(ref _MID, value); }
        }

        [DBFieldString(DefaultValue = null)]
        public string Descript
        {
            get { return _Descript; }
            set { SetField(ref _Descript, value); }
        }

        [DBFieldString(DefaultValue =null)]
        public string Sort
        {
            get { return _Sort; }
            set { SetField(ref _Sort, value); }
        }

        [DBFieldString(DefaultValue = null)]
        public string Design
        {
            get { return _Design; }
            set { SetField(ref _Design, value); }
        }

        [DBFieldString(DefaultValue = null)]
        public string UID
        {
            get { return _UID; }
            set { SetField(ref _UID, value); }
        }

        [DBFieldBool(DefaultValue = false)]
        public bool NonMetric
        {
            get { return _NonMetric; }
            set { SetField(ref _NonMetric, value); }
        }
        [DBFieldFloat]
        public float ZInfluence
        {
            get { return _ZInfluence; }
            set { SetField(ref _ZInfluence, value); }
        }
        [DBFieldShort(DefaultValue = null)]
        public Int16 OwnerNr
        {
            get { return _OwnerNr; }
            set { SetField(ref _OwnerNr, value); }
        }
        [DBFieldFloat]
        public float PRTWeight
        {
            get { return _PRTWeight; }
            set { SetField(ref _PRTWeight, value); }
        }

        [DBFieldFloat]
        public float OPrice
        {
            get { return _OPrice; }
            set { SetField(ref _OPrice, value); }
        }
        /// <summary>
        /// Total weight of the pieces at this position, e.g. Nbr 3 with PRTWeight 0.5 gives 1.5.
        /// </summary>
        public float Weight => Nbr * PRTWeight;
        /// <summary>
        /// With OwnerNr 0 the unit price comes from the current site's entry, otherwise from
        /// OPrice, and either way it is multiplied by Nbr. Example: OwnerNr 0, Nbr 2 and a site
        /// price of 5 give 10, while OwnerNr 4 with OPrice 7 and Nbr 2 gives 14.
        /// </summary>
        public float ActualPrice => OwnerNr == 0 ? Nbr * Price : Nbr * OPrice;

        /// <summary>
        /// Falls back to 0, and Place to an empty string, when the current site has no used entry
        /// for this part.
        /// </summary>
        public float Price => currentSitePart?.Price ?? 0;
        public string Place => currentSitePart != null ? currentSitePart.Place : String.Empty;

        /// <summary>
        /// Evaluated on each read: takes the first site entry whose SiteNr equals Site.CurrentNr
        /// and whose PSUsed is set, so a change of current site shows on the next read.
        /// </summary>
        private SitePart currentSitePart => SiteParts.FirstOrDefault(sp => sp.SiteNr == Site.CurrentNr
                                                                    && sp.PSUsed);

        /// <summary>
        /// Created on first access with this object's provider. Every access passes the current
        /// PartID to LoadIfParentChanged before returning the list.
        /// </summary>
        private SitePartsList SiteParts
        {
            get
            {
                if (_SiteParts == null)
                    _SiteParts = new SitePartsList(WTDP);
                _SiteParts.LoadIfParentChanged(PartID);
                return _SiteParts;
            }
        }

        [DBFieldBool]
        public bool AddOn
        {
            get { return _AddOn; }
            set { SetField(ref _AddOn, value); }
        }

        /// <summary>
        /// With its default of 1, a part leaves the running factor in GetDefaultNbrs unchanged.
        /// </summary>
        [DBFieldShort(DefaultValue = (short)1)]
        public Int16 Following
        {
            get { return _Following; }
            set { SetField(ref _Following, value); }
        }

        [DBFieldShort]
        public Int16 ArcInfluence
        {
            get { return _ArcInfluence; }
            set { SetField(ref _ArcInfluence, value); }
        }

        [DBFieldBool]
        public bool Coolent
        {
            get { return _Coolent; }
            set { SetField(ref _Coolent, value); }
        }

        [DBFieldFloat]
        public float XInfluence
        {
            get { return _XInfluence; }
            set { SetField(ref _XInfluence, value); }
        }
        /// <summary>
        /// On first read with nothing assigned, this builds the record for PartID and loads it with
        /// FillData(true). A list loader may already have assigned a partial PartData instead. The
        /// cached object is then kept, so after PartID changes it still describes the old part
        /// until Part is assigned again.
        /// </summary>
        public PartData Part
        {
            get
            {
                if (_Part == null)
                {
                    _Part = new PartData(WTDP, PartID);
                    _Part.FillData(true);
                }
                return _Part;
            }
            set
            {
                _Part = value;
            }
        }

        /// <summary>
        /// True for cutter parts that are not name giving. Reading it goes through Part, so on an
        /// entry without an assigned Part it triggers the database load above.
        /// </summary>
        public bool IsInsert => !Part.NameGiving && Part.Cutter;
        #region Matching
        /// <summary>
        /// Matching values are filled from the Parts.Match columns selected by BindingToolPartList
        /// and are not among the update fields; each mode defaults to 1.
        /// </summary>
        [DBFieldInt(DefaultValue = null)]
        public int? MatchM1
        {
            get { return _MatchM1; }
            set { SetField(ref _MatchM1, value); }
        }

        [DBFieldShort(DefaultValue = (short)1)]
        public Int16 MatchMMode1
        {
            get { return _MatchMMode1; }
            set { SetField(ref _MatchMMode1, value); }
        }

        [DBFieldFloat]
        public float MatchSize1 
        {
            get { return _MatchSize1; }
            set { SetField(ref _MatchSize1, value); }
        }
        private int? _MatchM1;
        private Int16 _MatchMMode1;
        private float _MatchSize1;

        [DBFieldInt(DefaultValue = null)]
        public int? MatchC1
        {
            get { return _MatchC1; }
            set { SetField(ref _MatchC1, value); }
        }

        [DBFieldShort(DefaultValue = (short)1)]
        public Int16 MatchCMode1 { 
            get { return _MatchCMode1; }
            set { SetField(ref _MatchCMode1, value); }
        }

        [DBFieldFloat]
        public float MatchCMin1 
        { 
            get { return _MatchCMin1; }
            set { SetField(ref _MatchCMin1, value); }
        }

        [DBFieldFloat]
        public float MatchCMax1
        {
            get { return _MatchCMax1; }
            set { SetField(ref _MatchCMax1, value); }
        }

        private int? _MatchC1;
        private Int16 _MatchCMode1;
        private float _MatchCMin1;
        private float _MatchCMax1;

        [DBFieldInt(DefaultValue = null)]
        public int? MatchC2
        {
            get { return _MatchC2; }
            set { SetField(ref _MatchC2, value); }
        }

        [DBFieldShort(DefaultValue = (short)1)]
        public Int16 MatchCMode2
        {
            get { return _MatchCMode2; }
            set { SetField(ref _MatchCMode2, value); }
        }

        [DBFieldFloat]
        public float MatchCMin2
        {
            get { return _MatchCMin2; }
            set { SetField(ref _MatchCMin2, value); }
        }

        [DBFieldFloat]
        public float MatchCMax2
        {
            get { return _MatchCMax2; }
            set { SetField(ref _MatchCMax2, value); }
        }

        private int? _MatchC2;
        private Int16 _MatchCMode2;
        private float _MatchCMin2;
        private float _MatchCMax2;

        [DBFieldInt(DefaultValue = null)]
        public int? MatchC3
        {
            get { return _MatchC3; }
            set { SetField(ref _MatchC3, value); }
        }

        [DBFieldShort(DefaultValue = (short)1)]
        public Int16 MatchCMode3
        {
            get { return _MatchCMode3; }
            set { SetField(ref _MatchCMode3, value); }
        }

        [DBFieldFloat]
        public float MatchCMin3
        {
            get { return _MatchCMin3; }
            set { SetField(ref _MatchCMin3, value); }
        }

        [DBFieldFloat]
        public float MatchCMax3
        {
            get { return _MatchCMax3; }
            set { SetField(ref _MatchCMax3, value); }
        }

        private int? _MatchC3;
        private Int16 _MatchCMode3;
        private float _MatchCMin3;
        private float _MatchCMax3;
        #endregion Matching

        #region DataSource members
        /// <summary>
        /// Both values come from Parts columns in BindingToolPartList's query and are not in the
        /// meta descriptor's update list.
        /// </summary>
        [DBFieldShort]
        public short MasksSubNr
        {
            get { return _MasksSubNr; }
            set { SetField(ref _MasksSubNr, value); }
        }
        [DBFieldShort]
        public short WearPart
        {
            get { return _WearPart; }
            set { SetField(ref _WearPart, value); }
        }

        private short _MasksSubNr;
        private short _WearPart;
        #endregion

        /// <summary>
        /// Writes one column of one ToolParts row directly, without a loaded object. The name is
        /// checked against an identifier pattern because it is pasted into the SQL text: "Nbr"
        /// passes, while "Nbr=1" or an empty or null name throws ArgumentException. The value
        /// travels as a parameter named after the field, with null sent as DBNull, while toolNr and
        /// pos are numbers written into the WHERE clause. The result is whatever ExecuteNonQuery of
        /// the static DrabeRel provider returns.
        /// </summary>
        public static int UpdateRecord(string fieldName, object value, int toolNr, Int16 pos)
        {
            if (!Regex.IsMatch(fieldName ?? String.Empty, @"^[A-Za-z_][A-Za-z0-9_]*$"))
                throw new ArgumentException("Invalid field name", nameof(fieldName));
            return DrabeRel.WTDP.ExecuteNonQuery($"UPDATE ToolParts SET {fieldName}=@{fieldName}" +
            $" WHERE ToolNr={toolNr} AND Pos={pos}", new string[] { "@" + fieldName }, new[] { value ?? DBNull.Value });
        }

        public override string ToString()
        {
            // Appends OwnerNr, UNr and MID to ToolPartBase's text, so one line shows the key pair,
            // the part and the owner.
            return $"{base.ToString()}: OwnerNr={OwnerNr}, UNr={UNr}, MID='{MID}'";
        }
    }

    /// <summary>
    /// All tool parts of one tool, filtered on the ToolNr column; the tool number is the ParentId
    /// given to the base list by the constructor.
    /// </summary>
    public class BindingToolPartList : ForeignEntitiesList<ToolPart>
    {
        private int _toolNr => ParentId;
        public BindingToolPartList(WTDataProvider wtdp = null, int toolNr = 0) : base(wtdp, toolNr, "ToolNr")
        { }

        /// <summary>
        /// Inner joins drop a tool part whose PartID has no Parts row or whose part's OwnerNr has
        /// no Owner row. The aliases Weight AS PRTWeight and OName AS Owner give the column names
        /// of ToolPart's properties, and ordering by Pos gives the sequence that GetDefaultNbrs
        /// walks.
        /// </summary>
        protected override string GetQuery()
        {
            return $@"SELECT ToolParts.ToolNr, ToolParts.PartID, 
    ToolParts.Pos, ToolParts.Nbr, ToolParts.AdjXVal, ToolParts.AdjZVal,ToolParts.AdjDMVal, ToolParts.AdjArcVal, ToolParts.How, 
    Parts.Sort, Parts.Design, Parts.Descript, Parts.MasksSubNr, Parts.OwnerNr,  
    Parts.UNr, Parts.MID, Parts.UID, Parts.NonMetric, Parts.ZInfluence, Parts.Weight AS PRTWeight, 
    Parts.OPrice, Parts.AddOn, Parts.MeasurePoint, Parts.Following, Parts.ArcInfluence, Parts.Coolent, Parts.XInfluence, 
    Parts.MatchM1, Parts.MatchMMode1, Parts.MatchSize1, Parts.MatchC1, Parts.MatchCMode1, Parts.MatchCMin1, Parts.MatchCMax1, 
    Parts.MatchC2, Parts.MatchCMode2, Parts.MatchCMin2, Parts.MatchCMax2, Parts.MatchC3, Parts.MatchCMode3, Parts.MatchCMin3, Parts.MatchCMax3, 
    Parts.WearPart, 
    Owner.OName AS Owner
FROM   Owner
    INNER JOIN (Parts
                INNER JOIN ToolParts
                        ON Parts.ID = ToolParts.PartID)
            ON Owner.Nr = Parts.OwnerNr
WHERE  ToolNr = {_toolNr}
ORDER  BY ToolNr, ToolParts.Pos; ";
        }
    }

    /// <summary>
    /// Quantity and total helpers; the IList overloads are extension methods on a tool's list of
    /// parts.
    /// </summary>
    public static class ToolPartsData
    {
        /// <summary>
        /// Walks the parts in list order with a running factor. Each part that is not an add-on
        /// gets the current factor, while an add-on gets 1 and resets the factor to 1. After every
        /// part, the factor is multiplied by that part's Following, including an add-on's own
        /// Following. Example with Following 2, 3, then an add-on with Following 1, then a plain
        /// part: results 1, 2, 1, 1. A Following of 0 makes every later non-add-on 0 until an
        /// add-on resets the factor. List order is taken as position order, and an empty list gives
        /// an empty array.
        /// </summary>
        public static short[] GetDefaultNbrs(this IList<ToolPart> toolPartsList)
        {
            var nbrs = new short[toolPartsList.Count];
            int index = 0;
            short factor = 1;
            foreach (var tp in toolPartsList)
            {
                if (tp.AddOn)
                {
                    nbrs[index++] = 1;
                    factor = 1;
                }
                else
                    nbrs[index++] = factor;
                factor *= tp.Following;
            }
            return nbrs;
        }

        /// <summary>
        /// Compares each entry with its derived default and stores only the entries that differ,
        /// one DBUpdate per changed row. The array has one slot per list item, so the indexes line
        /// up, and an empty list does nothing.
        /// </summary>
        public static void RecalcNbrs(this IList<ToolPart> toolPartsList)
        {
            var nbrs = toolPartsList.GetDefaultNbrs();
            for (int i = 0; i < toolPartsList.Count; i++) {
                if (toolPartsList[i].Nbr != nbrs[i])
                {
                    toolPartsList[i].Nbr = nbrs[i];
                    toolPartsList[i].DBUpdate();
                }
            }
        }

        /// <summary>
        /// Same chain as the list version, run over the table rows in row order and reading the
        /// AddOn and Following columns by name; the product is cast back to short explicitly.
        /// </summary>
        public static short[] GetDefaultNbrs(DataTable dxPartsTable)
        {
            var nbrs = new short[dxPartsTable.Rows.Count];
            int index = 0;
            short factor = 1;
            foreach (DataRow tp in dxPartsTable.Rows)
            {
                if (tp.FValue<bool>("AddOn"))
                {
                    nbrs[index++] = 1;
                    factor = 1;
                }
                else
                    nbrs[index++] = factor;
                factor = (short)(factor * tp.FValue<short>("Following"));
            }
            return nbrs;
        }

        /// <summary>
        /// Sums Price times Nbr over all rows, taking the Price column as a per-piece value; an
        /// empty table gives 0.
        /// </summary>
        public static float GetSumPrice(DataTable dxPartsTable)
        {
            return dxPartsTable.AsEnumerable().Sum(dr => dr.FValue<float>("Price") * dr.FValue<int>("Nbr"));
        }
        /// <summary>
        /// Same pattern for weight: each row's Weight column times its Nbr, summed, with 0 for an
        /// empty table.
        /// </summary>
        public static float GetSumWeight(DataTable dxPartsTable)
        {
            return dxPartsTable.AsEnumerable().Sum(dr => dr.FValue<float>("Weight") * dr.FValue<int>("Nbr"));
        }
    }

    /// <summary>
    /// Parts of one tool without add-ons or measure points, each carrying the ToolParts columns
    /// plus MID, Descript and the two flags that IsInsert needs.
    /// </summary>
    public class ToolPartList : WTDataBoundList<ToolPart>
    {
        /// <summary>
        /// Stays 0 when the list is built with the provider-only constructor, so the query then
        /// asks for ToolNr 0.
        /// </summary>
        private readonly int toolNr;

        public ToolPartList(WTDataProvider wtdp) : base(wtdp) { }

        public ToolPartList(WTDataProvider wtdp, int toolNr) : base(wtdp)
        {
            this.toolNr = toolNr;
        }

        /// <summary>
        /// Joins Parts to filter out add-ons and measure points and to read the few Parts columns
        /// the loader copies; ordering by Pos keeps the list in tool order.
        /// </summary>
        protected override string GetQuery()
        {
            return 
            $@"SELECT ToolParts.*, Parts.MID, Parts.Descript, Parts.Namegiving, Parts.Cutter FROM Parts INNER JOIN ToolParts ON ToolParts.PartID = Parts.ID " +
                $"WHERE ToolParts.ToolNr = {toolNr} "+
                $"AND AddOn = 0  AND MeasurePoint = 0 ORDER BY ToolNr, Pos;";
        }

        /// <summary>
        /// Switching DBMeta to ToolPartBase's metadata before the base load maps only the ToolParts
        /// columns, and the joined columns are then copied by hand. Assigning a PartData that holds
        /// just NameGiving and Cutter lets IsInsert answer without each row triggering its own
        /// Parts load.
        /// </summary>
        protected override void LoadDataRow(DataRow dr, WTDataBound entity, bool strictMode = true)
        {
            // Fix for field subset loading
            entity.DBMeta = WTDataBound.GetDBMeta(typeof(ToolPartBase));
            base.LoadDataRow(dr, (ToolPartBase)entity, strictMode);
            ((ToolPart)entity).MID = dr.Field<string>("MID");
            ((ToolPart)entity).Descript = dr.Field<string>("Descript");
            // Fix for Caches
            ((ToolPart)entity).Part = new PartData(null, dr.Field<int>("PartID")) { 
                NameGiving = dr.Field<bool>("Namegiving"), 
                Cutter = dr.Field<bool>("Cutter") };
        }

    }

    /// <summary>
    /// Parts of every tool that shares at least one part with the master tool, with the master tool
    /// included.
    /// </summary>
    public class UsedToolPartList : WTDataBoundList<ToolPart>
    {
        private readonly int masterToolNr;

        public UsedToolPartList(WTDataProvider wtdp, int masterToolNr) : base(wtdp)
        {
            this.masterToolNr = masterToolNr;
        }

        /// <summary>
        /// The joins run outward from the master: tp3 are the master's rows, tp2 every row using
        /// one of those PartIDs, and tp1 every row of the tools that tp2 belongs to. Example:
        /// master 5 holds parts 10 and 11 and tool 7 holds 11 and 12, so rows of tools 5 and 7 come
        /// back, part 12 included. A tool sharing several parts would yield each row several times,
        /// and DISTINCT collapses these. The AddOn and MeasurePoint filters apply to tp1's part
        /// only, so the shared part may itself be an add-on.
        /// </summary>
        protected override string GetQuery()
        {
            return 
$@"SELECT DISTINCT tp1.*, Parts.AddOn, Parts.MeasurePoint, Parts.Namegiving, Parts.Cutter FROM(((Parts INNER JOIN ToolParts AS tp1 ON tp1.PartID = Parts.ID) INNER JOIN ToolParts AS tp2 ON tp2.ToolNr = tp1.ToolNr) INNER JOIN ToolParts AS tp3 ON tp3.PartID = tp2.PartID) " +
$"WHERE Parts.AddOn = 0 AND Parts.MeasurePoint = 0 AND tp3.ToolNr = {masterToolNr} "+
$"ORDER BY tp1.ToolNr, tp1.Pos;";
        }

        /// <summary>
        /// Uses the same subset loading as ToolPartList. AddOn is copied from the row, which the
        /// WHERE clause limits to false, and the assigned PartData also carries MeasurePoint.
        /// </summary>
        protected override void LoadDataRow(DataRow dr, WTDataBound entity, bool strictMode = true)
        {
            entity.DBMeta = WTDataBound.GetDBMeta(typeof(ToolPartBase));
            base.LoadDataRow(dr, (ToolPartBase)entity, strictMode);
            ((ToolPart)entity).AddOn = dr.Field<bool>("AddOn");
            ((ToolPart)entity).Part = new PartData(null, dr.Field<int>("PartID")) { 
                NameGiving = dr.Field<bool>("Namegiving"), 
                Cutter = dr.Field<bool>("Cutter"), 
                MeasurePoint = dr.Field<bool>("MeasurePoint") 
            };
        }
    }
}
