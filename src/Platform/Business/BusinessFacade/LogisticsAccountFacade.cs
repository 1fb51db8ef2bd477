using GalviDex.Business.Interfaces;

namespace GalviDex.Platform.Business.BusinessFacade
{
    /// <summary>
    /// Business layer of the logistics accounts (LogisticsAccountModel), bound to ILogisticsAccount in BusinessModule.
    /// </summary>
    public class LogisticsAccountFacade : BaseBusinessFacade, ILogisticsAccount
    {
    }
}
