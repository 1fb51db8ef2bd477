namespace GalviDex.Business.Interfaces
{
    /// <summary>
    /// Service of the information page (MaintenanceModel). No code of this program calls it yet, so it declares no members.
    /// </summary>
    public interface IMaintenanceService
    {
    }
}
