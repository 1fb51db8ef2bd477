/*
 * ToolListTool maps a row of the ToolList table, keyed by Nr: the tool number, its position, T and
 * revolver slot within a tool list. ToolListToolExt adds cutting data, times and quantities, plus
 * read-only tool fields taken from the joined Tools table through its own select query. From the
 * operating time and either the entry's Time or the tool's life, it derives the share of tool life
 * one run needs. ToolListToolExtList loads every entry of one tool list.
 * ToolListToolExtByToolAndDuploNr loads the job tool-list entries for a given tool and duplo
 * number.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Data.Common;
using System.Globalization;
using GalviDex.Base;

namespace GalviDex.Platform.WTEntities
{
    /// <summary>
    /// The ChildRelation declares CustomData rows linked by ToolListNr, with DeleteChild set.
    /// </summary>
    [DBTable("ToolList", "ID", KeyName = "Nr"),
    ChildRelation("CustomData", "ToolListNr", false, DeleteChild = true)]

    public class ToolListTool : WTAutoNrEntity, ITempSettingBound
    {
        private int _ToolListNr;
        [DBFieldLong(Copyable = false)]
        public int ToolListNr
        {
            get { return this._ToolListNr; }
            set { this.SetField(ref this._ToolListNr, value); }
        }

        private int _ToolNr;
        [DBFieldInt(Copyable = false)]
        public int ToolNr
        {
            get { return this._ToolNr; }
            set { this.SetField(ref this._ToolNr, value); }
        }

        private int _T;
        [DBFieldInt(Copyable = false)]
        public int T
        {
            get { return this._T; }
            set { this.SetField(ref this._T, value); }
        }

        private int _Pos;
        [DBFieldInt(Copyable = false)]
        public int Pos
        {
            get { return this._Pos; }
            set { this.SetField(ref this._Pos, value); }
        }

        private int _Revolver;
        [DBFieldInt]
        public int Revolver
        {
            get { return this._Revolver; }
            set { this.SetField(ref this._Revolver, value); }
        }

        #region extended properties

        private Tool _limitedTool;

        /// <summary>
        /// Only ToolLife and Size are filled on the loaded tool, and the lookup uses the backing
        /// field _ToolNr.
        /// </summary>
        public Tool LimitedTool
        {
            get
            {
                return GetReferencedEntity(this._ToolNr, ref this._limitedTool,
                    tool => (Tool)tool.FillSomeData("ToolLife", "Size"));
            }
        }

        /// <summary>
        /// A public flag that nothing in this class sets or reads.
        /// </summary>
        public bool DuploFound = false;

        public ToolListTool() : base(null, 0L) { }

        public ToolListTool(WTDataProvider _wtdp = null, long _activeNr = 0L) : base(_wtdp, _activeNr) { }

        /// <summary>
        /// True only while a row with this Nr still holds this ToolNr, so it turns false once the
        /// row is deleted or points to another tool.
        /// </summary>
        public bool ToolExists => WTDP.ScalarExists(string.Format("SELECT TOP 1 Nr FROM ToolList WHERE Nr={0} AND ToolNr={1}", Nr, ToolNr));

        /// <summary>
        /// True when any JobDuplos row refers to this entry's Nr.
        /// </summary>
        public bool IsReferencedInJobs => WTDP.ScalarExists(string.Format("SELECT TOP 1 1 FROM JobDuplos WHERE ToolListTool={0}", Nr));

        #endregion

        public override string ToString()
        {
            return $"{base.ToString()}, ToolListNr='{ToolListNr}', ToolNr={ToolNr}, T={T}";
        }

        /// <summary>
        /// Returns a new Tool with only TNumber, Size and ToolLife filled.
        /// </summary>
        public static Tool GetOriginPartialTool(int toolNr)
        {
            var t = new Tool(null, toolNr);
            t.FillSomeData("TNumber", "Size", "ToolLife");
            return t;
        }

        /// <summary>
        /// The fixed setting key required by ITempSettingBound.
        /// </summary>
        public string SettingName()
        {
            return "ActiveToolListEntryNr";
        }
    }

    /// <summary>
    /// Loading goes through the nested descriptor, whose select joins Tools so that the read-only
    /// properties get filled.
    /// </summary>
    [DBMetaDescriptor(typeof(ToolListToolExt.ToolListToolExtMetaDescriptor))]
    
    public class ToolListToolExt : ToolListTool
    {
        /// <summary>
        /// The field is mapped as a short while the property is an int.
        /// ToolListToolExtByToolAndDuploNr compares S with a duplo number.
        /// </summary>
        private int _S;
        [DBFieldShort(Copyable = false)]
        public int S
        {
            get { return this._S; }
            set { this.SetField(ref this._S, value); }
        }
        
        private int _Speed;
        [DBFieldInt]
        public int Speed
        {
            get { return this._Speed; }
            set { this.SetField(ref this._Speed, value); }
        }

        private int? _D;
        [DBFieldInt]
        public int? D
        {
            get { return this._D; }
            set { this.SetField(ref this._D, value); }
        }

        private int? _H;
        [DBFieldInt]
        public int? H
        {
            get { return this._H; }
            set { this.SetField(ref this._H, value); }
        }

        private int? _D2;
        [DBFieldInt]
        public int? D2
        {
            get { return this._D2; }
            set { this.SetField(ref this._D2, value); }
        }

        private int? _H2;
        [DBFieldInt]
        public int? H2
        {
            get { return this._H2; }
            set { this.SetField(ref this._H2, value); }
        }

        private int? _D3;
        [DBFieldInt]
        public int? D3
        {
            get { return this._D3; }
            set { this.SetField(ref this._D3, value); }
        }

        private int? _H3;
        [DBFieldInt]
        public int? H3
        {
            get { return this._H3; }
            set { this.SetField(ref this._H3, value); }
        }

        private int? _Station;
        [DBFieldInt]
        public int? Station
        {
            get { return this._Station; }
            set { this.SetField(ref this._Station, value); }
        }

        private int? _Orientation;
        [DBFieldInt]
        public int? Orientation
        {
            get { return this._Orientation; }
            set { this.SetField(ref this._Orientation, value); }
        }

        private string _Rem;
        /// <summary>
        /// The brackets quote the column name in SQL, as they do for Time and Size.
        /// </summary>
        [DBFieldString(DBFieldName = "[Rem]")]
        public string Rem
        {
            get { return this._Rem; }
            set { this.SetField(ref this._Rem, value); }
        }

        private string _How;
        [DBFieldString]
        public string How
        {
            get { return this._How; }
            set { this.SetField(ref this._How, value); }
        }

        private TimeSpan _Time;
        [DBFieldTimeSpan(DBFieldName = "[Time]", DefaultValue = null)]
        public TimeSpan Time
        {
            get { return this._Time; }
            set { this.SetField(ref this._Time, value); }
        }

        /// <summary>
        /// Shown in the "s" format. Input that WTTimeSpanFormatter cannot parse is ignored and
        /// leaves Time unchanged.
        /// </summary>
        public string TimeString
        {
            get => Time.ToDisplayString("s");
            set
            {
                if (WTTimeSpanFormatter.TryParse(value, "s", out TimeSpan ts))
                    Time = ts;
            }
        }

        public float TimeSeconds => (float)Time.TotalSeconds;

        private float _Size;
        [DBFieldFloat(DBFieldName = "[Size]")]
        public float Size
        {
            get { return this._Size; }
            set { this.SetField(ref this._Size, value); }
        }

        private float _ToolQuantity;
        [DBFieldFloat]
        public float ToolQuantity
        {
            get { return this._ToolQuantity; }
            set { this.SetField(ref this._ToolQuantity, value); }
        }

        private TimeSpan _OperatingTime;
        [DBFieldTimeSpan(DefaultValue = null)]
        public TimeSpan OperatingTime
        {
            get { return this._OperatingTime; }
            set { this.SetField(ref this._OperatingTime, value); }
        }

        public string OperatingTimeString
        {
            // Same display and parse rules as TimeString, applied to OperatingTime.
            get => OperatingTime.ToDisplayString("s");
            set
            {
                if (WTTimeSpanFormatter.TryParse(value, "s", out TimeSpan ts))
                    OperatingTime = ts;
            }
        }

        public float OperatingTimeSeconds => (float)OperatingTime.TotalSeconds;

        /// <summary>
        /// OperatingTime divided by Time, or by the tool's ToolLife when Time is zero, or 0 when
        /// both are zero. With 30 s of operating time and a Time of 600 s, the result is 0.05.
        /// </summary>
        public float RequiredToolLife
        {
            get
            {
                float denominator;
                if (Time != TimeSpan.Zero)
                {
                    denominator = TimeSeconds;
                }
                else if (LimitedTool != null && LimitedTool.ToolLife != TimeSpan.Zero)
                {
                    denominator = (float)LimitedTool.ToolLife.TotalSeconds;
                }
                else return 0f;
                return OperatingTimeSeconds / denominator;
            }
        }

        /// <summary>
        /// P0 shows the fraction as a whole percentage in the current culture, so 0.05 becomes five
        /// percent.
        /// </summary>
        public string RequiredToolLifeString => RequiredToolLife.ToString("P0", CultureInfo.CurrentCulture);

        private float? _Feed;
        [DBFieldFloat]
        public float? Feed
        {
            get { return this._Feed; }
            set { this.SetField(ref this._Feed, value); }
        }

        /// <summary>
        /// A plain auto property with no change notification, filled from Tools.Drawing.
        /// </summary>
        [DBFieldBLOB(ReadOnly = true)]
        public byte[] Drawing { get; set; }


        private float _DMC;
        /// <summary>
        /// This and the other ReadOnly fields below come from the joined Tools columns of the
        /// select.
        /// </summary>
        [DBFieldFloat(ReadOnly = true)]
        public float DMC
        {
            get { return this._DMC; }
            set { this.SetField(ref this._DMC, value); }
        }


        private float _CLength;
        [DBFieldFloat(ReadOnly = true)]
        public float CLength
        {
            get { return this._CLength; }
            set { this.SetField(ref this._CLength, value); }
        }


        private float _CRadius;
        [DBFieldFloat(ReadOnly = true)]
        public float CRadius
        {
            get { return this._CRadius; }
            set { this.SetField(ref this._CRadius, value); }
        }


        private float _CMainArc;
        [DBFieldFloat(ReadOnly = true)]
        public float CMainArc
        {
            get { return this._CMainArc; }
            set { this.SetField(ref this._CMainArc, value); }
        }

        private string _Design;
        [DBFieldString(ReadOnly = true)]
        public string Design
        {
            get { return this._Design; }
            set { this.SetField(ref this._Design, value); }
        }

        private string _Descript;
        [DBFieldString(ReadOnly = true)]
        public string Descript
        {
            get { return this._Descript; }
            set { this.SetField(ref this._Descript, value); }
        }

        private string _Sort;
        [DBFieldString(ReadOnly = true)]
        public string Sort
        {
            get { return this._Sort; }
            set { this.SetField(ref this._Sort, value); }
        }

        public ToolListToolExt() { }

        public ToolListToolExt(WTDataProvider _wtdp = null, long _activeNr = 0L) : base(_wtdp, _activeNr)
        {
        }

        private class ToolListToolExtMetaDescriptor : WTDataBoundMetaDescriptor
        {
            public ToolListToolExtMetaDescriptor(WTDataProvider wtdp = null) : base(wtdp)
            {
            }

            protected override string GetSelectQuery()
            {
                // Tools.[Size] is aliased TSize, so ToolList.[Size] alone fills Size. @Nr is the
                // key of the entry to load.
                return @"SELECT ToolList.Nr AS Nr, ToolNr, ToolListNr, Pos, T, S, Revolver, Speed, ToolList.[Size], D, H, D2, H2, D3, H3, Station, ToolList.Orientation, 
    ToolList.Rem, How, Time, OperatingTime, Feed, ToolQuantity, Tools.[Size] AS TSize, Tools.Descript AS Descript, Tools.Design AS Design, 
    Tools.DMC AS DMC, Tools.Sort AS Sort, Tools.CLength AS CLength, Tools.CRadius AS CRadius, Tools.CMainArc AS CMainArc, Tools.Drawing AS Drawing 
FROM (ToolList INNER JOIN Tools ON ToolList.ToolNr = Tools.Nr) WHERE ToolList.Nr = @Nr";
            }
        }
    }

    public class ToolListToolExtList : EntitiesList<ToolListToolExt>
    {
        /// <summary>
        /// The same column list as the descriptor's select but with no WHERE, so list classes
        /// append their own filter.
        /// </summary>
        internal const string QueryBase = @"SELECT ToolList.Nr AS Nr, ToolNr, ToolListNr, Pos, T, S, Revolver, Speed, ToolList.[Size], D, H, D2, H2, D3, H3, Station, ToolList.Orientation, 
    ToolList.Rem, How, Time, OperatingTime, Feed, ToolQuantity, Tools.[Size] AS TSize, Tools.Descript AS Descript, Tools.Design AS Design, 
    Tools.DMC AS DMC, Tools.Sort AS Sort, Tools.CLength AS CLength, Tools.CRadius AS CRadius, Tools.CMainArc AS CMainArc, Tools.Drawing AS Drawing 
FROM (ToolList INNER JOIN Tools ON ToolList.ToolNr = Tools.Nr)";

        private readonly int toolListNr;

        public ToolListToolExtList(WTDataProvider wtdp = null, int _toolListNr = 0) : base(wtdp)
        {
            toolListNr = _toolListNr;
        }

        protected override string GetQuery()
        {
            // A list built without a number filters on ToolListNr 0. Rows are ordered by Pos, then
            // T.
            return QueryBase + $" WHERE ToolListNr = {toolListNr} ORDER BY Pos, T;";
        }
    }

    public class ToolListToolExtByToolAndDuploNr : ToolListToolExtList
    {
        private readonly int _duploNr;
        private readonly int _toolNr;

        /// <summary>
        /// Calls the base with no provider and tool list 0, which does not matter here, since
        /// GetQuery is overridden below.
        /// </summary>
        public ToolListToolExtByToolAndDuploNr(int toolNr, int duploNr) : base()
        {
            _duploNr = duploNr;
            _toolNr = toolNr;
        }

        protected override string GetQuery()
        {
            // The ToolLists join is added after the parenthesized FROM. The filter keeps entries
            // of lists flagged as job tool lists whose ToolNr matches and whose S equals the duplo
            // number.
            return QueryBase + $"{Environment.NewLine}" +
                    $"INNER JOIN ToolLists ON ToolLists.Nr = ToolList.ToolListNr " +
                    $"{Environment.NewLine}" +
                    $"{Environment.NewLine}" +
                    $"WHERE NOT (IsJobToolList = 0) AND ToolNr = {_toolNr} AND S = {_duploNr}";
        }
    }
}
