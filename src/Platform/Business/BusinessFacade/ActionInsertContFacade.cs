/*
 * Prepares and maintains an ActionInsertContModel: FillData picks up the active role-action
 * account and empties the filter and the visible item list, LoadTransactionItems pulls the items
 * matching FilterList from ActionService into AllTransactionItems, and UpdateTransactionItems
 * copies the address-matching subset into TransactionItems. AllTransactionItems is the master list
 * and TransactionItems the filtered view, so removals go to the master list and are then filtered
 * again. Saving, printing, captions and action info go straight to the ActionService that the base
 * class supplies.
 */
using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using GalviDex.Base.BusinessServices.BusinessService;
using GalviDex.Business.Interfaces;
using GalviDex.DataModels;
using GalviDex.Platform.Logistics;
using GalviDex.Models;
using GalviDex.Models.DataModels;
using GalviDex.Platform.Business.BusinessService;
using GalviDex.Platform.WTEntities;

namespace GalviDex.Platform.Business.BusinessFacade
{
    public class ActionInsertContFacade : ActionInsertWithExternalStockAppFacade, IActionInsertContService
    {
        public ActionInsertContFacade(ActionService service) : base(service) {}


        public ActionInsertContModel GetModel()
        {
            return new ActionInsertContModel();
        }

        /// <summary>
        /// The account lookup runs before the reset, so the account and colour are set even though
        /// the lists are emptied; in multi-site mode the source site is set to the current site.
        /// </summary>
        public void FillData(ActionInsertContModel model)
        {
            SetActiveRoleActionAccount(model);
            ResetTransactionItems(model);


            if (LanriNorApp.IsMultiSiteMode)
            {
                model.SiteNrFrom = Site.CurrentNr;
            }
        }

        public void LoadTransactionItems(ActionInsertContModel model, int? indexPosition)
        {
            // The flag stays raised until the view is rebuilt, so handlers that read it can skip
            // selection changes caused by the refill. Only items with a Value above zero are kept:
            // values 3, 0 and -1 leave just the first.
            model.ignoreSelectedItemChangeEvent = true;
            model.AllTransactionItems = new XBindingList<TransactionItemModel>(_actionService.GetTransactionItems(model.FilterList)
                .Where(item => item.Value > 0).ToList());
            UpdateTransactionItems(model);
            model.ignoreSelectedItemChangeEvent = false;
        }

        public void UpdateTransactionItems(ActionInsertContModel model)
        {
            // With AllAddresses set every item passes; otherwise only items whose AddressID equals
            // SelectedAddressId are added to the view.
            model.TransactionItems.AddRange(model.AllTransactionItems.Where(delegate(TransactionItemModel tItem)
            {
                if (model.AllAddresses)
                {
                    return true;
                }

                return tItem.AddressID == model.SelectedAddressId;
            })
                .ToList(), true);
        }

        public void SaveActionChanges(ActionInsertContModel model)
        {
            _actionService.SaveActionChanges(model);
        }

        public void SaveItemsChanges(params TransactionItemModel[] transactionItemModels)
        {
            _actionService.SaveItemsChanges(transactionItemModels);
        }

        public string GetButtonCaption(string dialogName, string buttonName, string description)
        {
            return _actionService.GetButtonCaption(dialogName, buttonName, description);
        }

        public TransactionItemModel GetCurrentTransactionItem(ActionInsertContModel model, int currentItemIndex, int itemCount)
        {
            // The index is checked against the caller's itemCount, not the list's own count: with
            // itemCount 3, indexes 0 to 2 return an item and -1 or 3 return null. An empty list
            // always returns null.
            if (model.TransactionItems.Count == 0 || currentItemIndex < 0 || currentItemIndex > itemCount - 1)
            {
                return null;
            }
            return model.TransactionItems[currentItemIndex];
        }

        public void Print(IEnumerable<TransactionItemModel> actions, string reportTreeLocation)
        {
            // Only the ActionID of each item is handed to the service.
            _actionService.Print(actions.Select(a => a.ActionID).ToList(), reportTreeLocation);
        }

        public void SetActiveRoleActionAccount(ActionInsertContModel model)
        {
            // With no active RoleActionAccount key the account becomes null and ActionTypeColorId
            // keeps its previous value.
            model.CurrentRoleActionAccount = ActiveEntity<RoleActionAccount>.KeyValue == null ? null :
                _actionService.GetCurrentRoleActionAccount(ActiveEntity<RoleActionAccount>.KeyValue.GetValueOrDefault());
            if (model.CurrentRoleActionAccount != null)
            {
                model.ActionTypeColorId = ActionType.GetColor(model.CurrentRoleActionAccount.ActionTypeId);
            }
        }

        public void FillActionData(TransactionItemModel transactionItemModel)
        {
            // Service data for the item's ActionID is mapped onto the existing item object, so
            // anything bound to that object sees the new values.
            Mapper.Map(_actionService.FillActionData(transactionItemModel.ActionID), transactionItemModel);
        }

        public void RemoveTransactionItems(ActionInsertContModel model, IEnumerable<TransactionItemModel> transactionItems)
        {

            // Items leave the master list first, then the view is rebuilt from it.
            foreach (TransactionItemModel transactionItem in transactionItems)
            {
                model.AllTransactionItems.Remove(transactionItem);
            }
            UpdateTransactionItems(model);
        }


        public ActionInfoDataModel GetActionInfo(int? currentPartID)
        {
            return _actionService.GetActionInfo(currentPartID);
        }



        public void CheckAndFixStockValues(int? currentPartId, bool skipStockCheck)
        {
            // A null id throws InvalidOperationException at .Value before any Part is built.
            new Part(BaseBusinessFacade.WTDP, currentPartId.Value).CheckAndFixStockValues(skipStockCheck);
        }



        public void ResetTransactionItems(ActionInsertContModel model)
        {
            model.FilterList.Clear();
            model.TransactionItems.Clear();
        }

        public void SetAsActiveAction(int? activeActionId)
        {
            Registry.ActiveActionID = activeActionId;
        }

        public bool AllTransactionItemsDelivered(ActionInsertContModel model)
        {
            // True when no visible item is a Delivery with a positive Debit; an empty view counts
            // as delivered.
            return !model.TransactionItems.Any(item => item.Debit > 0 && item.ActionTypeID == (int) Base.WTActionTypes.Delivery);
        }
    }
}
