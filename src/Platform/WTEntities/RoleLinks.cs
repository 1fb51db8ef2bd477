namespace GalviDex.Platform.WTEntities
{
    /// <summary>
    /// Row of AppUserRoleLinks: the user AppUserId is a member of the role UserRoleId.
    /// </summary>
    public class AppUserRoleLink
    {
        public const string TableName = "AppUserRoleLinks";
        public int UserRoleId { get; set; }
        public int AppUserId { get; set; }
    }

    /// <summary>
    /// Row of AppUserRoleRightLinks: the role UserRoleId has the right AppRightId.
    /// </summary>
    public class AppUserRoleRightLink
    {
        public const string TableName = "AppUserRoleRightLinks";
        public int AppRightId { get; set; }
        public int UserRoleId { get; set; }
    }

    /// <summary>
    /// Row of SiteUserRoleLinks: the role UserRoleId may use the site SiteNr.
    /// </summary>
    public class SiteUserRoleLink
    {
        public const string TableName = "SiteUserRoleLinks";
        public int SiteNr { get; set; }
        public int UserRoleId { get; set; }
    }
}
