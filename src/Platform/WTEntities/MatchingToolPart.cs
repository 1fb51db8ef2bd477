/*
 * Holds a part's match-code fields as stored properties. There are three geometry slots (MatchC1
 * to MatchC3), each with a mode and a min/max float pair, and one further code, MatchM1, with a
 * mode and a single size. KeyWord and the Adapter and AddOn flags complete the set. Every property
 * reads its private backing field and writes through the inherited SetField, while the DBField
 * attributes give storage type and defaults. The Ids in the comments repeat those on the
 * like-named members of Part_allData.
 */
using GalviDex.Base;
using GalviDex.WTEntities;

namespace GalviDex.Platform.WTEntities
{
    public class MatchingToolPart : Part
    {
        /// <summary>
        /// With both constructors present, new MatchingToolPart() binds to this parameterless one,
        /// because C# prefers the overload that needs no optional arguments filled in, so the other
        /// constructor is not run.
        /// </summary>
        public MatchingToolPart() { }

        /// <summary>
        /// Reached only when at least one argument is written, since an empty argument list picks
        /// the parameterless constructor; provider and number go to Part unchanged.
        /// </summary>
        public MatchingToolPart (WTDataProvider wtdp = null, long nr = 0) : base(wtdp, nr) { }

        /** Suchbegriff ipsId 0, Id 38 */
        [DBFieldString(DefaultValue = null)]
        public string KeyWord
        {
            // Null when no key word is set, in line with the attribute's DefaultValue of null.
            get { return _KeyWord; }
            set { SetField(ref _KeyWord, value); }
        }
        private string _KeyWord;

        /** ipsId 0, Id 479 */
        [DBFieldBool]
        public bool Adapter
        {
            get { return _Adapter; }
            set { SetField(ref _Adapter, value); }
        }
        private bool _Adapter;

        /** ipsId 0, Id 553 */
        [DBFieldInt(DefaultValue = null)]
        public int? MatchM1
        {
            // Nullable, so an unset code stays distinct from a code of 0; the attribute default is
            // null.
            get { return _MatchM1; }
            set { SetField(ref _MatchM1, value); }
        }
        private int? _MatchM1;

        /** ipsId 0, Id 551 */
        [DBFieldShort(DefaultValue = (short)1)]
        public short MatchMMode1
        {
            // The attribute gives 1 as the default mode, the same as for the three MatchCMode
            // properties.
            get { return _MatchMMode1; }
            set { SetField(ref _MatchMMode1, value); }
        }
        private short _MatchMMode1;

        /** ipsId 0, Id 561 */
        [DBFieldFloat]
        public float MatchSize1
        {
            get { return _MatchSize1; }
            set { SetField(ref _MatchSize1, value); }
        }
        private float _MatchSize1;

        /** ipsId 0, Id 435 */
        [DBFieldBool]
        public bool AddOn
        {
            get { return _AddOn; }
            set { SetField(ref _AddOn, value); }
        }
        private bool _AddOn;

        /** Geometrie Matchcode ipsId 0, Id 544 */
        [DBFieldInt(DefaultValue = null)]
        public int? MatchC1
        {
            // First of three geometry slots; slot N pairs MatchCN with MatchCModeN, MatchCMinN and
            // MatchCMaxN, and the slots differ only in their Ids.
            get { return _MatchC1; }
            set { SetField(ref _MatchC1, value); }
        }
        private int? _MatchC1;

        /** ipsId 0, Id 547 */
        [DBFieldShort(DefaultValue = (short)1)]
        public short MatchCMode1
        {
            get { return _MatchCMode1; }
            set { SetField(ref _MatchCMode1, value); }
        }
        private short _MatchCMode1;

        /** ipsId 0, Id 555 */
        [DBFieldFloat]
        public float MatchCMin1
        {
            // Lower bound of slot 1, a float column with no declared default; MatchCMax1 below
            // holds the upper bound.
            get { return _MatchCMin1; }
            set { SetField(ref _MatchCMin1, value); }
        }
        private float _MatchCMin1;

        /** ipsId 0, Id 556 */
        [DBFieldFloat]
        public float MatchCMax1
        {
            get { return _MatchCMax1; }
            set { SetField(ref _MatchCMax1, value); }
        }
        private float _MatchCMax1;

        /** ipsId 0, Id 545 */
        [DBFieldInt(DefaultValue = null)]
        public int? MatchC2
        {
            // Slot 2 repeats the layout of slot 1, with its own nullable code, default-1 mode and
            // float bounds.
            get { return _MatchC2; }
            set { SetField(ref _MatchC2, value); }
        }
        private int? _MatchC2;

        /** ipsId 0, Id 548 */
        [DBFieldShort(DefaultValue = (short)1)]
        public short MatchCMode2
        {
            get { return _MatchCMode2; }
            set { SetField(ref _MatchCMode2, value); }
        }
        private short _MatchCMode2;

        /** ipsId 0, Id 557 */
        [DBFieldFloat]
        public float MatchCMin2
        {
            get { return _MatchCMin2; }
            set { SetField(ref _MatchCMin2, value); }
        }
        private float _MatchCMin2;

        /** ipsId 0, Id 558 */
        [DBFieldFloat]
        public float MatchCMax2
        {
            get { return _MatchCMax2; }
            set { SetField(ref _MatchCMax2, value); }
        }
        private float _MatchCMax2;

        /** ipsId 0, Id 546 */
        [DBFieldInt(DefaultValue = null)]
        public int? MatchC3
        {
            // Slot 3 follows the same pattern, so a change to one slot's attributes usually has to
            // be made for all three.
            get { return _MatchC3; }
            set { SetField(ref _MatchC3, value); }
        }
        private int? _MatchC3;

        /** ipsId 0, Id 549 */
        [DBFieldShort(DefaultValue = (short)1)]
        public short MatchCMode3
        {
            get { return _MatchCMode3; }
            set { SetField(ref _MatchCMode3, value); }
        }
        private short _MatchCMode3;

        /** ipsId 0, Id 559 */
        [DBFieldFloat]
        public float MatchCMin3
        {
            get { return _MatchCMin3; }
            set { SetField(ref _MatchCMin3, value); }
        }
        private float _MatchCMin3;

        /** ipsId 0, Id 560 */
        [DBFieldFloat]
        public float MatchCMax3
        {
            get { return _MatchCMax3; }
            set { SetField(ref _MatchCMax3, value); }
        }
        private float _MatchCMax3;
    }
}
