using GalviDex.Business.Interfaces;

namespace GalviDex.Platform.Business.BusinessFacade
{
    /// <summary>
    /// Business layer of the information page (MaintenanceModel), bound to IMaintenanceService in BusinessModule.
    /// </summary>
    public class MaintenanceFacade : BaseBusinessFacade, IMaintenanceService
    {
    }
}
