using System.Collections.Generic;
using System.Linq;
using GalviDex.Business.Interfaces;
using GalviDex.DataModels;
using GalviDex.Models;
using GalviDex.Models.DataModels;
using GalviDex.Platform.Business.BusinessService;
using GalviDex.Platform.WTEntities;
using System.Collections;

namespace GalviDex.Platform.Business.BusinessFacade
{
    /// <summary>
    /// This class provides access to the business layer for the form WTLogistics.GUI.winFrmActionShoppingCart.xaml.
    /// </summary>
    internal class ActionShoppingCartFacade : BaseBusinessFacade, IActionShoppingCartService
    {

        private readonly ActionService _actionService;

        public ActionShoppingCartFacade(ActionService actionService)
        {
            _actionService = actionService; 
        }

        #region IBaseService<ActionShoppingCartModel> Members

        public ActionShoppingCartModel GetModel()
        {
            return new ActionShoppingCartModel();
        }

        public void FillData (ActionShoppingCartModel model)
        {
            // Every model filled here starts in the shopping cart state.
            model.ActionState = (int) ActionStates.SHOPPING_CART;
        }

        #endregion
        #region IActionShoppingCartService Members

        /// <summary>
        /// Just deletes the given TIDs' in the param.
        /// </summary>
        /// <param name="transactionItems"></param>
        public void DeleteTransActionItems(IEnumerable<TransactionItemModel> transactionItems)
        {
            foreach (var tid in transactionItems)
            {
                // Only ActionID is used to build the row to delete; the other item fields are
                // ignored. An empty sequence deletes nothing.
                new TransactionItem(null, tid.ActionID).DBDelete();
            }
        }
        public string GetInboxText(int msgID)
        {
            return _actionService.DBMessage(msgID);
        }
        /// <summary>
        /// Checks if the given caption(proposedCaption) is in use
        /// </summary>
        /// <param name="proposedCaption"></param>
        /// <returns>true if the caption is ok, false if the caption is not ok</returns>
        public bool IsNewCaptionOk(string proposedCaption)
        {
            // Inverts CaptionInUse, so true means the caption is free.
            return (!_actionService.CaptionInUse(proposedCaption));
        }
        /// <summary>
        /// Returns a new Commission for the given address
        /// </summary>
        /// <param name="addressId"></param>
        /// <returns></returns>
        public CommissionDataModel GetNewCommissionInstance(int? addressId)
        {
            // The service creates the commission and it is mapped to a new data model; addressId
            // may be null.
            return Mapper.Map<Commission, CommissionDataModel>(_actionService.GetNewCommissionInstance(addressId));
        }
        /// <summary>
        /// Inserts a new Commission from a given CommissionModel
        /// </summary>
        /// <param name="commissionModel"></param>
        /// <returns></returns>
        public void InsertNewCommission(CommissionDataModel commissionModel)
        {
            _actionService.InsertNewCommission(commissionModel);
        }

        public string GetAddressText(int? addressNr)
        {
            // Throws if LoadAddress returns null for an unknown or null number.
            return _actionService.LoadAddress(addressNr).Text;
        }

        public void SetCommissionToTransactionItems(IEnumerable<TransactionItemModel> relevantActions, int commissionID)
        {
            foreach (var transactionItemModel in relevantActions)
            {
                transactionItemModel.CommissionID = commissionID;
                // Only the in-memory models are changed here; nothing is written to the database.
                transactionItemModel.ActionState = (int)ActionStates.COMMISSION;
            }
        }
        #endregion
    }
}
