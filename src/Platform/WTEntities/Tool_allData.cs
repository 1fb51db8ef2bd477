/*
 * Keeps every stored column of one tool record as properties that read a private field and write
 * through SetField, and finds free tool numbers. The attributes on each property give its column
 * type and default, and sometimes a column name that differs from the property name. Two instance
 * methods run a part query for this tool's Nr through the instance's WTDP and return a fully
 * loaded Part_allData, or null when the query has no rows. The static number search works out an
 * inclusive range from a prefix and a digit count. It then either asks a caller-supplied delegate
 * or queries the Tools table, first for one past the highest number in use, then for the lowest
 * gap.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Common;
using System.Data;
using System.Drawing.Imaging;
using System.Linq;
using System.Xml.XPath;
using System.Globalization;
using GalviDex.Base;

namespace GalviDex.Platform.WTEntities
{
    /// <summary>
    /// Every setter passes its backing field, the new value and its own property name as a string
    /// literal to SetField. Renaming a property therefore also means changing that literal.
    /// Properties with no DBField attribute, such as StockState and WarningThresholdString, are
    /// computed views over stored properties and have no column of their own.
    /// </summary>
    public class Tool_allData : Tool, GalviDex.Base.ITimestamp
    {
        #region Constructors
        /// <summary>
        /// With no base call written, Tool's parameterless constructor runs, so no provider or
        /// record number is set here. The other constructor's parameters are all optional, but a
        /// call with no arguments still binds to this one, because C# prefers the overload that
        /// needs no default values.
        /// </summary>
        public Tool_allData()
        {
            // This assignment goes through the enum view, which writes the short into
            // StockStateAsShort. Because it runs after the base constructor, a new object starts
            // Disassembled in memory whatever the attribute default on StockStateAsShort says.
            StockState = StockStates.Disassembled;
        }
    
        /// <summary>
        /// The provider and record number go to Tool. WTDP and Nr are not declared in this class,
        /// and GetPartNG and GetPartCut read both of them from the inherited members.
        /// </summary>
        public Tool_allData(WTDataProvider wtdp = null, long activeNr = 0) :
            base(wtdp, activeNr)
        {
            // Set after base(...) has finished, so both constructors leave a new tool in the same
            // stock state.
            StockState = StockStates.Disassembled;
        }
        #endregion

        #region Properties
        /// <summary>
        /// The drawing is held as raw bytes for a BLOB column and is null when there is none. The
        /// getter returns the stored array itself, so changing its elements in place does not go
        /// through SetField; only assigning a new array does.
        /// </summary>
        private byte[] _Drawing;
        
        [DBFieldBLOB(DefaultValue = null)]
        public virtual byte[] Drawing
        {
            get
            {
                return _Drawing;
            }
            set
            {
                SetField(ref _Drawing, value, "Drawing");
            }
        }
        private bool _DModified;
        
        [DBFieldBool]
        public bool DModified
        {
            get
            {
                return _DModified;
            }
            set
            {
                SetField(ref _DModified, value, "DModified");
            }
        }
        /// <summary>
        /// MDate, MUser, GDate and GUser are the only properties in this class marked Copyable =
        /// false. All four are nullable or reference typed and default to null.
        /// </summary>
        private DateTime? _MDate;
        
        [DBFieldDateTime(DefaultValue = null, Copyable=false)]
        public virtual DateTime? MDate
        {
            get
            {
                return _MDate;
            }
            set
            {
                SetField(ref _MDate, value, "MDate");
            }
        }
        /// <summary>
        /// The backing field name breaks the underscore pattern, but SetField still receives
        /// "MUser". The column behind it is MSign, not MUser, so any SQL written against the table
        /// must use MSign.
        /// </summary>
        private string mUser;

        [DBFieldString(DefaultValue = null, DBFieldName = "MSign", Copyable = false)]
        public string MUser
        {
            get
            {
                return mUser;
            }
            set
            {
                SetField(ref mUser, value, "MUser");
            }
        }
        private DateTime? _GDate;
        
        [DBFieldDateTime(DefaultValue = null, Copyable = false)]
        public DateTime? GDate
        {
            get
            {
                return _GDate;
            }
            set
            {
                SetField(ref _GDate, value, "GDate");
            }
        }
        /// <summary>
        /// Like MUser, this property is stored under a different column name, GSign, through
        /// DBFieldName.
        /// </summary>
        private string _GUser;
        
        [DBFieldString(DefaultValue = null, DBFieldName = "GSign", Copyable=false)]
        public string GUser
        {
            get
            {
                return _GUser;
            }
            set
            {
                SetField(ref _GUser, value, "GUser");
            }
        }
        /// <summary>
        /// Nullable int columns with a null default, here and in ClassNr, keep "not set" apart from
        /// 0, which a plain int could not do.
        /// </summary>
        private int? _MachineNr;
        
        [DBFieldInt(DefaultValue = null)]
        public int? MachineNr
        {
            get
            {
                return _MachineNr;
            }
            set
            {
                SetField(ref _MachineNr, value, "MachineNr");
            }
        }
        private string _KeyWord;
        
        [DBFieldString(DefaultValue = null)]
        public string KeyWord
        {
            get
            {
                return _KeyWord;
            }
            set
            {
                SetField(ref _KeyWord, value, "KeyWord");
            }
        }
        private bool _Coolent;
        
        [DBFieldBool]
        public bool Coolent
        {
            get
            {
                return _Coolent;
            }
            set
            {
                SetField(ref _Coolent, value, "Coolent");
            }
        }
        private bool _CenterCut;
        
        [DBFieldBool]
        public bool CenterCut
        {
            get
            {
                return _CenterCut;
            }
            set
            {
                SetField(ref _CenterCut, value, "CenterCut");
            }
        }
        /// <summary>
        /// Sense and StockStateAsShort are the only short columns here that declare a default,
        /// (short)1; Orientation declares none.
        /// </summary>
        private short _Sense;
        
        [DBFieldShort(DefaultValue = (short)1)]
        public short Sense
        {
            get
            {
                return _Sense;
            }
            set
            {
                SetField(ref _Sense, value, "Sense");
            }
        }
        /// <summary>
        /// From Width onward most numeric columns are plain float with no declared default. An
        /// unset value is therefore 0 in memory rather than null, unlike the nullable float block
        /// that starts at FMax.
        /// </summary>
        private float _Width;
        
        [DBFieldFloat]
        public float Width
        {
            get
            {
                return _Width;
            }
            set
            {
                SetField(ref _Width, value, "Width");
            }
        }
        private float _Length;
        
        [DBFieldFloat]
        public float Length
        {
            get
            {
                return _Length;
            }
            set
            {
                SetField(ref _Length, value, "Length");
            }
        }
        private float _CArc;
        
        [DBFieldFloat]
        public float CArc
        {
            get
            {
                return _CArc;
            }
            set
            {
                SetField(ref _CArc, value, "CArc");
            }
        }
        private float _CMainArc;
        
        [DBFieldFloat]
        public float CMainArc
        {
            get
            {
                return _CMainArc;
            }
            set
            {
                SetField(ref _CMainArc, value, "CMainArc");
            }
        }
        private float _CArcLMain;
        
        [DBFieldFloat]
        public float CArcLMain
        {
            get
            {
                return _CArcLMain;
            }
            set
            {
                SetField(ref _CArcLMain, value, "CArcLMain");
            }
        }
        private float _CFreeArc;
        
        [DBFieldFloat]
        public float CFreeArc
        {
            get
            {
                return _CFreeArc;
            }
            set
            {
                SetField(ref _CFreeArc, value, "CFreeArc");
            }
        }
        private float _DMMin;
        
        [DBFieldFloat]
        public float DMMin
        {
            get
            {
                return _DMMin;
            }
            set
            {
                SetField(ref _DMMin, value, "DMMin");
            }
        }
        private float _Da;
        
        [DBFieldFloat]
        public float Da
        {
            get
            {
                return _Da;
            }
            set
            {
                SetField(ref _Da, value, "Da");
            }
        }
        private float _Ds;
        
        [DBFieldFloat]
        public float Ds
        {
            get
            {
                return _Ds;
            }
            set
            {
                SetField(ref _Ds, value, "Ds");
            }
        }
        private float _Dp;
        
        [DBFieldFloat]
        public float Dp
        {
            get
            {
                return _Dp;
            }
            set
            {
                SetField(ref _Dp, value, "Dp");
            }
        }
        private float _La;
        
        [DBFieldFloat]
        public float La
        {
            get
            {
                return _La;
            }
            set
            {
                SetField(ref _La, value, "La");
            }
        }
        private float _g;
        
        [DBFieldFloat]
        public float g
        {
            get
            {
                return _g;
            }
            set
            {
                SetField(ref _g, value, "g");
            }
        }
        private float _p;
        
        [DBFieldFloat]
        public float p
        {
            get
            {
                return _p;
            }
            set
            {
                SetField(ref _p, value, "p");
            }
        }
        private float _Xc;
        
        [DBFieldFloat]
        public float Xc
        {
            get
            {
                return _Xc;
            }
            set
            {
                SetField(ref _Xc, value, "Xc");
            }
        }
        private float _v2;
        
        [DBFieldFloat]
        public float v2
        {
            get
            {
                return _v2;
            }
            set
            {
                SetField(ref _v2, value, "v2");
            }
        }
        private float _v3;
        
        [DBFieldFloat]
        public float v3
        {
            get
            {
                return _v3;
            }
            set
            {
                SetField(ref _v3, value, "v3");
            }
        }
        private string _Rem;
        
        [DBFieldString(DefaultValue = null)]
        public string Rem
        {
            get
            {
                return _Rem;
            }
            set
            {
                SetField(ref _Rem, value, "Rem");
            }
        }
        private int? _ClassNr;
        
        [DBFieldInt(DefaultValue = null)]
        public int? ClassNr
        {
            get
            {
                return _ClassNr;
            }
            set
            {
                SetField(ref _ClassNr, value, "ClassNr");
            }
        }
        private float _Weight;
        
        [DBFieldFloat]
        public float Weight
        {
            get
            {
                return _Weight;
            }
            set
            {
                SetField(ref _Weight, value, "Weight");
            }
        }
        private float _Price;
        
        [DBFieldFloat]
        public float Price
        {
            get
            {
                return _Price;
            }
            set
            {
                SetField(ref _Price, value, "Price");
            }
        }
        /// <summary>
        /// This raw short is what is actually persisted. Its column is named StockState through
        /// DBFieldName, so the enum property of that name below is not itself a column.
        /// </summary>
        private short _StockStateAsShort;
        
        [DBFieldShort(DBFieldName = "StockState", DefaultValue = (short)1)]
        public short StockStateAsShort
        {
            get
            {
                return _StockStateAsShort;
            }
            set
            {
                SetField(ref _StockStateAsShort, value, "StockStateAsShort");
            }
        }

        /// <summary>
        /// Both directions are plain casts with no range check. A stored short that matches no
        /// StockStates member comes back as that number cast to the enum, and any enum value is
        /// written as its short. Because the setter routes through StockStateAsShort, SetField sees
        /// the change under the name "StockStateAsShort", not "StockState".
        /// </summary>
        public StockStates StockState
        {
            get { return (StockStates) StockStateAsShort; }
            set { StockStateAsShort = (short) value; }
        }

        /// <summary>
        /// Locked is one of six bool columns in this class: DModified, Coolent, CenterCut, Locked,
        /// Preferred and Virtual.
        /// </summary>
        private bool _Locked;
        
        [DBFieldBool]
        public bool Locked
        {
            get
            {
                return _Locked;
            }
            set
            {
                SetField(ref _Locked, value, "Locked");
            }
        }
        /// <summary>
        /// Of the six bool columns here, this is the only one whose declared default is true; the
        /// others declare none.
        /// </summary>
        private bool _Preferred;
        
        [DBFieldBool(DefaultValue = true)]
        public bool Preferred
        {
            get
            {
                return _Preferred;
            }
            set
            {
                SetField(ref _Preferred, value, "Preferred");
            }
        }
        private string _UserID;
        
        [DBFieldString(DefaultValue = null)]
        public string UserID
        {
            get
            {
                return _UserID;
            }
            set
            {
                SetField(ref _UserID, value, "UserID");
            }
        }
        /// <summary>
        /// OldName and ReplacedBy are free text columns with a null default. Nothing in this class
        /// reads them or checks that they name an existing tool.
        /// </summary>
        private string _OldName;
        
        [DBFieldString(DefaultValue = null)]
        public string OldName
        {
            get
            {
                return _OldName;
            }
            set
            {
                SetField(ref _OldName, value, "OldName");
            }
        }
        private string _ReplacedBy;
        
        [DBFieldString(DefaultValue = null)]
        public string ReplacedBy
        {
            get
            {
                return _ReplacedBy;
            }
            set
            {
                SetField(ref _ReplacedBy, value, "ReplacedBy");
            }
        }
        /// <summary>
        /// The X and Z float columns from here through X3 are stored independently. No code in this
        /// class derives one from another or compares them with the X1Min/X1Max and Z1Min/Z1Max
        /// columns further down.
        /// </summary>
        private float _X1;
        
        [DBFieldFloat]
        public float X1
        {
            get
            {
                return _X1;
            }
            set
            {
                SetField(ref _X1, value, "X1");
            }
        }
        private float _Z1;
        
        [DBFieldFloat]
        public float Z1
        {
            get
            {
                return _Z1;
            }
            set
            {
                SetField(ref _Z1, value, "Z1");
            }
        }
        private float _Z1a;
        
        [DBFieldFloat]
        public float Z1a
        {
            get
            {
                return _Z1a;
            }
            set
            {
                SetField(ref _Z1a, value, "Z1a");
            }
        }
        private float _X1a;
        
        [DBFieldFloat]
        public float X1a
        {
            get
            {
                return _X1a;
            }
            set
            {
                SetField(ref _X1a, value, "X1a");
            }
        }
        private float _Z2;
        
        [DBFieldFloat]
        public float Z2
        {
            get
            {
                return _Z2;
            }
            set
            {
                SetField(ref _Z2, value, "Z2");
            }
        }
        private float _X2;
        
        [DBFieldFloat]
        public float X2
        {
            get
            {
                return _X2;
            }
            set
            {
                SetField(ref _X2, value, "X2");
            }
        }
        private float _Z2a;
        
        [DBFieldFloat]
        public float Z2a
        {
            get
            {
                return _Z2a;
            }
            set
            {
                SetField(ref _Z2a, value, "Z2a");
            }
        }
        private float _X2a;
        
        [DBFieldFloat]
        public float X2a
        {
            get
            {
                return _X2a;
            }
            set
            {
                SetField(ref _X2a, value, "X2a");
            }
        }
        private float _Z3;
        
        [DBFieldFloat]
        public float Z3
        {
            get
            {
                return _Z3;
            }
            set
            {
                SetField(ref _Z3, value, "Z3");
            }
        }
        private float _X3;
        
        [DBFieldFloat]
        public float X3
        {
            get
            {
                return _X3;
            }
            set
            {
                SetField(ref _X3, value, "X3");
            }
        }
        private short _Orientation;
        
        [DBFieldShort]
        public short Orientation
        {
            get
            {
                return _Orientation;
            }
            set
            {
                SetField(ref _Orientation, value, "Orientation");
            }
        }
        /// <summary>
        /// RColl and LColl are plain floats like the coordinate columns, so an unset value reads as
        /// 0.
        /// </summary>
        private float _RColl;
        
        [DBFieldFloat]
        public float RColl
        {
            get
            {
                return _RColl;
            }
            set
            {
                SetField(ref _RColl, value, "RColl");
            }
        }
        private float _LColl;
        
        [DBFieldFloat]
        public float LColl
        {
            get
            {
                return _LColl;
            }
            set
            {
                SetField(ref _LColl, value, "LColl");
            }
        }
        /// <summary>
        /// C1 through C15 are fifteen separate string columns, each defaulting to null. Nothing in
        /// this class reads or combines them.
        /// </summary>
        private string _C1;
        
        [DBFieldString(DefaultValue = null)]
        public string C1
        {
            get
            {
                return _C1;
            }
            set
            {
                SetField(ref _C1, value, "C1");
            }
        }
        private string _C2;
        
        [DBFieldString(DefaultValue = null)]
        public string C2
        {
            get
            {
                return _C2;
            }
            set
            {
                SetField(ref _C2, value, "C2");
            }
        }
        private string _C3;
        
        [DBFieldString(DefaultValue = null)]
        public string C3
        {
            get
            {
                return _C3;
            }
            set
            {
                SetField(ref _C3, value, "C3");
            }
        }
        private string _C4;
        
        [DBFieldString(DefaultValue = null)]
        public string C4
        {
            get
            {
                return _C4;
            }
            set
            {
                SetField(ref _C4, value, "C4");
            }
        }
        private string _C5;
        
        [DBFieldString(DefaultValue = null)]
        public string C5
        {
            get
            {
                return _C5;
            }
            set
            {
                SetField(ref _C5, value, "C5");
            }
        }
        private string _C6;
        
        [DBFieldString(DefaultValue = null)]
        public string C6
        {
            get
            {
                return _C6;
            }
            set
            {
                SetField(ref _C6, value, "C6");
            }
        }
        private string _C7;
        
        [DBFieldString(DefaultValue = null)]
        public string C7
        {
            get
            {
                return _C7;
            }
            set
            {
                SetField(ref _C7, value, "C7");
            }
        }
        private string _C8;
        
        [DBFieldString(DefaultValue = null)]
        public string C8
        {
            get
            {
                return _C8;
            }
            set
            {
                SetField(ref _C8, value, "C8");
            }
        }
        private string _C9;
        
        [DBFieldString(DefaultValue = null)]
        public string C9
        {
            get
            {
                return _C9;
            }
            set
            {
                SetField(ref _C9, value, "C9");
            }
        }
        private string _C10;
        
        [DBFieldString(DefaultValue = null)]
        public string C10
        {
            get
            {
                return _C10;
            }
            set
            {
                SetField(ref _C10, value, "C10");
            }
        }
        private string _C11;
        
        [DBFieldString(DefaultValue = null)]
        public string C11
        {
            get
            {
                return _C11;
            }
            set
            {
                SetField(ref _C11, value, "C11");
            }
        }
        private string _C12;
        
        [DBFieldString(DefaultValue = null)]
        public string C12
        {
            get
            {
                return _C12;
            }
            set
            {
                SetField(ref _C12, value, "C12");
            }
        }
        private string _C13;
        
        [DBFieldString(DefaultValue = null)]
        public string C13
        {
            get
            {
                return _C13;
            }
            set
            {
                SetField(ref _C13, value, "C13");
            }
        }
        private string _C14;
        
        [DBFieldString(DefaultValue = null)]
        public string C14
        {
            get
            {
                return _C14;
            }
            set
            {
                SetField(ref _C14, value, "C14");
            }
        }
        private string _C15;
        
        [DBFieldString(DefaultValue = null)]
        public string C15
        {
            get
            {
                return _C15;
            }
            set
            {
                SetField(ref _C15, value, "C15");
            }
        }
        /// <summary>
        /// ToolInfoLink and ToolInfoLink1, ToolInfoLink2 and ToolInfoLink3 further down are four
        /// independent columns. Writing one does not change the others.
        /// </summary>
        private string _ToolInfoLink;
        
        [DBFieldString(DefaultValue = null)]
        public string ToolInfoLink
        {
            get
            {
                return _ToolInfoLink;
            }
            set
            {
                SetField(ref _ToolInfoLink, value, "ToolInfoLink");
            }
        }
        /// <summary>
        /// The threshold is stored as a plain float. WarningThresholdString below is the text view
        /// over it and is not persisted itself.
        /// </summary>
        private float _WarningThreshold;
        
        [DBFieldFloat]
        public float WarningThreshold
        {
            get
            {
                return _WarningThreshold;
            }
            set
            {
                SetField(ref _WarningThreshold, value, "WarningThreshold");
            }
        }

        /// <summary>
        /// There is no DBField attribute here, so this is not a column. Both accessors work on
        /// WarningThreshold, and the change is reported under that property's name.
        /// </summary>
        public string WarningThresholdString
        {
            // The "P0" format multiplies by 100 and rounds to a whole percent in the current
            // culture's percent pattern. For example, 0.257 is shown as "26%" under en-US. The
            // text holds only the rounded figure, so the extra precision is not in it.
            get { return WarningThreshold.ToString("P0", CultureInfo.CurrentCulture); }
            set
            {
                // When WTPercentValueFormatter.TryParse reports failure, the setter does nothing.
                // WarningThreshold keeps its previous value and no exception is raised.
                if (WTPercentValueFormatter.TryParse(value, out float warningThreshold))
                    WarningThreshold = warningThreshold;
            }
        }
        /// <summary>
        /// From FMax through AngleB every column is a nullable float with a null default. An absent
        /// value stays null instead of turning into 0.
        /// </summary>
        private float? _FMax;
        
        [DBFieldFloat(DefaultValue = null)]
        public float? FMax
        {
            get
            {
                return _FMax;
            }
            set
            {
                SetField(ref _FMax, value, "FMax");
            }
        }
        private float? _SiemensType;
        
        [DBFieldFloat(DefaultValue = null)]
        public float? SiemensType
        {
            get
            {
                return _SiemensType;
            }
            set
            {
                SetField(ref _SiemensType, value, "SiemensType");
            }
        }
        private float? _SType;
        
        [DBFieldFloat(DefaultValue = null)]
        public float? SType
        {
            get
            {
                return _SType;
            }
            set
            {
                SetField(ref _SType, value, "SType");
            }
        }
        private float? _WK;
        
        [DBFieldFloat(DefaultValue = null)]
        public float? WK
        {
            get
            {
                return _WK;
            }
            set
            {
                SetField(ref _WK, value, "WK");
            }
        }
        /// <summary>
        /// The Min/Max pairs for X1, Z1 and R1 are separate columns. Setting one bound never
        /// adjusts the other, and R1 and R1Measured are not checked against them here.
        /// </summary>
        private float? _X1Min;
        
        [DBFieldFloat(DefaultValue = null)]
        public float? X1Min
        {
            get
            {
                return _X1Min;
            }
            set
            {
                SetField(ref _X1Min, value, "X1Min");
            }
        }
        private float? _X1Max;
        
        [DBFieldFloat(DefaultValue = null)]
        public float? X1Max
        {
            get
            {
                return _X1Max;
            }
            set
            {
                SetField(ref _X1Max, value, "X1Max");
            }
        }
        private float? _Z1Min;
        
        [DBFieldFloat(DefaultValue = null)]
        public float? Z1Min
        {
            get
            {
                return _Z1Min;
            }
            set
            {
                SetField(ref _Z1Min, value, "Z1Min");
            }
        }
        private float? _Z1Max;
        
        [DBFieldFloat(DefaultValue = null)]
        public float? Z1Max
        {
            get
            {
                return _Z1Max;
            }
            set
            {
                SetField(ref _Z1Max, value, "Z1Max");
            }
        }
        private float? _R1Min;
        
        [DBFieldFloat(DefaultValue = null)]
        public float? R1Min
        {
            get
            {
                return _R1Min;
            }
            set
            {
                SetField(ref _R1Min, value, "R1Min");
            }
        }
        private float? _R1Max;
        
        [DBFieldFloat(DefaultValue = null)]
        public float? R1Max
        {
            get
            {
                return _R1Max;
            }
            set
            {
                SetField(ref _R1Max, value, "R1Max");
            }
        }
        private float? _R1;
        
        [DBFieldFloat(DefaultValue = null)]
        public float? R1
        {
            get
            {
                return _R1;
            }
            set
            {
                SetField(ref _R1, value, "R1");
            }
        }
        private float? _R1Measured;
        
        [DBFieldFloat(DefaultValue = null)]
        public float? R1Measured
        {
            get
            {
                return _R1Measured;
            }
            set
            {
                SetField(ref _R1Measured, value, "R1Measured");
            }
        }
        private float? _Z0;
        
        [DBFieldFloat(DefaultValue = null)]
        public float? Z0
        {
            get
            {
                return _Z0;
            }
            set
            {
                SetField(ref _Z0, value, "Z0");
            }
        }
        private float? _AngleA;
        
        [DBFieldFloat(DefaultValue = null)]
        public float? AngleA
        {
            get
            {
                return _AngleA;
            }
            set
            {
                SetField(ref _AngleA, value, "AngleA");
            }
        }
        private float? _AngleB;
        
        [DBFieldFloat(DefaultValue = null)]
        public float? AngleB
        {
            get
            {
                return _AngleB;
            }
            set
            {
                SetField(ref _AngleB, value, "AngleB");
            }
        }
        /// <summary>
        /// AWV, Focus, Measure, Range, Form, Prog and Absolute repeat as three groups of seven
        /// string columns with the suffixes 1, 2 and 3. A change to one group's layout has to be
        /// mirrored in the other two.
        /// </summary>
        private string _AWV1;
        
        [DBFieldString(DefaultValue = null)]
        public string AWV1
        {
            get
            {
                return _AWV1;
            }
            set
            {
                SetField(ref _AWV1, value, "AWV1");
            }
        }
        private string _Focus1;
        
        [DBFieldString(DefaultValue = null)]
        public string Focus1
        {
            get
            {
                return _Focus1;
            }
            set
            {
                SetField(ref _Focus1, value, "Focus1");
            }
        }
        private string _Measure1;
        
        [DBFieldString(DefaultValue = null)]
        public string Measure1
        {
            get
            {
                return _Measure1;
            }
            set
            {
                SetField(ref _Measure1, value, "Measure1");
            }
        }
        private string _Range1;
        
        [DBFieldString(DefaultValue = null)]
        public string Range1
        {
            get
            {
                return _Range1;
            }
            set
            {
                SetField(ref _Range1, value, "Range1");
            }
        }
        private string _Form1;
        
        [DBFieldString(DefaultValue = null)]
        public string Form1
        {
            get
            {
                return _Form1;
            }
            set
            {
                SetField(ref _Form1, value, "Form1");
            }
        }
        private string _Prog1;
        
        [DBFieldString(DefaultValue = null)]
        public string Prog1
        {
            get
            {
                return _Prog1;
            }
            set
            {
                SetField(ref _Prog1, value, "Prog1");
            }
        }
        private string _Absolute1;
        
        [DBFieldString(DefaultValue = null)]
        public string Absolute1
        {
            get
            {
                return _Absolute1;
            }
            set
            {
                SetField(ref _Absolute1, value, "Absolute1");
            }
        }
        private string _AWV2;
        
        [DBFieldString(DefaultValue = null)]
        public string AWV2
        {
            get
            {
                return _AWV2;
            }
            set
            {
                SetField(ref _AWV2, value, "AWV2");
            }
        }
        private string _Focus2;
        
        [DBFieldString(DefaultValue = null)]
        public string Focus2
        {
            get
            {
                return _Focus2;
            }
            set
            {
                SetField(ref _Focus2, value, "Focus2");
            }
        }
        private string _Measure2;
        
        [DBFieldString(DefaultValue = null)]
        public string Measure2
        {
            get
            {
                return _Measure2;
            }
            set
            {
                SetField(ref _Measure2, value, "Measure2");
            }
        }
        private string _Range2;
        
        [DBFieldString(DefaultValue = null)]
        public string Range2
        {
            get
            {
                return _Range2;
            }
            set
            {
                SetField(ref _Range2, value, "Range2");
            }
        }
        private string _Form2;
        
        [DBFieldString(DefaultValue = null)]
        public string Form2
        {
            get
            {
                return _Form2;
            }
            set
            {
                SetField(ref _Form2, value, "Form2");
            }
        }
        private string _Prog2;
        
        [DBFieldString(DefaultValue = null)]
        public string Prog2
        {
            get
            {
                return _Prog2;
            }
            set
            {
                SetField(ref _Prog2, value, "Prog2");
            }
        }
        private string _Absolute2;
        
        [DBFieldString(DefaultValue = null)]
        public string Absolute2
        {
            get
            {
                return _Absolute2;
            }
            set
            {
                SetField(ref _Absolute2, value, "Absolute2");
            }
        }
        private string _AWV3;
        
        [DBFieldString(DefaultValue = null)]
        public string AWV3
        {
            get
            {
                return _AWV3;
            }
            set
            {
                SetField(ref _AWV3, value, "AWV3");
            }
        }
        private string _Focus3;
        
        [DBFieldString(DefaultValue = null)]
        public string Focus3
        {
            get
            {
                return _Focus3;
            }
            set
            {
                SetField(ref _Focus3, value, "Focus3");
            }
        }
        private string _Measure3;
        
        [DBFieldString(DefaultValue = null)]
        public string Measure3
        {
            get
            {
                return _Measure3;
            }
            set
            {
                SetField(ref _Measure3, value, "Measure3");
            }
        }
        private string _Range3;
        
        [DBFieldString(DefaultValue = null)]
        public string Range3
        {
            get
            {
                return _Range3;
            }
            set
            {
                SetField(ref _Range3, value, "Range3");
            }
        }
        private string _Form3;
        
        [DBFieldString(DefaultValue = null)]
        public string Form3
        {
            get
            {
                return _Form3;
            }
            set
            {
                SetField(ref _Form3, value, "Form3");
            }
        }
        private string _Prog3;
        
        [DBFieldString(DefaultValue = null)]
        public string Prog3
        {
            get
            {
                return _Prog3;
            }
            set
            {
                SetField(ref _Prog3, value, "Prog3");
            }
        }
        private string _Absolute3;
        
        [DBFieldString(DefaultValue = null)]
        public string Absolute3
        {
            get
            {
                return _Absolute3;
            }
            set
            {
                SetField(ref _Absolute3, value, "Absolute3");
            }
        }
        /// <summary>
        /// The number of measure points is held as text, so any numeric meaning is left to whoever
        /// reads it.
        /// </summary>
        private string _NumberMeasurePoints;
        
        [DBFieldString(DefaultValue = null)]
        public string NumberMeasurePoints
        {
            get
            {
                return _NumberMeasurePoints;
            }
            set
            {
                SetField(ref _NumberMeasurePoints, value, "NumberMeasurePoints");
            }
        }
        private string _SpecialAdapter;
        
        [DBFieldString(DefaultValue = null)]
        public string SpecialAdapter
        {
            get
            {
                return _SpecialAdapter;
            }
            set
            {
                SetField(ref _SpecialAdapter, value, "SpecialAdapter");
            }
        }
        private bool _Virtual;
        
        [DBFieldBool]
        public bool Virtual
        {
            get
            {
                return _Virtual;
            }
            set
            {
                SetField(ref _Virtual, value, "Virtual");
            }
        }
        /// <summary>
        /// This is a separate column from ToolInfoLink, as are ToolInfoLink2 and ToolInfoLink3
        /// below.
        /// </summary>
        private string _ToolInfoLink1;

        [DBFieldString(DefaultValue = null)]
        public string ToolInfoLink1
        {
            get
            {
                return _ToolInfoLink1;
            }
            set
            {
                SetField(ref _ToolInfoLink1, value, "ToolInfoLink1");
            }
        }

        private string _ToolInfoLink2;

        [DBFieldString(DefaultValue = null)]
        public string ToolInfoLink2
        {
            get
            {
                return _ToolInfoLink2;
            }
            set
            {
                SetField(ref _ToolInfoLink2, value, "ToolInfoLink2");
            }
        }

        private string _ToolInfoLink3;

        [DBFieldString(DefaultValue = null)]
        public string ToolInfoLink3
        {
            get
            {
                return _ToolInfoLink3;
            }
            set
            {
                SetField(ref _ToolInfoLink3, value, "ToolInfoLink3");
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// leftMost picks "ASC"; the default picks "DESC". The direction is passed as text, with
        /// this tool's Nr, to S_ToolParts. The query text comes from the static
        /// WTDataProvider.WTDP, but it runs through this object's own WTDP, so the tool must have
        /// been built with a provider for this call to reach a database.
        /// </summary>
        public Part_allData GetPartNG(bool leftMost = false)
        {
            var sortDirection = leftMost ? "ASC" : "DESC";
            // The using block disposes the DataTable on every exit, including the early null
            // return. The Part_allData is built and filled before disposal, so it does not depend
            // on the table afterwards.
            using (DataTable dtPartId = WTDP.FillDataTable(WTDataProvider.WTDP.GetQuery.S_ToolParts(Nr, sortDirection)))
            {
                // An empty result means no part is linked to this tool, and the caller gets null
                // rather than an empty part.
                if (dtPartId.Rows.Count == 0)
                    return null;
                    
                // The id is read from the "PartId" column through FValue<int>. The constructor
                // only receives the provider and that id, so FillData has to run before return for
                // the part's fields to be loaded.
                var part = new Part_allData(WTDP, dtPartId.FValue<int>("PartId"));
                part.FillData();
                return part;
            }
        }

        /// <summary>
        /// GetPartCut follows the same flow as GetPartNG: query, null on no rows, then build and
        /// fill. It uses S_ToolPartsDesc, which takes only the tool number and has no direction
        /// argument.
        /// </summary>
        public Part_allData GetPartCut()
        {
            using (DataTable dtPartId = WTDP.FillDataTable(WTDataProvider.WTDP.GetQuery.S_ToolPartsDesc(Nr)))
            {
                if (dtPartId.Rows.Count == 0)
                    return null;
                    
                var part = new Part_allData(WTDP, dtPartId.FValue<int>("PartId"));
                part.FillData();
                return part;
            }
        }

        #endregion


        #region static Methods


        /// <summary>
        /// Returns true with a number inside the computed range, or false. The order of attempts
        /// is: the delegate if one is given, otherwise one past the highest used number, and only
        /// then the lowest gap. For example, in the range 7000..7999 with only 7500 used, the
        /// result is 7501, not 7000.
        /// </summary>
        public static bool TryGetNewToolNr(int? toolsNrPrefix, short tDigits, out int newToolNr, TryGetNewNrDelegate tryGetNewNrDelegate = null)
        {
            // newToolNr is cleared first so that a rejected template returns false with 0 rather
            // than an unassigned out value.
            newToolNr = 0;
            // tDigits is passed by ref, so the template check may change it. Both range bounds
            // below use the value as it stands after this call, not the caller's original.
            if (!Machine.IsToolNrTemplateValid(toolsNrPrefix, ref tDigits))
                return false;
            
            // calculate min and max tool number from given prefix and tool number digits
            var toolsNrPrefixValue = toolsNrPrefix ?? 0;
            int startToolNr;
            // A null prefix counts as 0. Without a prefix, the range starts at the smallest number
            // with tDigits digits, so shorter numbers are never handed out. With prefix 7 and
            // tDigits 3, start is 7 * 1000 = 7000 and end is 8 * 1000 - 1 = 7999. Both bounds are
            // inclusive.
            if (toolsNrPrefixValue == 0)
                // e.g. tDigits = 5 -> 10000
                startToolNr = (int) Math.Pow(10, tDigits - 1); 
            else
                // e.g. prefix = 1000, tDigits = 5 -> 100000000
                startToolNr = toolsNrPrefixValue * (int) Math.Pow(10, tDigits); 
            // e.g. prefix = 1000, tDigits = 5 -> 100099999
            var endToolNr = (toolsNrPrefixValue + 1) * (int) Math.Pow(10, tDigits) - 1; 
            
            // A supplied delegate replaces both database lookups completely. Its answer is kept
            // only if it returned true and the number lies within start..end. For example,
            // returning 8000 for the range 7000..7999 yields false, and newToolNr still holds
            // 8000.
            if (tryGetNewNrDelegate != null)
            {
                var result = tryGetNewNrDelegate.Invoke(startToolNr, endToolNr, out newToolNr);
                return result && newToolNr >= startToolNr && newToolNr <= endToolNr;
            }

            // The last-number path takes the highest number in use plus one: for the range
            // 10000..99999 with highest 10457, the result is 10458. Numbers freed below that
            // maximum are not reused on this path. When the highest equals endToolNr, or the
            // scalar lookup fails, control moves on to the gap search.
            if (TryGetLastToolNr(startToolNr, endToolNr, out var lastUsedToolNr) && lastUsedToolNr < endToolNr)
            {
                newToolNr = lastUsedToolNr + 1;
                return true;
            }
            // The gap search writes its result straight into newToolNr.
            if (TryGetFirstAvailableToolNr(startToolNr, endToolNr, out newToolNr))
                return true;

            // Reached when the delegate is absent, the top of the range is taken and the gap
            // search found nothing within the range.
            return false;
        }

        /// <summary>
        /// As a static method this uses the provider's default instance, not an object's WTDP. The
        /// bounds are ints formatted into the SQL text, and the range is inclusive at both ends,
        /// matching the caller. What is returned when no tool falls in the range, so that MAX gives
        /// NULL, is up to TryGetScalar.
        /// </summary>
        private static bool TryGetLastToolNr(int startToolNr, int endToolNr, out int lastUsedToolNr)
        {
            const string queryLastMaxToolNr = "SELECT MAX(Nr) FROM Tools WHERE Nr>={0} AND Nr<={1};";
            return WTDataProvider.GetDefaultInstance().TryGetScalar(
                string.Format(queryLastMaxToolNr, startToolNr, endToolNr), out lastUsedToolNr);
        }

        /// <summary>
        /// Returns the lowest free number in start..end, with one shortcut. When start itself is
        /// free it is returned without the gap query, because that query only finds a number right
        /// after an existing one and so can never produce start.
        /// </summary>
        private static bool TryGetFirstAvailableToolNr(int startToolNr, int endToolNr, out int firstAvailableToolNr)
        {
            if (WTDataProvider.GetDefaultInstance().ScalarExists($"SELECT TOP 1 Nr FROM Tools WHERE Nr={startToolNr};"))
            {
                // For each used number in the range whose successor is not in Tools, the candidate
                // is that number plus one; ORDER BY with TOP 1 takes the lowest. For example, with
                // 7000, 7001 and 7003 used, the result is 7002. The join covers the whole Tools
                // table, so a successor outside the range still counts as used.
                const string queryFirstAvailableToolNr =
                    @"SELECT TOP 1 t1.Nr + 1
FROM Tools t1
 LEFT OUTER JOIN Tools t2 ON t1.Nr + 1 = t2.Nr
WHERE t2.Nr IS NULL AND t1.Nr>={0} AND t1.Nr<={1}
ORDER BY t1.Nr;";
                // try to find gaps in tool number range
                if (WTDataProvider.GetDefaultInstance().TryGetScalar(
                        string.Format(queryFirstAvailableToolNr, startToolNr, endToolNr), out firstAvailableToolNr) &&
                    firstAvailableToolNr <= endToolNr)
                    return true;
            }
            else
            {
                // The lowest number of the range is unused, so it is handed out directly.
                firstAvailableToolNr = startToolNr;
                return true;
            }

            // Start is taken and no gap lies within the range. firstAvailableToolNr holds whatever
            // TryGetScalar left in it, and the caller must not use it.
            return false;
        }
        #endregion

        #region Embedded classes
        /// <summary>
        /// Receives the inclusive range computed by TryGetNewToolNr and reports a number through
        /// newNr. The caller accepts the number only if the delegate returns true and startNr &lt;=
        /// newNr &lt;= endNr.
        /// </summary>
        public delegate bool TryGetNewNrDelegate(int startNr, int endNr, out int newNr);

        #endregion
    }
}
