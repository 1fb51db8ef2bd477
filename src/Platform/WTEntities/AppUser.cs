/*
 * Handles roles, rights and the tables that link them. AppUserRole and AppUserRight map single
 * rows, while the list classes load related rows through join queries on AppUserRoleLink,
 * AppUserRoleRightLink and SiteUserRoleLink. In the linking lists, DBAdd and DBRemove change the
 * in-memory list and also write or delete the matching link row, whereas NoSiteRoles changes only
 * memory. A role answers right checks from a name set that is filled on first use, and site checks
 * from a RoleSites list kept per role id. Deleting a role first clears its right and user links
 * through these lists.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;
using GalviDex.Base;
using static GalviDex.Base.WTDataBoundMetaDescriptor;

namespace GalviDex.Platform.WTEntities
{
    [DBTable("AppUserRoles", KeyName = "UserRoleId")]
    public class AppUserRole : WTEntity
    {
        public AppUserRole() : base() { }
        public AppUserRole(WTDataProvider wtdp = null, int nr = 0) : base(wtdp, nr) { }
        #region data fields - public

        [DBFieldInt(Autonumber = true)]
        public int UserRoleId { get => NrAsInt; set { SetField(ref _Nr, value); } }

        private string _UserRole = null;
        [DBFieldString(Copyable = false)]
        public string UserRole { get => _UserRole; set => SetField(ref _UserRole, value); }

        #endregion

        #region user rights as AppUserRights

        /// <summary>
        /// One rights list is reused for the role's lifetime; each reload refills it for the
        /// current UserRoleId instead of creating a new list.
        /// </summary>
        private readonly AppUserRights appUserRights = new AppUserRights();

        /// <summary>
        /// Reads the role's rights from the database and rebuilds the name set, so that after any
        /// call HasRight and the AppUserRights property see the same data.
        /// </summary>
        private AppUserRights GetReloadedRights()
        {
            appUserRights.Load(UserRoleId);
            AppUserRightsSet = new HashSet<string>(appUserRights.Select(right => right.Name), StringComparer.Ordinal);
            return appUserRights;
        }

        /// <summary>
        /// Each read of this property queries the database again; code that reads it several times,
        /// as DBDelete does, triggers one reload per read.
        /// </summary>
        public AppUserRights AppUserRights => GetReloadedRights();

        #endregion


        #region user rights as collection

        /// <summary>
        /// Stays null until the first reload; HasRight treats null as the signal to load.
        /// </summary>
        HashSet<string> AppUserRightsSet = null;

        /// <summary>
        /// Loads only when asked to or when nothing is loaded yet; otherwise it answers from the
        /// set built at the last reload.
        /// </summary>
        public bool HasRight(string rightName, bool reloadRights)
        {
            if (reloadRights || AppUserRightsSet == null)
                GetReloadedRights();
            // The LINQ Contains with a comparer scans every name and ignores case, so 'a_jc20r'
            // matches a stored 'A_JC20R' even though the set itself was built with ordinal
            // comparison.
            return AppUserRightsSet.Contains(rightName, StringComparer.OrdinalIgnoreCase);
        }

        #endregion

        #region static members

        /// <summary>
        /// Copies only the key and the role name from the row; rights and sites are loaded
        /// separately.
        /// </summary>
        public override void FillDataFromSource(DataRow dr)
        {
            UserRoleId = WTDataProvider.GetFieldValue<int>(dr, nameof(UserRoleId));
            UserRole = WTDataProvider.GetFieldValue<string>(dr, nameof(UserRole));
        }

        public static AppUserRole GetRoleByName(WTDataProvider wtdp, string roleName)
        {
            // The role name is passed as a parameter. When several rows match, the first one is
            // taken; when none match, the result is null.
            using (var dt = wtdp.FillDataTable($"SELECT * FROM {nameof(AppUserRoles)} WHERE UserRole = @roleName", new[] { $"@{nameof(roleName)}" }, new object[] { roleName }))
            {
                if (dt.Rows.Count == 0)
                    return null;
                var role = new AppUserRole(wtdp);
                role.FillDataFromSource(dt.Rows[0]);
                return role;
            }
        }
        #endregion
        #region protected

        /// <summary>
        /// Only UserRole is written, since UserRoleId is autonumbered.
        /// </summary>
        protected override void AssignValuesToCommandParameters(System.Data.Common.DbCommand cmd)
        {
            cmd.Parameters[FieldNameToParamName(nameof(UserRole))].Value = UserRole;
        }

        private const string AdminsRoleName = "admins";
        /// <summary>
        /// Plain string equality is case-sensitive, so a role named "Admins" is not the admins
        /// role.
        /// </summary>
        public bool IsAdmins => UserRole == AdminsRoleName;
        /// <summary>
        /// Returns null when no role has that name, because GetRoleByName does.
        /// </summary>
        public static AppUserRole GetAdmins(WTDataProvider wtdp) => GetRoleByName(wtdp, AdminsRoleName);


        /// <summary>
        /// Deletes the role's right links and user links before the role row itself. Each
        /// AppUserRights access here reloads the list before the next step runs.
        /// </summary>
        public override int DBDelete()
        {
            AppUserRights.Load(UserRoleId);
            AppUserRights.DBRemoveAll();
            AppRoleUsers roleUsers = new AppRoleUsers(WTDP, Nr);
            roleUsers.DBRemoveAll();
            return base.DBDelete();
        }

        #endregion

        #region Print

        public override string ToString()
        {
            return $"{base.ToString()}, '{UserRole}'";
        }

        /// <summary>
        /// Reloads the rights and lists their names quoted and comma-separated, e.g.
        /// 'A_JC20R','B_JC90R'; the result is empty when the role has no rights.
        /// </summary>
        public string AvailableRightsString => string.Join(",", AppUserRights.Select(right => $"'{right.Name}'").ToArray());

        #endregion

        #region AllowedSites

        protected RoleSites allowedSites = null;

        /// <summary>
        /// Builds and loads the list on first access, and again whenever UserRoleId no longer
        /// matches the cached list's RoleID. Otherwise the cached list is returned without a query.
        /// </summary>
        protected RoleSites AllowedSites
        {
            get
            {
                if (allowedSites == null || allowedSites.RoleID != UserRoleId)
                {
                    allowedSites = new RoleSites(WTDP, UserRoleId);
                    allowedSites.Load();
                }
                return allowedSites;
            }
        }

        /// <summary>
        /// True only when the loaded sites include one with that number.
        /// </summary>
        public bool IsSiteAllowed(int siteNr) => AllowedSites.Exists(site => site.Nr == siteNr);

        #endregion
    }

    [DBTable("AppUserRights", KeyName = "AppRightId")]
    public class AppUserRight : WTEntity
    {
        public AppUserRight() : base() { }
        public AppUserRight(WTDataProvider wtdp = null, int nr = 0) : base(wtdp, nr) { }
        #region data fields - public

        [DBFieldInt(Autonumber = true)]
        public int AppRightId { get => NrAsInt; set { SetField(ref _Nr, value); } }

        private string _Name = null;
        [DBFieldString]
        public string Name { get => _Name; set => SetField(ref _Name, value); }

        private string _Description = null;
        [DBFieldString()]
        public string Description { get => _Description; set => SetField(ref _Description, value); }

        #endregion

        #region DB operations - public

        /// <summary>
        /// Sets the key and both text fields in one call.
        /// </summary>
        protected void Initialize(int rightId, string name, string descr)
        {
            Nr = rightId;
            Name = name;
            Description = descr;
        }

        #endregion

        #region static members

        public override void FillDataFromSource(DataRow dr)
        {
            AppRightId = WTDataProvider.GetFieldValue<int>(dr, nameof(AppRightId));
            Name = WTDataProvider.GetFieldValue<string>(dr, nameof(Name));
            Description = WTDataProvider.GetFieldValue<string>(dr, nameof(Description));
        }

        public static AppUserRight GetRightByName(WTDataProvider wtdp, string rightName)
        {
            // TOP 1 makes a duplicated name yield a single right; when no row matches, the result
            // is null.
            using (var dt = wtdp.FillDataTable($"SELECT TOP 1 AppRightId, Name, Description FROM {nameof(AppUserRights)} WHERE Name = @rightName", new[] { $"@{nameof(rightName)}" }, new object[] { rightName }))
            {
                if (dt.IsEmpty())
                    return null;
                var right = new AppUserRight(wtdp);
                right.FillDataFromSource(dt.Rows[0]);
                return right;
            }
        }
        #endregion

        #region protected

        /// <summary>
        /// Parses '_JC<status>R' or '_JC<status>D' respectively.
        /// Examples: 'A_JC20R', 'B_JC90R'
        /// </summary>
        public bool IsJCRight(string appCode, ref string JCStatus)
        {
            // Trace for 'A_JC20R' with appCode 'A': the prefix 'A_JC' matches, the second
            // underscore-separated part is 'JC20R', and dropping its first two characters sets
            // JCStatus to '20R'. When the prefix does not match, JCStatus keeps the value passed
            // in.
            if (Name.StartsWith(appCode + "_JC"))
            {
                JCStatus = Name.Split('_')[1].Substring(2);
                return true;
            }
            return false;
        }

        /// <summary>
        /// True when the name's last character is R, as in 'B_JC90R'.
        /// </summary>
        public bool IsR() => Name.EndsWith("R");

        #endregion

        #region Print
        public override string ToString()
        {
            return $"{base.ToString()}, '{Name}'";
        }
        #endregion
    }


    public class AppUsers : EntitiesList<AppUser>
    {
        public AppUsers(WTDataProvider wtdp) : base(wtdp) { }

        /// <summary>
        /// Lists every user ordered by name, reading only the id, name and hash columns.
        /// </summary>
        protected override string GetQuery() => $"SELECT AppUserId, Name, PHash FROM {AppUser.TableName} ORDER BY Name";
    }

    /// <summary>
    /// Base list of AppUserRoles Selections
    /// </summary>
    public class AppRoles : ForeignEntitiesList<AppUserRole>
    {
        public AppRoles(WTDataProvider wtdp) : base(wtdp) { }
        /// <summary>
        /// The parent id is kept for subclasses; this class's own query ignores it.
        /// </summary>
        public AppRoles(WTDataProvider wtdp = null, int pId = 0) : base(wtdp, pId) { }
        /// <summary>
        /// Lists all roles by name, whatever the parent id is.
        /// </summary>
        protected override string GetQuery() => $"SELECT UserRoleId, UserRole FROM {nameof(AppUserRoles)} ORDER BY UserRole";

        /// <summary>
        /// Inserts one link row for each role that does not yet have this right, so repeated calls
        /// add nothing new. Example: with roles 1, 2 and 3, where only role 2 is linked to right 7,
        /// the rows (1, 7) and (3, 7) are added.
        /// </summary>
        public void DBAddRightToAll(AppUserRight aur) =>
            WTDP.ExecuteNonQuery($@"INSERT INTO {AppUserRoleRightLink.TableName} (UserRoleId, AppRightId) " +
                                 $"SELECT UserRoleId, {aur.Nr} FROM {nameof(AppUserRoles)} Where UserRoleId NOT IN " +
                                 $"(SELECT DISTINCT UserRoleId FROM {AppUserRoleRightLink.TableName} WHERE AppRightId = {aur.Nr})");
    }

    /// <summary>
    /// List of User's Roles
    /// </summary>
    public class AppUserRoles : AppRoles
    {
        public AppUserRoles(WTDataProvider wtdp = null, int userId = 0) : base(wtdp, userId) { }
        /// <summary>
        /// Joins users, links and roles to return the roles linked to the user whose id is
        /// ParentId.
        /// </summary>
        protected override string GetQuery() => $"SELECT {nameof(AppUserRoles)}.* FROM {AppUser.TableName} INNER JOIN ({nameof(AppUserRoles)} INNER JOIN {AppUserRoleLink.TableName} ON {nameof(AppUserRoles)}.{nameof(AppUserRoleLink.UserRoleId)} = {AppUserRoleLink.TableName}.{nameof(AppUserRoleLink.UserRoleId)}) " +
            $"ON {AppUser.TableName}.{nameof(AppUserRoleLink.AppUserId)} = {AppUserRoleLink.TableName}.{nameof(AppUserRoleLink.AppUserId)} WHERE ({AppUser.TableName}.{nameof(AppUserRoleLink.AppUserId)}={ParentId})";

        /// <summary>
        /// The in-memory add comes first, then the link row is inserted with ParentId as the user
        /// and role.Nr as the role; the returned 0 carries no new key.
        /// </summary>
        public override long DBAdd(AppUserRole role)
        {
            Add(role);
            WTDP.ExecuteNonQuery($"INSERT INTO {AppUserRoleLink.TableName} ({nameof(AppUserRoleLink.AppUserId)}, {nameof(AppUserRoleLink.UserRoleId)}) " +
                $"VALUES (@{nameof(AppUserRoleLink.AppUserId)}, @{nameof(AppUserRoleLink.UserRoleId)});",
                new[] { $"@{nameof(AppUserRoleLink.AppUserId)}", $"@{nameof(AppUserRoleLink.UserRoleId)}" }, new object[] { ParentId, role.Nr });
            return 0;
        }

        /// <summary>
        /// Deletes the one link row for this user and role, then drops the role from the list.
        /// </summary>
        public override void DBRemove(AppUserRole role)
        {
            WTDP.ExecuteNonQuery($"DELETE FROM {AppUserRoleLink.TableName} WHERE {nameof(AppUserRoleLink.AppUserId)}=@{nameof(AppUserRoleLink.AppUserId)} AND {nameof(AppUserRoleLink.UserRoleId)}=@{nameof(AppUserRoleLink.UserRoleId)};",
                new[] { $"@{nameof(AppUserRoleLink.AppUserId)}", $"@{nameof(AppUserRoleLink.UserRoleId)}" }, new object[] { ParentId, role.Nr });
            Remove(role);
        }

        /// <summary>
        /// Clears the list and deletes every role link of this user; the role rows themselves stay.
        /// </summary>
        public override void DBRemoveAll()
        {
            Clear();
            WTDP.ExecuteNonQuery($"DELETE FROM {AppUserRoleLink.TableName} WHERE {nameof(AppUserRoleLink.AppUserId)}=@{nameof(AppUserRoleLink.AppUserId)};",
                new[] { $"@{nameof(AppUserRoleLink.AppUserId)}" }, new object[] { ParentId });
        }

        public override string ToString()
        {
            if (Count > 0)
                return this.OrderBy(role => role.UserRole).Select(role => role.UserRole).Aggregate((current, next) => current + ", " + next);
            return "";
        }
    }

    public class AppUserRoleUsers : ForeignEntitiesList<AppUser>
    {
        public AppUserRoleUsers(WTDataProvider wtdp) : base(wtdp) { }
        public AppUserRoleUsers(WTDataProvider wtdp = null, int pId = 0) : base(wtdp, pId) { }
        /// <summary>
        /// Returns the users linked to the role whose id is ParentId, ordered by name.
        /// </summary>
        protected override string GetQuery() => $"SELECT {AppUser.TableName}.AppUserId, {AppUser.TableName}.Name, {AppUser.TableName}.PHash FROM {AppUser.TableName} INNER JOIN " +
                $"{AppUserRoleLink.TableName} ON {AppUser.TableName}.{nameof(AppUserRoleLink.AppUserId)} = {AppUserRoleLink.TableName}.{nameof(AppUserRoleLink.AppUserId)} " +
                $"WHERE {AppUserRoleLink.TableName}.{nameof(AppUserRoleLink.UserRoleId)} = {ParentId} ORDER BY [Name]";

        public override long DBAdd(AppUser user)
        {
            Add(user);
            // Here the parent is the role, so the parameters are user.Nr for the user and ParentId
            // for the role, the reverse order of AppUserRoles.
            WTDP.ExecuteNonQuery($"INSERT INTO {AppUserRoleLink.TableName} ({nameof(AppUserRoleLink.AppUserId)}, {nameof(AppUserRoleLink.UserRoleId)}) " +
                $"VALUES (@{nameof(AppUserRoleLink.AppUserId)}, @{nameof(AppUserRoleLink.UserRoleId)});",
                new[] { $"@{nameof(AppUserRoleLink.AppUserId)}", $"@{nameof(AppUserRoleLink.UserRoleId)}" }, new object[] { user.Nr, ParentId });
            return 0;
        }

        public override void DBRemove(AppUser user)
        {
            WTDP.ExecuteNonQuery($"DELETE FROM {AppUserRoleLink.TableName} WHERE {nameof(AppUserRoleLink.AppUserId)}=@{nameof(AppUserRoleLink.AppUserId)} AND {nameof(AppUserRoleLink.UserRoleId)}=@{nameof(AppUserRoleLink.UserRoleId)};",
                new[] { $"@{nameof(AppUserRoleLink.AppUserId)}", $"@{nameof(AppUserRoleLink.UserRoleId)}" }, new object[] { user.Nr, ParentId });
            Remove(user);
        }
    }

    public class AppUserRoleNILUsers : ForeignEntitiesList<AppUser>
    {
        public AppUserRoleNILUsers(WTDataProvider wtdp) : base(wtdp) { }
        public AppUserRoleNILUsers(WTDataProvider wtdp = null, int pId = 0) : base(wtdp, pId) { }
        /// <summary>
        /// Returns the users with no link to role ParentId; together with AppUserRoleUsers it
        /// splits all users into those inside and those outside that role.
        /// </summary>
        protected override string GetQuery() => $"SELECT AppUserId, Name, PHash FROM {AppUser.TableName} WHERE {AppUser.TableName}.{nameof(AppUserRoleLink.AppUserId)}" +
            $" NOT IN (SELECT {AppUserRoleLink.TableName}.{nameof(AppUserRoleLink.AppUserId)} FROM {AppUserRoleLink.TableName} WHERE {nameof(AppUserRoleLink.UserRoleId)} = {ParentId}) ORDER BY [Name]";
    }

    /// <summary>
    /// List of AppUserRoles Selections
    /// </summary>
    public class AppRoleUsers : ForeignEntitiesList<AppUserRole>
    {
        /// <summary>
        /// The long role id is narrowed with Convert.ToInt32, which throws OverflowException for
        /// values outside the int range.
        /// </summary>
        public AppRoleUsers(WTDataProvider wtdp = null, long roleId = 0) : base(wtdp, Convert.ToInt32(roleId)) { }

        /// <summary>
        /// Removes every user link of the role in ParentId; AppUserRole.DBDelete uses this to
        /// detach users before it deletes the role row.
        /// </summary>
        public override void DBRemoveAll()
        {
            Clear();
            WTDP.ExecuteNonQuery($"DELETE FROM {AppUserRoleLink.TableName} WHERE {nameof(AppUserRoleLink.UserRoleId)}=@{nameof(AppUserRoleLink.UserRoleId)};",
                new[] { $"@{nameof(AppUserRoleLink.UserRoleId)}" }, new object[] { ParentId });
        }
    }

    /// <summary>
    /// Selections of corresponding AppUserRights
    /// </summary>
    public class AppUserRights : ForeignEntitiesList<AppUserRight>
    {
        public AppUserRights(WTDataProvider wtdp = null, int roleId = 0) : base(wtdp, roleId) { }
        /// <summary>
        /// Joins roles, role-right links and rights to return the rights linked to role ParentId.
        /// </summary>
        protected override string GetQuery() => $"SELECT {nameof(AppUserRights)}.* FROM {nameof(AppUserRoles)} INNER JOIN ({nameof(AppUserRights)} INNER JOIN {AppUserRoleRightLink.TableName} ON {nameof(AppUserRights)}.{nameof(AppUserRoleRightLink.AppRightId)} = {AppUserRoleRightLink.TableName}.{nameof(AppUserRoleRightLink.AppRightId)}) " +
            $"ON {nameof(AppUserRoles)}.{nameof(AppUserRoleRightLink.UserRoleId)} = {AppUserRoleRightLink.TableName}.{nameof(AppUserRoleRightLink.UserRoleId)} WHERE ({nameof(AppUserRoles)}.{nameof(AppUserRoleRightLink.UserRoleId)}={ParentId});";

        /// <summary>
        /// Adds the right to memory, then inserts the (ParentId, right.Nr) link; returns 0.
        /// </summary>
        public override long DBAdd(AppUserRight right)
        {
            Add(right);
            WTDP.ExecuteNonQuery($"INSERT INTO {AppUserRoleRightLink.TableName} ({nameof(AppUserRoleRightLink.UserRoleId)}, {nameof(AppUserRoleRightLink.AppRightId)}) " +
                $"VALUES (@{nameof(AppUserRoleRightLink.UserRoleId)}, @{nameof(AppUserRoleRightLink.AppRightId)});",
                new[] { $"@{nameof(AppUserRoleRightLink.UserRoleId)}", $"@{nameof(AppUserRoleRightLink.AppRightId)}" }, new object[] { ParentId, right.Nr });
            return 0;
        }

        public override void DBRemove(AppUserRight right)
        {
            WTDP.ExecuteNonQuery($"DELETE FROM {AppUserRoleRightLink.TableName} WHERE {nameof(AppUserRoleRightLink.UserRoleId)}=@{nameof(AppUserRoleRightLink.UserRoleId)} AND {nameof(AppUserRoleRightLink.AppRightId)}=@{nameof(AppUserRoleRightLink.AppRightId)};",
                new[] { $"@{nameof(AppUserRoleRightLink.UserRoleId)}", $"@{nameof(AppUserRoleRightLink.AppRightId)}" }, new object[] { ParentId, right.Nr });
            Remove(right);
        }

        /// <summary>
        /// Clears memory and deletes every right link of role ParentId; the rights rows themselves
        /// stay.
        /// </summary>
        public override void DBRemoveAll()
        {
            Clear();
            WTDP.ExecuteNonQuery($"DELETE FROM {AppUserRoleRightLink.TableName} WHERE {nameof(AppUserRoleRightLink.UserRoleId)}=@{nameof(AppUserRoleRightLink.UserRoleId)};",
                new[] { $"@{nameof(AppUserRoleRightLink.UserRoleId)}" }, new object[] { ParentId });
        }

        /// <summary>
        /// Queries the link table directly instead of the loaded list, so it also sees links added
        /// since the last load.
        /// </summary>
        public bool Exist(AppUserRight right)
        {
            DataTable dt = WTDP.FillDataTable($"SELECT {nameof(AppUserRoleRightLink.AppRightId)} FROM {AppUserRoleRightLink.TableName} WHERE {nameof(AppUserRoleRightLink.UserRoleId)}=@{nameof(AppUserRoleRightLink.UserRoleId)} AND {nameof(AppUserRoleRightLink.AppRightId)}=@{nameof(AppUserRoleRightLink.AppRightId)};",
                    new[] { $"@{nameof(AppUserRoleRightLink.UserRoleId)}", $"@{nameof(AppUserRoleRightLink.AppRightId)}" }, new object[] { ParentId, right.Nr });
            return dt.Rows.Count > 0;
        }
    }

    /// <summary>
    /// RoleSites of AppUserRole
    /// </summary>
    public class RoleSites : WTDataBoundList<Site>
    {
        /// <summary>
        /// Holds the role id outside ParentId; AppUserRole.AllowedSites compares it with the
        /// current role to decide whether to reload.
        /// </summary>
        protected internal int RoleID;

        public RoleSites(WTDataProvider wtdp = null, int roleId = 0) : base(wtdp)
        {
            RoleID = roleId;
        }

        /// <summary>
        /// Returns the sites linked to RoleID through the site-role link table, aliased L.
        /// </summary>
        protected override string GetQuery() => $"SELECT {Site.TableName}.* FROM {Site.TableName} INNER JOIN {SiteUserRoleLink.TableName} AS L ON {Site.TableName}.Nr = L.{nameof(SiteUserRoleLink.SiteNr)} WHERE {nameof(SiteUserRoleLink.UserRoleId)}={RoleID};";

        /// <summary>
        /// Adds the site to memory, then inserts the (RoleID, site.Nr) link; returns 0.
        /// </summary>
        public override long DBAdd(Site site)
        {
            Add(site);
            WTDP.ExecuteNonQuery($"INSERT INTO {SiteUserRoleLink.TableName} ({nameof(SiteUserRoleLink.UserRoleId)}, {nameof(SiteUserRoleLink.SiteNr)}) " +
                    $"VALUES (@{nameof(SiteUserRoleLink.UserRoleId)}, @{nameof(SiteUserRoleLink.SiteNr)});",
                new[] { $"@{nameof(SiteUserRoleLink.UserRoleId)}", $"@{nameof(SiteUserRoleLink.SiteNr)}" }, new object[] { RoleID, site.Nr });
            return 0;
        }

        public override void DBRemove(Site site)
        {
            WTDP.ExecuteNonQuery($"DELETE FROM {SiteUserRoleLink.TableName} WHERE {nameof(SiteUserRoleLink.UserRoleId)}=@{nameof(SiteUserRoleLink.UserRoleId)} AND {nameof(SiteUserRoleLink.SiteNr)}=@{nameof(SiteUserRoleLink.SiteNr)};",
                new[] { $"@{nameof(SiteUserRoleLink.UserRoleId)}", $"@{nameof(SiteUserRoleLink.SiteNr)}" }, new object[] { RoleID, site.Nr });
            Remove(site);
        }

        /// <summary>
        /// Clears memory and deletes every site link of RoleID.
        /// </summary>
        public override void DBRemoveAll()
        {
            Clear();
            WTDP.ExecuteNonQuery($"DELETE FROM {SiteUserRoleLink.TableName} WHERE {nameof(SiteUserRoleLink.UserRoleId)}=@{nameof(SiteUserRoleLink.UserRoleId)};",
                new[] { $"@{nameof(SiteUserRoleLink.UserRoleId)}" }, new object[] { RoleID });
        }

    }

    /// <summary>
    /// List of Roles which doesnt have specified site allowed
    /// </summary>
    public class NoSiteRoles : ForeignEntitiesList<AppUserRole>
    {
        /// <summary>
        /// ParentId holds the site number here; it is set again after the base constructor, with
        /// the same value.
        /// </summary>
        public NoSiteRoles(WTDataProvider wtdp = null, int siteNr = 0) : base(wtdp, siteNr)
        { ParentId = siteNr; }

        protected int SiteNr => ParentId;

        /// <summary>
        /// The left join keeps every role and attaches a link only where one exists for this site,
        /// so the IS NULL filter leaves only the roles not linked to it.
        /// </summary>
        protected override string GetQuery() =>
            $"SELECT R.{nameof(AppUserRole.UserRoleId)}, R.{nameof(AppUserRole.UserRole)} FROM {nameof(AppUserRoles)} AS R LEFT JOIN (SELECT * FROM {SiteUserRoleLink.TableName} WHERE {nameof(SiteUserRoleLink.SiteNr)}={SiteNr}) AS L ON R.{nameof(SiteUserRoleLink.UserRoleId)}=L.{nameof(SiteUserRoleLink.UserRoleId)} WHERE {nameof(SiteUserRoleLink.SiteNr)} IS NULL";

        /// <summary>
        /// Only the in-memory list changes; no link row is written, and the return value is 1.
        /// </summary>
        public override long DBAdd(AppUserRole role)
        {
            Add(role);
            return 1;
        }

        public override void DBRemove(AppUserRole role)
        {
            Remove(role);
        }

        public override void DBRemoveAll()
        {
            Clear();
        }
    }

    /// <summary>
    /// List of all Roles belonging to specified Site allowd
    /// </summary>
    public class SiteRoles : NoSiteRoles
    {
        public SiteRoles(WTDataProvider wtdp = null, int siteNr = 0) : base(wtdp, siteNr)
        { ParentId = siteNr; }

        /// <summary>
        /// The inner join keeps only the roles that have a link row for this site, the opposite of
        /// the base query.
        /// </summary>
        protected override string GetQuery() =>
            $"SELECT R.{nameof(AppUserRole.UserRoleId)}, R.{nameof(AppUserRole.UserRole)} FROM {nameof(AppUserRoles)} AS R INNER JOIN " +
            $"{SiteUserRoleLink.TableName} AS L ON R.{nameof(SiteUserRoleLink.UserRoleId)} = L.{nameof(SiteUserRoleLink.UserRoleId)} WHERE {nameof(SiteUserRoleLink.SiteNr)}={SiteNr};";

        /// <summary>
        /// Inserts the (role, SiteNr) link first, then uses the base method for the in-memory add
        /// and its return value of 1.
        /// </summary>
        public override long DBAdd(AppUserRole role)
        {
            WTDP.ExecuteNonQuery($"INSERT INTO {SiteUserRoleLink.TableName} ({nameof(SiteUserRoleLink.UserRoleId)}, {nameof(SiteUserRoleLink.SiteNr)}) " +
                $"VALUES (@{nameof(SiteUserRoleLink.UserRoleId)}, @{nameof(SiteUserRoleLink.SiteNr)});",
                new[] { $"@{nameof(SiteUserRoleLink.UserRoleId)}", $"@{nameof(SiteUserRoleLink.SiteNr)}" }, new object[] { role.UserRoleId, SiteNr });
            return base.DBAdd(role);
        }

        public override void DBRemove(AppUserRole role)
        {
            WTDP.ExecuteNonQuery($"DELETE FROM {SiteUserRoleLink.TableName} WHERE {nameof(SiteUserRoleLink.UserRoleId)}=@{nameof(SiteUserRoleLink.UserRoleId)} AND {nameof(SiteUserRoleLink.SiteNr)}=@{nameof(SiteUserRoleLink.SiteNr)};",
                new[] { $"@{nameof(SiteUserRoleLink.UserRoleId)}", $"@{nameof(SiteUserRoleLink.SiteNr)}" }, new object[] { role.UserRoleId, SiteNr });
            base.DBRemove(role);
        }

        /// <summary>
        /// Deletes every role link of this site before clearing memory through the base method.
        /// </summary>
        public override void DBRemoveAll()
        {
            WTDP.ExecuteNonQuery($"DELETE FROM {SiteUserRoleLink.TableName} WHERE {nameof(SiteUserRoleLink.SiteNr)}=@{nameof(SiteUserRoleLink.SiteNr)};",
                new[] { $"@{nameof(SiteUserRoleLink.SiteNr)}" }, new object[] { SiteNr });
            base.DBRemoveAll();
        }
    }
}
