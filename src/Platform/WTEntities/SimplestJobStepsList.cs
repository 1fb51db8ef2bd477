using GalviDex.Base;

namespace GalviDex.Platform.WTEntities
{
    /// <summary>
    /// The steps of one job master (JobSteps.JobMasterId).
    /// </summary>
    public class SimplestJobStepsList : ForeignEntitiesList<SimplestJobStepType>
    {
        public SimplestJobStepsList(WTDataProvider wtdp = null, int jobMasterId = 0) : base(wtdp, jobMasterId, nameof(SimplestJobStepType.JobMasterId)) { }
    }
}
