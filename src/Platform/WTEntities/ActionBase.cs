/*
 * Maps the Actions table to an entity and holds the static bulk operations that rewrite that
 * table. Each instance carries one action's columns through SetField-backed properties, and
 * GetNewInstance builds an unsaved one from two accounts, an optional source action and an
 * optional part. Compress, ClearDebitForClosedActions and the two Close methods work on many rows
 * at once through SQL run on the default WTDataProvider. Compress and GetNewInstance both use
 * GetMaxTID so that new rows get a TID above every stored one. Compress turns off Action change
 * notifications while it writes and sends one notification when it ends.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Windows.Forms;
using GalviDex.Base;
using GalviDex.Platform.Logistics;
using static GalviDex.Base.WTDataProvider;
using static GalviDex.Base.WTForms;
using static GalviDex.Base.WTLanguage;
using static GalviDex.Base.WTLicenseProxy;

namespace GalviDex.Platform.WTEntities
{

    #region Action base

    [DBTable("Actions", "ID", KeyName = "Nr"),
           EntityContext(EntityContext.Action)]
    public class ActionBase : WTAutoNrEntity
    {
        private static readonly Logger log = LogManager.GetLogger(typeof(ActionBase));
        /// <summary>
        /// used in compression and inventory correction
        /// </summary>
        public const int PROGRESS_STEPS = 100;
        /// <summary>
        /// Built once. It matches actions in the Opened state whose type is one of the nine listed,
        /// and it is the WHERE clause of CloseAllOpenedSimpleActions.
        /// </summary>
        private static readonly string openedSimpleActionWhere = $"State={(int)WTActionStates.Opened} AND (" +
            $"ActionTypeNr={(int)WTActionTypes.Receive} OR " +
            $"ActionTypeNr={(int)WTActionTypes.Return} OR " +
            $"ActionTypeNr={(int)WTActionTypes.RepairIn} OR " +
            $"ActionTypeNr={(int)WTActionTypes.RepairOut} OR " +
            $"ActionTypeNr={(int)WTActionTypes.Sell} OR " +
            $"ActionTypeNr={(int)WTActionTypes.Support} OR " +
            $"ActionTypeNr={(int)WTActionTypes.Generate} OR " +
            $"ActionTypeNr={(int)WTActionTypes.Loss} OR " +
            $"ActionTypeNr={(int)WTActionTypes.Correct})";

        private int _TID;
        private int _ActionTypeNr;
        private int _AccountNrTo;
        private int _AccountNrFrom;
        private int _PartID;
        private Nullable<DateTime> _DateStart;
        private Nullable<DateTime> _DateEnd;
        private string _UserName;
        private short _stateNr;
        private string _text;
        private Nullable<int> _AddressNr;
        private Nullable<int> _CommissionNr;
        private string _MID;
        private int _Value;
        private int _Debit;
        private float _Price;

        public ActionBase() : base(null, 0) { }
        public ActionBase(WTDataProvider wtdp = null, long nr = 0) : base(wtdp, nr) { }

        /// <summary>
        /// Returns the highest TID now in Actions. Callers add to it to give new rows a TID above
        /// every existing one.
        /// </summary>
        private static int GetMaxTID()
        {
            return WTDataProvider.WTDP.GetScalar("SELECT Max(TID) FROM Actions;", 0);
        }

        /// <summary>
        /// Compress gives each compressed row a fresh TID above the old maximum. GetNewInstance
        /// copies the source action's TID when a source is given, so the new action shares it.
        /// </summary>
        [DBFieldInt(DefaultValue = null)]
        public int TID
        {
            get { return _TID; }
            set { SetField(ref _TID, value); }
        }

        [DBFieldInt]
        public int ActionTypeNr
        {
            get { return _ActionTypeNr; }
            set { SetField(ref _ActionTypeNr, value); }
        }

        /// <summary>
        /// Plain casts both ways with no range check, so any stored number round-trips even if no
        /// WTActionTypes member has that value.
        /// </summary>
        public WTActionTypes ActionType
        {
            get { return (WTActionTypes)ActionTypeNr; }
            set { ActionTypeNr = (int)value; }
        }

        [DBFieldInt(DefaultValue = null)]
        public int AccountNrTo
        {
            get { return _AccountNrTo; }
            set { SetField(ref _AccountNrTo, value); }
        }

        [DBFieldInt(DefaultValue = null)]
        public int AccountNrFrom
        {
            get { return _AccountNrFrom; }
            set { SetField(ref _AccountNrFrom, value); }
        }

        [DBFieldInt(DefaultValue = null)]
        public int PartID
        {
            get { return _PartID; }
            set { SetField(ref _PartID, value); }
        }

        [DBFieldDateTime(DefaultValue = null)]
        public DateTime? DateStart
        {
            get { return _DateStart; }
            set { SetField(ref _DateStart, value); }
        }

        [DBFieldDateTime(DefaultValue = null)]
        public DateTime? DateEnd
        {
            get { return _DateEnd; }
            set { SetField(ref _DateEnd, value); }
        }

        [DBFieldString(DefaultValue = null)]
        public string UserName
        {
            get { return _UserName; }
            set { SetField(ref _UserName, value); }
        }

        [DBFieldShort(DBFieldName = "State")]
        public short StateNr
        {
            get { return _stateNr; }
            set { SetField(ref _stateNr, value); }
        }

        public WTActionStates ActionState
        {
            get { return (WTActionStates)StateNr; }
            set { StateNr = (short)value; }
        }

        /// <summary>
        /// The brackets quote the column name in the generated SQL. Value below is mapped the same
        /// way.
        /// </summary>
        [DBFieldString(DefaultValue = null, DBFieldName = "[Text]")]
        public string Text
        {
            get { return _text; }
            set { SetField(ref _text, value); }
        }

        [DBFieldInt(DefaultValue = null)]
        public int? AddressNr
        {
            get { return _AddressNr; }
            set { SetField(ref _AddressNr, value); }
        }

        [DBFieldInt(DefaultValue = null)]
        public int? CommissionNr
        {
            get { return _CommissionNr; }
            set { SetField(ref _CommissionNr, value); }
        }

        [DBFieldString(DefaultValue = null)]
        public string MID
        {
            get { return _MID; }
            set { SetField(ref _MID, value); }
        }

        [DBFieldInt(DBFieldName = "[Value]")]
        public int Value
        {
            get { return _Value; }
            set { SetField(ref _Value, value); }
        }

        [DBFieldInt]
        public int Debit
        {
            get { return _Debit; }
            set { SetField(ref _Debit, value); }
        }

        [DBFieldFloat]
        public float Price
        {
            get { return _Price; }
            set { SetField(ref _Price, value); }
        }

        /// <summary>
        /// Expects the join to yield two rows, one per account; if both sides are the same
        /// account, or one account is missing, fewer rows come back and this returns false.
        /// </summary>
        public bool IsSiteToSite()
        {
            // The join yields one row for each Accounts row that matches either the From or the To
            // account of this action.
            DataTable actions = WTDP.FillDataTable("SELECT SiteNr FROM Actions, Accounts WHERE Actions.Nr=@actionNr AND (Accounts.Nr=Actions.AccountNrFrom " +
                " OR Accounts.Nr=Actions.AccountNrTo)", new string[] { "@actionNr" }, new object[] { Nr });
            // Only the first two rows are compared. Field<int> throws if a SiteNr is DBNull.
            return actions.Rows.Count > 1 && actions.Rows[0].Field<int>("SiteNr") != actions.Rows[1].Field<int>("SiteNr");
        }

        /// <summary>
        /// Sums Value and Debit over every group of matching rows in the date range and inserts one
        /// row per group. It then deletes the originals. Progress goes to the callback as values
        /// from 0 to PROGRESS_STEPS.
        /// </summary>
        public static void Compress(DateTime StartDate, DateTime EndDate, string descr, System.ComponentModel.ProgressChangedEventHandler progressChangedCallback)
        {
            log.Trace($"    ...starting compress");
            WTDataProvider wtdp = WTDataProvider.GetDefaultInstance();
            // Only rows whose State is 0 and whose ActionTypeNr is not 3 are grouped. Rows that
            // differ in any grouped column, Price or MID for example, stay in separate groups.
            DbCommand cmd = wtdp.GetCommand("SELECT Actions.ActionTypeNr, Actions.AccountNrTo, Actions.AccountNrFrom, Actions.PartID, Sum(Actions.Value) AS SumOfValue, \r\n    Sum(Actions.Debit) AS SumOfDebit, Actions.UserName, Actions.State, Actions.AddressNr, Actions.MID, Actions.Price \r\nFROM Actions \r\nWHERE ((Actions.DateStart)>=@StartDate And (Actions.DateStart)<=@EndDate) \r\nGROUP BY Actions.ActionTypeNr, Actions.AccountNrTo, Actions.AccountNrFrom, Actions.PartID, Actions.UserName, Actions.State, \r\n    Actions.AddressNr, Actions.MID, Actions.Price, Actions.State \r\nHAVING (Actions.State=0 AND (NOT Actions.ActionTypeNr = 3));");
            cmd.Parameters.Add(wtdp.GetDbParameterOfDateTime("@StartDate", StartDate));
            cmd.Parameters.Add(wtdp.GetDbParameterOfDateTime("@EndDate", EndDate));

            DataTable dt = wtdp.FillDataTable(cmd);
            int totalCount = dt.Rows.Count;
            log.Trace($"        ...for {totalCount} Action record groups");
            // With no groups the method returns here, so the callback never receives a report, not
            // even the final PROGRESS_STEPS.
            if (totalCount == 0)
                return;

            ActionBase action = new ActionBase(wtdp);
            int maxTID = GetMaxTID();
            // count starts at 1, so the first inserted row gets TID maxTID+1. The same counter
            // also drives progress.
            int count = 1;
            // Progress is count*PROGRESS_STEPS/(totalCount+2). With 3 groups it reports 20 here,
            // then 40, 60 and 80 after the inserts, and 100 after the delete.
            progressChangedCallback(null, new System.ComponentModel.ProgressChangedEventArgs(PROGRESS_STEPS / (totalCount + 2), null));

            log.Trace($"    ...adding grouped/compressed records");
            try
            {
                // Suspends Action change notifications while many rows are inserted and deleted.
                // The finally block restores them and sends one notification.
                EntityChangeObserver.SetAllowed(EntityContext.Action, false);
                foreach (DataRow r in dt.Rows)
                {
                    // One ActionBase instance is refilled and inserted for each group.
                    action.TID = maxTID + count;
                    action.ActionTypeNr = r.Field<int>("ActionTypeNr");
                    action.AccountNrTo = r.Field<int>("AccountNrTo");
                    action.AccountNrFrom = r.Field<int>("AccountNrFrom");
                    action.PartID = r.Field<int>("PartID");
                    // The provider may return the SUM as a double. If so it is converted instead,
                    // and Convert.ToInt32 rounds half to even, so 2.5 becomes 2.
                    try
                    {
                        action.Value = r.Field<int>("SumOfValue");
                    }
                    catch (InvalidCastException)
                    {
                        action.Value = Convert.ToInt32(r.Field<double>("SumOfValue"));
                    }
                    try
                    {
                        action.Debit = r.Field<int>("SumOfDebit");
                    }
                    catch (InvalidCastException)
                    {
                        action.Debit = Convert.ToInt32(r.Field<double>("SumOfDebit"));
                    }
                    // The compressed row is dated at EndDate, or at the current time if EndDate is
                    // still in the future.
                    action.DateStart = EndDate > DateTime.Now ? DateTime.Now : EndDate;    // Datum des letzten Datensatzes
                    action.DateEnd = action.DateStart;
                    action.UserName = r.Field<string>("UserName");
                    action.StateNr = r.Field<short>("State");
                    action.Text = descr;
                    action.AddressNr = r.Field<int?>("AddressNr");
                    action.MID = r.Field<string>("MID");
                    action.Price = r.Field<float>("Price");
                    action.DBInsert();
                    progressChangedCallback(null, new System.ComponentModel.ProgressChangedEventArgs(++count * PROGRESS_STEPS / (totalCount + 2), null));
                }
                log.Trace($"    ...adding records finished, deleting original Action records");
                // Originale Action-Records löschen
                cmd = wtdp.GetCommand("DELETE FROM Actions WHERE ((Actions.DateStart)>=@StartDate And (Actions.DateStart)<=@EndDate AND ((Actions.State)=0)) AND (NOT Actions.ActionTypeNr = 3) AND TID<@NextTID;");
                // TID<maxTID+1 limits the delete to rows that existed before compression, so the
                // new rows, which have TIDs from maxTID+1 upward, survive even though they fall in
                // the same date range.
                cmd.Parameters.Add(wtdp.GetDbParameterOfDateTime("@StartDate", StartDate));
                cmd.Parameters.Add(wtdp.GetDbParameterOfDateTime("@EndDate", EndDate));
                cmd.Parameters.Add(wtdp.GetDbParameter("@NextTID", maxTID + 1));
                log.Trace($"        ...{wtdp.ExecuteNonQuery(cmd)} records deleted");
            }
            finally
            {
                // Runs even if an insert or the delete throws, so notifications are never left
                // switched off.
                EntityChangeObserver.SetAllowed(EntityContext.Action, true);
                EntityChangeObserver.NotifyDataChange(EntityContext.Action, typeof(ActionBase), null, UpdateMode.UpdateAny);
            }
            progressChangedCallback(null, new System.ComponentModel.ProgressChangedEventArgs(PROGRESS_STEPS, null));
        }

        /// <summary>
        /// Builds an action in memory without inserting it, and callers must handle a null result.
        /// TID, MID, Price and PartID come from src when it is given. MID and PartID then fall back
        /// to actionPart, and finally to null or 0.
        /// </summary>
        public static ActionBase GetNewInstance(int accountFrom, int accountTo, int? addressNr, ActionBase src = null, ActionPart actionPart = null,
            WTActionStates actionState = WTActionStates.Active, string userName = null, WTActionTypes actionType = WTActionTypes.Cancel,
            string text = null, int value = 0, int debit = 0, string MID = null)
        {
            // Without a valid tool library license, once the Actions count reaches PROGRESS_STEPS
            // (100) the user sees a message box and no action is created.
            if (!IsToolLibraryLicenseValid)
            {
                if (WTDataBound.GetCount<ActionBase>() >= PROGRESS_STEPS)
                {
                    ShowInfoMessageBox(WTLanguage.GetDefaultInstance().GetMsgSafe(234, "Für die weitere Verwendung der LanriNor Lagerverwaltung brauchen Sie eine Professional-Lizenz"));
                    return null;
                }
            }
            // UserName falls back from the argument to the application user's name and then to an
            // empty string. With no src, the TID becomes GetMaxTID()+1.
            ActionBase action = new ActionBase()
            {
                AccountNrFrom = accountFrom,
                AccountNrTo = accountTo,
                DateStart = DateTime.Now,
                DateEnd = DateTime.Now,
                ActionState = actionState,
                UserName = userName ?? WTTechApplication.appUser?.Name ?? string.Empty,
                ActionType = actionType,
                Value = value,
                Text = text,
                Debit = debit,
                AddressNr = addressNr,
                TID = src?.TID ?? GetMaxTID() + 1,
                MID = MID ?? src?.MID ?? actionPart?.MID,
                Price = src?.Price ?? 0,
                PartID = src?.PartID ?? actionPart?.ID ?? 0
            };
            return action;
        }

        /// <summary>
        /// Sets Debit to zero on every Closed action that still has a positive debit, and returns
        /// what ExecuteNonQuery reports.
        /// </summary>
        public static int ClearDebitForClosedActions()
        {
            return WTDataProvider.GetDefaultInstance().ExecuteNonQuery($"UPDATE Actions SET Debit=0 WHERE State={(int)WTActionStates.Closed} AND Debit>0");
        }

        /// <summary>
        /// Moves every action matching openedSimpleActionWhere to Closed in one UPDATE.
        /// </summary>
        public static int CloseAllOpenedSimpleActions()
        {
            return WTDataProvider.GetDefaultInstance().ExecuteNonQuery($"UPDATE Actions SET State={(int)WTActionStates.Closed} WHERE {openedSimpleActionWhere}");
        }

        /// <summary>
        /// Closes Purchase actions whose commission is Closed while their own state number is above
        /// Closed. The WHERE on Commissions.State removes actions with no matching commission,
        /// despite the LEFT JOIN.
        /// </summary>
        public static int CloseActivePurchaseActionOfClosedCommissions()
        {
            return WTDataProvider.GetDefaultInstance().ExecuteNonQuery($"UPDATE Actions SET State={(int)WTActionStates.Closed} WHERE Nr IN \r\n            (\r\n                SELECT Actions.Nr FROM Actions LEFT JOIN Commissions ON Commissions.Nr = Actions.CommissionNr\r\n                WHERE (ActionTypeNr={(int)WTActionTypes.Purchase}) AND Commissions.State = {(int)CommissionStates.Closed} AND Actions.State > {(int)WTActionStates.Closed}\r\n            )");
        }
    }

    #endregion
}
