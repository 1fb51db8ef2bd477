using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using GalviDex.Base;

using static GalviDex.Base.UI.Search.Criterion;
using GalviDex.Base.UI.Search;
using GalviDex.Platform.WTEntities;

/// Provides search criteria for entities based on some relevant properties of related to this entity
namespace GalviDex.Platform.Search
{
    // Criterion limiting search results to those entities related to some revision control state (release or not) of ToolPartsCatalog
    public class RCStateExactCriterion : BoolValueCriterion
    {
        public RCStateExactCriterion(string name, RevisionStates _RCStateID = RevisionStates.Release)
            : base(name)
        {
            RCStateID = _RCStateID;
        }

        private RevisionStates RCStateID { get; set; }

        public override void Set(object valueExpression)
        {
            // Throws if the value is null or not a bool.
            bool bValue = (bool)valueExpression;

            // True means no restriction; false filters to the one exact state.
            if (bValue)
            {
                Reset();
                return;
            }

            // The first placeholder stays in the clause as {0} and is filled with the field name
            // in FilterString, e.g. "{0}=3" becomes "RCStateID=3".
            FilterClause = string.Format("{0}={1}", "{0}", (int)RCStateID);
        }

        public override string FilterString => string.Format(FilterClause, Name);
    }

    // Base criterion class for criteria limiting search results to any entities related to some of WT Settings
    public abstract class WTSettingCriterion : NullableIntValueCriterion
    {
        protected static TempSettings TS = TempSettings.GetInstance();

        public WTSettingCriterion(string name)
            : base(name)
        {
            // The value comes from a virtual property that is called from the base constructor, so
            // derived types must not depend on their own constructor state when computing it.
            Set(null); // sets the Value property to currently applicable WT Setting value, or 0 if there is none
            TS.PropertyChanged += TS_PropertyChanged;
        }
        protected abstract int? WTSettingValue { get; }
        protected abstract string WTSettingName { get; }

        public sealed override void Set(object valueExpression)
        {
            // The argument is ignored; a missing setting becomes 0.
            base.Set(WTSettingValue.GetValueOrDefault());                   // anyways - valueExpression is ommitted
        }

        private void TS_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == WTSettingName)
            {
                Set(null);                              // anyways - valueExpression is ommitted
            }
        }
    }

    // criterion limiting searching results to those entities that are related to some active tool
    public class ActiveToolNrCriterion : WTSettingCriterion
    {
        public ActiveToolNrCriterion(string name)
            : base(name)
        { }

        protected override int? WTSettingValue => ActiveEntity<Tool>.KeyValue;
        protected override string WTSettingName => ActiveEntity<Tool>.SettingName;
    }

    // criterion limiting search results to those entities that are related to some active part
    public class ActivePartIDCriterion : WTSettingCriterion
    {
        public ActivePartIDCriterion(string name)
            : base(name)
        { }

        protected override int? WTSettingValue => ActiveEntity<Part>.KeyValue;
        protected override string WTSettingName => ActiveEntity<Part>.SettingName;
    }

    // criterion limiting search results to those entities related to some revision control state (release or not) of ToolPartsCatalog
    public class RCStateCriterion : IntValueCriterion
    {
        public int RCStateID { get { return Value; } set { Value = value; } }
        public bool AllStates { get { return All; } set { All = value; } }

        public RCStateCriterion(string name)
            : base(name)
        { }

        public override void Set(object valueExpression)
        {
            RCStateID = Convert.ToInt32(valueExpression);

            // Zero means any state and clears the filter.
            if (RCStateID == 0)
            {
                Reset();
                return;
            }

            // State 1 also matches rows where the state is NULL, e.g. "(RCState=1 OR RCState IS
            // NULL)".
            FilterClause = string.Format("({0}={1}{2})", "{0}", RCStateID, RCStateID == 1 ? " OR {0} IS NULL" : "");
        }

        public override string FilterString => HasValue ? string.Format(FilterClause, Name) : "";
    }

    // criterion limiting searching results to those entities related to some revision control state equal to or lower than the limiting state 
    public class RCStateLimitedCriterion : BoolValueCriterion
    {
        public RCStateLimitedCriterion(string name, RevisionStates _RCStateIDLimit = RevisionStates.Release)
            : base(name)
        {
            RCStateIDLimit = _RCStateIDLimit;
        }

        private RevisionStates RCStateIDLimit { get; set; }

        public override void Set(object valueExpression)
        {
            bool bValue = (bool)valueExpression;

            if (bValue)
            {
                Reset();
                return;
            }

            // Includes NULL states, so rows without a revision state always pass this limit.
            FilterClause = string.Format("({0}<={1} OR {0} IS NULL)", "{0}", (int)RCStateIDLimit);
        }

        public override string FilterString => HasValue ? string.Format(FilterClause, Name) : "";
    }

    // criterion generated based on the currently logged on user
    public class MineOnlyCriterion : BoolValueCriterion
    {
        private static readonly Logger log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public MineOnlyCriterion(string name)
            : base(name)
        { }

        public override void Set(object valueExpression)
        {
            bool bValue = (bool)valueExpression;                           // nullable to bool convertion, just in case

            // Filtering only happens on an actual change, so the same value set twice raises no
            // event.
            if (bValue != LastValue)
            {
                LastValue = bValue;
                // Keeps rows whose User field has a non-empty value.
                FilterClause = bValue ? "Len(User)>0" : "";
                OnValueChanged((bool)valueExpression);             // anyways - valueExpression is ommitted 
            }
        }

        public override string FilterString => HasValue ? FilterClause : "";
    }

    // criterion limiting searching results to those entities for which user has set the Prefer flag
    public class PreferredCriterion : SubsetBoolCriterion
    {
        public PreferredCriterion(string name)
            : base(name)
        { }

        /// <summary>
        /// Adds a condition on the current site number to the base true filter, so preferred flags
        /// apply per site.
        /// </summary>
        protected override string FilterStringForTrue => $"{base.FilterStringForTrue} AND SiteParts.SiteNr={Site.CurrentNr}";
        protected override string FilterStringForFalse => "";
    }

    // criterion allowing to limit the entities searching results based on entity's OwnerNr field
    public class OwnerCriterion : ShortValueCriterion
    {
        /// <summary>
        /// A sentinel outside valid owner numbers; while it is set, HasValue stays false and no
        /// owner filter applies.
        /// </summary>
        public const short MissingOwnerNr = -1; // chosen arbitrarily, should differ from any proper OwnerNr

        public OwnerCriterion(string name)
            : base(name)
        {
            Value = MissingOwnerNr;
        }

        public override void Reset()
        {
            Value = MissingOwnerNr;
            FilterClause = "";
        }

        public override bool HasValue => !All && Value != MissingOwnerNr;
    }

    // base class of criteria returning searching results based on the user rights assigned by the Client Configurator 
    public class UserRightCriterion : BoolValueCriterion
    {
        protected string RightName;

        private string _filterStringForFalse;
        private string _filterStringForTrue;

        public UserRightCriterion(string name, string rightName, string falseExpression = "", string trueExpression = "")
            : base(name)
        {
            RightName = rightName;

            _filterStringForFalse = falseExpression;
            _filterStringForTrue = trueExpression;
        }

        protected override string FilterStringForFalse
        {
            get { return _filterStringForFalse; }
            set { _filterStringForFalse = value; }
        }

        protected override string FilterStringForTrue
        {
            get { return _filterStringForTrue; }
            set { _filterStringForTrue = value; }
        }

        /// <summary>
        /// The clause is appended to the field name, e.g. "OwnerNr" and "=0" give "OwnerNr=0".
        /// </summary>
        public override string FilterString => HasValue ? (Name + FilterClause) : "";

        public override void Set(object valueExpression)
        {
            // With a null argument, the user's right decides the value.
            base.Set(valueExpression ?? WTTechApplication.appUser.GetRight(RightName));
        }
    }

    // criterion limiting search results to those entities allowed to be seen based on the user rights assigned by the Client Configurator
    public class ToolPartsCatalogUserRightCriterion : UserRightCriterion
    {
        /// <summary>
        /// Users with the right get an empty clause; users without it are limited to owner number
        /// 0.
        /// </summary>
        public ToolPartsCatalogUserRightCriterion()
            : base("OwnerNr", "ToolPartsCatalog", "=0", "")
        { }
    }

    // Criterion based on tool match codes - applies to combination tools and tool slots (subactions and sub-tools limited to two match codes)
    public class MatchCodeCriterion : Criterion
    {
        public MatchCodeCriterion(string name)
            : base(name)
        {}

        public override void Set(object valueExpression)
        {
            // With All set, the filter is cleared no matter which match codes are configured.
            if (All)
            {
                FilterClause = "";
                return;
            }

            var filters = new List<string>();

            var matchCodes = ToolMatchConfig.GetInstance();
            if (matchCodes.ToolDirectionC)
            {
                if (matchCodes.ToolMatchC1.HasValue || matchCodes.ToolMatchC2.HasValue || matchCodes.ToolMatchC3.HasValue)
                {
                    var matchC1Filters = new List<string>();

                    if (matchCodes.ToolMatchC1.HasValue)
                        matchC1Filters.Add($"MatchM1={matchCodes.ToolMatchC1.Value}");
                    // All three C codes are compared with MatchM1, so any of them can match.
                    if (matchCodes.ToolMatchC2.HasValue)
                        matchC1Filters.Add($"MatchM1={matchCodes.ToolMatchC2.Value}");
                    if (matchCodes.ToolMatchC3.HasValue)
                        matchC1Filters.Add($"MatchM1={matchCodes.ToolMatchC3.Value}");
                    filters.Add($"({string.Join(" OR ", matchC1Filters)})");
                }
            }
            else
            {
                if (matchCodes.ToolMatchM1.HasValue)
                {
                    var matchCFilters = new List<string>()
                    {
                        $"MatchC1={matchCodes.ToolMatchM1.Value}",
                        $"MatchC2={matchCodes.ToolMatchM1.Value}",
                        $"MatchC3={matchCodes.ToolMatchM1.Value}"
                    };
                    filters.Add($"({string.Join(" OR ", matchCFilters)})");
                }
            }

            if (matchCodes.ToolMatchCheckEnabled)
            {
                if (matchCodes.ToolMachineMatch.HasValue)
                    filters.Add($"(Adapter=0 OR (Adapter<>0 AND MatchM1={matchCodes.ToolMachineMatch.Value}))");

                // Add-ons and measure points always pass the match check, no matter what the codes
                // are.
                var matchOrExceptionsFilters = new List<string>() { "(AddOn<>0) OR (MeasurePoint<>0)" };
                
                if (matchCodes.ToolDirectionC)
                {
                    string ccodesMatchFilter = MatchCodesCFilter(matchCodes.ToolMatchC1, matchCodes.ToolMatchCMode1, matchCodes.ToolMatchCMin1, matchCodes.ToolMatchCMax1,
                                                                 matchCodes.ToolMatchC2, matchCodes.ToolMatchCMode2, matchCodes.ToolMatchCMin2, matchCodes.ToolMatchCMax2,
                                                                 matchCodes.ToolMatchC3, matchCodes.ToolMatchCMode3, matchCodes.ToolMatchCMin3, matchCodes.ToolMatchCMax3);

                    if (!string.IsNullOrEmpty(ccodesMatchFilter))
                        matchOrExceptionsFilters.Add(ccodesMatchFilter);
                }
                else
                {
                    string mcodesMatchFilter = MatchCodesMFilter(matchCodes.ToolMatchM1, matchCodes.ToolMatchSize1);

                    if (!string.IsNullOrEmpty(mcodesMatchFilter))
                        matchOrExceptionsFilters.Add(mcodesMatchFilter);
                }

                filters.Add($"({string.Join(" OR ", matchOrExceptionsFilters)})");
            }

            FilterClause = filters.Any() ? string.Join(" AND ", filters) : "";
        }

        /// <summary>
        /// Mode 2 requires the exact minimum size and mode 3 an inclusive range; any other mode
        /// checks only the code.
        /// </summary>
        private string MatchCodeCFilter(int? C, short CMode, float CMin, float CMax)
        {
            if (!C.HasValue)
                return null;

            // Invariant formatting keeps the decimal point as a dot in the filter, e.g. 12.5 and
            // not 12,5.
            var CminS = CMin.ToInvariantString();
            var CmaxS = CMax.ToInvariantString();
            var filter = $"MatchM1={C.Value}";
            if (CMode == 2) filter += $" AND (MatchSize1={CminS})";
            else if (CMode == 3) filter += $" AND MatchSize1<={CmaxS} AND {CminS}<=MatchSize1";
            return $"({filter})";
        }

        private string MatchCodesCFilter(int? C1, short CMode1, float CMin1, float CMax1,
                                         int? C2, short CMode2, float CMin2, float CMax2,
                                         int? C3, short CMode3, float CMin3, float CMax3)
        {
            if (!C1.HasValue && !C2.HasValue && !C3.HasValue)
                return null;

            var ccodesFilters = new List<string>()
            {
                MatchCodeCFilter(C1, CMode1, CMin1, CMax1),
                MatchCodeCFilter(C2, CMode2, CMin2, CMax2),
                MatchCodeCFilter(C3, CMode3, CMin3, CMax3)
            }.Where(s => s != null);

            return $"(NOT MatchM1 IS NULL) AND ({string.Join(" OR ", ccodesFilters)})";
        }

        private string MatchCodesMFilter(int? M1, float Size1)
        {
            var mcodesFilters = new List<string>();
            var Mine1S = Size1.ToInvariantString();
            if (!M1.HasValue)
                return null;

            // The doubled braces leave {0} for the slot number 1 to 3. Because AND binds tighter
            // than OR, this reads as mode 1, or mode 2 with an equal minimum, or mode 3 with Size1
            // between the minimum and maximum.
            var mcodeFilterTemplate = $"(NOT MatchC{{0}} IS NULL) AND (MatchC{{0}}={M1.Value}) AND (MatchCMode{{0}}={(short)1} OR MatchCMode{{0}}={(short)2} AND MatchCMin{{0}}={Mine1S} OR MatchCMode{{0}}={(short)3} AND {Mine1S}<=MatchCMax{{0}} AND {Mine1S}>=MatchCMin{{0}})";
            for (int i = 1; i <= 3; i++)
                mcodesFilters.Add(string.Format(mcodeFilterTemplate, i));

            return string.Join(" OR ", mcodesFilters);
        }
    }

    // criterion allowing to improve search expression results when filtering string search results by tool number
    public class ToolCriterion : IntTextCriterion
    {
        public ToolCriterion(string name)
            : base(name)
        { }

        public override string FilterString
        {
            get
            {
                // If the text does not parse, no filter applies at all.
                if (!(HasValue && TryParseAsSQL(FilterClause, out var clause)))
                    return "";

                // Input without a sign is compared with =, while input with a sign uses its own
                // operator; the tool number is checked against both Nr and [T-Number].
                var eqOrLike = (HasSign ? "" : "=");
                return $"(Nr{eqOrLike}{clause} OR [T-Number]{eqOrLike}{clause})";
            }
        }
    }
}
