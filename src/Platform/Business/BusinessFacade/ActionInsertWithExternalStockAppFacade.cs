/*
 * Base for the action insert facades, holding the ActionService that derived classes use through
 * _actionService. It loads the address list into the model, reports whether a part action is
 * loaded, books the model's current action through WTActions, and passes a part's identifying
 * fields to ActionService to start an external stock app.
 */
using System.Collections.Generic;
using AutoMapper;
using GalviDex.Base.BusinessServices.BusinessService;
using GalviDex.Business.Interfaces;
using GalviDex.Models.DataModels;
using GalviDex.Platform.Business.BusinessService;
using GalviDex.Shared.Tools;
using GalviDex.Models;
using GalviDex.Platform.WTEntities;
using GalviDex.Platform.Logistics;

namespace GalviDex.Platform.Business.BusinessFacade
{
    public class ActionInsertWithExternalStockAppFacade : BaseBusinessFacade, IActionInsertWithExternalStockAppService
    {
        protected readonly ActionService _actionService;

        public ActionInsertWithExternalStockAppFacade(ActionService service)
        {
            _actionService = service;
        }

        public ActionInsertWithExternalStockAppModel GetModel()
        {
            return new ActionInsertWithExternalStockAppModel();
        }

        public void FillData(ActionInsertWithExternalStockAppModel model)
        {
            ReloadAddresses(model);
            // Addresses are reloaded before the selection is set; with no address type in
            // Registry, id 1 is selected.
            model.SelectedAddressId = Registry.SelectedAddressTypeID ?? 1;
        }

        public void ReloadAddresses(ActionInsertWithExternalStockAppModel model)
        {
            model.Addresses.Clear();
            model.Addresses.AddRange(_actionService.GetAddresses());
        }

        public bool IsActionLoaded(ActionInsertWithExternalStockAppModel model)
        {
            // A PartID of 0 counts as no action loaded.
            return model.Action != null && model.Action.PartID != 0;
        }

        public int? TransStart(ActionInsertWithExternalStockAppModel model, int value, string actionText)
        {
            var action = new ActionPart(null, 0);
            // model.Action is mapped onto a blank ActionPart before booking; the returned action
            // number is null when WTActions returns null.
            Mapper.Map(model.Action, action);
            var raa = _actionService.GetWTRoleActionAccount(model.CurrentRoleActionAccount.ID);
            var data = WTActions.TransStart(raa, action, System.Convert.ToInt32(value), actionText);
            return data?.NrAsInt;
        }

        public int? TransEnd(ActionInsertWithExternalStockAppModel model, int value, string actionText)
        {
            var action = new ActionPart(null, 0);
            Mapper.Map(model.Action, action);
            var raa = _actionService.GetWTRoleActionAccount(model.CurrentRoleActionAccount.ID);
            var data = WTActions.TransEnd(raa, null, action, System.Convert.ToInt32(value), actionText);
            return data?.NrAsInt;
        }

        public void StartExternalStockApp(IStockPart part, string valueText, string actionTypeNrAsString)
        {
            // Null text fields and a null UNr are passed as empty strings, as is a null valueText;
            // Place and the action type text are passed unchanged.
            _actionService.StartExternalStockApp(part.Place, part.U1 ?? string.Empty,part.U2 ?? string.Empty, part.U3 ?? string.Empty,
            part.U4 ?? string.Empty, part.UNr?.ToString() ?? string.Empty, part.MID ?? string.Empty,
            part.UID ?? string.Empty,valueText ?? string.Empty, actionTypeNrAsString);
        }
    }
}
