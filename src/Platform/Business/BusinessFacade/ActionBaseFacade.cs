/*
 * Minimal action facade: FillData does nothing, GetModel returns a new ActionModel, and
 * ReloadAddresses hands the model to the AddressHandler given to the constructor.
 */
using GalviDex.Business.Interfaces;
using GalviDex.Models;
using GalviDex.Models.DataModels;
using GalviDex.Platform.Logistics;
using GalviDex.Platform.WTEntities;

namespace GalviDex.Platform.Business.BusinessFacade
{
	public class ActionBaseFacade : BaseBusinessFacade, IActionBaseService, IBaseService<ActionModel>
	{
        private AddressHandler _addressHandler;
        public ActionBaseFacade(AddressHandler addressHandler)
        {
            _addressHandler = addressHandler;
        }

        public void FillData(ActionModel model)
		{
        }

        public ActionModel GetModel()
		{
			return new ActionModel();
		}

        public void ReloadAddresses(ActionModel actionModel)
        {
            _addressHandler.ReloadAddresses(actionModel);
        }
    }
}
