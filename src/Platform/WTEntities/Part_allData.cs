/*
 * Exposes a part's stored fields as properties, each writing through SetField: order data,
 * match-code slots, diameter, Z and arc settings, conflict and nose sizes, nine unit and value
 * pairs, and the last change date and user. On top of these it offers lazily loaded lookups.
 * Owner, mask and sub-mask entities are fetched through WTDP and cached until OwnerNr, MaskNr or
 * MasksSubNr change, and they feed text properties for data binding. Property labels come from the
 * mask's field of the same name, with the property name as fallback. Saving first reports changed,
 * non-null match codes to MatchCodesData, then hands the write to Part.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using GalviDex.Base;
using GalviDex.Base.Classes;
using GalviDex.WTResolve;
using GalviDex.Platform.WTExtensions.ExtensionMethods;
using GalviDex.Platform.BI;

namespace GalviDex.Platform.WTEntities
{
    public class Part_allData : Part, IPropertyLabelProvider, IMatchingPart, ITimestamp
    {
        /**
         * Suchbegriff ipsId 0, Id 38 DatentypDatentypNVarChar24
         */
        private string _KeyWord;

        /**
         * ipsId 0, Id 182 DatentypDatentypNVarChar24
         */
        private string _DINNorm;

        /**
         * Merkmal 1 ipsId 0, Id 44 DatentypDatentypNVarChar50
         */
        private string _Rem1;

        /**
         * Merkmal 2 ipsId 0, Id 45 DatentypDatentypNVarChar50
         */
        private string _Rem2;

        /**
         * Preis erster Lieferant ipsId 0, Id 324 DatentypDatentypFloat
         */
        private float _OPrice;

        /**
         * Lager/Bestellung ipsId 0, Id 325 DatentypDatentypNVarChar1
         */
        private string _OStock;

        /**
         * Standard-Kennzeichen ipsId 0, Id 326 DatentypDatentypBit
         */
        private bool _OStandard;

        /**
         * Bestell-Einheit ipsId 0, Id 327 DatentypDatentypNVarChar10
         */
        private string _OUnit;

        /**
         * Bestell-Menge ipsId 0, Id 328 DatentypDatentypInteger
         */
        private int _OQuant;

        /**
         * Bestell-Text ipsId 0, Id 329 DatentypDatentypNVarChar24
         */
        private string _OText;

        /**
         * Rem def. WZ ipsId 0, Id 330 DatentypDatentypText
         */
        private string _URem;

        /**
         * Normal-WZ aktiv ipsId 0, Id 390 DatentypDatentypBit
         */
        private bool _UActiv;

        /**
         * wird vorgeschlagen ipsId 0, Id 392 DatentypDatentypBit
         */
        private bool _Standard;

        /**
         * Addon ipsId 0, Id 435 DatentypDatentypBit
         */
        private bool _AddOn;

        /**
         * ipsId 0, Id 475 DatentypDatentypBit
         */
        private bool _NameGiving;

        /**
         * ipsId 0, Id 479 DatentypDatentypBit
         */
        private bool _Adapter;

        /**
         * ipsId 0, Id 511 DatentypDatentypBit
         */
        private bool _Clutch;

        /**
         * ipsId 0, Id 513 DatentypDatentypBit
         */
        private bool _MultiC;

        /**
         * Geometrie Matchcode ipsId 0, Id 544 DatentypDatentypInteger
         */
        private int? _MatchC1;

        /**
         * ipsId 0, Id 547 DatentypDatentypSmallInt
         */
        private short _MatchCMode1;

        /**
         * ipsId 0, Id 555 DatentypDatentypFloat
         */
        private float _MatchCMin1;

        /**
         * ipsId 0, Id 556 DatentypDatentypFloat
         */
        private float _MatchCMax1;

        /**
         * ipsId 0, Id 545 DatentypDatentypInteger
         */
        private int? _MatchC2;

        /**
         * ipsId 0, Id 548 DatentypDatentypSmallInt
         */
        private short _MatchCMode2;

        /**
         * ipsId 0, Id 557 DatentypDatentypFloat
         */
        private float _MatchCMin2;

        /**
         * ipsId 0, Id 558 DatentypDatentypFloat
         */
        private float _MatchCMax2;

        /**
         * ipsId 0, Id 546 DatentypDatentypInteger
         */
        private int? _MatchC3;

        /**
         * ipsId 0, Id 549 DatentypDatentypSmallInt
         */
        private short _MatchCMode3;

        /**
         * ipsId 0, Id 559 DatentypDatentypFloat
         */
        private float _MatchCMin3;

        /**
         * ipsId 0, Id 560 DatentypDatentypFloat
         */
        private float _MatchCMax3;

        /**
         * ipsId 0, Id 550 DatentypDatentypSmallInt
         */
        private short _Following;

        /**
         * ipsId 0, Id 553 DatentypDatentypInteger
         */
        private int? _MatchM1;

        /**
         * ipsId 0, Id 551 DatentypDatentypSmallInt
         */
        private short _MatchMMode1;

        /**
         * ipsId 0, Id 561 DatentypDatentypFloat
         */
        private float _MatchSize1;

        /**
         * Form-Kennzeichen ipsId 0, Id 325 DatentypDatentypNVarChar1
         */
        private string _ISONorm;

        /// <summary>
        /// Matches the NVarChar50 size named for _How; the How setter passes values to SetField as
        /// given and does no length check of its own.
        /// </summary>
        public const int How_LENGTH = 50;

        /**
         * Auswahl Austauschwz. ipsId 0, Id 278 DatentypDatentypNVarChar50
         */
        private string _How;

        /**
         * ipsId 0, Id 469 DatentypDatentypBit
         */
        private bool _AdjDM;

        /**
         * ipsId 0, Id 471 DatentypDatentypBit
         */
        private bool _DMChange;

        /**
         * ipsId 0, Id 473 DatentypDatentypFloat
         */
        private float _DMMin;

        /**
         * ipsId 0, Id 474 DatentypDatentypFloat
         */
        private float _DMMax;

        /**
         * ipsId 0, Id 363 DatentypDatentypFloat
         */
        private float _Length;

        /**
         * ipsId 0, Id 471 DatentypDatentypFloat
         */
        private float _ZInfluence;

        /**
         * ipsId 0, Id 470 DatentypDatentypBit
         */
        private bool _AdjZ;

        /**
         * ipsId 0, Id 472 DatentypDatentypFloat
         */
        private float _ZMax;

        /**
         * ipsId 0, Id 479 DatentypDatentypFloat
         */
        private float _XInfluence;

        /**
         * ipsId 0, Id 514 DatentypDatentypBit
         */
        private bool _AdjArc;

        /**
         * ipsId 0, Id 520 DatentypDatentypFloat
         */
        private float _CMainArc;

        /**
         * ipsId 0, Id 521 DatentypDatentypFloat
         */
        private float _CFreeArc;

        /**
         * ipsId 0, Id 519 DatentypDatentypFloat
         */
        private float _CArc;

        /**
         * ipsId 0, Id 518 DatentypDatentypSmallInt
         */
        private short _ArcInfluence;

        /**
         * ipsId 0, Id 480 DatentypDatentypFloat
         */
        private float _DMConflict;

        /**
         * ipsId 0, Id 481 DatentypDatentypFloat
         */
        private float _ZConflict;

        /**
         * ipsId 0, Id 482 DatentypDatentypFloat
         */
        private float _DMNose;

        /**
         * ipsId 0, Id 483 DatentypDatentypFloat
         */
        private float _ZNose;

        /**
         * LOOKUP Gewicht ipsId 0, Id 468 DatentypDatentypFloat
         */
        private float _Weight;

        /**
         * MBV Schnittrichtung ipsId 0, Id 484 DatentypDatentypSmallInt
         */
        private short _Sense;

        /**
         * ipsId 0, Id 485 DatentypDatentypBit
         */
        private bool _Coolent;

        /**
         * ipsId 0, Id 488 DatentypDatentypBit
         */
        private bool _CenterCut;

        /**
         * Einheit 1 ipsId 0, Id 331 DatentypDatentypNVarChar10
         */
        private string _U1;

        /**
         * Einheit 2 ipsId 0, Id 332 DatentypDatentypNVarChar10
         */
        private string _U2;

        /**
         * Einheit 3 ipsId 0, Id 333 DatentypDatentypNVarChar10
         */
        private string _U3;

        /**
         * Einheit 4 ipsId 0, Id 334 DatentypDatentypNVarChar10
         */
        private string _U4;

        /**
         * Einheit 5 ipsId 0, Id 335 DatentypDatentypNVarChar10
         */
        private string _U5;

        /**
         * Einheit 6 ipsId 0, Id 336 DatentypDatentypNVarChar10
         */
        private string _U6;

        /**
         * Einheit 7 ipsId 0, Id 337 DatentypDatentypNVarChar10
         */
        private string _U7;

        /**
         * Einheit 8 ipsId 0, Id 338 DatentypDatentypNVarChar10
         */
        private string _U8;

        /**
         * Einheit 9 ipsId 0, Id 339 DatentypDatentypNVarChar10
         */
        private string _U9;

        /**
         * Wert 1 ipsId 0, Id 340 DatentypDatentypNumericDoubleIndependent
         */
        private float _O1;

        /**
         * Wert 2 ipsId 0, Id 341 DatentypDatentypNumericDoubleIndependent
         */
        private float _O2;

        /**
         * Wert 3 ipsId 0, Id 342 DatentypDatentypNumericDoubleIndependent
         */
        private float _O3;

        /**
         * Wert 4 ipsId 0, Id 343 DatentypDatentypNumericDoubleIndependent
         */
        private float _O4;

        /**
         * Wert 5 ipsId 0, Id 344 DatentypDatentypNumericDoubleIndependent
         */
        private float _O5;

        /**
         * Text 6 ipsId 0, Id 345 DatentypDatentypNVarChar50
         */
        private string _O6;

        /**
         * Text 7 ipsId 0, Id 346 DatentypDatentypNVarChar50
         */
        private string _O7;

        /**
         * Text 8 ipsId 0, Id 347 DatentypDatentypNVarChar50
         */
        private string _O8;

        /**
         * Text 9 ipsId 0, Id 348 DatentypDatentypNVarChar50
         */
        private string _O9;

        /**
         * Datum ipsId 0, Id 440 DatentypDatentypDateTime
         */
        private DateTime? _GDate;

        /**
         * ipsId 0, Id 441 DatentypDatentypNVarChar50
         */
        private string _gUser;

        /// <summary>
        /// Chains to the two-argument constructor, so both ways of building an empty instance reach
        /// Part with a null provider and number 0.
        /// </summary>
        public Part_allData() : this(null, 0) { }

        /// <summary>
        /// The lookups in the computed region read the provider through WTDP when they load related
        /// entities.
        /// </summary>
        public Part_allData(WTDataProvider wtdp = null, long activeNr = 0)
            : base(wtdp, activeNr)
        {
        }

        /** Suchbegriff ipsId 0, Id 38 */
        [DBFieldString(DefaultValue = null)]
        public string KeyWord
        {
            // KeyWord has the same Id 38 as in MatchingToolPart, as do Adapter, AddOn and the
            // match-code properties further down.
            get { return _KeyWord; }
            set { SetField(ref _KeyWord, value); }
        }

        /** ipsId 0, Id 182 */
        [DBFieldString(DefaultValue = null)]
        public string DINNorm
        {
            get { return _DINNorm; }
            set { SetField(ref _DINNorm, value); }
        }

        /** Merkmal 1 ipsId 0, Id 44 */
        [DBFieldString(DefaultValue = null)]
        public string Rem1
        {
            get { return _Rem1; }
            set { SetField(ref _Rem1, value); }
        }

        /** Merkmal 2 ipsId 0, Id 45 */
        [DBFieldString(DefaultValue = null)]
        public string Rem2
        {
            get { return _Rem2; }
            set { SetField(ref _Rem2, value); }
        }

        /** Preis erster Lieferant ipsId 0, Id 324 */
        [DBFieldFloat]
        public float OPrice
        {
            // First of the order fields: price, stock flag, standard flag, unit, quantity and text
            // follow.
            get { return _OPrice; }
            set { SetField(ref _OPrice, value); }
        }

        /** Lager/Bestellung ipsId 0, Id 325 */
        [DBFieldString(DefaultValue = null)]
        public string OStock
        {
            get { return _OStock; }
            set { SetField(ref _OStock, value); }
        }

        /** Standard-Kennzeichen ipsId 0, Id 326 */
        [DBFieldBool]
        public bool OStandard
        {
            get { return _OStandard; }
            set { SetField(ref _OStandard, value); }
        }

        /** Bestell-Einheit ipsId 0, Id 327 */
        [DBFieldString(DefaultValue = null)]
        public string OUnit
        {
            get { return _OUnit; }
            set { SetField(ref _OUnit, value); }
        }

        /** Bestell-Menge ipsId 0, Id 328 */
        [DBFieldInt]
        public int OQuant
        {
            get { return _OQuant; }
            set { SetField(ref _OQuant, value); }
        }

        /** Bestell-Text ipsId 0, Id 329 */
        [DBFieldString(DefaultValue = null)]
        public string OText
        {
            get { return _OText; }
            set { SetField(ref _OText, value); }
        }

        /** Rem def. WZ ipsId 0, Id 330 */
        [DBFieldString(DefaultValue = null)]
        public string URem
        {
            get { return _URem; }
            set { SetField(ref _URem, value); }
        }

        /** Normal-WZ aktiv ipsId 0, Id 390 */
        [DBFieldBool]
        public bool UActiv
        {
            get { return _UActiv; }
            set { SetField(ref _UActiv, value); }
        }

        /** wird vorgeschlagen ipsId 0, Id 392 */
        [DBFieldBool]
        public bool Standard
        {
            get { return _Standard; }
            set { SetField(ref _Standard, value); }
        }

        /** Addon ipsId 0, Id 435 */
        [DBFieldBool]
        public bool AddOn
        {
            get { return _AddOn; }
            set { SetField(ref _AddOn, value); }
        }

        /** ipsId 0, Id 475 */
        [DBFieldBool]
        public bool NameGiving
        {
            get { return _NameGiving; }
            set { SetField(ref _NameGiving, value); }
        }

        /** ipsId 0, Id 479 */
        [DBFieldBool]
        public bool Adapter
        {
            get { return _Adapter; }
            set { SetField(ref _Adapter, value); }
        }

        /** ipsId 0, Id 511 */
        [DBFieldBool]
        public bool Clutch
        {
            get { return _Clutch; }
            set { SetField(ref _Clutch, value); }
        }

        /** ipsId 0, Id 513 */
        [DBFieldBool]
        public bool MultiC
        {
            get { return _MultiC; }
            set { SetField(ref _MultiC, value); }
        }

        /** Geometrie Matchcode ipsId 0, Id 544 */
        [DBFieldInt(DefaultValue = null)]
        public int? MatchC1
        {
            // Match-code slot 1. The code is nullable, so an unset code stays null rather than 0,
            // and DBUpdate reports it only when it is among the changed properties and has a
            // value.
            get { return _MatchC1; }
            set { SetField(ref _MatchC1, value); }
        }

        /** ipsId 0, Id 547 */
        [DBFieldShort(DefaultValue = (short)1)]
        public short MatchCMode1
        {
            get { return _MatchCMode1; }
            set { SetField(ref _MatchCMode1, value); }
        }

        /** ipsId 0, Id 555 */
        [DBFieldFloat]
        [MeasurementDetails(true)]
        public float MatchCMin1
        {
            // Unlike code and mode, the min and max bounds carry MeasurementDetails(true). The
            // same attribute marks the DM and Z values, Length, XInfluence, the conflict and nose
            // sizes and MatchSize1, but not the arc values, Weight or O1 to O5.
            get { return _MatchCMin1; }
            set { SetField(ref _MatchCMin1, value); }
        }

        /** ipsId 0, Id 556 */
        [DBFieldFloat]
        [MeasurementDetails(true)]
        public float MatchCMax1
        {
            get { return _MatchCMax1; }
            set { SetField(ref _MatchCMax1, value); }
        }

        /** ipsId 0, Id 545 */
        [DBFieldInt(DefaultValue = null)]
        public int? MatchC2
        {
            // Slot 2 is checked in DBUpdate the same way as slot 1.
            get { return _MatchC2; }
            set { SetField(ref _MatchC2, value); }
        }

        /** ipsId 0, Id 548 */
        [DBFieldShort(DefaultValue = (short)1)]
        public short MatchCMode2
        {
            get { return _MatchCMode2; }
            set { SetField(ref _MatchCMode2, value); }
        }

        /** ipsId 0, Id 557 */
        [DBFieldFloat]
        [MeasurementDetails(true)]
        public float MatchCMin2
        {
            get { return _MatchCMin2; }
            set { SetField(ref _MatchCMin2, value); }
        }

        /** ipsId 0, Id 558 */
        [DBFieldFloat]
        [MeasurementDetails(true)]
        public float MatchCMax2
        {
            get { return _MatchCMax2; }
            set { SetField(ref _MatchCMax2, value); }
        }

        /** ipsId 0, Id 546 */
        [DBFieldInt(DefaultValue = null)]
        public int? MatchC3
        {
            // Slot 3 likewise; the three slots and MatchM1 are the four codes DBUpdate checks.
            get { return _MatchC3; }
            set { SetField(ref _MatchC3, value); }
        }

        /** ipsId 0, Id 549 */
        [DBFieldShort(DefaultValue = (short)1)]
        public short MatchCMode3
        {
            get { return _MatchCMode3; }
            set { SetField(ref _MatchCMode3, value); }
        }

        /** ipsId 0, Id 559 */
        [DBFieldFloat]
        [MeasurementDetails(true)]
        public float MatchCMin3
        {
            get { return _MatchCMin3; }
            set { SetField(ref _MatchCMin3, value); }
        }

        /** ipsId 0, Id 560 */
        [DBFieldFloat]
        [MeasurementDetails(true)]
        public float MatchCMax3
        {
            get { return _MatchCMax3; }
            set { SetField(ref _MatchCMax3, value); }
        }

        /** ipsId 0, Id 550 */
        [DBFieldShort(DefaultValue = (short)1)]
        public short Following
        {
            // Following defaults to 1 like the mode fields, but DBUpdate does not look at it.
            get { return _Following; }
            set { SetField(ref _Following, value); }
        }

        /** ipsId 0, Id 553 */
        [DBFieldInt(DefaultValue = null)]
        public int? MatchM1
        {
            // Fourth code checked in DBUpdate; its single MatchSize1 value stands where the
            // geometry slots have a min/max pair.
            get { return _MatchM1; }
            set { SetField(ref _MatchM1, value); }
        }

        /** ipsId 0, Id 551 */
        [DBFieldShort(DefaultValue = (short)1)]
        public short MatchMMode1
        {
            get { return _MatchMMode1; }
            set { SetField(ref _MatchMMode1, value); }
        }

        /** ipsId 0, Id 561 */
        [DBFieldFloat]
        [MeasurementDetails(true)]
        public float MatchSize1
        {
            get { return _MatchSize1; }
            set { SetField(ref _MatchSize1, value); }
        }

        /** Form-Kennzeichen ipsId 0, Id 325 */
        [DBFieldString(DefaultValue = null)]
        public string ISONorm
        {
            get { return _ISONorm; }
            set { SetField(ref _ISONorm, value); }
        }

        /** Auswahl Austauschwz. ipsId 0, Id 278 */
        [DBFieldString(DefaultValue = null)]
        public string How
        {
            // Expected to stay within How_LENGTH characters, as declared above.
            get { return _How; }
            set { SetField(ref _How, value); }
        }

        /** ipsId 0, Id 469 */
        [DBFieldBool]
        public bool AdjDM
        {
            // AdjDM and DMChange are plain flags, while DMMin and DMMax below are
            // measurement-marked floats.
            get { return _AdjDM; }
            set { SetField(ref _AdjDM, value); }
        }

        /** ipsId 0, Id 471 */
        [DBFieldBool]
        public bool DMChange
        {
            get { return _DMChange; }
            set { SetField(ref _DMChange, value); }
        }

        /** ipsId 0, Id 473 */
        [DBFieldFloat]
        [MeasurementDetails(true)]
        public float DMMin
        {
            get { return _DMMin; }
            set { SetField(ref _DMMin, value); }
        }

        /** ipsId 0, Id 474 */
        [DBFieldFloat]
        [MeasurementDetails(true)]
        public float DMMax
        {
            get { return _DMMax; }
            set { SetField(ref _DMMax, value); }
        }

        /** ipsId 0, Id 363 */
        [DBFieldFloat]
        [MeasurementDetails(true)]
        public float Length
        {
            get { return _Length; }
            set { SetField(ref _Length, value); }
        }

        /** ipsId 0, Id 471 */
        [DBFieldFloat]
        [MeasurementDetails(true)]
        public float ZInfluence
        {
            get { return _ZInfluence; }
            set { SetField(ref _ZInfluence, value); }
        }

        /** ipsId 0, Id 470 */
        [DBFieldBool]
        public bool AdjZ
        {
            get { return _AdjZ; }
            set { SetField(ref _AdjZ, value); }
        }

        /** ipsId 0, Id 472 */
        [DBFieldFloat]
        [MeasurementDetails(true)]
        public float ZMax
        {
            get { return _ZMax; }
            set { SetField(ref _ZMax, value); }
        }

        /** ipsId 0, Id 479 */
        [DBFieldFloat]
        [MeasurementDetails(true)]
        public float XInfluence
        {
            get { return _XInfluence; }
            set { SetField(ref _XInfluence, value); }
        }

        /** ipsId 0, Id 514 */
        [DBFieldBool]
        public bool AdjArc
        {
            get { return _AdjArc; }
            set { SetField(ref _AdjArc, value); }
        }

        /** ipsId 0, Id 520 */
        [DBFieldFloat]
        public float CMainArc
        {
            // The arc values CMainArc, CFreeArc and CArc carry no MeasurementDetails attribute.
            get { return _CMainArc; }
            set { SetField(ref _CMainArc, value); }
        }

        /** ipsId 0, Id 521 */
        [DBFieldFloat]
        public float CFreeArc
        {
            get { return _CFreeArc; }
            set { SetField(ref _CFreeArc, value); }
        }

        /** ipsId 0, Id 519 */
        [DBFieldFloat]
        public float CArc
        {
            get { return _CArc; }
            set { SetField(ref _CArc, value); }
        }

        /** ipsId 0, Id 518 */
        [DBFieldShort]
        public short ArcInfluence
        {
            // ArcInfluence is a short with no declared default, unlike Sense further down, which
            // defaults to 1.
            get { return _ArcInfluence; }
            set { SetField(ref _ArcInfluence, value); }
        }

        /** ipsId 0, Id 480 */
        [DBFieldFloat]
        [MeasurementDetails(true)]
        public float DMConflict
        {
            get { return _DMConflict; }
            set { SetField(ref _DMConflict, value); }
        }

        /** ipsId 0, Id 481 */
        [DBFieldFloat]
        [MeasurementDetails(true)]
        public float ZConflict
        {
            get { return _ZConflict; }
            set { SetField(ref _ZConflict, value); }
        }

        /** ipsId 0, Id 482 */
        [DBFieldFloat]
        [MeasurementDetails(true)]
        public float DMNose
        {
            get { return _DMNose; }
            set { SetField(ref _DMNose, value); }
        }

        /** ipsId 0, Id 483 */
        [DBFieldFloat]
        [MeasurementDetails(true)]
        public float ZNose
        {
            get { return _ZNose; }
            set { SetField(ref _ZNose, value); }
        }

        /** LOOKUP Gewicht ipsId 0, Id 468 */
        [DBFieldFloat]
        public float Weight
        {
            // Weight is a plain float without MeasurementDetails.
            get { return _Weight; }
            set { SetField(ref _Weight, value); }
        }

        /** MBV Schnittrichtung ipsId 0, Id 484 */
        [DBFieldShort(DefaultValue = (short)1)]
        public short Sense
        {
            get { return _Sense; }
            set { SetField(ref _Sense, value); }
        }

        /** ipsId 0, Id 485 */
        [DBFieldBool]
        public bool Coolent
        {
            get { return _Coolent; }
            set { SetField(ref _Coolent, value); }
        }

        /** ipsId 0, Id 488 */
        [DBFieldBool]
        public bool CenterCut
        {
            get { return _CenterCut; }
            set { SetField(ref _CenterCut, value); }
        }

        /** Einheit 1 ipsId 0, Id 331 */
        [DBFieldString(DefaultValue = null)]
        public string U1
        {
            // U1 to U9 are strings with default null; the O properties below are numbered like
            // them, O1 to O5 as floats and O6 to O9 as strings.
            get { return _U1; }
            set { SetField(ref _U1, value); }
        }

        /** Einheit 2 ipsId 0, Id 332 */
        [DBFieldString(DefaultValue = null)]
        public string U2
        {
            get { return _U2; }
            set { SetField(ref _U2, value); }
        }

        /** Einheit 3 ipsId 0, Id 333 */
        [DBFieldString(DefaultValue = null)]
        public string U3
        {
            get { return _U3; }
            set { SetField(ref _U3, value); }
        }

        /** Einheit 4 ipsId 0, Id 334 */
        [DBFieldString(DefaultValue = null)]
        public string U4
        {
            get { return _U4; }
            set { SetField(ref _U4, value); }
        }

        /** Einheit 5 ipsId 0, Id 335 */
        [DBFieldString(DefaultValue = null)]
        public string U5
        {
            get { return _U5; }
            set { SetField(ref _U5, value); }
        }

        /** Einheit 6 ipsId 0, Id 336 */
        [DBFieldString(DefaultValue = null)]
        public string U6
        {
            get { return _U6; }
            set { SetField(ref _U6, value); }
        }

        /** Einheit 7 ipsId 0, Id 337 */
        [DBFieldString(DefaultValue = null)]
        public string U7
        {
            get { return _U7; }
            set { SetField(ref _U7, value); }
        }

        /** Einheit 8 ipsId 0, Id 338 */
        [DBFieldString(DefaultValue = null)]
        public string U8
        {
            get { return _U8; }
            set { SetField(ref _U8, value); }
        }

        /** Einheit 9 ipsId 0, Id 339 */
        [DBFieldString(DefaultValue = null)]
        public string U9
        {
            get { return _U9; }
            set { SetField(ref _U9, value); }
        }

        /** Wert 1 ipsId 0, Id 340 */
        [DBFieldFloat]
        public float O1
        {
            // O1 to O5 are stored as floats without MeasurementDetails.
            get { return _O1; }
            set { SetField(ref _O1, value); }
        }

        /** Wert 2 ipsId 0, Id 341 */
        [DBFieldFloat]
        public float O2
        {
            get { return _O2; }
            set { SetField(ref _O2, value); }
        }

        /** Wert 3 ipsId 0, Id 342 */
        [DBFieldFloat]
        public float O3
        {
            get { return _O3; }
            set { SetField(ref _O3, value); }
        }

        /** Wert 4 ipsId 0, Id 343 */
        [DBFieldFloat]
        public float O4
        {
            get { return _O4; }
            set { SetField(ref _O4, value); }
        }

        /** Wert 5 ipsId 0, Id 344 */
        [DBFieldFloat]
        public float O5
        {
            get { return _O5; }
            set { SetField(ref _O5, value); }
        }

        /** Text 6 ipsId 0, Id 345 */
        [DBFieldString(DefaultValue = null)]
        public string O6
        {
            // From O6 on, the values are strings with default null.
            get { return _O6; }
            set { SetField(ref _O6, value); }
        }

        /** Text 7 ipsId 0, Id 346 */
        [DBFieldString(DefaultValue = null)]
        public string O7
        {
            get { return _O7; }
            set { SetField(ref _O7, value); }
        }

        /** Text 8 ipsId 0, Id 347 */
        [DBFieldString(DefaultValue = null)]
        public string O8
        {
            get { return _O8; }
            set { SetField(ref _O8, value); }
        }

        /** Text 9 ipsId 0, Id 348 */
        [DBFieldString(DefaultValue = null)]
        public string O9
        {
            get { return _O9; }
            set { SetField(ref _O9, value); }
        }


        /** Datum ipsId 0, Id 440 */
        [DBFieldDateTime(DefaultValue = null, Copyable = false)]
        public DateTime? GDate
        {
            // Nullable, so a part with no stored date keeps null; like GUser it is marked Copyable
            // = false.
            get { return _GDate; }
            set { SetField(ref _GDate, value); }
        }

        /** ipsId 0, Id 441 */
        [DBFieldString(DefaultValue = null, DBFieldName = "GSign", Copyable = false)]
        public string GUser
        {
            // The property is GUser but its column is named GSign through DBFieldName, and its
            // backing field is _gUser in lower case.
            get { return _gUser; }
            set { SetField(ref _gUser, value); }
        }

        #region computed properties for databinding

        /// <summary>
        /// Built once from the Part_allData type when the class is first used, and shared by every
        /// instance.
        /// </summary>
        private static readonly HashSet<string> EntityTypeUnitSystemDependentProperties = WTEntity.GetUnitSystemDependentProperties(typeof(Part_allData));


        /// <summary>
        /// Returns the shared static set itself, so anything added or removed through it changes
        /// the set for all Part_allData objects.
        /// </summary>
        protected HashSet<string> UnitSystemDependentProperties
        {
            get
            {
                return EntityTypeUnitSystemDependentProperties;
            }
        }

        private Owner fOwner;
        public Owner FOwner
        {
            get
            {
                // Reloads when nothing is cached yet or when OwnerNr differs from the cached
                // owner's Nr, so the cache follows edits of OwnerNr; the number is cast to int for
                // the Owner constructor.
                if (fOwner == null || fOwner.Nr != this.OwnerNr)
                {
                    // A fresh Owner is built with this part's provider and filled before it is
                    // cached; later reads with an unchanged OwnerNr return the same object without
                    // another load.
                    this.fOwner = new Owner(WTDP, (int)this.OwnerNr);
                    this.fOwner.FillData(false);
                }
                return this.fOwner;
            }
        }

        /// <summary>
        /// OName and OCurrency both go through FOwner, so reading either one may trigger a load of
        /// the owner.
        /// </summary>
        public string OName => this.FOwner.DName;

        public string OCurrency => this.FOwner.Currency;

        private Mask fMask;

        public Mask FMask
        {
            get
            {
                // Same cache rule as FOwner, keyed on MaskNr; the getter never returns null,
                // because it builds a Mask whenever the cache is empty or stale.
                if (fMask == null || fMask.Nr != this.MaskNr)
                {
                    this.fMask = new Mask(WTDP, MaskNr);
                    this.fMask.FillData(false);
                }
                return this.fMask;
            }
        }

        /// <summary>
        /// Joins code and text with a comma and space, e.g. code "AB" and text "Drill" give "AB,
        /// Drill"; a null part becomes an empty string in the concatenation.
        /// </summary>
        public string MaskText => FMask.Code + ", " + FMask.Text;


        private MasksSub fMasksSub;

        public MasksSub FMasksSub
        {
            get
            {
                // A cached sub-mask is returned as long as its Nr still equals MasksSubNr.
                if (fMasksSub != null && fMasksSub.Nr == this.MasksSubNr)
                {
                    return this.fMasksSub;
                }
                // Null or 0 means there is no sub-mask, so the getter returns null without loading
                // and leaves the earlier cache in place.
                if (this.MasksSubNr == null || this.MasksSubNr == 0)
                {
                    return null;
                }
                // Otherwise a new MasksSub is loaded for the number and replaces the cache.
                this.fMasksSub = new MasksSub(WTDP, (int)this.MasksSubNr);
                this.fMasksSub.FillData(false);
                return this.fMasksSub;
            }
        }

        public string MasksSubCode
        {
            get
            {
                // Empty when MasksSubNr is null or 0. Otherwise it is the mask number padded to
                // two digits, a hyphen and the sub-mask code: mask 5 with sub code "A" gives
                // "05-A", and mask 123 gives "123-A". A null sub code leaves the part after the
                // hyphen empty.
                return this.MasksSubNr != null && this.MasksSubNr != 0 
                    ? $"{this.FMask.Nr:00}-{this.FMasksSub?.MasksSubCode}" 
                    : "";
            }
        }

        /// <summary>
        /// Callers may pass names with or without the table prefix, and the base class then
        /// evaluates the trimmed name.
        /// </summary>
        public override string GetPropertyValueForEvaluation(string propertyName)
        {
            // remove "Parts." prefix if it exists
            return base.GetPropertyValueForEvaluation(propertyName.TrimStart("Parts.", StringComparison.CurrentCulture)); 
        }

        public string GetPropertyLabel(string propertyName)
        {
            string propertyLabel;
            try
            {
                // Reads the mask member whose name equals the property name and takes its text; a
                // null member value gives a null label.
                propertyLabel = FMask?.GetFieldOrPropertyValueByName(propertyName)?.ToString();
            }
            catch (WTItemNotFoundException)
            {
                // This is a weird edge case where a part type is used that presents a required property (e.g. MatchM1) 
                // as a non-required property. Let's just return null in this cases.
                propertyLabel = null;
            }
            // A label is used only if it has text and is not just a dash after trimming; " - ",
            // for example, falls through to the name.
            if (!string.IsNullOrEmpty(propertyLabel) && !propertyLabel.Trim().IsOneOf("-"))
            {
                return propertyLabel;
            }

            // Fallback is the property name with every "Cmt" removed, e.g. "O1Cmt" becomes "O1";
            // names without it come back unchanged.
            return propertyName.Replace("Cmt", "");
        }

        #endregion

        public override int DBUpdate()
        {
            // Gathers the current values of those match codes whose names are in
            // ChangedEntityProperties.
            var idsOfChangedMatchCodes = new List<int>();
            // Each tuple pairs a property name, tested against ChangedEntityProperties, with that
            // property's current value.
            foreach (var propertyNameAndMatchCode in new[]
            {
                (nameof(MatchC1), MatchC1),
                (nameof(MatchC2), MatchC2),
                (nameof(MatchC3), MatchC3),
                (nameof(MatchM1), MatchM1),
            })
            {
                // A code set to null is skipped even when changed, so clearing a code adds
                // nothing. Equal values are added twice: MatchC1 = 7 and MatchC2 = 7, both
                // changed, give {7, 7}.
                if (this.ChangedEntityProperties.Contains(propertyNameAndMatchCode.Item1)
                    && propertyNameAndMatchCode.Item2.HasValue)
                {
                    idsOfChangedMatchCodes.Add(propertyNameAndMatchCode.Item2.Value);
                }
            }


            // MatchCodesData is called only when at least one id was collected, and before
            // base.DBUpdate writes the part.
            if (idsOfChangedMatchCodes.Any()) {
              MatchCodesData.UpdateUsageCounters(idsOfChangedMatchCodes.ToArray());
            }
            // Part's update result is returned unchanged.
            return base.DBUpdate();
        }
    }
}
