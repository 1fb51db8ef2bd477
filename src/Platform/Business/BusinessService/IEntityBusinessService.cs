using GalviDex.Base.UI.Results;
using GalviDex.Models.DataModels;

namespace GalviDex.Platform.Business.BusinessService
{
    /// <summary>
    /// Entity operations on data models of one entity type, as DataModelFacade uses them.
    /// </summary>
    public interface IEntityBusinessService
    {
        /// <summary>
        /// With beQuiet a missing record gives null.
        /// </summary>
        BaseDataModel GetLoadedDataModel(long id, bool beQuiet = false);
        /// <summary>
        /// Inserts a new record and returns its data model.
        /// </summary>
        BaseDataModel CreateEntity();
        BaseDataModel CloneDataModel(BaseDataModel model);
        bool DeleteDataModel(BaseDataModel model);
        Result UpdateEntityIfChanged(BaseDataModel model);
        Result UpdateNewEntity(BaseDataModel model);
        void AddToActionLog(BaseDataModel model);
    }
}
