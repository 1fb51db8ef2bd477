/*
 * Checks the parts of a tool or tool list before a booking: ToolService supplies the active tool
 * or tool-list id, the tool's part items are loaded into the model, and FillData sorts each part
 * into an OK or a not-OK table by whether the action's source account holds enough of it.
 * TransStart and TransEnd then book one part through WTActions under the model's role-action
 * account and return the new action number. Unlike the other action facades, it holds its own
 * ActionService and a ToolService instead of inheriting them.
 */
using AutoMapper;
using GalviDex.Base;
using GalviDex.Base.BusinessServices.BusinessService;
using GalviDex.Business.Interfaces;
using GalviDex.Models;
using System;
using GalviDex.Models.DataModels;
using GalviDex.Platform.WTEntities;
using System.Windows.Forms;
using GalviDex.Platform.Logistics;
using GalviDex.Platform.Business.BusinessService;

namespace GalviDex.Platform.Business.BusinessFacade
{
    public class ActionInsertToolFacade : BaseBusinessFacade, IActionInsertToolService
    {
        private readonly ActionService _actionService;
        private readonly ToolService _toolService;

        public ActionInsertToolFacade(ToolService toolService, ActionService actionService)
        {
            _actionService = actionService;
            _toolService = toolService;
        }

        /// <summary>
        /// Returns whether the tool list yielded any part items; withSpareParts is passed through
        /// to the loader.
        /// </summary>
        public bool FillPartsList(ActionInsertToolListModel model, bool withSpareParts)
        {
            model.PartList = _toolService.LoadActionToolListPartItemList(model.ToolListId, withSpareParts);
            if (model.PartList.Count <= 0)
            {
                return false;
            }
            return true;
        }

        public bool FillParts(ActionInsertToolModel model)
        {
            model.PartList = _toolService.LoadActionToolPartItemList(model.ToolId);
            if (model.PartList.Count <= 0)
            {
                return false;
            }
            return true;
        }

        
        /// <summary>
        /// Both tables are cleared first, so a second call replaces the previous check.
        /// </summary>
        public void FillData(ActionInsertToolModel model)
        {
            model.DgvNotOkTable.Rows.Clear();
            model.DgvOkTable.Rows.Clear();
            foreach (ActionToolPartItemDataModel part in model.PartList)
                switch ((WTActionTypes) model.CurrentRoleActionAccount.ActionTypeId)
                {
                    case WTActionTypes.Issue:
                    case WTActionTypes.Return:
                    case WTActionTypes.ReduceInventory:
                    case WTActionTypes.Transfer:
                    case WTActionTypes.Pass:
                    case WTActionTypes.Scrap:
                        // For action types that take parts out of an account, the difference is
                        // what the source account holds minus what the tool needs: 3 available for
                        // a need of 5 gives -2.
                        int available = WTAccount.PartsAvailableInAccount(model.CurrentRoleActionAccount.AccountIdFrom, part.Id);
                        AddToResultList(model, part, available - part.Nbr);
                        break;
                    case WTActionTypes.IncreaseInventory:
                        // Inventory increases need no stock, so every part goes to the OK table
                        // with difference 0, and the not-OK table is emptied again for each part.
                        model.DgvNotOkTable.Rows.Clear();
                        AddToResultList(model, part, 0);
                        break;
                    // Any other action type returns at the first part, which leaves both tables
                    // empty.
                    default:
                        return;
                }
        }

        private void AddToResultList(ActionInsertToolModel actionInsertToolModel, ActionToolPartItemDataModel part, int difference)
        {
            // A zero or positive difference puts the needed quantity in the OK table; a negative
            // one puts the shortfall, such as -2, in the not-OK table.
            if (difference >= 0)
            {
                actionInsertToolModel.DgvOkTable.Rows.Add(part.Nbr, part.UNr, part.Descript);
            }
            else
            {
                actionInsertToolModel.DgvNotOkTable.Rows.Add(difference, part.UNr, part.Descript);
            }
        }

        public void SetRoleActionAccount(ActionInsertToolModel actionInsertToolModel)
        {
            actionInsertToolModel.CurrentRoleActionAccount = _actionService.GetActiveRoleActionAccount();
        }

        public ActionInsertToolListModel GetListModel()
        {
            var model = new ActionInsertToolListModel();
            return model;
        }

        public ActionInsertToolModel GetModel()
        {
            var model = new ActionInsertToolModel();

            return model;
        }

        public void LoadToolInfo(ActionInsertToolModel model)
        {
            model.ToolInfoData = _toolService.LoadToolInfo(model.ToolId);
        }

        public void LoadToolListInfo(ActionInsertToolModel model)
        {
            model.ToolListInfoData = _toolService.LoadToolListInfo(model.ToolListId);
        }

        public int? GetToolId()
        {
            return _toolService.GetActiveToolId();
        }

        public void SetToolId(ActionInsertToolModel model)
        {
            model.ToolId = _toolService.GetActiveToolId();
        }

        public void SetToolListId(ActionInsertToolModel model)
        {
            model.ToolListId = _toolService.GetActiveToolListId();
        }

        public int? TransStart(ActionInsertToolModel model, ActionToolPartDataModel actionToolPart, int value,
            string actionText)
        {
            // The tool part is mapped onto a blank ActionPart, and the booking is made under the
            // WT form of the model's role-action account. A null result from WTActions returns
            // null.
            var partPart = new ActionPart(null, 0);
            Mapper.Map(actionToolPart, partPart);
            var raa = _actionService.GetWTRoleActionAccount(model.CurrentRoleActionAccount.ID);
            var action = WTActions.TransStart(raa, partPart, Convert.ToInt32(value), actionText);
            return action?.NrAsInt;
        }

        public int? TransEnd(ActionInsertToolModel model, ActionToolPartDataModel actionToolPart, int value,
            string actionText)
        {
            var raa = _actionService.GetWTRoleActionAccount(model.CurrentRoleActionAccount.ID);
            // Only PartID and SiteNr are set on the part here; TransStart maps the whole tool part
            // instead.
            var partPart = new ActionPart(null, 0) {PartID = actionToolPart.ID, SiteNr = actionToolPart.SiteId};
            var action = WTActions.TransEnd(raa, null, partPart, Convert.ToInt32(value), actionText);
            return action?.NrAsInt;
        }
    }
}
