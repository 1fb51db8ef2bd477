/*
 * Loads tool and tool-list data for display. Header rows come back as DataTables, part items are
 * mapped into ActionToolPartItemDataModel lists, and the keys of the active Tool and ToolList are
 * also available.
 */
using System.Data;
using AutoMapper;
using System.Collections.Generic;
using GalviDex.Base;
using GalviDex.Platform.WTEntities;
using GalviDex.Models.DataModels;

namespace GalviDex.Platform.Business.BusinessService
{
    public class ToolService : BaseBusinessService
    {
        public DataTable LoadToolInfo(int? toolNr)
        {
            // With no tool number the filter 1<>1 matches nothing, so an empty table with the
            // Descript and Nr columns is returned.
            return WTDP.FillDataTable("SELECT Descript, Nr FROM Tools " + (!toolNr.HasValue ? " Where 1<>1" : $" WHERE Nr = {toolNr}"), null, null);
        }
        public DataTable LoadToolListInfo(int? toolListNr)
        {
            // The same empty-result rule applies here, leaving only the Ident column.
            return WTDP.FillDataTable("SELECT Ident FROM ToolLists " + (!toolListNr.HasValue ? " WHERE 1<>1" : $" WHERE Nr = {toolListNr}"), null, null);
        }

        public List<ActionToolPartItemDataModel> LoadActionToolPartItemList(int? toolId)
        {
            // A null id becomes 0 through GetValueOrDefault before the list is built.
            return GetDataModelList(new ActionToolPartItemsList(toolId.GetValueOrDefault()));
        }

        public List<ActionToolPartItemDataModel> LoadActionToolListPartItemList(int? toolListId, bool withSpareParts)
        {
            return GetDataModelList(new ActionToolListPartItemsList(toolListId.GetValueOrDefault(), withSpareParts));
        }

        /// <summary>
        /// Loads the list first, then maps each item with AutoMapper's static Mapper into a new
        /// model, keeping the list's order.
        /// </summary>
        private List<ActionToolPartItemDataModel> GetDataModelList(ForeignEntitiesList<ActionToolPartItem> toolPartsList)
        {
            toolPartsList.Load();
            var result = new List<ActionToolPartItemDataModel>();
            foreach (var toolPart in toolPartsList)
            {
                var toolPartData = new ActionToolPartItemDataModel();
                Mapper.Map(toolPart, toolPartData);
                result.Add(toolPartData);

            }
            return result;
        }

        public int? GetActiveToolId()
        {
            return ActiveEntity<Tool>.KeyValue;
        }

        public int? GetActiveToolListId()
        {
            return ActiveEntity<ToolList>.KeyValue;
        }
    }
}
