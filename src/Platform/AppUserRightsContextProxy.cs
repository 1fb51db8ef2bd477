using System;
using System.Collections.Generic;

namespace GalviDex.Platform
{
    /// <summary>
    /// The rights of the user who is logged on (WTTechApplication.appUser), kept per right name
    /// until FlushAll or until another user logs on; without a user every right is denied.
    /// </summary>
    public class AppUserRightsContextProxy
    {
        private static readonly AppUserRightsContextProxy instance = new AppUserRightsContextProxy();

        private readonly Dictionary<string, bool> rights = new Dictionary<string, bool>(StringComparer.OrdinalIgnoreCase);
        private IAuthorize rightsOf;

        /// <summary>
        /// Raised after the kept rights were dropped, so that whoever shows them asks again.
        /// </summary>
        public static event EventHandler Flushed;

        private AppUserRightsContextProxy() { }

        public static AppUserRightsContextProxy GetInstance() => instance;

        public bool GetRight(string rightName)
        {
            IAuthorize user = WTTechApplication.appUser;
            if (user == null)
                return false;
            lock (rights)
            {
                if (!ReferenceEquals(user, rightsOf))
                {
                    rights.Clear();
                    rightsOf = user;
                }
                if (!rights.TryGetValue(rightName, out bool hasRight))
                    rights[rightName] = hasRight = user.GetRight(rightName);
                return hasRight;
            }
        }

        /// <summary>
        /// The Administration right of the user who is logged on.
        /// </summary>
        public bool Administration() => GetRight("Administration");

        /// <summary>
        /// Whether the user who is logged on belongs to the admins role.
        /// </summary>
        public bool userIsAdmin() => WTTechApplication.appUser?.AppUserRoles.Exists(role => role.IsAdmins) ?? false;

        public static void FlushAll()
        {
            lock (instance.rights)
                instance.rights.Clear();
            Flushed?.Invoke(instance, EventArgs.Empty);
        }
    }
}
