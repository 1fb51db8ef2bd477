using System.Collections.Generic;
using GalviDex.DataModels;
using GalviDex.Models;
using GalviDex.Models.DataModels;

namespace GalviDex.Business.Interfaces
{
    /// <summary>
    /// The shopping cart: its items and the commissions made from them.
    /// </summary>
    public interface IActionShoppingCartService : IBaseService<ActionShoppingCartModel>
    {
        void DeleteTransActionItems(IEnumerable<TransactionItemModel> transactionItems);
        string GetInboxText(int msgID);
        bool IsNewCaptionOk(string proposedCaption);
        /// <summary>
        /// addressId may be null.
        /// </summary>
        CommissionDataModel GetNewCommissionInstance(int? addressId);
        void InsertNewCommission(CommissionDataModel commissionModel);
        string GetAddressText(int? addressNr);
        /// <summary>
        /// All given items get the same commission ID.
        /// </summary>
        void SetCommissionToTransactionItems(IEnumerable<TransactionItemModel> relevantActions, int commissionID);
    }
}
