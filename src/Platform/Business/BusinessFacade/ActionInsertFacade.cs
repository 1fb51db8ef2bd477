/*
 * Drives an ActionInsertModel for entering one part action: FillData loads the active role-action
 * account from Registry, fills InsertedParts for that account's To and From accounts and loads the
 * Registry's active part into model.Action. TryApplyActionPart resolves the ID the user typed,
 * ResetQuantity and the count methods supply quantities, and ValidateData returns the first rule
 * the entry breaks. Lists bound to controls are refilled in place rather than replaced, and the
 * lookups go through the inherited ActionService.
 */
using System;
using System.ComponentModel;
using System.Linq;
using AutoMapper;
using GalviDex.Base.UI.Messages;
using GalviDex.Base.UI.Results;
using GalviDex.Business.Interfaces;
using GalviDex.Platform.Logistics;
using GalviDex.Models;
using GalviDex.Platform.Business.BusinessService;
using GalviDex.Platform.Controls;
using GalviDex.Platform.WTEntities;

namespace GalviDex.Platform.Business.BusinessFacade
{
    public class ActionInsertFacade : ActionInsertWithExternalStockAppFacade, IActionInsertService
    {
        public ActionInsertFacade(ActionService service) : base(service) { }

        public ActionInsertModel GetModel()
        {
            return new ActionInsertModel();
        }

        /// <summary>
        /// The first call wraps the service list in a new BindingList; later calls refill the
        /// existing list so anything bound to it stays attached. Change events are off during the
        /// refill, and one ResetBindings then reports the whole change instead of one event per
        /// added part.
        /// </summary>
        public void FillAvailableParts(ActionInsertModel model, int accountId)
        {
            if (model == null)
            {
                throw new ArgumentNullException("model");
            }
            var availableParts = _actionService.GetAvailableParts(accountId);
            if (model.AvailableParts == null)
            {
                model.AvailableParts = new BindingList<AvailablePartModel>(availableParts);
            }
            else
            {
                model.AvailableParts.RaiseListChangedEvents = false;
                model.AvailableParts.Clear();
                foreach (AvailablePartModel aPart in availableParts)
                {
                    model.AvailableParts.Add(aPart);
                }
                model.AvailableParts.RaiseListChangedEvents = true;
                model.AvailableParts.ResetBindings();
            }
        }

        public void FillData(ActionInsertModel model)
        {
            if (model == null)
            {
                throw new ArgumentNullException("model");
            }
            // Account and colour are refreshed only when Registry holds an account id; the
            // inserted parts and the active part are then loaded from whatever account the model
            // holds.
            if (Registry.ActiveRoleActionAccountID != null)
            {
                model.CurrentRoleActionAccount =
                    _actionService.GetCurrentRoleActionAccount((int)Registry.ActiveRoleActionAccountID);
                model.ActionTypeColorId = ActionType.GetColor(model.CurrentRoleActionAccount.ActionTypeId);
            }

            FillInsertedParts(model, model.CurrentRoleActionAccount.AccountIdTo,
                model.CurrentRoleActionAccount.AccountIdFrom);
            LoadActiveActionPart(model);
        }

        /// <summary>
        /// Refilled the same way as FillAvailableParts: a new list on first use, otherwise a silent
        /// clear and add followed by one ResetBindings.
        /// </summary>
        public void FillInsertedParts(ActionInsertModel model, int accountIdTo, int accountIdFrom)
        {
            if (model == null)
            {
                throw new ArgumentNullException("model");
            }
            var actionInsertedParts = _actionService.GetInsertedParts(accountIdTo, accountIdFrom);
            if (model.InsertedParts == null)
            {
                model.InsertedParts = new BindingList<InsertedActionPart>(actionInsertedParts);
            }
            else
            {
                model.InsertedParts.RaiseListChangedEvents = false;
                model.InsertedParts.Clear();
                foreach (var actionPart in actionInsertedParts)
                {
                    model.InsertedParts.Add(actionPart);
                }
                model.InsertedParts.RaiseListChangedEvents = true;
                model.InsertedParts.ResetBindings();
            }
        }


        public void FixStockValuesAndUpdateAction(ActionInsertModel model, bool skipStockCheck = false)
        {
            // The action part is reloaded only when the service reports that it changed stock
            // values.
            if (_actionService.FixStockValues(model.Action.PartID, skipStockCheck))
            {
                LoadActionPartFromPartID(model, model.Action.PartID);
            }
        }

        public int GetActionInfoAvailable(ActionInsertModel model)
        {
            return _actionService.GetPartsAvailableInfo(model.CurrentRoleActionAccount.AccountIdTo, model.Action.ID);
        }

        private bool GetActionPartByAvailableID(ActionInsertModel model, string displayedId)
        {
            // The displayed ID is tried as a UID first. Only if that fails and the ID parses as an
            // integer is it tried as a UNr: "1234" with no matching UID is looked up as UNr 1234,
            // while "A12" gets only the UID lookup.
            var isFound = _actionService.GetActionPartByUID(model.Action.DisplayedID, model.Action);

            if (!isFound && int.TryParse(model.Action.DisplayedID, out var unr))
            {
                isFound = _actionService.GetActionPartByUNr(unr, model.Action);
            }

            return isFound;
        }

        public int GetAvailableItemCount(ActionInsertModel model)
        {
            // For these five action types the count is the action info's Available value, with
            // null read as 0; every other type counts the part in the account the action takes
            // from.
            switch (model.CurrentRoleActionAccount.ActionTypeId)
            {
                case (int)Base.WTActionTypes.Delivery:
                case (int)Base.WTActionTypes.TransferAway:
                case (int)Base.WTActionTypes.Stock:
                case (int)Base.WTActionTypes.Scrap:
                case WTActionTypesExtension.SetInventory:
                    return
                        _actionService
                            .GetActionInfo(model.Action.ID)
                            .Available.GetValueOrDefault();
                default:
                    return WTAccount.PartsAvailableInAccount(model.CurrentRoleActionAccount.AccountIdFrom, model.Action.ID);
            }
        }

        public int GetPendingOrderItemCount(int partId)
        {
            return _actionService.GetPendingOrderItemCount(partId);
        }

        public int GetSuggestedOrderQuantity(CurrentActionModel action, int orderedQuantity)
        {
            // The result is the shortfall left after orders already placed. Missing 10, ordered 4
            // and OrderQuantity 8 give max(6, 8) = 8; Missing 3 and ordered 5 give -2 and so 0; a
            // Missing of zero or less always gives 0.
            int missing = 0;
            if (action.Missing > 0)
            {
                missing = action.Missing - orderedQuantity;
            }

            //Anzahl nie kleiner als die Mindestbestellanzahl
            if (missing <= 0)
            {
                return 0;
            }
            return Math.Max(missing, action.OrderQuantity);
        }

        private void LoadActionPartFromPartID(ActionInsertWithExternalStockAppModel model, int partId)
        {
            _actionService.GetActionPart(partId, model.Action);
        }

        public void LoadActiveActionPart(ActionInsertWithExternalStockAppModel model)
        {
            // Does nothing when Registry has no active part, so model.Action stays as it was.
            if (Registry.ActivePartID != null)
            {
                LoadActionPartFromPartID(model, (int)Registry.ActivePartID);
            }
        }

        public void LoadDgvInsertedData(ActionInsertModel model, int accountIdTo, int accountIdFrom)
        {
            FillInsertedParts(model, accountIdTo, accountIdFrom);
        }

        public void RetrieveActiveActionFromAvailablePart(ActionInsertModel model, AvailablePartModel availablePart)
        {
            // A part without a UNr cannot be looked up, so it is rejected before the service is
            // called. The lookup fills model.Action, then the available part's quantity and
            // caption overwrite those fields.
            if (availablePart.UNr == null)
            {
                throw new ArgumentNullException("UNr");
            }
            _actionService.GetActionPartByUNr(availablePart.UNr.Value, model.Action);
            SetAvailablePartAsActiveAction(model, availablePart);
        }

        public void SetAsActiveAction(int activeActionId)
        {
            Registry.ActiveActionID = activeActionId;
        }

        public void SetAvailablePartAsActiveAction(ActionInsertModel model, AvailablePartModel availablePart)
        {
            model.Action.Quantity = availablePart.Quantity;
            model.Action.Text = availablePart.Caption;
            // Controls stay disabled for a null, zero or negative quantity, since a null int?
            // compared with > gives false.
            model.ControlsEnabled = model.Action.Quantity > 0;
        }

        public Result TryApplyActionPart(ActionInsertModel model)
        {
            if (model == null)
            {
                throw new ArgumentNullException("model");
            }
            // An empty ID, or one equal to the last attempt, fails without a message, so entering
            // the same text again does not repeat the lookup. PreviousDisplayedID is stored before
            // the lookup, so an ID that failed is not retried until the text changes.
            if (string.IsNullOrEmpty(model.Action.DisplayedID) || (!string.IsNullOrEmpty(model.PreviousDisplayedID) && model.PreviousDisplayedID == model.Action.DisplayedID))
            {
                return Result.Failure;
            }
            model.PreviousDisplayedID = model.Action.DisplayedID;
            if (GetActionPartByAvailableID(model, model.Action.DisplayedID))
            {
                return Result.Success;
            }
            return Result.FailedWithMessage(ActionMessages.InvalidUID);
        }

        public void UpdateCurrentRoleActionAccount(ActionInsertModel model)
        {
            if (Registry.ActiveRoleActionAccountID != null)
            {
                _actionService.UpdateRoleActionAccountModel((int) Registry.ActiveRoleActionAccountID,
                    model.CurrentRoleActionAccount);
                model.ActionTypeColorId = ActionType.GetColor(model.CurrentRoleActionAccount.ActionTypeId);
            }
        }

        public Result ValidateData(ActionInsertModel model)
        {
            if (model == null)
            {
                throw new ArgumentNullException("model");
            }
            // Checks run in order and the first failure is returned. The displayed ID must still
            // match the loaded part, as its UNr text or its UID, so text edited after the lookup
            // is caught here.
            if (!(model.Action.UNr.ToString() == model.Action.DisplayedID || model.Action.UID == model.Action.DisplayedID))
            {
                return Result.FailedWithMessage(ActionMessages.InvalidUID);
            }
            if (model.Action.Quantity == null)
            {
                return Result.FailedWithMessage(ActionMessages.NumbersOnly);
            }
            // Normal actions need a quantity of at least 1, and order suggestions (AsOrderInfo)
            // need exactly 0: a quantity of 0 passes only as an order suggestion, and 2 only as a
            // normal action.
            if (model.Action.Quantity.Value < 1 && !model.AsOrderInfo)
            {
                return Result.FailedWithMessage(ActionMessages.MustBeGreaterThanZero);
            }
            if (model.Action.Quantity.Value != 0 && model.AsOrderInfo)
            {
                return Result.FailedWithMessage(ActionMessages.QuantityMustBeZeroOnOrderSuggestions);
            }
            if (string.IsNullOrEmpty(model.Action.Text))
            {
                return Result.FailedWithMessage(ActionMessages.SubjectMustNotBeEmpty);
            }
            // The text must be 1 to 50 characters long.
            if (model.Action.Text.Length > 50)
            {
                return Result.FailedWithMessage(ActionMessages.TooLong);
            }
            // The part's archived or locked state is checked only while the RC warning dialog is
            // set to show again.
            if (RCWarningDialog.DisplayItAgain)
            {
                if (new Part(null,model.Action.PartID).RequiresRCWarning)
                {
                    return Result.FailedWithMessage(ActionMessages.PartArchivedOrLocked);
                }
            }
            return Result.Success;
        }

        public void ResetQuantity(ActionInsertModel model, bool skipIfAlreadySet)
        {
            // Order suggestions always get 0, whatever skipIfAlreadySet is. Otherwise, unless
            // skipped, a Delivery with an OrderQuantity above 0 takes that quantity and every
            // other case takes 1: OrderQuantity 5 gives 5 on a Delivery and 1 on any other type.
            if (model.AsOrderInfo)
            {
                model.Action.Quantity = 0;
            }
            else
            {
                if (!skipIfAlreadySet)
                    model.Action.Quantity = model.Action.OrderQuantity > 0 && model.CurrentRoleActionAccount.ActionTypeId == (int)Base.WTActionTypes.Delivery ? model.Action.OrderQuantity : 1;
            }
        }
    }
}
