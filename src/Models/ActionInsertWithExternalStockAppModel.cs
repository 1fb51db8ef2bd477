/*
 * Base state shared by the insert models: the current action, its role-action-account, an action
 * type colour id, and the addresses offered with the selected one. Its properties raise changes
 * through SetField, except Addresses, whose list is set without notification.
 */
using System.ComponentModel;
using GalviDex.Models.DataModels;

namespace GalviDex.Models
{
    public class ActionInsertWithExternalStockAppModel : BaseModel
    {
        private CurrentActionModel _currentAction;

        private RoleActionAccountDataModel _currentRoleActionAccount;

        private int _actionTypeColorId;

        private int? _selectedAddressId;

        public CurrentActionModel Action
        {
            get
            {
                return _currentAction;
            }
            set
            {
                SetField(ref _currentAction, value);
            }
        }

        public RoleActionAccountDataModel CurrentRoleActionAccount
        {
            get
            {
                return _currentRoleActionAccount;
            }
            set
            {
                SetField(ref _currentRoleActionAccount, value);
            }
        }

        public int ActionTypeColorId
        {
            get
            {
                return _actionTypeColorId;
            }
            set
            {
                SetField(ref _actionTypeColorId, value);
            }
        }

        /// <summary>
        /// Starts as an empty list so a combo box can bind at once; its setter raises no change.
        /// </summary>
        public BindingList<SelectListItem> Addresses { get; set; } = new BindingList<SelectListItem>();

        public int? SelectedAddressId
        {
            get
            {
                return _selectedAddressId;
            }
            set
            {
                SetField(ref _selectedAddressId, value);
            }
        }

        public ActionInsertWithExternalStockAppModel()
        {
            // Sets the backing field directly, so no change is raised during construction.
            _currentAction = new CurrentActionModel();
        }
    }
}
