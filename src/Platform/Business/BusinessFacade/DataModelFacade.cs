/*
 * Generic base for entity editor facades. It moves data models between an IEntityModel and an
 * IEntityBusinessService, and after each load, add, copy or delete it reports the affected ID to
 * SetActiveID. Subclasses implement SetActiveID, GetActiveID and the reference check used before
 * deletion. When the model already holds a data model, new, cloned or loaded data is copied into
 * that existing instance; otherwise the instance is assigned. Revision queries go through a
 * RevisionService and fall back to Edit or an empty string for data models that are not
 * revisioned.
 */
using System;
using GalviDex.Base;
using GalviDex.Base.UI.Messages;
using GalviDex.Base.UI.Results;
using GalviDex.Business.Interfaces;
using GalviDex.Models;
using GalviDex.Models.DataModels;
using GalviDex.Platform.Business.BusinessService;
using GalviDex.Platform.WTEntities;

namespace GalviDex.Platform.Business.BusinessFacade
{
    /// <summary>
    /// This class provides access to the business layer for all winFrmWT...Tool
    /// forms.
    /// </summary>
    public abstract class DataModelFacade<T> : BaseBusinessFacade, IEntityService 
        where T : BaseModel, IEntityModel, new()
    {
        public DataModelFacade(IEntityBusinessService service)
        {
            _service = service;
        }

        public Result AddDataModel(IEntityModel model)
        {
            BaseDataModel dataModel;
            try
            {
                // Any exception from creation becomes a failed Result with a message, and the
                // model is left unchanged.
                dataModel = _service.CreateEntity();
            }
            catch (Exception)
            {
                return Result.FailedWithMessage(EntityMessages.ErrorCreateRecord);
            }
            if (model.CurrentDataModel != null)
            {
                // Copying requires the exact same runtime type; a different type throws rather
                // than being copied.
                if (model.CurrentDataModel.GetType() != dataModel.GetType())
                {
                    throw new InvalidOperationException("Attempted to map dataModel to model.CurrentDataModel, but types don't match.");
                }
                CopyTo(dataModel, model.CurrentDataModel);
            }
            else
            {
                model.CurrentDataModel = dataModel;
            }
           
            // The ID is read from whichever instance the model holds after the copy or assignment.
            SetActiveID(model.CurrentDataModel.ID);
            return Result.Success;
        }

        public void CopyCurrentDataModel(IEntityModel model)
        {
            // A null model is ignored; otherwise the clone is copied into the existing current
            // instance.
            if (model != null)
            {
                var clonedDataModel = _service.CloneDataModel(model.CurrentDataModel);
                CopyTo(clonedDataModel, model.CurrentDataModel);
                SetActiveID(model.CurrentDataModel.ID);
            }
        }


        public Result DeleteCurrentDataModel(IEntityModel model)
        {
            // The reference check runs first, and deletion happens only when it passes. The
            // returned Result is the check's own, so a passed check followed by a delete that
            // returns false still returns OK, and the model keeps its data model.
            var result = CheckIfIDHasNoReferences(model.CurrentDataModel);

            if (result.OK && _service.DeleteDataModel(model.CurrentDataModel))
            {
                model.CurrentDataModel = null;
                SetActiveID(null);
            }
            return result;
        }

        public RevisionStates GetLastRevisionState(IEntityModel model)
        {
            // Non-revisioned data models report Edit here, and an empty string from the name and
            // abbreviation methods below.
            var revisionedDataModel = model.CurrentDataModel as IRevisionedDataModel;
            if (revisionedDataModel == null)
            {
                return RevisionStates.Edit;
            }
            return _revisionService.GetLastRevisionState(revisionedDataModel);
        }

        public string GetLastRevisionStateName(IEntityModel model)
        {
            var revisionedDataModel = model.CurrentDataModel as IRevisionedDataModel;
            if (revisionedDataModel == null)
            {
                return String.Empty;
            }
            return _revisionService.GetLastRevisionStateName(revisionedDataModel);
        }

        public string GetLastRevisionStateAbbreviation(IEntityModel model)
        {
            var revisionedDataModel = model.CurrentDataModel as IRevisionedDataModel;
            if (revisionedDataModel == null)
            {
                return String.Empty;
            }
            return _revisionService.GetLastRevisionStateAbbreviation(revisionedDataModel);
        }

        public IEntityModel GetModel()
        {
            // The new() constraint guarantees T's parameterless constructor, which supplies a
            // fresh empty model.
            return new T();
        }

        public bool IsRevisionedDataModel(IEntityModel model)
        {
            return model.CurrentDataModel is IRevisionedDataModel;
        }


        public void LoadDataModel(IEntityModel model, int id)
        {
            model.CurrentDataModel = _service.GetLoadedDataModel(id);
            SetActiveID(id);
        }

        public void LoadIntoDataModel(IEntityModel model, int id)
        {
            var sourceDataModel = _service.GetLoadedDataModel(id);
            CopyTo(sourceDataModel, model.CurrentDataModel);
            SetActiveID(id);
        }

        public void LoadDataModelIfFound(IEntityModel model, int id)
        {
            // If the service returns null, the model and the active ID are left unchanged.
            var sourceDataModel = _service.GetLoadedDataModel(id, true);
            if (sourceDataModel != null)
            {
                model.CurrentDataModel = sourceDataModel; 
                SetActiveID(id);
            }
        }

        public Result SaveDataModel(IEntityModel model)
        {
            return _service.UpdateNewEntity(model.CurrentDataModel);
        }

        public Result SaveDataModelIfChanged(IEntityModel model)
        {
            return _service.UpdateEntityIfChanged(model.CurrentDataModel);
        }

        public void AddToActionLog(BaseDataModel dataModel)
        {
            _service.AddToActionLog(dataModel);
        }

        /// <summary>
        /// Fills the data model with data.
        /// </summary>
        /// <param name="model"></param>
        /// <param name="id">entity id</param>
        /// <returns></returns>
        public virtual bool FillData(IEntityModel model, int id)
        {
            // Assigns a loaded instance when the model has none and otherwise copies into the
            // existing one; the return value is always true.
            if (model.CurrentDataModel == null)
            {
                LoadDataModel(model, id);
            }
            else
            {
                LoadIntoDataModel(model, id);
            }
            return true;
        }
        #region fields and abstract members
        /// <summary>
        /// Each facade instance creates its own RevisionService.
        /// </summary>
        protected RevisionService _revisionService = new RevisionService();
        protected IEntityBusinessService _service;
        /// <summary>
        /// Subclasses supply the reference check used by DeleteCurrentDataModel and decide where
        /// the active ID is kept.
        /// </summary>
        protected abstract Result CheckIfIDHasNoReferences(BaseDataModel dataModel);
        public abstract void SetActiveID(int? id);
        public abstract int? GetActiveID();
        
        #endregion
    }
}
