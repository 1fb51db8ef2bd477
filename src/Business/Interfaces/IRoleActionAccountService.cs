using GalviDex.Base.UI.Results;
using GalviDex.Models;

namespace GalviDex.Business.Interfaces
{
    /// <summary>
    /// Account movements allowed per role.
    /// </summary>
    public interface IRoleActionAccountService : IBaseService<RoleActionAccountModel>
    {
        bool AccountsExist();
        /// <summary>
        /// Fails when fewer than two accounts exist.
        /// </summary>
        Result NewData(RoleActionAccountModel model);
        void Save(RoleActionAccountModel model);
        void Delete(RoleActionAccountModel model);
        void UpdateMovements(RoleActionAccountModel model, int selectedRoleId, int selectedMovementId);
        RoleActionAccountModel.Movement SetMovement(RoleActionAccountModel model);
    }
}
