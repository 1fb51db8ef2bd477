/*
 * Loads, creates, clones, updates and deletes platform entities and converts them to and from data
 * models through Mapper, using the WTDP data access held by the base service. Every new entity is
 * bound to that same WTDP before it touches the database. Insert paths build or copy an entity,
 * call DBInsert and return the mapped model, while delete and update paths map a model back to an
 * entity before calling the entity's own database method. Reference checks gather the rows that
 * point at a record and turn them into a Result whose Data lists them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using GalviDex.Base;
using GalviDex.Base.UI.Messages;
using GalviDex.Base.UI.Results;
using GalviDex.Models.DataModels;
using GalviDex.Platform.WTEntities;
using GalviDex.Utils;

namespace GalviDex.Platform.Business.BusinessService
{
    public class EntityService : BaseBusinessService
    {
        /// <summary>
        /// With beQuiet set, Exists(true) is the only database step, and a missing record returns
        /// null instead of an entity. Otherwise FillData(false) runs and the entity is returned
        /// without a null check.
        /// </summary>
        public TEntity GetLoadedEntity<TEntity>(long id, bool beQuiet = false) where TEntity : WTEntity, new()
        {
            var entity = new TEntity
            {
                WTDP = WTDP,
                Nr = id
            };
            if (beQuiet)
            {
                if (!entity.Exists(true))
                {
                    return null;
                }
            }
            else
            {
                entity.FillData(false);
            }
            return entity;
        }

        public TModel GetLoadedDataModel<TEntity, TModel>(long id, bool beQuiet = false)
            where TEntity : WTEntity, new()
            where TModel : BaseDataModel
        {
            var entity = GetLoadedEntity<TEntity>(id, beQuiet);
            // A null from the quiet path is passed on as a null model instead of being mapped.
            return entity == null ? null : Mapper.Map<TEntity, TModel>(entity);
        }

        /// <summary>
        /// The new T instance is used only to read its TableName and TableNameMessage.
        /// </summary>
        public Result CheckIfEntityHasNoReferences<T>(string foreignLookupFieldName, long foreignLookupValue, string foreignDisplayedFieldName = "*")
            where T : BaseDataModel, new()
        {
            var referencedModel = new T();
            List<string> usages = new List<string>();
            if (referencedModel.TableName.ToUpper() == "PARTADDON")
            {
                // Rows are listed as "UNr / MID", sorted by MID and then UNr, with "-" standing in
                // for an empty UNr.
                var sqlString = "SELECT p.UNr, p.MID FROM @TableName pa LEFT JOIN Parts p ON p.ID = pa.PartID WHERE pa.@LookupField = @LookupValue ORDER BY 2,1";
                foreach (DataRow row in WTDP.FillDataTable(sqlString, new[] { "@TableName", "@LookupField", "@LookupValue" }, new object[] { referencedModel.TableName, foreignLookupFieldName, foreignLookupValue }).Rows)
                {
                    var unr = row["UNr"].ToString();
                    usages.Add($"{(string.IsNullOrEmpty(unr) ? "-" : unr)} / {row["MID"]}");
                }
            }
            else
            {
                // For the two add-on tables, GetFromClause supplies a joined FROM clause. Any
                // other table is queried by its own name.
                usages.AddRange(WTDP.ListOfReferences(GetFromClause(referencedModel.TableName), foreignLookupFieldName, foreignLookupValue, foreignDisplayedFieldName));
            }

            if (usages.Count == 0)
            {
                return Result.Success;
            }
            // With the default "*" there is no field to show, so the caller gets a plain Failure
            // with no message or Data.
            if (foreignDisplayedFieldName == "*")
            {
                return Result.Failure;
            }
            // Long lists are cut down. For example, 35 usages become the first 20, then "...",
            // then the total line for 35, which makes 22 lines.
            if (usages.Count > 20)
            {
                var totalCount = usages.Count;
                usages = usages.GetRange(0, 20);
                usages.Add("...");
                usages.Add(GeneralMessages.Total(totalCount).ToString());
            }
            // The translated table name is used when the model has one. Otherwise the raw
            // TableName appears in the message.
            var failureResult = Result.FailedWithMessage(EntityMessages.EntityHasReferences(referencedModel.TableNameMessage != null ? referencedModel.TableNameMessage.GetTranslation() : referencedModel.TableName));

            failureResult.Data = foreignDisplayedFieldName + ": " + WTConst.CrLf + string.Join(WTConst.CrLf, usages);
            return failureResult;
        }

        public TModel CreateEntity<TEntity, TModel>() where TEntity : WTEntity, new() where TModel : BaseDataModel
        {
            // Only WTDP is set before DBInsert, so the new record starts with whatever defaults
            // the entity type has.
            var entity = new TEntity{
                WTDP = WTDP,
            };
            return CreateEntity<TEntity, TModel>(entity);
        }

        private TModel CreateEntity<TEntity, TModel>(TEntity entity) where TEntity : WTEntity, new() where TModel : BaseDataModel
        {
            try
            {
                entity.DBInsert();
                return Mapper.Map<TEntity, TModel>(entity);
            }
            catch (Exception ex)
            {
                // The error is logged here and then thrown again, so callers still see the
                // failure.
                log.Error("An error while adding a new record has occurred", ex);
                throw ex;
            }
        }

        public TModel CloneEntity<TEntity, TModel>(TEntity entity) where TEntity : WTEntity, new() where TModel : BaseDataModel
        {
            // The copy goes into a fresh entity bound to this service's WTDP and is inserted as a
            // new record. The source entity is not changed.
            var other = new TEntity
            {
                WTDP = WTDP
            };
            other.CopyFrom(entity, false, false, false);
            return CreateEntity<TEntity, TModel>(other);
        }

        public TModel CloneDataModel<TEntity, TModel>(TModel model) where TEntity : WTEntity, new() where TModel : BaseDataModel
        {
            // The model is mapped to a temporary entity, and a copy of that entity is what gets
            // inserted.
            return CloneEntity<TEntity, TModel>(Mapper.Map<TEntity>(model));
        }

        public bool DeleteEntity<TEntity>(TEntity entity) where TEntity : WTEntity, new()
        {
            // Counts as deleted only when DBDelete reports more than zero.
            return entity.DBDelete() > 0;
        }
        public bool DeleteDataModel<TEntity, TModel>(TModel model)
            where TEntity : WTEntity, new()
            where TModel : BaseDataModel
        {
            var entity = Mapper.Map<TEntity>(model);
            return DeleteEntity(entity);
        }

        public Result UpdateEntity<TEntity>(TEntity entity)
            where TEntity : WTEntity, new()
        {
            bool updated;
            try
            {
                // The return of DBUpdate is compared with 2: a return of 0 or 1 gives Success, and
                // a return of 2 or more gives Failure and a warning.
                updated = entity.DBUpdate() < 2;
            }
            catch (Exception ex)
            {
                log.Warn($"An error has occurred while updating entity {typeof(TEntity)}({entity.Nr})", ex);
                throw;
            }
            if (updated)
            {
                log.Debug($"Successfully updated entity {typeof(TEntity)}({entity.Nr})");
            }
            else
            {
                log.Warn($"Update of entity {typeof(TEntity)}({entity.Nr}) failed.");
            }
            return (updated) ? Result.Success : Result.Failure;
        }
        public Result UpdateEntityIfChanged<TEntity, TModel>(TModel model)
            where TEntity : WTEntity, new()
            where TModel : BaseDataModel
        {
            // An unmodified model returns Success without any database access.
            if (!model.IsModified)
            {
                return Result.Success;
            }
            var entity = Mapper.Map<TModel, TEntity>(model);
            return UpdateEntity<TEntity>(entity);
        }

        public Result UpdateNewEntity<TEntity, TModel>(TModel model)
            where TEntity : WTEntity, new()
            where TModel : BaseDataModel
        {
            // The stored record is loaded first and the model is mapped onto it, so the entity's
            // Changed flag decides whether DBUpdate runs at all.
            var entity = GetLoadedEntity<TEntity>(model.ID);
            Mapper.Map(model, entity);
            return entity.Changed ? UpdateEntity(entity) : Result.Success;
        }

        public void AddToActionLog<TEntity, TModel>(TModel model)
            where TEntity : WTEntity, new()
            where TModel : BaseDataModel
        {
            // The model is mapped to an entity and recorded with the View log state.
            EntityLog.Add(Mapper.Map<TEntity>(model), LogStates.View);
        }

        private string GetFromClause(string tableName)
        {
            // The match ignores case. The aliases tla and ja come before the field name that
            // ListOfReferences is given.
            switch (tableName.ToUpper())
            {
                case "TOOLLISTADDON": return "ToolListAddOn tla LEFT JOIN ToolLists tl ON tl.Nr = tla.ToolListNr";
                case "JOBADDON": return "JobAddOn ja LEFT JOIN Jobs j ON j.Id = ja.JobId";
                default: return tableName;
            }
        }
    }
}
