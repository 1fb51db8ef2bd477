namespace GalviDex.Business.Interfaces
{
    /// <summary>
    /// Service of the logistics setup page (LogisticsSetupModel). No code of this program calls it yet, so it declares no members.
    /// </summary>
    public interface ILogisticsSetupService
    {
    }
}
