/*
 * Service contract for actions handled with an external stock application: starts and ends
 * transactions on the model, launches that application for a stock part, reloads addresses and
 * reports whether an action is loaded.
 */
using GalviDex.Base.UI.Results;
using GalviDex.Models;
using GalviDex.Models.DataModels;

namespace GalviDex.Business.Interfaces
{
    public interface IActionInsertWithExternalStockAppService : IBaseService<ActionInsertWithExternalStockAppModel>
    {
        int? TransStart(ActionInsertWithExternalStockAppModel model, int value, string actionText);
        int? TransEnd(ActionInsertWithExternalStockAppModel model, int value, string actionText);
        /// <summary>
        /// The value and the action type number are passed as strings.
        /// </summary>
        void StartExternalStockApp(IStockPart currentActionModel, string valueText, string actionTypeNrAsString);
        void ReloadAddresses(ActionInsertWithExternalStockAppModel model);
        bool IsActionLoaded(ActionInsertWithExternalStockAppModel model);
    }
}
