/*
 * Checks a password change for an AppUser and, on success, stores the new hash on that object.
 */
namespace GalviDex.Platform.Business.BusinessService
{
    using Platform.WTEntities;
    using Shared.Enums;

    public class UserService : BaseBusinessService
    {
        public PWDIssue ChangePassword(AppUser appUser, string oldPassword, string newPassword, string passwordRepeat, bool isEnterOldPassword)
        {
            // The old password is checked first, so a wrong old password is reported even when the
            // repeat also differs.
            if (isEnterOldPassword && appUser.CreatePasswordHash(oldPassword) != appUser.PHash)
            {
                return PWDIssue.OldPwd;
            }

            if (newPassword != passwordRepeat)
            {
                return PWDIssue.NewPwd;
            }
            // Only the in-memory PHash is set; nothing is written to the database here.
            appUser.PHash = appUser.CreatePasswordHash(newPassword);

            return PWDIssue.None;
        }
    }
}
