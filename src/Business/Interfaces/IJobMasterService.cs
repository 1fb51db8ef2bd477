namespace GalviDex.Business.Interfaces
{
    /// <summary>
    /// Entity service of the job masters (JobMasterModel).
    /// </summary>
    public interface IJobMasterService : IEntityService
    {
    }
}
