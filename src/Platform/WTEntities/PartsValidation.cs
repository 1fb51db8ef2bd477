using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using GalviDex.Base;
using static GalviDex.Base.DataExtensions;

namespace GalviDex.Platform.WTEntities
{
    /// <summary>
    /// A validation rule for parts, stored in the PartsValidation table.
    /// A rule may be scoped to a masks subsidiary, to a mask or be generic.
    /// </summary>
    [DBTable("PartsValidation", "Nr")]
    public class PartsValidation : WTNrEntity
    {
        /// <summary>
        /// When both this field and MaskNr have values, this one decides the scope, and MaskNr is
        /// then ignored by Scope.
        /// </summary>
        private short? _MasksSubNr;
        private short? _MaskNr;
        private MasksSub _masksSub;

        private string _VRule;
        private string _VMessage;
        private bool _InheritValues;


        /// <summary>
        /// Specified to what <see cref="MasksSub"/> entity this rule relates to.
        /// If it does not, <see cref="IsMasksSubSpecific"/> is false, otherwise true.
        /// This field (restrictive) related to <see cref="MaskNr"/> (generally) for specificity.
        /// </summary>
        [DBFieldShort(DefaultValue = null)]
        public short? MasksSubNr
        {
            get => _MasksSubNr;
            set => SetField(ref _MasksSubNr, value, nameof(MasksSubNr));
        }

        /// <summary>
        /// Specifies to what <see cref="GalviDex.Base.Mask"/> entity this rule relates to.
        /// This field shall be used, when <see cref="MasksSubNr"/> does not have any value.
        /// </summary>
        [DBFieldShort(DefaultValue = null)]
        public short? MaskNr
        {
            get => _MaskNr;
            set => SetField(ref _MaskNr, value, nameof(MaskNr));
        }

        /// <summary>
        /// Direct access to the <see cref="MasksSub"/> entity in use.
        /// The getter checks, if <see cref="MasksSubNr"/> differs from the currently referenced
        /// entity. If yes, the entity with that number is loaded.
        /// </summary>
        protected MasksSub FMasksSub
        {
            get
            {
                // The cached entity is reloaded only when its Nr no longer equals MasksSubNr. If
                // MasksSubNr becomes null, the old entity is still returned.
                if ((int?) _masksSub?.Nr != (int?) MasksSubNr)
                    if (MasksSubNr.HasValue)
                    {
                        // FillData(false) loads the entity right away, so each change of
                        // MasksSubNr costs a database read on the next get.
                        _masksSub = new Platform.WTEntities.MasksSub(WTDP, MasksSubNr.Value);
                        _masksSub.FillData(false);
                    }
                return _masksSub;
            }
        }


        /// <summary>
        /// Assayes, whether <see cref="MasksSubNr"/> has some value.
        /// </summary>
        private bool IsMasksSubSpecific => MasksSubNr.HasValue;

        /// <summary>
        /// Could be, if <see cref="IsMasksSubSpecific"/> is False AND 
        /// <see cref="MaskNr"/> has some value.
        /// </summary>
        private bool IsMaskSpecific => !IsMasksSubSpecific && MaskNr.HasValue;

        /// <summary>
        /// Returns the scope of the current rule. Either
        /// <list type="bullet">
        /// <item>
        /// <term><see cref="IsMasksSubSpecific"/> assertion (<see cref="PartsValidationScope.Direct"/>)</term>
        /// </item>
        /// <item>
        /// <term><see cref="IsMaskSpecific"/> assertion (<see cref="PartsValidationScope.Loose"/>)</term>
        /// </item>
        /// <item>
        /// <term><see cref="PartsValidationScope.Generic"/></term>
        /// </item>
        /// </list></summary>
        /// <remarks>Both <see cref="IsMaskSpecific"/> and <see cref="IsMasksSubSpecific"/> can be
        /// assayed, because one or the other attribute <see cref="MasksSubNr"/> or
        /// <see cref="MaskNr"/> respectively could be NULL. In fact both could be null too,
        /// therefore the rule scope is Generic.</remarks>
        public PartsValidationScope Scope => IsMasksSubSpecific ? PartsValidationScope.Direct :
                                             IsMaskSpecific ? PartsValidationScope.Loose : 
                                             PartsValidationScope.Generic;

        /// <summary>
        /// The validation rule expression.
        /// </summary>
        [DBFieldString]
        public string VRule
        {
            get => _VRule;
            set => SetField(ref _VRule, value, nameof(VRule));
        }


        /// <summary>
        /// When the rule does not succeed, this message is emitted to the
        /// noted log. The Message format syntax may use .NET format values.
        /// Values are denoted by the order of values provided for the format.
        /// </summary>
        /// <example>"This message has some {0}. A second format value is destined {1}"</example>
        [DBFieldString]
        public string VMessage
        {
            get => _VMessage;
            set => SetField(ref _VMessage, value, nameof(VMessage));
        }
        
        [DBFieldBool]
        public bool InheritValues
        {
            get => _InheritValues;
            set => SetField(ref _InheritValues, value, nameof(InheritValues));
        }

        /// <summary>
        /// Get an enumeration of all existing PartsValidation rules.
        /// </summary>
        /// <param name="distinct">
        /// Specify here, whether each provided rule is unique (True) or all rules may occur
        /// more than once (False).
        /// </param>
        /// <returns>
        /// An <see cref="IEnumerable{T}"/> yield to a rule provided as string.
        /// </returns>
        public static IEnumerable<string> GetAllRules(bool distinct) =>
            from DataRow dr
            in WTDataProvider.WTDP.FillDataTable(
                "SELECT" + (distinct ? " DISTINCT" : "") + " VRule FROM PartsValidation"
            ).AsEnumerable()
            select dr.FValue<string>(0);



        /// <summary>
        /// Raised when validation rules were changed.
        /// </summary>
        public static event EventHandler PartRulesChanged;

        /// <summary>
        /// Emits the event <see cref="PartRulesChanged"/>.
        /// This is done, after a rule was inserted or updated.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnRulesChanged(object sender, EventArgs e) => PartRulesChanged?.Invoke(this, e);

        
        public override int DBUpdate()
        {
            // The event fires only when the base call reports more than zero affected rows, so a
            // no-op save does not notify listeners.
            int ret = base.DBUpdate();
            // Event args are passed as null, so handlers must not rely on e.
            if(ret>0)
                OnRulesChanged(this, null);
            return ret;
        }

        /// <summary>
        /// Deletes are not overridden here, so removing a rule does not raise PartRulesChanged.
        /// </summary>
        public override int DBInsert()
        {
            int ret = base.DBInsert();
            if (ret > 0)
                OnRulesChanged(this, null);
            return ret;
        }

        public override string ToString() =>
            $"{base.ToString()}, MaskNr={MaskNr}, MasksSubNr={MasksSubNr}, <{VRule}>";

        public PartsValidation():base(){}

            

    }

    /// <summary>
    /// Required for PartsValidation rules filtering
    /// </summary>
    public class PartValidationList : WTDataBoundList<PartsValidation> {

        private readonly int? maskNr;
        private readonly int? masksSubNr;

        public PartValidationList(
            WTDataProvider wtdp,
            int? maskNr = null,
            int? masksSubNr = null 
        ) : base (wtdp)
        {
            this.maskNr = maskNr;
            this.masksSubNr = masksSubNr;
        }

        /// <summary>
        /// With no sub-mask, only rules of this mask, or generic rules when maskNr is null, are
        /// listed, and sub-mask rules are left out. With a sub-mask, it is MasksSubNr={sub} OR
        /// MaskNr={mask}. For example, sub 5 with mask 2 gives "WHERE MasksSubNr=5 OR MaskNr=2".
        /// </summary>
        private string whereSql =>
            "WHERE " + (
                masksSubNr is null ?
                (maskNr is null ? "MaskNr IS NULL" : $"MaskNr={maskNr}") +
                             " AND MasksSubNr IS NULL" : $"MasksSubNr={masksSubNr}" +
                (maskNr is null ? "" : $" OR MaskNr={maskNr}"));

        protected override string GetQuery()
        {
            // The filter is spliced in before ORDER BY, so this assumes the base query has an
            // ORDER BY and no WHERE of its own. Without an ORDER BY the filter is silently not
            // applied.
            var sql = base.GetQuery().Replace("ORDER BY", whereSql + " ORDER BY");
            ((ILogger)log).Trace("Using query: {0}", sql);
            return sql;
        }
        static readonly GalviDex.Base.Logger log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    }

}
