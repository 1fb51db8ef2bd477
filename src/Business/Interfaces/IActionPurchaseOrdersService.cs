using GalviDex.DataModels;
using GalviDex.Models;
using GalviDex.Models.DataModels;

namespace GalviDex.Business.Interfaces
{
    /// <summary>
    /// Purchase orders: deliveries and commissions.
    /// </summary>
    public interface IActionPurchaseOrdersService : IBaseService<ActionPurchaseOrdersModel>
    {
        string GetInboxText();
        /// <summary>
        /// Overload for a given message ID.
        /// </summary>
        string GetInboxText(int msgID);
        string GetInboxTitle();
        /// <summary>
        /// currentValue may be null.
        /// </summary>
        CurrentActionModel DoExtraAmountDeliveryIfNecessary(int? currentValue, TransactionItemModel transactionItemModel);
        void FinishTransactionForPOAction(int roleActionAccountID, long actionID, int? actualAmount);
        bool CaptionInUse(string caption);
        bool IsRAAsAvailableForActionType(ActionPurchaseOrdersModel model, int wtActionType);
        void SaveCommission(CommissionDataModel commission);
        void LoadCommission(ActionPurchaseOrdersModel model);
        /// <summary>
        /// Works on the commissions of the given model; ClearCommission takes no model.
        /// </summary>
        void CloseCommissions(ActionPurchaseOrdersModel model);
        void ClearCommission();
    }
}
