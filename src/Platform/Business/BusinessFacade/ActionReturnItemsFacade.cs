using GalviDex.Business.Interfaces;
using GalviDex.Models;
using GalviDex.Models.DataModels;
using GalviDex.Platform.Business;
using GalviDex.Business;
using GalviDex.Platform.Business.BusinessService;
using GalviDex.Platform.WTEntities;


namespace GalviDex.Platform.Business.BusinessFacade
{
    /// <summary>
    /// This class provides access to the business layer for returning items.
    /// </summary>
    public class ActionReturnItemsFacade : ActionInsertFacade, IActionReturnItemsService
    {
        #region Constructors

        /// <summary>
        /// All behaviour is inherited from ActionInsertFacade; only the return-items interface is
        /// added.
        /// </summary>
        public ActionReturnItemsFacade (ActionService service)
            :base(service)
        {
        }
        #endregion
    }

}
