using GalviDex.Base;
using GalviDex.Base.UI.Results;
using GalviDex.Models.DataModels;

namespace GalviDex.Business.Interfaces
{
    /// <summary>
    /// Loads, adds, copies, saves and deletes the current data record of an entity model.
    /// </summary>
    public interface IEntityService
    {
        IEntityModel GetModel();
        Result AddDataModel(IEntityModel model);
        void CopyCurrentDataModel(IEntityModel model);
        Result DeleteCurrentDataModel(IEntityModel model);
        void LoadDataModel(IEntityModel model, int id);
        /// <summary>
        /// Leaves the model as it is when no record has this id.
        /// </summary>
        void LoadDataModelIfFound(IEntityModel model, int id);
        Result SaveDataModel(IEntityModel model);
        Result SaveDataModelIfChanged(IEntityModel model);
        bool IsRevisionedDataModel(IEntityModel model);
        RevisionStates GetLastRevisionState(IEntityModel model);
        string GetLastRevisionStateName(IEntityModel model);
        string GetLastRevisionStateAbbreviation(IEntityModel model);
        void AddToActionLog(BaseDataModel dataModel);
    }
}
