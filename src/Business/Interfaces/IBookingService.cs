using GalviDex.Models;

namespace GalviDex.Business.Interfaces
{
    /// <summary>
    /// Selection of the active commission.
    /// </summary>
    public interface IBookingService : IBaseService<CommissionSelectModel>
    {
        /// <summary>
        /// commissionNumber may be null.
        /// </summary>
        void SetActiveCommission(CommissionSelectModel model, int? commissionNumber);
        void UnsetActiveCommission(CommissionSelectModel model);
        void FilterData(CommissionSelectModel model);
    }
}
