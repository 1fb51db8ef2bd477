using System.ComponentModel;
using GalviDex.Base;
using GalviDex.Business.Interfaces;
using GalviDex.Models;
using GalviDex.Platform.Business.BusinessService;
using GalviDex.Platform.WTEntities;

namespace GalviDex.Platform.Business.BusinessFacade
{
    /// <summary>
    /// Business layer of the logistics setup page (LogisticsSetupModel), bound to ILogisticsSetupService in BusinessModule.
    /// </summary>
    public class LogisticsSetupFacade : BaseBusinessFacade, ILogisticsSetupService
    {
        public LogisticsSetupFacade(LogisticsSetupAnalysisService analysis)
        {
            Analysis = analysis;
        }

        public LogisticsSetupAnalysisService Analysis { get; }

        public LogisticsSetupModel GetModel()
        {
            return new LogisticsSetupModel();
        }

        /// <summary>
        /// The page's controls work on the bookings, so they are enabled by the number of actions.
        /// </summary>
        public void FillData(LogisticsSetupModel model)
        {
            model.EnableControlls = WTDataBound.GetCount<ActionBase>();
        }

        public void Compress(CompressLogisticsModel model, ProgressChangedEventHandler progressChanged)
        {
            ActionBase.Compress(model.Start, model.End, model.MovementsText, progressChanged);
        }

        /// <summary>
        /// Debits are cleared after closing, so the actions closed here lose theirs too.
        /// </summary>
        public int CloseLogistics()
        {
            return ActionBase.CloseAllOpenedSimpleActions() + ActionBase.CloseActivePurchaseActionOfClosedCommissions() + ActionBase.ClearDebitForClosedActions();
        }
    }
}
