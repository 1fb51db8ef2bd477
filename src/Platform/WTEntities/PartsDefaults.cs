/*
 * Holds per-field default rows that apply to a whole field, to a mask or to a submask, and
 * organises them three ways. Each PartsDefaults row derives a tree level from which of MaskNr and
 * MasksSubNr are set, and a string sort index from field, mask and submask; PartsDefaultsList
 * loads the rows and sorts them by that index. PartsDefaultsCache builds one static dictionary
 * from sort index to row out of a single shared list, and answers lookups by falling back from
 * submask to mask to field. PartsDefaultsTree walks the same sorted list to nest submasks under
 * masks under fields, adding virtual placeholder nodes where a level has no row; insert and update
 * skip virtual rows.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using GalviDex.Base;

namespace GalviDex.Platform.WTEntities
{
    [DBTable("PartsDefaults", "ID", KeyName = "Nr")]
    public class PartsDefaults : AnyTypeData, IComparable<PartsDefaults>
    {
        private short? _masksSubNr;
        /// <summary>
        /// Loads the MasksSub for MasksSubNr on demand and keeps it; a reload (with FillData)
        /// happens only when the kept object's Nr no longer equals MasksSubNr, and a null
        /// MasksSubNr yields null.
        /// </summary>
        protected MasksSub FMasksSub
        {
            get {
                if (_masksSub?.Nr != MasksSubNr)
                {
                    if (MasksSubNr != null)
                    {
                        _masksSub = new MasksSub(WTDP, (int) MasksSubNr);
                        _masksSub.FillData(false);
                    }
                    else
                    {
                        _masksSub = null;
                    }
                }
                return _masksSub;
            }
        }
        private MasksSub _masksSub;
        private short? _maskNr;
        private string _fieldName;
        public bool IsVirtual;
        public bool IsRoot;

        [DBFieldNullableShort]
        public short? MasksSubNr
        {
            get => _masksSubNr;
            set
            {
                // After a non-null submask is assigned and SetField returns true, the mask is
                // copied from that submask straight into the backing field, bypassing the MaskNr
                // setter, so the mask follows the chosen submask.
                if (SetField(ref _masksSubNr, value) && _masksSubNr != null)
                {
                    //DEV-30286: Submaske anwählen aktualisiert auch Mask
                    if (_maskNr != FMasksSub.MaskNr)
                    {
                        _maskNr = FMasksSub.MaskNr;
                    }
                }
            }
        }

        [DBFieldNullableShort]
        public short? MaskNr
        {
            get => _maskNr;
            set
            {
                // While a submask is set, the mask is locked to that submask's mask: any other
                // value, null included, is replaced. Example: with a submask of mask 3, assigning
                // 5 leaves MaskNr at 3.
                if (MasksSubNr != null && value != FMasksSub.MaskNr)
                {
                    SetField(ref _maskNr, FMasksSub.MaskNr);
                    return;
                }
                SetField(ref _maskNr, value);
            }
        }

        [DBFieldString(DefaultValue = null)]
        public string FieldName
        {
            get => _fieldName;
            // Trimming here means a whitespace-only name becomes empty and is rejected by
            // DBInsert.
            set => SetField(ref _fieldName, value?.Trim());
        }

        public override bool HasValue => true;

        public PDTREE_LEVEL TreeLevel
        {
            get
            {
                // Priority is root flag, then submask, then mask; a row with neither number is a
                // PART. Example: MaskNr 3 and MasksSubNr null give MASK.
                if (IsRoot) return PDTREE_LEVEL.ROOT;
                else if (MasksSubNr != null) return PDTREE_LEVEL.SUBMASK;
                else if (MaskNr != null) return PDTREE_LEVEL.MASK;
                else return PDTREE_LEVEL.PART;
            }
            set
            {
                switch (value)
                {
                    case PDTREE_LEVEL.ROOT:
                        IsRoot = true;
                        IsVirtual = true;
                        break;
                    case PDTREE_LEVEL.PART:
                        MaskNr = null;
                        MasksSubNr = null;
                        break;
                    case PDTREE_LEVEL.MASK:
                        MasksSubNr = null;
                        break;
                    case PDTREE_LEVEL.SUBMASK:
                        break;
                    default:
                        throw new ArgumentOutOfRangeException(nameof(TreeLevel), value, null);
                }
            }
        }

        internal string SortIndex => GetSortIndex(FieldName, MaskNr, MasksSubNr);

        internal static string GetSortIndex(string fieldName, short? maskNr, short? masksSubNr)
        {
            // Mask comes before submask, and numbers are padded to ten digits so ordinal order
            // matches numeric order. For example, field "X", mask 3, no submask gives
            // "X+0000000003+". Null numbers give empty segments.
            return $"{fieldName}+{maskNr:0000000000}+{masksSubNr:0000000000}";
        }

        public override int DBInsert()
        {
            // Virtual placeholders, such as tree nodes and DefaultPD, return 0 without reaching
            // the database.
            if (IsVirtual)
            {
                return 0;
            }
            if (string.IsNullOrEmpty(FieldName))
            {
                throw new ArgumentException("FieldName must be set before. Whitespace chars are trimmed.");
            }
            return base.DBInsert();
        }

        public override int DBUpdate()
        {
            if (!IsVirtual)
            {
                return base.DBUpdate();
            }
            else
            {
                return 0;
            }
        }

        public override string ToString()
        {
            return $@"{base.ToString()}, FieldName='{FieldName}', MaskNr={MaskNr}, MasksSubNr={MasksSubNr}, " +
                   $"{IsVirtual.DebugStr(", VIRTUAL")}{IsRoot.DebugStr(", ROOT")}" +
                   $", SI={SortIndex}";
        }

        public int CompareTo(PartsDefaults other)
        {
            return string.Compare(SortIndex, other.SortIndex, StringComparison.Ordinal);
        }

        public string DebugPrint => $"{' '.Repeat(4 * (int) TreeLevel)}{this}";

        /// <summary>
        /// Builds an unsaved virtual node with this row's field name at the requested level, for
        /// the tree to use when a level above this row has no row of its own. For a MASK parent the
        /// mask number comes from this row's submask through FMasksSub, so that case relies on
        /// MasksSubNr being set.
        /// </summary>
        internal PartsDefaults GetVirtualParent(PDTREE_LEVEL treeLevel)
        {
            var newPart = new PartsDefaults() { FieldName = FieldName, TreeLevel = treeLevel, IsVirtual = true };
            if (treeLevel == PDTREE_LEVEL.MASK)
            {
                newPart.MaskNr = FMasksSub.MaskNr;
            }

            return newPart;
        }

        internal bool IsChildOf(PartsDefaults parent)
        {
            // Any row exactly one level below a root node is its child whatever its field name;
            // every other pairing requires the same field name.
            if (TreeLevel == parent.TreeLevel + 1 && parent.IsRoot) return true;


            if (FieldName != parent.FieldName) return false;
            if (TreeLevel == PDTREE_LEVEL.MASK && parent.TreeLevel == PDTREE_LEVEL.PART) return true;

            // A submask belongs under a mask only when both have the same MaskNr.
            return MaskNr == parent.MaskNr && (TreeLevel == PDTREE_LEVEL.SUBMASK && parent.TreeLevel == PDTREE_LEVEL.MASK);
        }
    }

    public class PartsDefaultsList : WTDataBoundList<PartsDefaults>
    {
        public PartsDefaultsList() : base(null)
        {
        }

        public override void DefaultSort()
        {
            // Ordinal comparison of the padded numbers keeps numeric order, and '+' sorts before
            // digits, so one field's rows come out part first, then each mask followed by its
            // submasks.
            Sort((pd1, pd2) => string.Compare(pd1.SortIndex, pd2.SortIndex, StringComparison.Ordinal));
        }
    }

    public class PartsDefaultsCache : Dictionary<string, PartsDefaults>
    {
        private static readonly Lazy<PartsDefaultsCache> instance = new Lazy<PartsDefaultsCache>(() => new PartsDefaultsCache().LoadData());

        public static readonly PartsDefaults DefaultPD = new PartsDefaults(){IsVirtual = true};
        /// <summary>
        /// Shared by the cache and PartsDefaultsTree; GetList loads it once and returns the same
        /// list on every later call.
        /// </summary>
        private static PartsDefaultsList sourcePartsDefaultsList;
        public static PartsDefaultsCache GetInstance()
        {
            return instance.Value;
        }


        public static PartsDefaultsList GetList()
        {
            if (sourcePartsDefaultsList == null)
            {
                sourcePartsDefaultsList = new PartsDefaultsList();
                sourcePartsDefaultsList.Load();
                if (sourcePartsDefaultsList.Any())
                {
                    sourcePartsDefaultsList.DefaultSort();
                }
            }
            return sourcePartsDefaultsList;
        }

        internal PartsDefaultsCache LoadData()
        {
            Clear();
            // Dictionary.Add throws ArgumentException if two rows give the same sort index, that
            // is the same field, mask and submask.
            GetList().ForEach(pd => Add(pd.SortIndex, pd));

            return this;
        }

        public PartsDefaults GetItem(string fieldName, short? maskNr = null, short? masksSubNr = null)
        {
            return this[PartsDefaults.GetSortIndex(fieldName, maskNr, masksSubNr)];
        }

        public PartsDefaults GetBestMatch(string fieldName, short? maskNr = null, short? masksSubNr = null, Func<PartsDefaults, bool> matchFunc = null)
        {
            // Tries three keys from most to least specific and returns the first existing row that
            // passes matchFunc, which by default accepts any row. Example: ("X", 3, 7) tries
            // "X+0000000003+0000000007", then "X+0000000003+", then "X++".
            string si = PartsDefaults.GetSortIndex(fieldName, maskNr, masksSubNr);
            if (ContainsKey(si))
            {
                if ((matchFunc ?? defaultMatchFunc)(this[si]))
                    return this[si];
            }
            si = PartsDefaults.GetSortIndex(fieldName, maskNr, null);
            if (ContainsKey(si))
            {
                if ((matchFunc ?? defaultMatchFunc)(this[si]))
                    return this[si];
            }
            si = PartsDefaults.GetSortIndex(fieldName, null, null);
            if (ContainsKey(si))
            {
                if ((matchFunc ?? defaultMatchFunc)(this[si]))
                    return this[si];
            }

            // With no match, the one static DefaultPD instance is returned, a virtual row with no
            // field name, so a change made to it is seen by every later caller.
            return DefaultPD;
        }

        private readonly Func<PartsDefaults, bool> defaultMatchFunc = pd => true;
        private readonly Func<PartsDefaults, bool> valueMatchFunc = pd => pd.HasValue;

        public PartsDefaults GetBestValueMatch(string fieldName, short? maskNr = null, short? masksSubNr = null)
        {
            return GetBestMatch(fieldName, maskNr, masksSubNr, valueMatchFunc);
        }

        public IEnumerable<string> GetAvailableFields()
        {
            return GetList().Select(pd => pd.FieldName).Distinct();
        }
    }

    public class PartsDefaultsTree : WTTree<PartsDefaults>
    {
        public PartsDefaultsTree() : base(new PartsDefaults { TreeLevel = PDTREE_LEVEL.ROOT }) { }

        public void LoadData()
        {
            LoadTree(PartsDefaultsCache.GetList());
        }

        private void LoadTree(PartsDefaultsList pdList)
        {
            if (pdList.Count == 0) return;
            // Single pass over the sorted list with pipe as a cursor node: i advances only when
            // the current row has been attached; otherwise the cursor moves and the same row is
            // tried again.
            var i = 0;
            var fieldName = pdList[0].FieldName;
            WTTree<PartsDefaults> pipe = this;
            for (;;)
            {
                if (i == pdList.Count) break;
                var pd = pdList[i];
                if (pd.FieldName == fieldName)
                {
                    //Siblings
                    if (pd.TreeLevel == pipe.Value.TreeLevel)
                    {
                        // A row at the cursor's level is a sibling and goes under the cursor's
                        // parent if IsChildOf agrees; otherwise the cursor falls back to the
                        // field's PART node through GetThisOrParent and the row is retried.
                        if (pd.IsChildOf(pipe.Parent.Value))
                        {
                            i++;
                            pipe = pipe.Parent.AddChild(pd);
                        }
                        else pipe = pipe.GetThisOrParent(item => item.TreeLevel == PDTREE_LEVEL.PART);
                    }
                    // Childs
                    else if (pd.TreeLevel == pipe.Value.TreeLevel + 1)
                    {
                        // A row one level deeper goes under the cursor when it belongs there, for
                        // example a submask of mask 3 under mask 3.
                        if (pd.IsChildOf(pipe.Value))
                        {
                            i++;
                            pipe = pipe.AddChild(pd);
                        }
                        else pipe = pipe.GetThisOrParent(item => item.TreeLevel == PDTREE_LEVEL.PART);
                    }
                    // no parent at all
                    else
                    {
                        // Any other level gap is bridged by a virtual node one level below the
                        // cursor, which becomes the new cursor. Example: a field whose first row
                        // is a mask row has no part row, so a virtual part node is added under the
                        // root before the mask is attached.
                        pipe = pipe.AddChild(pd.GetVirtualParent(pipe.Value.TreeLevel + 1));
                    }
                }
                else
                {
                    // A new field name restarts from the root without advancing i, so the row is
                    // handled again under its own name.
                    pipe = Root;
                    fieldName = pd.FieldName;
                }
            }
        }

        public void DebugPrint()
        {
            Traverse(pd => Trace.WriteLine(pd.DebugPrint));
        }
    }
}
