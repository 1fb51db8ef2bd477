/*
 * Service contract for inserting actions through an ActionInsertModel: filling available and
 * inserted parts for account pairs, choosing the active action, validating and applying the action
 * part into a Result, fixing stock values, and counting available or pending items.
 */
using GalviDex.Base.UI.Results;
using GalviDex.Models;
using GalviDex.Models.DataModels;

namespace GalviDex.Business.Interfaces
{
    public interface IActionInsertService : IBaseService<ActionInsertModel>
    {
        void FillAvailableParts(ActionInsertModel model, int accountId);
        /// <summary>
        /// Argument order is account to, then account from; both are int, so swapping them still
        /// compiles.
        /// </summary>
        void FillInsertedParts(ActionInsertModel model, int accountIdTo, int accountIdFrom);
        void FixStockValuesAndUpdateAction(ActionInsertModel model, bool skipStockCheck = false);
        int GetActionInfoAvailable(ActionInsertModel model);
        int GetAvailableItemCount(ActionInsertModel model);
        int GetPendingOrderItemCount(int partId);
        int GetSuggestedOrderQuantity(CurrentActionModel action, int OrderedQuantity);
        void LoadActiveActionPart(ActionInsertWithExternalStockAppModel model);
        /// <summary>
        /// Same to-then-from account order as FillInsertedParts.
        /// </summary>
        void LoadDgvInsertedData(ActionInsertModel model, int accountIdTo, int accountIdFrom);
        void SetAsActiveAction(int activeActionId);
        void RetrieveActiveActionFromAvailablePart(ActionInsertModel model, AvailablePartModel availablePart);
        void SetAvailablePartAsActiveAction(ActionInsertModel model, AvailablePartModel availablePart);
        Result TryApplyActionPart(ActionInsertModel model);
        void UpdateCurrentRoleActionAccount(ActionInsertModel model);
        Result ValidateData(ActionInsertModel model);
        void ResetQuantity(ActionInsertModel model, bool skipIfAlreadySet);
    }
}
