/*
 * Business service that adds nothing beyond what BaseBusinessService provides.
 */
using GalviDex.Base;
using GalviDex.Platform.WTEntities;

namespace GalviDex.Platform.Business.BusinessService
{
    public class ActionShoppingCartService : BaseBusinessService
    {
        public ActionShoppingCartService() : base()
        {
        }
    }
}
