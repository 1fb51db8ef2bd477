using GalviDex.Business.Interfaces;

namespace GalviDex.Platform.Business.BusinessFacade
{
    /// <summary>
    /// Business layer of the logistics setup page (LogisticsSetupModel), bound to ILogisticsSetupService in BusinessModule.
    /// </summary>
    public class LogisticsSetupFacade : BaseBusinessFacade, ILogisticsSetupService
    {
    }
}
