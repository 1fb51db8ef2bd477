using GalviDex.Base.UI.Results;
using GalviDex.Models;

namespace GalviDex.Business.Interfaces
{
    /// <summary>
    /// Logistics accounts (LogisticsAccountModel): select, add, check, save and delete the current account.
    /// </summary>
    public interface ILogisticsAccount
    {
        LogisticsAccountModel GetModel();
        long CreateNewAccount(LogisticsAccountModel model);
        bool SaveCurrentAccount(LogisticsAccountModel model);
        /// <summary>
        /// Fails when an action still books from or to the account.
        /// </summary>
        Result IsAccountRemovable(LogisticsAccountModel model);
        void DeleteCurrentAccount(LogisticsAccountModel model);
        void RefreshData(LogisticsAccountModel model);
        void SaveCurrentAccountNrToRegister(LogisticsAccountModel model);
    }
}
