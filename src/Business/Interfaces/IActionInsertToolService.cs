/*
 * Tool action service contract: loads tool and tool list info into an ActionInsertToolModel, fills
 * part lists, and starts or ends a transaction for a tool part with a value and text, each
 * returning a nullable int.
 */
using GalviDex.Models;
using GalviDex.Models.DataModels;

namespace GalviDex.Business.Interfaces
{
    public interface IActionInsertToolService : IBaseService<ActionInsertToolModel>
    {
        int? GetToolId();
        void LoadToolInfo(ActionInsertToolModel model);
        void LoadToolListInfo(ActionInsertToolModel model);
        int? TransStart(ActionInsertToolModel model, ActionToolPartDataModel actionToolPart, int value, string actionText);
        int? TransEnd(ActionInsertToolModel model, ActionToolPartDataModel actionToolPart, int value, string actionText);
        bool FillParts(ActionInsertToolModel model);
        bool FillPartsList(ActionInsertToolListModel model, bool withSpareParts);
        ActionInsertToolListModel GetListModel();
        void SetRoleActionAccount(ActionInsertToolModel model);
        void SetToolId(ActionInsertToolModel model);
        void SetToolListId(ActionInsertToolModel model);
    }
}
