/*
 * Maps Sites rows keyed by Nr and holds the rules around them: which site this machine works with,
 * how many sites the licence allows, and SQL filters restricting other queries to sites. The
 * current number is kept in LocalSettings; CurrentNr falls back to the lowest Nr when none is
 * saved, and FixSavedSiteNr repoints a saved number whose site is gone. GetAllLicensedSites is the
 * shared entry for licensed sites and may create a default site and assign roles as side effects.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using GalviDex.Base;
using GalviDex.Compatibility;

namespace GalviDex.Platform.WTEntities
{
    [DBTable("", "ID", TableName = "Sites", KeyName = "Nr")]
    public class Site : WTDataBoundWithNumNoAutoKey
    {
        public const int ALL_SITES_NR = -1;
        public new static string TableName => GetDBMeta<Site>().TableName;
        #region Fields
        private int _Nr;
        private string _Name;

        #endregion //Fields

        private static readonly Logger log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        private static readonly LocalSettings LSet = LocalSettings.GetInstance();

        /// <summary>
        /// Equals int.MaxValue; as the FixSavedSiteNr default it means no deleted site number was
        /// given.
        /// </summary>
        public const int FORBIDDEN_NR = 2147483647;
        public static int CurrentNr
        {
            // GetFirstNr is an argument, so its query runs on every read, even when a number is
            // saved.
            get { return LSet.SiteNr.GetValueOrDefault(GetFirstNr()); }
            set { LSet.SiteNr = value; }
        }

        #region Constructors
        public Site()
            : base()
        {
        }

        public Site(GalviDex.Base.WTDataProvider wtdp = null, int nr = 0, string name = null)
            : base(wtdp)
        {
            Nr = nr;
            Name = name;
        }
        #endregion //Constructors

        #region Fields
        [GalviDex.Base.DBFieldInt]
        public int Nr
        {
            get { return _Nr; }
            set { SetField(ref _Nr, value, "Nr"); }
        }

        [DBFieldString]
        public string Name
        {
            get { return _Name; }
            set { SetField(ref _Name, value, "Name"); }
        }
        #endregion //fields

        public static object CurrentSiteName
        {
            get 
            {
                return WTDataProvider.GetDefaultInstance().ExecuteScalar("SELECT Name FROM Sites WHERE Nr=@Nr", new[] { "@Nr" }, new object[] { CurrentNr }).ToString();
            }
        }

        public string GetNewName(long newNr)
        {
            return WTLanguage.GetInstance("WTT").GetMsgSafe(93, "New site ") + newNr;
        }

        public override int DBInsert()
        {
            // An unnamed site is named from message 93 of the WTT set, with 'New site ' as the
            // default text, plus the last key plus one; last key 4 gives number 5.
            if (string.IsNullOrEmpty(Name))
                Name = GetNewName(this.GetLastKey() + 1);
            return base.DBInsert();
        }

        /// <summary>
        /// Adds each role from NoSiteRoles to this site's SiteRoles through DBAdd.
        /// </summary>
        private void AssignAllRoles()
        {
            var noSiteRoles = new NoSiteRoles(WTDP, Nr);
            noSiteRoles.Load();
            var siteRoles = new SiteRoles(WTDP, Nr);
            foreach (AppUserRole siteRole in noSiteRoles)
                siteRoles.DBAdd(siteRole);
        }

        public static int NumberOfSites(WTDataProvider wtdp)
        {
            return wtdp.GetScalar("SELECT COUNT(Nr) FROM Sites;", 0);
        }

        public static bool IsMultiSite(WTDataProvider wtdp)
        {
            // Both the stored site count and the licensed count must exceed one.
            return NumberOfSites(wtdp) > 1 && AppSettings.GetInstance().LogisticSites > 1;
        }

        public static bool IsSitesLimitReached(WTDataProvider wtdp)
        {
            // True once the stored count reaches the licensed number, for example 3 sites under a
            // licence of 3.
            return NumberOfSites(wtdp) >= AppSettings.GetInstance().LogisticSites;
        }

        public static DataTable GetAllLicensedSites(WTDataProvider wtdp, out bool isMultiSite, bool createDefaultSiteIfEmpty = false)
        {
            // TOP limits the rows to the licensed number, lowest Nr first, so sites beyond the
            // licence are left out.
            var siteTable = wtdp.FillDataTable(string.Format("SELECT TOP {0} Nr, Name FROM Sites ORDER BY Nr", AppSettings.GetInstance().LogisticSites));
            // The single & evaluates both operands; only an empty table with creation requested
            // inserts a site, named by DBInsert, and reruns the query.
            if (siteTable.Rows.Count == 0 & createDefaultSiteIfEmpty)
            {
                log.Info("No site found in the current configuration, creating default site");
                var newSite = new Site(wtdp);
                newSite.DBInsert();
                siteTable = wtdp.FillDataTable(string.Format("SELECT TOP {0} Nr, Name FROM Sites ORDER BY Nr", AppSettings.GetInstance().LogisticSites));
            }
            isMultiSite = siteTable.Rows.Count > 1;
            // With exactly one site, all roles are assigned to it on every call, including calls
            // that only read the list.
            if (!isMultiSite && siteTable.Rows.Count > 0) //No roles assigned, so we need to assigne all to default site
            {
                log.Info("The only default site is found, assigning all existing user roles to");
                var site = new Site(wtdp, siteTable.Rows[0].Field<int>("Nr"));
                site.AssignAllRoles();
            }
            return siteTable;
        }

        public bool IsLicensed
        {
            get
            {
                bool isMultiSitex;
                // Goes through GetAllLicensedSites, with its possible role assignment, and checks
                // that this Nr is among the rows.
                return GetAllLicensedSites(WTDP, out isMultiSitex).AsEnumerable().Any(dr => dr.Field<int>("Nr") == Nr);
            }
        }
        public static void FixSavedSiteNr(int siteNr = FORBIDDEN_NR)
        {
            var lSet = LocalSettings.GetInstance();
            var savedSiteNr = lSet.SiteNr;
            log.Debug("Checking if saved LocalSettings.SiteNr={0} has to be fixed{1}", savedSiteNr, siteNr == FORBIDDEN_NR ? "" : " provided SiteNr of deleted site for check=" + siteNr);
            // With a specific number given, the saved value is only checked when it matches:
            // FixSavedSiteNr(5) with 3 saved returns at once.
            if (siteNr != FORBIDDEN_NR && siteNr != savedSiteNr)
            {
                log.Debug("The deleted site is not that corresponds to LocalSettings.SiteNr, skipping LocalSettings.SiteNr fix");
                return;
            }
            bool isMultiSitex;
            var sites = GetAllLicensedSites(WTDataProvider.GetDefaultInstance(), out isMultiSitex).AsEnumerable();
            // A saved number not among the licensed sites is replaced by the lowest licensed Nr,
            // so saved 3 with sites 1 and 2 gives 1; First throws when no site is licensed.
            if (sites.All(dr => dr.Field<int>("Nr") != savedSiteNr))
            {
                var newSiteNr = sites.First().Field<int>("Nr");
                log.Debug("LocalSettings.SiteNr points out to missing Site, so fixing LocalSettings.SiteNr, new value={0}", newSiteNr);
                lSet.SiteNr = newSiteNr;
            }
            else
                log.Info("    ...LocalSettings.SiteNr is OK, no fixing required");
        }

        public bool HasAccounts
        {
            // Counts accounts whose SiteNr matches an existing site with this Nr; the scalar is
            // cast straight to int.
            get { return (int)WTDP.ExecuteScalar("SELECT COUNT(*) FROM Accounts INNER JOIN Sites ON Accounts.SiteNr=Sites.Nr WHERE SiteNr=@SiteNr", new[] { "@SiteNr" }, new object[] { Nr }) > 0; }
        }

        public bool HasWorkstationsWithPorts()
        {
            // True when any NC port belongs to a workstation of this site.
            return WTDataBound.GetWTDataProvider().ScalarExists($"SELECT TOP 1 Nr FROM NCPorts AS P INNER JOIN Workstations AS WS ON P.WorkstationId=WS.WorkstationId WHERE WS.SiteNr = {Nr}");
        }

        public void DeleteWorkstations()
        {
            WTDP.ExecuteNonQuery("DELETE FROM Workstations WHERE SiteNr=@SiteNr", new[] { "@SiteNr" }, new object[] { Nr });
        }

        public void DeleteActions()
        {
            // Two passes remove RoleActionAccounts rows whose source account, then whose target
            // account, belongs to this site.
            WTDP.ExecuteNonQuery("DELETE FROM RoleActionAccounts WHERE Nr IN (SELECT Act.Nr FROM RoleActionAccounts AS Act INNER JOIN Accounts AS A ON Act.AccountNrFrom=A.Nr WHERE A.SiteNr=@SiteNr)", new[] { "@SiteNr" }, new object[] { Nr });
            WTDP.ExecuteNonQuery("DELETE FROM RoleActionAccounts WHERE Nr IN (SELECT Act.Nr FROM RoleActionAccounts AS Act INNER JOIN Accounts AS A ON Act.AccountNrTo=A.Nr WHERE A.SiteNr=@SiteNr)", new[] { "@SiteNr" }, new object[] { Nr });
        }

        public static Site GetSiteByName(WTDataProvider wtdp, string siteName)
        {
            // Fills a new site from the first row matching the name, or returns null when none
            // matches.
            using (var dt = wtdp.FillDataTable("SELECT Nr, Name FROM Sites WHERE Name=@Name", new[] { "@Name" }, new object[] { siteName }))
            {
                if (dt.Rows.Count > 0)
                {
                    var site = new Site();
                    site.FillDataFromSource(dt.Rows[0]);
                    return site;
                }
                else
                    return null;
            }
        }

        public static string CurrentSiteSQLWhere(bool nextWhereInExpression = true)
        {
            // With CurrentNr 2 this gives 'AND SiteNr=2', or 'SiteNr=2' when false is passed.
            return (nextWhereInExpression ? "AND " : "") + "SiteNr=" + CurrentNr;
        }

        public static string LicensedSitesSqlWhere(bool nextWhereInExpression = true)
        {
            bool isMultiSitex;
            var siteTable = GetAllLicensedSites(DrabeRel.WTDP, out isMultiSitex).AsEnumerable();
            // Joins the licensed site numbers, so sites 1 and 3 give 'AND SiteNr IN (1,3)'.
            return (nextWhereInExpression ? "AND " : "") + "SiteNr IN (" + string.Join(",", siteTable.Select(dr => dr["Nr"])) + ")";
        }
        
        public override string ToString()
        {
            return string.Format("{0}: Nr={1}, Name='{2}'",
                this.GetType().Name, Nr, Name);
        }

	    public static int GetFirstNr(WTDataProvider wtdp = null)
        {
            // Lowest site number, with 0 passed to GetScalar as the default; a null provider means
            // the default instance.
            return (wtdp ?? WTDataProvider.GetDefaultInstance()).GetScalar<int>("SELECT MIN(Nr) FROM Sites", 0);
        }
    }
}
