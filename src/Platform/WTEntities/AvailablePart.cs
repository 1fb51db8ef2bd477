/*
 * Lists the parts an account holds, with quantities, by reading Actions joined with Parts, and
 * looks up each row's part on demand. AvailablePart receives the aliased query columns: Nr carries
 * the part ID, Amount the quantity, and UNr and Caption come from Parts. One list takes the open
 * positive debits into an account, and the other nets everything moved into the account against
 * everything moved out.
 */
using System;
using GalviDex.Base;
using static GalviDex.Base.WTLanguage;

namespace GalviDex.Platform.WTEntities
{

    #region AvailableParts
    [DBTable("Actions", "ID", KeyName = "Nr")]
    public class AvailablePart : WTAutoNrEntity
    {
        double _AmountAsFloat;
        string _Caption;
        private int? _UNr;
        public ActionPart _Part = null;

        public AvailablePart() : base() { }
        public AvailablePart(WTDataProvider wtdp) : base(wtdp) { }
        /// <summary>
        /// Nr holds Actions.PartID through the query alias, so this is the part ID, not an action
        /// number.
        /// </summary>
        public int PartId { get { return NrAsInt; } }

        [DBFieldDouble(DBFieldName = "Amount")]
        public double AmountAsFloat
        {
            get { return _AmountAsFloat; }
            set { SetField(ref _AmountAsFloat, value); }
        }

        /// <summary>
        /// Reading rounds the stored double half to even, so 2.5 gives 2 and 3.5 gives 4.
        /// </summary>
        public int Amount
        {
            get { return Convert.ToInt32(AmountAsFloat); }
            set { AmountAsFloat = value; }
        }

        [DBFieldString(DefaultValue = null)]
        public string Caption
        {
            get { return _Caption; }
            set { SetField(ref _Caption, value); }
        }

        [DBFieldInt(DefaultValue = null)]
        public int? UNr
        {
            get { return _UNr; }
            set { SetField(ref _UNr, value); }
        }

        public ActionPart Part
        {
            // Without a UNr this returns null. LoadByUNr runs on every get, cached part included,
            // and a failed load clears the cache so the next get tries again.
            get
            {
                if (_Part == null)
                    if (UNr.HasValue)
                    {
                        _Part = new ActionPart(WTDP, 0, 0);
                        _Part.UNr = UNr.Value;
                    }
                    else
                    {
                        _Part = null;
                        return _Part;
                    }

                if (!_Part.LoadByUNr())
                    _Part = null;
                return _Part;
            }
        }
    }

    public class PartsAvailableInAccountByDebitList : ForeignEntitiesList<AvailablePart>
    {
        public PartsAvailableInAccountByDebitList(int accountNr) : base(null, accountNr) { }
        protected override string GetQuery()
        {
            // One row per opened action into the account with a positive Debit. Nothing is summed,
            // so a part can appear more than once.
            return "SELECT Actions.Debit AS Amount, Actions.PartID AS Nr, Parts.UNr AS UNr, Parts.Descript AS Caption FROM (Actions INNER JOIN Parts ON Actions.PartID = Parts.ID)" +
                $" WHERE AccountNrTo = {ParentId} AND State = {(int)WTActionStates.Opened} AND Debit > 0 ORDER BY Parts.UNr";
        }
    }

    public class PartsAvailableInAccountByInOutList : ForeignEntitiesList<AvailablePart>
    {
        private readonly int? PartId;
        public PartsAvailableInAccountByInOutList(int accountNr, int? partId = null) : base(null, accountNr) { PartId = partId; }
        protected override string GetQuery()
        {
            string partOnlyWhere = PartId.HasValue ? $" AND PartID={PartId.Value}" : "";

            // For each part, the Value moved into the account minus the Value moved out of it. For
            // example, 10 in and 4 out gives Amount 6. Parts that net to zero or less are dropped,
            // and partId narrows both halves to one part.
            return $@"SELECT UNr, Nr, SUM(Val) AS Amount, Descript AS Caption FROM
                (
                    SELECT Parts.UNr, Actions.PartID AS Nr, SUM(Value) AS Val, Parts.Descript FROM (Actions INNER JOIN Parts ON Actions.PartID = Parts.ID)
                    WHERE AccountNrTo={ParentId}{partOnlyWhere} GROUP BY Parts.UNr, Actions.PartID, Parts.Descript
                    UNION
                    SELECT Parts.UNr, Actions.PartID AS Nr, -SUM(Value) AS Val, Parts.Descript FROM (Actions INNER JOIN Parts ON Actions.PartID = Parts.ID)
                    WHERE AccountNrFrom={ParentId}{partOnlyWhere} GROUP BY Parts.UNr, Actions.PartID, Parts.Descript
                ) AS S
                GROUP BY S.UNr, S.Nr, S.Descript
                HAVING SUM(Val) > 0
                ORDER BY S.UNr";
        }
    }

    #endregion
}
