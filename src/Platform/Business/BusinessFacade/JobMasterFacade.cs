using GalviDex.Base;
using GalviDex.Base.UI.Results;
using GalviDex.Business.Interfaces;
using GalviDex.Models;
using GalviDex.Models.DataModels;
using GalviDex.Platform.Business.BusinessService;

namespace GalviDex.Platform.Business.BusinessFacade
{
    /// <summary>
    /// Job masters; BusinessModule injects EntityService&lt;JobMaster, JobMasterDataModel&gt;.
    /// The active job master is the TempSettings entry ActiveJobMasterId.
    /// </summary>
    public class JobMasterFacade : DataModelFacade<JobMasterModel>, IJobMasterService
    {
        public JobMasterFacade(IEntityBusinessService service) : base(service)
        {
        }

        /// <summary>
        /// A job master assigned to a location (Locations.JobMasterId) cannot be deleted.
        /// </summary>
        protected override Result CheckIfIDHasNoReferences(BaseDataModel dataModel)
        {
            return new EntityService().CheckIfEntityHasNoReferences<LocationDataModel>("JobMasterId", dataModel.ID, "Name");
        }

        public override void SetActiveID(int? id)
        {
            TempSettings.GetInstance().ActiveJobMasterId = id;
        }

        public override int? GetActiveID()
        {
            return TempSettings.GetInstance().ActiveJobMasterId;
        }
    }
}
