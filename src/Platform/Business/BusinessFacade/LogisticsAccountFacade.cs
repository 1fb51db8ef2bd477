using GalviDex.Base.UI.Messages;
using GalviDex.Base.UI.Results;
using GalviDex.Business.Interfaces;
using GalviDex.Models;
using GalviDex.Models.DataModels;
using GalviDex.Platform.Business.BusinessService;

namespace GalviDex.Platform.Business.BusinessFacade
{
    /// <summary>
    /// Business layer of the logistics accounts (LogisticsAccountModel), bound to ILogisticsAccount in BusinessModule;
    /// it keeps the accounts of the current site as AddressFacade keeps the addresses.
    /// </summary>
    public class LogisticsAccountFacade : BaseBusinessFacade, ILogisticsAccount
    {
        private readonly AccountService _accountService;
        private readonly EntityService _entityService;

        public LogisticsAccountFacade(AccountService accountService, EntityService entityService)
        {
            _accountService = accountService;
            _entityService = entityService;
        }

        public LogisticsAccountModel GetModel()
        {
            var model = new LogisticsAccountModel(_accountService.GetAccounts(), _accountService.GetAccountTypes());
            // Preselects the account that was last stored.
            model.CurrentAccountId = _accountService.RegisterAccountNr;
            return model;
        }

        public long CreateNewAccount(LogisticsAccountModel model)
        {
            // The list is reloaded before the new number is made current, so the new account is in
            // Accounts when it is selected.
            long nr = _accountService.NewAccount();
            RefreshData(model);
            model.CurrentAccountId = nr;
            return nr;
        }

        public bool SaveCurrentAccount(LogisticsAccountModel model)
        {
            var account = model.CurrentAccount;
            // With no current account or a rejected caption nothing is saved and false is
            // returned.
            if (account == null || !CheckCaption(account))
                return false;
            _accountService.SaveAccount(account.Nr, account.AccountTyp, account.Caption, account.SiteNr);
            // After the save the account no longer counts as changed.
            account.AcceptChanges();
            return true;
        }

        /// <summary>
        /// An empty caption or one another account has is shown and reset.
        /// </summary>
        private bool CheckCaption(LogisticsAccountModel.Account account)
        {
            // Uniqueness is checked against the other accounts, leaving out this Nr, so saving an
            // unchanged caption passes.
            Message message = string.IsNullOrEmpty(account.Caption) ? AccountMessages.CaptionNotFound
                : !_accountService.IsCaptionUnique(account.Caption, account.Nr) ? AccountMessages.CaptionIsInUse : null;
            if (message == null)
                return true;
            message.ShowDefaultMessageBox();
            account.ResetCaption();
            return false;
        }

        public Result IsAccountRemovable(LogisticsAccountModel model)
        {
            // Removable only when no action refers to the account as AccountNrFrom or AccountNrTo.
            // The second check runs only when the first passes, so the first failing Result is
            // returned.
            var result = _entityService.CheckIfEntityHasNoReferences<ActionDataModel>("AccountNrFrom", model.CurrentAccount.Nr, "MID");
            return result.OK ? _entityService.CheckIfEntityHasNoReferences<ActionDataModel>("AccountNrTo", model.CurrentAccount.Nr, "MID") : result;
        }

        public void DeleteCurrentAccount(LogisticsAccountModel model)
        {
            // The list is reloaded and the selection cleared only when a row was deleted;
            // otherwise the model stays as it is.
            if (_accountService.DeleteAccount(model.CurrentAccount.Nr) > 0)
            {
                RefreshData(model);
                model.SetCurrentAccountToNull();
            }
        }

        public void RefreshData(LogisticsAccountModel model)
        {
            // List change events are suppressed while the list is rebuilt; ResetBindings then sends a single refresh.
            model.Accounts.RaiseListChangedEvents = false;
            model.Accounts.Clear();
            foreach (var account in _accountService.GetAccounts())
                model.Accounts.Add(account);
            model.Accounts.RaiseListChangedEvents = true;
            model.Accounts.ResetBindings();
        }

        public void SaveCurrentAccountNrToRegister(LogisticsAccountModel model)
        {
            // Stores null when no account is current.
            _accountService.RegisterAccountNr = model.CurrentAccount?.Nr;
        }
    }
}
