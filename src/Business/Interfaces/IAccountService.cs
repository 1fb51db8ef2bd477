/*
 * Account service contract over balance, statement, action and role-action-account models. Many
 * members fill, update or reset a model that the caller passes in. Set methods take ids for the
 * active account, action, action type and role action account, and GetActiveAction and
 * GetActiveRoleActionAccount return nullable ids.
 */
using System.ComponentModel;
using GalviDex.Models;
using GalviDex.Models.DataModels;

namespace GalviDex.Business.Interfaces
{
    public interface IAccountService
    {
        void UpdateViewModel(AccountBalancePartModel model);
        void UpdateByInitialPartId(AccountBalancePartModel model);
        AccountStatementModel GetAccountStatementModel();
        BindingList<AccountStatementItemModel> LoadTransactions(AccountStatementModel model);
        void SetActiveAccount(int id);
        void SetActiveAction(int id);
        int? GetActiveAction();
        ActionModel LoadAction(ActionModel model);
        void UpdateAction(ActionModel model);
        void SetActiveRoleActionAccount(int accountNr);
        int? GetActiveRoleActionAccount();
        void SetActiveActionType(int actionType);
        int[] GetCurrentActionTypes(RoleActionAccountSelectModel model);
        void SetCurrentActionTypes(RoleActionAccountSelectModel model, int[] actionTypes);
        AccountBalanceModel GetAccountBalanceModel(string filter = "");
        bool FillData(RoleActionAccountSelectModel model);
        void ResetModel(AccountBalancePartModel model);
        /// <summary>
        /// This FillData overload for balance models returns nothing, unlike the
        /// RoleActionAccountSelectModel overload, which returns a bool.
        /// </summary>
        void FillData(AccountBalanceModel model);

        void UpdateMID(ActionModel model);
        void UpdateDebitOnPlannedPurchase(ActionModel model);
    }
}
