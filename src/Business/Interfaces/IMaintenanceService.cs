using GalviDex.Models;

namespace GalviDex.Business.Interfaces
{
    /// <summary>
    /// Service of the information page (MaintenanceModel): versions, paths and users shown, unit system and
    /// logon settings saved.
    /// </summary>
    public interface IMaintenanceService : IDBAccessService<MaintenanceModel>
    {
    }
}
