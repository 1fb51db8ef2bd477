/*
 * Wraps the generic EntityService methods for one fixed pair of entity and model types, behind the
 * non-generic IEntityBusinessService interface. Each call creates a new EntityService and passes
 * the typed arguments on to it. Most methods check the argument's runtime type first and throw
 * ArgumentException when it does not match. DeleteEntity, DeleteDataModel and AddToActionLog cast
 * without a check, so a wrong type there ends in an InvalidCastException instead.
 */
using System;
using GalviDex.Base;
using GalviDex.Base.UI.Results;
using GalviDex.Models.DataModels;
using GalviDex.Platform.Business.BusinessService;
using GalviDex.Platform.WTEntities;

namespace GalviDex.Platform.Business.BusinessService
{
    public class EntityService<TEntity, TModel> : BaseBusinessService, IEntityBusinessService where TEntity : WTEntity, new() where TModel : BaseDataModel
    {
        public WTEntity GetLoadedEntity(long id, bool beQuiet = false)
        {
            // Returns the typed entity as WTEntity, and null when beQuiet is set and the record
            // does not exist.
            return new Platform.Business.BusinessService.EntityService().GetLoadedEntity<TEntity>(id, beQuiet);
        }

        public BaseDataModel GetLoadedDataModel(long id, bool beQuiet = false)
        {
            return new Platform.Business.BusinessService.EntityService().GetLoadedDataModel<TEntity, TModel>(id, beQuiet);
        }

        /// <summary>
        /// T is independent of TEntity and TModel here, so the table that is checked is chosen by
        /// the caller.
        /// </summary>
        public Result CheckIfEntityHasNoReferences<T>(string foreignLookupFieldName, long foreignLookupValue, string foreignDisplayedFieldName = "*") where T : BaseDataModel, new()
        {
            return new Platform.Business.BusinessService.EntityService().CheckIfEntityHasNoReferences<T>(foreignLookupFieldName, foreignLookupValue, foreignDisplayedFieldName);
        }

        public BaseDataModel CreateEntity()
        {
            return new Platform.Business.BusinessService.EntityService().CreateEntity<TEntity, TModel>();
        }

        /// <summary>
        /// The check gives a clear ArgumentException before the cast, which would otherwise fail
        /// with a less descriptive exception.
        /// </summary>
        public BaseDataModel CloneEntity(WTEntity entity)
        {
            if (!(entity is TEntity))
            {
                throw new ArgumentException("Passed entity was not of type " + typeof(TEntity));
            }
            return new Platform.Business.BusinessService.EntityService().CloneEntity<TEntity, TModel>((TEntity)entity);
        }

        public BaseDataModel CloneDataModel(BaseDataModel model)
        {
            if (!(model is TModel))
            {
                throw new ArgumentException("Passed model was not of type " + typeof(TModel));
            }
            return new Platform.Business.BusinessService.EntityService().CloneDataModel<TEntity, TModel>((TModel)model);
        }

        public bool DeleteEntity(WTEntity entity)
        {
            // This cast is unchecked, so a mismatched entity throws InvalidCastException.
            return new Platform.Business.BusinessService.EntityService().DeleteEntity((TEntity)entity);
        }

        public bool DeleteDataModel(BaseDataModel model)
        {
            // This cast is also unchecked, unlike CloneDataModel and the update methods.
            return new Platform.Business.BusinessService.EntityService().DeleteDataModel<TEntity, TModel>((TModel)model);
        }

        public Result UpdateEntity(WTEntity entity)
        {
            if (!(entity is TEntity))
            {
                throw new ArgumentException("Passed entity was not of type " + typeof(TEntity));
            }
            return new Platform.Business.BusinessService.EntityService().UpdateEntity((TEntity)entity);
        }

        public Result UpdateEntityIfChanged(BaseDataModel model)
        {
            if (!(model is TModel))
            {
                throw new ArgumentException("Passed model was not of type " + typeof(TModel));
            }
            return new Platform.Business.BusinessService.EntityService().UpdateEntityIfChanged<TEntity, TModel>((TModel)model);
        }

        public Result UpdateNewEntity(BaseDataModel model)
        {
            if (!(model is TModel))
            {
                throw new ArgumentException("Passed model was not of type " + typeof(TModel));
            }
            return new Platform.Business.BusinessService.EntityService().UpdateNewEntity<TEntity, TModel>((TModel)model);
        }

        public void AddToActionLog(BaseDataModel model)
        {
            // This cast is unchecked as well, so a model of another type throws
            // InvalidCastException.
            new Platform.Business.BusinessService.EntityService().AddToActionLog<TEntity, TModel>((TModel)model);
        }
    }
}
