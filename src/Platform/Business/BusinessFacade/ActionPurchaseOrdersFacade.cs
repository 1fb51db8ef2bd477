/*
 * Connects the purchase-orders form's model to ActionService. Most methods forward to the service
 * and use Mapper to convert between service types (ActionPart, Commission) and model types.
 * CloseCommissions is the main workflow. When any transaction item has a positive debit, it opens
 * a new commission, creates one action per debited item, zeroes that item's debit, writes the item
 * back and completes its transaction, then marks commissions done. LoadCommission fills the
 * model's existing CurrentCommission in place and records its caption and subject. ClearCommission
 * resets the shared Registry.ActiveCommissionID, which CommissionSelectFacade reads and writes.
 */
using System;
using System.Linq;
using GalviDex.Business.Interfaces;
using GalviDex.Models;
using GalviDex.Base.Exceptions;
using GalviDex.Models.DataModels;
using GalviDex.DataModels;
using GalviDex.Platform.Business.BusinessService;
using GalviDex.Platform.WTEntities;
using GalviDex.Platform.Logistics;

namespace GalviDex.Platform.Business.BusinessFacade
{
    /// <summary>
    /// This class provides access to the business layer for the form WTLogistics.GUI.winFrmActionPurchaseOrders.xaml.
    /// </summary>
    public class ActionPurchaseOrdersFacade : BaseBusinessFacade, IActionPurchaseOrdersService
    {

        /// <summary>
        /// Set once in the constructor; every service-backed operation in this class goes through
        /// it.
        /// </summary>
        protected readonly ActionService _actionService;

        public ActionPurchaseOrdersFacade (ActionService service)
        {
            _actionService = service;
        }

        #region IBaseService<ActionPurchaseOrdersModel> Members

        public ActionPurchaseOrdersModel GetModel()
        {
            return new ActionPurchaseOrdersModel();
        }

        /// <summary>
        /// FillData is not used for this purchase-orders actions.
        /// </summary>
        public void FillData(ActionPurchaseOrdersModel model)
        {
            throw new NotImplementedException("ActionPurchaseOrdersFacade.FillData is unused");
        }

        #endregion
        #region IActionPurchaseOrdersService Members

        public string GetInboxText()
        {
            // Inbox text and title are message texts fetched by fixed ID through DBMessage;
            // GetInboxText(int) further down does the same for any ID.
            return _actionService.DBMessage(208);
        }

        public string GetInboxTitle()
        {
            return _actionService.DBMessage(209);
        }

        public CurrentActionModel DoExtraAmountDeliveryIfNecessary(int? currentValue, TransactionItemModel transactionItemModel)
        {
            // The service takes the two arguments in the opposite order; the returned ActionPart
            // is mapped into a new CurrentActionModel for the caller.
            ActionPart actionPart = _actionService.DoExtraAmountDeliveryIfNecessary(transactionItemModel, currentValue);
            return Mapper.Map<ActionPart, CurrentActionModel>(actionPart);
        }

        public void FinishTransactionForPOAction(int roleActionAccountID, long actionID, int? actualAmount)
        {
            _actionService.FinishTransactionForPOAction(roleActionAccountID, actionID, actualAmount);
        }

        public bool CaptionInUse(string caption)
        {
            return _actionService.CaptionInUse(caption);
        }

        public bool IsRAAsAvailableForActionType(ActionPurchaseOrdersModel model, int wtActionType)
        {
            // The list starts as type None and is narrowed by a condition string, e.g. action type
            // 5 gives "ActionTypeNr = 5".
            var list = new WTRoleActionAccounts(WTRoleActionAccountTypes.None);
            list.ConditionAdd(string.Format("ActionTypeNr = {0}", wtActionType));
            var allowed = list.Allows();
            // RAAIds is filled from the list's current accounts whether Allows returned true or
            // false.
            model.RAAIds = list.CurrentRoleActionAccountList.Select(raa => raa.NrAsInt).ToArray();
            return allowed;
        }
        #region Commissions

        /// <summary>
        /// Saves the current commission in database.
        /// </summary>
        /// <param name="commission">the commission to save</param>
        public void SaveCommission(CommissionDataModel commission)
        {
            _actionService.SaveCommission(commission);
        }

        /// <summary>
        /// fills the current commission info
        /// </summary>
        /// <param name="model"></param>
        public void LoadCommission (ActionPurchaseOrdersModel model)
        {
            // CurrentCommission must already carry the CommissionID to load; the loaded commission
            // is mapped into that same instance rather than replacing it.
            var commission = _actionService.LoadCommission(model.CurrentCommission.CommissionID);
            Mapper.Map<Commission, CommissionDataModel>(commission, model.CurrentCommission);
            model.SelectedAddressId = model.CurrentCommission.AddressNr;
            // The Original values hold the caption and subject as loaded, kept apart from
            // CurrentCommission's own fields.
            model.OriginalCaption = model.CurrentCommission.Caption;
            model.OriginalSubject = model.CurrentCommission.Subject;
        }

        /// <summary>
        /// Closes the commission in the model and all its transactions.
        /// </summary>
        /// <param name="model"></param>
        public void CloseCommissions(ActionPurchaseOrdersModel model)
        {
            // Only items with Debit above zero count; items with zero or negative debit are left
            // untouched by the whole method.
            bool thereAreDebits = model.TransactionItems.Any(tItem => (tItem.Debit > 0));

            // A new commission is created only when debited items exist; otherwise -1 is kept, and
            // the loop below then has no items to use it with.
            var commissionID = (thereAreDebits) ?
                _actionService.NewCommission(model.CurrentCommission.Caption, model.CurrentCommission.Subject, model.CurrentCommission.Text) :
                -1;
            // ToList fixes the set of debited items before the loop sets each Debit to 0. For each
            // item, the loop creates an action under the new commission and zeroes the debit. It
            // then sets the current commission's ID on the item, writes the item back and marks
            // its transaction done.
            foreach (var tItemModel in model.TransactionItems.Where(tItem => tItem.Debit > 0).ToList())
            {
                #region create deliveries for credits (= debits)

                _actionService.NewAction(commissionID,  tItemModel);
                tItemModel.Debit = 0;
                tItemModel.CommissionID = model.CurrentCommission.CommissionID;
                _actionService.UpdateDrpItem(tItemModel);
                _actionService.TransDone(tItemModel.TID);
                #endregion
            }
            if (thereAreDebits)
            {
                // Example: with items debited 3 and 0, one new commission gets one action and is
                // marked done here.
                _actionService.CommissionMarkAsDone(commissionID);
            }
            // The current commission is marked done in every case, even when no item had a debit.
            _actionService.CommissionMarkAsDone(model.CurrentCommission.CommissionID);

        }

        public void ClearCommission()
        {
            // Clears the same active commission ID that CommissionSelectFacade uses to highlight a
            // commission.
            Registry.ActiveCommissionID = null;
        }
        public string GetInboxText(int msgID)
        {
            return _actionService.DBMessage(msgID);
        }
        #endregion
        #endregion
    }
}
