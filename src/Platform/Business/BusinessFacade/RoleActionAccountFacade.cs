/*
 * Drives an editor of account movements grouped by role, with RoleService doing every read and
 * write. FillData loads the action types, the roles and each role's movements into a
 * RoleActionAccountModel, along with each movement's from and to account lists. The model also
 * carries the current selection (SelectedRoleId, SelectedMovementId), and NewData, Save, Delete,
 * UpdateMovements and SetMovement use it to find the role and movement they act on. FillData must
 * therefore run first. Most of these lookups use First, which throws when an id matches nothing.
 * SetMovement copies the selected movement into the model's top-level editing fields, which Save
 * then reads its caption from.
 */
using System;
using System.Linq;
using System.Reflection;
using GalviDex.Base;
using GalviDex.Base.UI.Results;
using GalviDex.Business.Interfaces;
using GalviDex.Models;
using GalviDex.Platform.Business.BusinessService;
using static GalviDex.Base.UI.Messages.RoleMessages;

namespace GalviDex.Platform.Business.BusinessFacade
{
    internal class RoleActionAccountFacade : BaseBusinessFacade, IRoleActionAccountService
    {
        private RoleService _service;

        public RoleActionAccountFacade(RoleService service)
        {
            _service = service;
        }

        public RoleActionAccountModel GetModel()
        {
            var model = new RoleActionAccountModel();
            return model;
        }

        public void FillData(RoleActionAccountModel model)
        {
            if (model == null)
                throw new ArgumentNullException(nameof(model));

            // The lists are wrapped in BindingList so that bound UI controls get change
            // notifications.
            model.ActionTypes = new System.ComponentModel.BindingList<SelectListItem>(_service.GetRoleActionAccountsActionTypes());

            foreach (SelectListItem item in _service.GetRoleActionAccountsRoles())
            {
                var itemModel = new RoleActionAccountModel.Role { Id = item.Id, Caption = item.Text };
                itemModel.Movements = new System.ComponentModel.BindingList<RoleActionAccountModel.Movement>(_service.GetRoleActionAccountsPermissibleMovementsEntrys(itemModel.Id));
                foreach (var movement in itemModel.Movements)
                {
                    movement.Movementfrom = new System.ComponentModel.BindingList<SelectListItem>(_service.FillAccountsFrom(movement.SelectedActionTypeId));
                    // The second argument is false only when the movement's action type id is 9.
                    movement.Movementto = new System.ComponentModel.BindingList<SelectListItem>(_service.FillAccountsTo(movement.SelectedActionTypeId, movement.SelectedActionTypeId != 9));
                }
                model.Roles.Add(itemModel);
            }

            // First throws InvalidOperationException when no role's caption equals "users"
            // exactly, and the comparison is case-sensitive.
            model.SelectedRoleId = model.Roles.First(item => item.Caption == "users").Id;
            // With no active ID in Registry, the first movement of "users" is selected, or none
            // while that role has no movements.
            model.SelectedMovementId = !Registry.ActiveRoleActionAccountID.HasValue ? model.Roles.First(item => item.Id == model.SelectedRoleId).Movements.FirstOrDefault()?.Id : Registry.ActiveRoleActionAccountID;
        }

        public bool AccountsExist()
        {
            // Returns true only when CountAccounts reports zero or fewer accounts.
            return _service.CountAccounts() <= 0;
        }

        public Result NewData(RoleActionAccountModel model)
        {
            var countacc = _service.CountAccounts();
            // A movement needs at least two accounts. With one account, LackOfCost receives 1, and
            // with none it receives 2.
            if (countacc < 2)
            {
                return Result.FailedWithMessage(LackOfCost(2 - countacc));
            }

            var movementModel = new RoleActionAccountModel.Movement();
            movementModel.Caption = this._service.GetFirstNewDefaultCaption();
            // A new movement starts on action type 1, so FillAccountsTo gets true, matching the
            // "not 9" rule FillData applies.
            movementModel.SelectedActionTypeId = 1;
            movementModel.Movementfrom = new System.ComponentModel.BindingList<SelectListItem>(this._service.FillAccountsFrom(movementModel.SelectedActionTypeId));
            movementModel.Movementto = new System.ComponentModel.BindingList<SelectListItem>(this._service.FillAccountsTo(movementModel.SelectedActionTypeId, true));
            // First throws if the service returns an empty account list.
            movementModel.SelectedMovementFromId = movementModel.Movementfrom.First().Id;
            movementModel.SelectedMovementToId = movementModel.Movementto.First().Id;
            // The movement is inserted before it is added to the list, so that it already carries
            // the id InsertMovement returns.
            movementModel.Id = _service.InsertMovement(movementModel, model.SelectedRoleId);
            model.Roles.First(item => item.Id == model.SelectedRoleId).Movements.Add(movementModel);
            // The role's movements are re-sorted by caption and replaced with a new BindingList,
            // so anything still holding the old list keeps the unsorted one.
            var movements = model.Roles.First(item => item.Id == model.SelectedRoleId).Movements.OrderBy(x => x.Caption).ToList();
            model.Roles.First(item => item.Id == model.SelectedRoleId).Movements = new System.ComponentModel.BindingList<RoleActionAccountModel.Movement>(movements);
            model.SelectedMovementId = movementModel.Id;
            return Result.Success;
        }

        public void Save(RoleActionAccountModel model)
        {
            // Persists the selected movement together with the model's Caption, then copies that
            // caption into the in-memory movement so the list shows it without a reload.
            _service.UpdateMovement(model.Roles.First(item => item.Id == model.SelectedRoleId).Movements.First(item => item.Id == model.SelectedMovementId), model.SelectedRoleId, model.Caption);
            model.Roles.First(item => item.Id == model.SelectedRoleId).Movements.First(item => item.Id == model.SelectedMovementId).Caption = model.Caption;
        }

        public void Delete(RoleActionAccountModel model)
        {
            // The movement is deleted in storage first and then removed from the role's list.
            // Clearing SelectedMovementId makes a later SetMovement reset the editing fields to
            // null.
            _service.DeleteMovement(model.Roles.First(item => item.Id == model.SelectedRoleId).Movements.First(item => item.Id == model.SelectedMovementId));
            model.Roles.First(item => item.Id == model.SelectedRoleId).Movements.Remove(model.Roles.First(item => item.Id == model.SelectedRoleId).Movements.First(item => item.Id == model.SelectedMovementId));
            model.SelectedMovementId = null;
        }

        public void UpdateMovements(RoleActionAccountModel model, int selectedRoleId, int selectedMovementId)
        {
            // The role and movement are found through the model's own selection, not through the
            // parameters. The selectedMovementId parameter is the value handed to FillAccountsFrom
            // and FillAccountsTo, and both selected ids then reset to the first entry of each new
            // list.
            model.Roles.First(x => x.Id == model.SelectedRoleId).Movements.First(x => x.Id == model.SelectedMovementId).Movementfrom = new System.ComponentModel.BindingList<SelectListItem>(this._service.FillAccountsFrom(selectedMovementId));
            model.Roles.First(x => x.Id == model.SelectedRoleId).Movements.First(x => x.Id == model.SelectedMovementId).Movementto = new System.ComponentModel.BindingList<SelectListItem>(this._service.FillAccountsTo(selectedMovementId, selectedMovementId != 9));
            model.Roles.First(x => x.Id == model.SelectedRoleId).Movements.First(x => x.Id == model.SelectedMovementId).SelectedMovementFromId = model.Roles.First(x => x.Id == model.SelectedRoleId).Movements.First(x => x.Id == model.SelectedMovementId).Movementfrom.First().Id;
            model.Roles.First(x => x.Id == model.SelectedRoleId).Movements.First(x => x.Id == model.SelectedMovementId).SelectedMovementToId = model.Roles.First(x => x.Id == model.SelectedRoleId).Movements.First(x => x.Id == model.SelectedMovementId).Movementto.First().Id;
        }

        public RoleActionAccountModel.Movement SetMovement(RoleActionAccountModel model)
        {
            var roleModel = model.Roles.First(item => item.Id == model.SelectedRoleId);
            // A missing selection and an id with no match are treated alike: every editing field
            // becomes null and null is returned.
            var movmentModel = model.SelectedMovementId != null ? roleModel.Movements.FirstOrDefault(item => item.Id == model.SelectedMovementId) : null;
            if (movmentModel != null)
            {
                model.SelectedActionTypeId = movmentModel.SelectedActionTypeId;
                model.SelectedMovementFromId = movmentModel.SelectedMovementFromId;
                model.SelectedMovementToId = movmentModel.SelectedMovementToId;
                model.Caption = movmentModel.Caption;
            }
            else
            {
                model.SelectedActionTypeId = null;
                model.SelectedMovementFromId = null;
                model.SelectedMovementToId = null;
                model.Caption = null;
            }
            return movmentModel;
        }

        private static readonly Logger log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    }
}
