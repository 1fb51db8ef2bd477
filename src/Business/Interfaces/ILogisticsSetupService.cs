using System.ComponentModel;
using GalviDex.Models;
using GalviDex.Platform.Business.BusinessService;

namespace GalviDex.Business.Interfaces
{
    /// <summary>
    /// Service of the logistics setup page (LogisticsSetupModel): compress and close the bookings, check and
    /// repair the stock values.
    /// </summary>
    public interface ILogisticsSetupService : IBaseService<LogisticsSetupModel>
    {
        void Compress(CompressLogisticsModel model, ProgressChangedEventHandler progressChanged);
        /// <summary>
        /// Closes what is done: clears the Debit of closed actions, closes opened simple actions and the purchases of
        /// closed commissions; the number of actions changed.
        /// </summary>
        int CloseLogistics();
        LogisticsSetupAnalysisService Analysis { get; }
    }
}
