using System;
using System.Collections.Generic;
using System.Linq;
using GalviDex.Base;
using GalviDex.Platform.WTEntities;

namespace GalviDex.Platform.Logistics
{
    /// <summary>
    /// Which account of its actions a list of actions is about: the one they come from, or the one
    /// they go to.
    /// </summary>
    public enum ActionDirection
    {
        FromAccount,
        ToAccount
    }

    /// <summary>
    /// Actions filtered by conditions on the Actions table, and the bookings of parts between
    /// accounts. A booking is a transaction (one TID): it is started with the amount open (Debit)
    /// and ended by booking the amount that was actually moved; moved amounts change the part's
    /// stock figures at the sites of the accounts (see <see cref="PartsInAccountInfo"/> for which
    /// accounts count).
    /// </summary>
    public class WTActions : EntitiesList<ActionBase>
    {
        private readonly List<string> conditions = new List<string>();

        public ActionDirection Direction { get; }

        public WTActions(ActionDirection direction) : base(null)
        {
            Direction = direction;
        }

        /// <summary>Adds an SQL condition on the Actions table; all conditions must hold.</summary>
        public void ConditionAdd(string condition)
        {
            conditions.Add(condition);
        }

        public bool Empty => Count == 0;

        protected override string GetQuery()
        {
            string where = conditions.Count == 0 ? "" : " WHERE " + string.Join(" AND ", conditions.Select(c => "(" + c + ")"));
            string accountField = Direction == ActionDirection.FromAccount ? nameof(ActionBase.AccountNrFrom) : nameof(ActionBase.AccountNrTo);
            return $"SELECT {ItemKeyName}, {ItemDBMeta.GetFieldsAsString(null, false, true)} FROM {ItemTableName}{where} ORDER BY {accountField}, DateStart, {ItemKeyName};";
        }

        /// <summary>
        /// Starts a transaction: books a new action of the role action account's type with the
        /// amount open as Debit. A planned action (e.g. in the shopping cart) moves nothing yet.
        /// Returns null when no action may be added (see <see cref="ActionBase.GetNewInstance"/>).
        /// </summary>
        public static ActionBase TransStart(WTRoleActionAccount raa, ActionPart part, int value, string text,
            WTActionStates state = WTActionStates.Active, float? price = null, int? addressNr = null, string mid = null)
        {
            RoleActionAccount raAccount = raa.CurrentRoleActionAccount;
            ActionBase action = ActionBase.GetNewInstance(raAccount.AccountNrFrom, raAccount.AccountNrTo, addressNr, actionPart: part,
                actionState: state, actionType: raAccount.ActionType, text: text, value: value, debit: value, MID: mid);
            if (action == null)
                return null;
            action.Price = price ?? part.Price;
            action.DBInsert();
            if (state != WTActionStates.Planned)
                BookOnPart(action);
            return action;
        }

        /// <summary>
        /// Ends a transaction: books the amount moved as a done action of the role action account's
        /// type. Given the action that started the transaction, the new action belongs to its
        /// transaction and the amount is taken from its Debit; the starting action stays active
        /// while a Debit is left, else it is closed. With nothing moved only the starting action is
        /// updated and returned.
        /// </summary>
        public static ActionBase TransEnd(WTRoleActionAccount raa, ActionBase actionTrans, ActionPart part, int value, string text)
        {
            RoleActionAccount raAccount = raa.CurrentRoleActionAccount;
            if (actionTrans != null)
            {
                actionTrans.Debit = Math.Max(0, actionTrans.Debit - value);
                actionTrans.ActionState = actionTrans.Debit > 0 ? WTActionStates.Active : WTActionStates.Closed;
                actionTrans.DBUpdate();
                if (value == 0)
                    return actionTrans;
            }
            ActionBase action = ActionBase.GetNewInstance(raAccount.AccountNrFrom, raAccount.AccountNrTo, actionTrans?.AddressNr, actionTrans, part,
                WTActionStates.Done, actionType: raAccount.ActionType, text: text, value: value, debit: 0);
            if (action == null)
                return null;
            if (actionTrans == null)
                action.Price = part.Price;
            action.DBInsert();
            BookOnPart(action);
            return action;
        }

        /// <summary>Marks all actions of the transaction as done.</summary>
        public static void TransDone(int tId)
        {
            WTDataProvider.GetDefaultInstance().ExecuteNonQuery("UPDATE Actions SET State=@state WHERE TID=@tid;",
                new[] { "@state", "@tid" }, new object[] { (short)WTActionStates.Done, tId });
        }

        /// <summary>
        /// Changes the stock figures (SiteParts) of the action's part by the amount moved, at the
        /// site of each account: stock counts what is in stock or in use, available what is in
        /// stock.
        /// </summary>
        private static void BookOnPart(ActionBase action)
        {
            if (action.Value == 0)
                return;
            WTDataProvider wtdp = action.WTDP;
            foreach (var (accountNr, sign) in new[] { (action.AccountNrFrom, -1), (action.AccountNrTo, 1) })
            {
                using (var dt = wtdp.FillDataTable("SELECT AccountTypeNr, SiteNr FROM Accounts WHERE Nr=@nr", new[] { "@nr" }, new object[] { accountNr }))
                {
                    if (dt.IsEmpty())
                        continue;
                    var accountType = (WTAccountTypes)dt.FValue<int>("AccountTypeNr");
                    int stock = sign * action.Value * CountsAsStock(accountType), available = sign * action.Value * CountsAsAvailable(accountType);
                    if (stock != 0 || available != 0)
                        wtdp.ExecuteNonQuery("UPDATE SiteParts SET Stock=Stock+@stock, Available=Available+@available WHERE SiteNr=@siteNr AND PartID=@partId;",
                            new[] { "@stock", "@available", "@siteNr", "@partId" }, new object[] { stock, available, dt.FValue<int>("SiteNr"), action.PartID });
                }
            }
        }

        private static int CountsAsStock(WTAccountTypes accountType) => accountType == WTAccountTypes.InStock || accountType == WTAccountTypes.InUse ? 1 : 0;

        private static int CountsAsAvailable(WTAccountTypes accountType) => accountType == WTAccountTypes.InStock ? 1 : 0;
    }
}
