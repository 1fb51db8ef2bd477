/*
 * Service contract for an ActionInsertContModel and its transaction items: loading, updating,
 * removing and resetting items, saving action and item changes, printing items to a report
 * location, and stock checks by part id.
 */
using System.Collections.Generic;
using GalviDex.DataModels;
using GalviDex.Models;
using GalviDex.Models.DataModels;

namespace GalviDex.Business.Interfaces
{
    public interface IActionInsertContService : IBaseService<ActionInsertContModel>
    {
        void LoadTransactionItems(ActionInsertContModel model, int? indexPosition);

        void UpdateTransactionItems(ActionInsertContModel model);
        void SaveActionChanges(ActionInsertContModel model);
        /// <summary>
        /// Because of params, one item, several items or none can be passed.
        /// </summary>
        void SaveItemsChanges(params TransactionItemModel[] transactionItemModels);
        string GetButtonCaption(string dialogName, string buttonName, string description);
        /// <summary>
        /// Picks the item at currentItemIndex, with the total itemCount passed alongside.
        /// </summary>
        TransactionItemModel GetCurrentTransactionItem(ActionInsertContModel model, int currentItemIndex, int itemCount);
        void Print(IEnumerable<TransactionItemModel> actions, string reportTreeLocation);
        void SetActiveRoleActionAccount(ActionInsertContModel model);
        void FillActionData(TransactionItemModel transactionItemModel);
        void RemoveTransactionItems(ActionInsertContModel model, IEnumerable<TransactionItemModel> transactionItems);
        ActionInfoDataModel GetActionInfo(int? currentPartID);
        void CheckAndFixStockValues(int? currentPartId, bool skipStockCheck);
        void ResetTransactionItems(ActionInsertContModel model);
        /// <summary>
        /// Takes a nullable id, unlike IActionInsertService.SetAsActiveAction, which takes an int.
        /// </summary>
        void SetAsActiveAction(int? ActionId);
        bool AllTransactionItemsDelivered(ActionInsertContModel model);
    }
}
