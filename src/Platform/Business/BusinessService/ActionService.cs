/*
 * Runs logistics operations for actions and commissions: it lists addresses, inserted parts and
 * transaction items, loads parts and role action account configurations, starts and ends stock
 * transactions, and books commissions together with their cancel or extra actions. Each method
 * builds entity objects against the default data provider, loads them with FillData or Load, and
 * copies values between entities and view models through the shared AutoMapper instance. Changes
 * go back to the database by mapping a model onto an entity and calling DBInsert or DBUpdate. The
 * only instance state is a flag that keeps SaveItemsChanges from running inside itself.
 */
using AutoMapper;
using System;
using System.Collections.Generic;
using System.Linq;
using GalviDex.Base;
using GalviDex.DataModels;
using GalviDex.Models;
using GalviDex.Models.DataModels;
using GalviDex.Platform.Logistics;
using GalviDex.Platform.WTEntities;
using static GalviDex.Platform.WTEntities.Part;

namespace GalviDex.Platform.Business.BusinessService
{
    public class ActionService : BaseBusinessService
    {
        /// <summary>
        /// Set while SaveItemsChanges runs, so a call that arrives while a save is still in
        /// progress returns at once without writing anything.
        /// </summary>
        private bool isSavingActionChanges;

        public List<SelectListItem> GetAddresses() => QueryToList<SelectListItem>(LogisticsQueries.Addresses);

        public List<InsertedActionPart> GetInsertedParts(int accountNrTo, int accountNrFrom)
        {
            return QueryToList<InsertedActionPart>(
                LogisticsQueries.InsertedItems,
                new[] { "@AccountNrTo", "@AccountNrFrom" },
                new object[] { accountNrTo, accountNrFrom });
        }

        /// <summary>
        /// addressNr.Value throws InvalidOperationException when addressNr is null, so callers must
        /// pass a number; the as cast yields null if FillData returns something other than an
        /// AddressType.
        /// </summary>
        public AddressType LoadAddress(int? addressNr) => new AddressType(WTDP, addressNr.Value).FillData(false) as AddressType;

        public List<TransactionItemModel> GetTransactionItems(List<string> filterLines)
        {
            // Each filter line is a SQL condition. The lines are joined with AND into a WHERE
            // clause that fills the placeholder in the Transactions query. For example, ["A = 1",
            // "B = 2"] gives " WHERE A = 1 AND B = 2\n". An empty list leaves the placeholder
            // blank, so every transaction is returned.
            var anyFilterLines = filterLines.Any();
            return QueryToList<TransactionItemModel>(
                string.Format(LogisticsQueries.Transactions,
                    anyFilterLines
                        ? $" WHERE {string.Join(" AND ", filterLines)}\n"
                        : ""));
        }

        public void SaveActionChanges(ActionInsertContModel actionModel)
        {
            SaveItemsChanges(actionModel.TransactionItems.ToArray());
        }

        public void SaveItemsChanges(params TransactionItemModel[] transactionItemModels)
        {
            if (isSavingActionChanges) return;
            isSavingActionChanges = true;


            // Only items flagged IsModified are written, and ToArray takes a snapshot of them
            // before the loop starts.
            foreach (var transactionItemModel in transactionItemModels.Where(item => item.IsModified).ToArray())
            {
                var dbModel = new TransactionItem(null, transactionItemModel.ActionID);
                Mapper.Map(transactionItemModel, dbModel);
                // DBUpdate returns the affected row count. The flag is cleared only when the count
                // is positive, so an item whose update changed no row stays modified and is
                // written again on the next save.
                if (dbModel.DBUpdate() > 0)
                {
                    // Update successful => set IsModified to false
                    transactionItemModel.IsModified = false;
                }
            }

            isSavingActionChanges = false;
        }

        public RoleActionAccountDataModel GetActiveRoleActionAccount()
        {
            // Takes the key of the active RoleActionAccount entity, gets its loaded wrapper and
            // maps that wrapper's current configuration to a data model.
            var activeRoleActionAccount = WTRoleActionAccount.GetLoadedInstance(ActiveEntity<RoleActionAccount>.KeyValue).CurrentRoleActionAccount;
            return Mapper.Map<RoleActionAccount, RoleActionAccountDataModel>(activeRoleActionAccount);
        }

        public List<AvailablePartModel> GetAvailableParts(int accountId, int? partId = null)
        {
            var availableParts = new PartsAvailableInAccountByInOutList(accountId, partId);
            availableParts.Load();
            return MapList<AvailablePart, AvailablePartModel>(availableParts);
        }

        public RoleActionAccountDataModel GetCurrentRoleActionAccount(int currentRoleActionAccountId)
        {
            return Mapper.Map<RoleActionAccount, RoleActionAccountDataModel>(GetRoleActionAccount(currentRoleActionAccountId));
        }

        public void UpdateRoleActionAccountModel(int currentRoleActionAccountId, RoleActionAccountDataModel raaDataModel)
        {
            // Maps onto the caller's existing model in place instead of returning a new one.
            Mapper.Map(GetRoleActionAccount(currentRoleActionAccountId), raaDataModel);
        }

        private RoleActionAccount GetRoleActionAccount(int roleActionAccountId)
        {
            var raa = new RoleActionAccount(WTDP) { Nr = roleActionAccountId };
            raa.FillData(false);
            return raa;
        }

        private RoleActionAccount GetRoleActionAccountByActionType(WTActionTypes actionType)
        {
            // Used for the Extra configuration in DoExtraAmountDeliveryIfNecessary; when no
            // configuration exists, the InvalidOperationException stops the extra booking before
            // anything is inserted.
            if (RoleActionAccount.TryGetByActionType(actionType, out var result))
            {
                return result;
            }
            throw new InvalidOperationException($"No RoleActionAccount (Action configuration) is found for requested type {actionType}");
        }

        public bool GetActionPart(int partId, CurrentActionModel action)
        {
            var partHandle = new WTPart();
            partHandle.Load(partId);
            // A loaded part without a UNr counts as not found: the method returns false and the
            // action model is left unchanged.
            if (!partHandle.CurrentPart.UNr.HasValue)
            {
                return false;
            }

            Mapper.Map(partHandle.CurrentPart, action);
            return true;
        }

        public bool GetActionPartByUNr(int uNr, CurrentActionModel action)
        {
            var partHandle = new WTPart();
            // When the lookup by UNr fails, the method returns false and the action model is left
            // unchanged; GetActionPartByUID follows the same pattern for a UID.
            if (!partHandle.LoadUNr(uNr))
            {
                return false;
            }

            Mapper.Map(partHandle.CurrentPart, action);
            return true;
        }

        public bool GetActionPartByUID(string uid, CurrentActionModel action)
        {
            var partHandle = new WTPart();
            if (!partHandle.LoadUID(uid))
            {
                return false;
            }

            Mapper.Map(partHandle.CurrentPart, action);
            return true;
        }

        public int GetPartsAvailableInfo(int accountIdTo, int Id) => WTAccount.PartsAvailableInAccount(accountIdTo, Id);

        public int GetPendingOrderItemCount(int partId)
        {
            var partHandle = new WTPart();
            partHandle.Load(partId);
            return partHandle.Ordered();
        }

        public IEnumerable<ActionDataModel> GetLastSimilarActions(int partId, int actionTypeId)
        {
            var partHandle = new WTPart();
            partHandle.Load(partId);

            var actions = partHandle.GetLastSimilarActions(actionTypeId);
            // The null-conditional operator makes the method return null when the part reports no
            // similar actions; otherwise it returns an array of mapped models.
            return actions?.Select(Mapper.Map<ActionBase, ActionDataModel>).ToArray();
        }

        public bool FixStockValues(int partId, bool skipStockCheck)
        {
            var partEntity = new Part(WTDP, partId);

            return partEntity.CheckAndFixStockValues(skipStockCheck);
        }

        public WTRoleActionAccount GetWTRoleActionAccount(int nr) => WTRoleActionAccount.GetLoadedInstance(nr);

        public int? DoTransaction(CurrentActionModel action, bool asOrderInfo, int roleActionAccountId, int? addressNr)
        {
            // Starts a planned transaction for the action's part at the action's site, using the
            // quantity, text, price, address and MID. Quantity.Value throws if Quantity is null.
            var wtRoleActionAccount = WTRoleActionAccount.GetLoadedInstance(roleActionAccountId);
            var actionPartEntity = new ActionPart(WTDP, action.SiteID, action.PartID);
            actionPartEntity.FillData(false);
            var actionEntityTrans = WTActions.TransStart(wtRoleActionAccount, actionPartEntity, action.Quantity.Value, action.Text, WTActionStates.Planned, action.Price, addressNr, action.MID);
            // TransStart returning null means no transaction was started, and callers get null
            // instead of a number.
            if (actionEntityTrans == null)
            {
                return null;
            }

            // With asOrderInfo the transaction is ended right after it starts, with amount 0 and
            // empty text.
            if (asOrderInfo)
            {
                WTActions.TransEnd(wtRoleActionAccount, actionEntityTrans, actionPartEntity, 0, "");
            }

            return actionEntityTrans.NrAsInt;
        }

        public void TransDone(int tId) => WTActions.TransDone(tId);

        public void UpdateDrpItem(TransactionItemModel transactionItemModel)
        {
            if (transactionItemModel == null) { return; }

            // Loads the stored row first and maps the model onto it. The merged entity is then
            // mapped back, so the model also holds the stored values the first mapping did not
            // overwrite, before the update is written.
            var transactionItem = new TransactionItem(null, transactionItemModel.ActionID);
            transactionItem.FillData();
            Mapper.Map(transactionItemModel, transactionItem);
            Mapper.Map(transactionItem, transactionItemModel);

            transactionItem.DBUpdate();
        }

        #region Commission methods

        public string GetButtonCaption(string className, string controlName, string actionText) => WTLanguage.GetDefaultInstance().GetCaptionSafe(null, className, controlName, actionText);

        public long NewCommission(string commissionCaption, string commissionSubject, string commissionText)
        {
            var currLang = WTLanguage.GetDefaultInstance();

            // The caption gets message 272 in angle brackets as a prefix. The address comes from
            // the selected AddressType entity, and the commission is created in the Done state.
            var commission = Commission.GetNewInstance($"<{DBMessage(272)}>:" + commissionCaption,
                SelectedEntity<AddressType>.KeyValue,
                CommissionStates.Done);

            // Left(15) keeps at most the first 15 characters of the subject.
            commission.Subject = commissionSubject.Left(15);
            commission.Text = commissionText;
            commission.DBInsert();
            return commission.Nr;
        }

        public int CommissionMarkAsDone(long commissionNr)
        {
            var commissionHandle = new Commission();
            // Loads the commission by number and returns the result of MarkAsDone unchanged.
            commissionHandle.FillData(commissionNr, true);
            return commissionHandle.MarkAsDone();
        }
        
        public void InsertNewCommission(CommissionDataModel commission)
        {
            var dbModel = new Commission();
            Mapper.Map(commission, dbModel);
            dbModel.DBInsert();
            // Writes the generated number back to the model, so a later SaveCommission can load
            // this row by CommissionID.
            commission.CommissionID = dbModel.NrAsInt;
        }

        public void SaveCommission(CommissionDataModel commission)
        {
            // Loading the stored row before mapping keeps the values of fields the model does not
            // map.
            var dbModel = LoadCommission(commission.CommissionID);
            Mapper.Map(commission, dbModel);
            dbModel.DBUpdate();
        }

        public Commission LoadCommission(int commissionId)
        {
            var dbModel = new Commission();
            dbModel.FillData(commissionId, false);
            return dbModel;
        }

        public Commission GetNewCommissionInstance(int? addressId)
        {
            return Commission.GetNewInstance(addressNr: addressId, commissionState: CommissionStates.Active);
        }

        public bool NewAction(long commissionNr, TransactionItemModel transactionItem)
        {
            // Books a Done action of type Cancel from the transaction item. Its text starts with
            // message 272, its value is 0 and its debit is the item's debit. The method returns
            // true after the insert and has no false path.
            var wtaction = ActionBase.GetNewInstance(
                transactionItem.AccountIdTo,
                transactionItem.AccountIdFrom,
                addressNr: transactionItem.AddressID,
                actionState: WTActionStates.Done,
                actionType: WTActionTypes.Cancel,
                text: DBMessage(272) + ": " + transactionItem.Text,
                debit: transactionItem.Debit,
                value: 0);

            wtaction.TID = transactionItem.TID;
            wtaction.MID = transactionItem.MID;
            // A null price is stored as 0.
            wtaction.Price = transactionItem.Price.GetValueOrDefault();
            wtaction.PartID = transactionItem.PartID;
            wtaction.CommissionNr = (int)commissionNr;

            wtaction.DBInsert();

            return true;
        }

        #endregion

        public ActionPart DoExtraAmountDeliveryIfNecessary(TransactionItemModel currentTransItem, int? currentValue)
        {
            ActionBase originalAction = new ActionBase(WTDP, currentTransItem.ActionID);
            originalAction.FillData();

            // The part is loaded for the current site, not for the site of the original action,
            // and it is returned on both paths.
            var actionPart = new ActionPart(WTDP, Site.CurrentNr, originalAction.PartID);
            actionPart.FillData();
            // When the new value does not exceed the item's debit, nothing extra is booked.
            if (currentValue <= currentTransItem.Debit)
            {
                return actionPart;
            }

            var raa = GetRoleActionAccountByActionType(WTActionTypes.Extra);
            var raaDataModel = Mapper.Map<RoleActionAccount, RoleActionAccountDataModel>(raa);

            // Only the amount above the debit is booked; for example, a current value of 12
            // against a debit of 10 gives an Extra action with debit 2. The accounts come from the
            // Extra configuration, and the address, user and source come from the original action.
            int debitDiff = currentValue.Value - currentTransItem.Debit;
            var newExtraAction = ActionBase.GetNewInstance(
                raaDataModel.AccountIdFrom,
                raaDataModel.AccountIdTo,
                addressNr: originalAction.AddressNr,
                src: originalAction,
                actionState: WTActionStates.Active,
                userName: originalAction.UserName,
                actionType: WTActionTypes.Extra,
                text: $"{DBMessage(274)}: " + originalAction.Text,
                debit: debitDiff,
                value: 0);

            // Copying the commission number links the extra action to the same commission as the
            // original.
            newExtraAction.CommissionNr = originalAction.CommissionNr;
            newExtraAction.DBInsert();

            return actionPart;
        }

        public void FinishTransactionForPOAction(int roleActionAccountID, long actionID, int? actualAmount)
        {
            ActionBase originalAction = new ActionBase(WTDP, actionID);
            originalAction.FillData();

            var actionPart = new ActionPart(WTDP, Site.CurrentNr, originalAction.PartID);

            WTRoleActionAccount wtRoleActionAccount = WTRoleActionAccount.GetLoadedInstance(roleActionAccountID);
            // When actualAmount is null, the original action's debit is used; for example, a debit
            // of 5 ends the transaction with 5.
            WTActions.TransEnd(wtRoleActionAccount, originalAction, actionPart, actualAmount ?? originalAction.Debit, originalAction.Text);
        }

        public WTEntities.TransactionItem FillActionData(int transactionID)
        {
            return new WTEntities.TransactionItem(WTDP, transactionID).FillData() as WTEntities.TransactionItem;
        }

        public ActionInfoDataModel GetActionInfo(int? currentPartId)
        {
            // currentPartId.Value throws when it is null; the part is looked up at the current
            // site.
            var actionPart = new ActionPart(WTDP, WTEntities.Site.CurrentNr, currentPartId.Value);
            var partHandle = new WTPart();
            var actionInfoHandle = new ActionInfoDataModel();
            // If the part does not exist, the model is returned with only its default values.
            // Otherwise the stock figures are copied, and Suggest is computed from the pending
            // order count read just before it.
            if (actionPart.Exists(true))
            {
                partHandle.CurrentPart = actionPart;
                actionInfoHandle.Available = actionPart.Available;
                actionInfoHandle.Stock = actionPart.Stock;
                actionInfoHandle.OrderMin = actionPart.OrderMin;
                actionInfoHandle.Missing = actionPart.Missing;
                actionInfoHandle.OrderQuant = actionPart.OrderQuant;
                actionInfoHandle.Ordered = partHandle.Ordered();
                actionInfoHandle.Suggest = partHandle.CurrentPart.OrderSuggest(actionInfoHandle.Ordered);
            }
            return actionInfoHandle;
        }

        public void Print(List<int> idListActions, string reportTreeLocation)
        {
            // One entity instance is reused for every insert. DBDeleteAll first empties the ID
            // list, so it holds only the IDs added here, each tagged with the trimmed name of the
            // application user (null when there is no user).
            var dbModel = new WTDIDListEntry(WTDP, 0);
            dbModel.DBDeleteAll();

            foreach (int id in idListActions)
            {
                dbModel.ID = id;
                dbModel.Param1 = WTTechApplication.appUser?.Name.Trim();
                dbModel.DBInsert();
            }

            WTPrint.GetInstance(WTDP).LaunchWTReporting(reportTreeLocation);
        }

        public bool CaptionInUse(string proposedCaption)
        {
            // The query is parameterized and a null caption is searched as an empty string; the
            // method returns true when any commission already has this caption.
            return WTDP.FillDataTable(
                "SELECT TOP 1 Nr FROM Commissions WHERE Caption = @Caption",
                new[] { "@Caption" },
                new object[] { proposedCaption ?? string.Empty }).Rows.Count > 0;
        }

        public void StartExternalStockApp(string UPlace, string U1 = "", string U2 = "", string U3 = "", string U4 = "", string UNr = "", string MID = "", string UID = "", string Amount = "", string ActionType = "")
        {
            // Passes all the given values to the launcher and starts it with an empty first
            // argument and false.
            ExternalStockAppLauncher app = new ExternalStockAppLauncher(UPlace, U1, U2, U3, U4, UNr, MID, UID, Amount, ActionType);

            app.LaunchApp("", false);
        }
    }
}
