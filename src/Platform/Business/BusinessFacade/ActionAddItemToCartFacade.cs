/*
 * Prepares and saves a new cart entry for a part, keeping all state in the ActionInsertModel
 * passed in. FillData sets text and quantity depending on whether the entry is order info (a price
 * update) or a purchase requisition, and the two Update methods fill address, MID and price from a
 * changed action or from earlier similar actions. CheckModelValidity reports a missing address or
 * MID, and InsertAction asks ActionService to run the transaction and, on success, records the
 * part at the front of InsertedParts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalviDex.Base;
using GalviDex.Business.Interfaces;
using GalviDex.Base.Logging;
using GalviDex.Base.UI.Messages;
using GalviDex.Base.UI.Results;
using GalviDex.Models;
using GalviDex.Models.DataModels;
using GalviDex.Platform.Business.BusinessService;

namespace GalviDex.Platform.Business.BusinessFacade
{
    public class ActionAddItemToCartFacade : IActionAddItemToCartService
    {
        private readonly ActionService _actionService;
        private readonly SiteService _siteService;

        public ActionAddItemToCartFacade(ActionService actionService, SiteService siteService)
        {
            _actionService = actionService;
            _siteService = siteService;
        }

        /// <summary>
        /// Fill with additional information.
        /// </summary>
        public void FillData(ActionInsertModel model)
        {
            // Order info forces quantity 0 and price-list texts; a requisition gets at least 1,
            // e.g. 0 or -2 becomes 1 while 3 stays 3.
            if (model.AsOrderInfo)
            {
                model.CurrentRoleActionAccount.Caption = ActionMessages.PriceListAdoptionString.GetTranslation();
                model.Action.Text = ActionMessages.PriceUpdateString.GetTranslation();
                if (model.Action.Quantity != 0)
                {
                    model.Action.Quantity = 0;
                }
            }
            else
            {
                model.Action.Text = ActionMessages.PurchaseRequisitionString.GetTranslation();
                if (model.Action.Quantity < 1)
                {
                    model.Action.Quantity = 1;
                }
            }
        }

        public void UpdateModelFromChangedAction(ActionInsertModel model, int partId, int? addressNr, string mId, float price)
        {
            // Applies the change only when it concerns the model's own part; a null address number
            // falls back to address 1.
            if (model.Action.PartID == partId)
            {
                model.SelectedAddressId = addressNr ?? 1;
                model.Action.MID = mId;
                model.Action.Price = price;
            }
        }

        public void UpdateModelFromPreviousActions(ActionInsertModel model, bool tryUpdateAddressFromLastUsed = false)
        {
            List<ActionDataModel> lim = null;
            ActionDataModel am = null;

            // action perviously already used?
            if (model.Action.PartID != 0)
            {
                // Earlier actions are searched only for a known part, with the same action type as
                // the current role action account.
                lim = _actionService.GetLastSimilarActions(model.Action.PartID, model.CurrentRoleActionAccount.ActionTypeId).ToList<ActionDataModel>();

                // & on two bools needs both true; the address is replaced before the search below,
                // so that search then looks for the same address.
                if (model.AsOrderInfo & tryUpdateAddressFromLastUsed)
                {
                    model.SelectedAddressId = lim.LastOrDefault()?.AddressID ?? 1;
                }

                // The last action in the returned order at the selected address wins; its price,
                // MID and address are used.
                am = lim.LastOrDefault(a => a.AddressID == model.SelectedAddressId);
            }

            if (am == null)
            {
                // Without such an action the price is the site part price, or the part's list
                // price when the site price is 0, and the info text names which one was used.
                model.Action.Price = (float)((model.Action.SitePartPrice == 0f) ? model.Action.PartPrice
                    : model.Action.SitePartPrice);

                model.Action.OrderSuggestInfo = (model.Action.SitePartPrice == 0f) ? ActionMessages.ListPriceString.GetTranslation() :
                    ActionMessages.PerLastPriceString.GetTranslation();

                if (tryUpdateAddressFromLastUsed)
                {
                    // lim is null when PartID is 0, so the address then falls back to 1.
                    model.SelectedAddressId = lim?.LastOrDefault()?.AddressID ?? 1;
                }
            }
            else
            {
                model.Action.Price = am.Price;
                model.Action.MID = am.MID;
                model.SelectedAddressId = am.AddressID;

                model.Action.OrderSuggestInfo = ActionMessages.PerLastPOString.GetTranslation();
            }
        }

        /// <summary>
        /// checks if model has all information very basic and very technical required (addressnumber and supplierOrderNumber)
        /// to insert a new purchase order to the database.
        /// </summary>
        public Result CheckModelValidity(ActionInsertModel model)
        {
            if (!model.SelectedAddressId.HasValue)
                return Result.FailedWithMessage(ActionMessages.ChooseSupplierAddress);
            if (string.IsNullOrWhiteSpace(model.Action.MID))
                return Result.FailedWithMessage(ActionMessages.EnterSupplierOrderNumber);

            return Result.Success;
        }

        public int? InsertAction(ActionInsertModel model)
        {
            // A null action number means nothing is recorded; otherwise the new entry goes to
            // index 0, so the newest insert is listed first.
            int? actionNr = _actionService.DoTransaction(model.Action, model.AsOrderInfo, model.CurrentRoleActionAccount.ID, model.SelectedAddressId);

            if (actionNr.HasValue)
            {
                model.InsertedParts.Insert(0, new InsertedActionPart
                {
                    ActionID = actionNr.Value,
                    Quantity = model.Action.Quantity,
                    UNr = model.Action.UNr,
                    Description = model.Action.Caption,
                    Design = model.Action.Design,
                    Type = model.Action.Type,
                    Adaptation = model.Action.Adaptation,
                    Keyword = model.Action.Keyword,
                    Text = model.Action.Text
                });
            }

            return actionNr;
        }
    }
}
