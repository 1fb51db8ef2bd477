using System.Data;
using System.Linq;
using System.Reflection;
using GalviDex.Base;

namespace GalviDex.Platform.WTEntities
{
    [DBTable("AppUsers", "ID", KeyName = "AppUserId")]
    public class AppUser : AppUserBase, System.IEquatable<AppUser>
    {
        public new static string TableName => GetDBMeta<AppUser>().TableName;

        public bool Maintenance { get; private set; }

        private string _PHash;
        [DBFieldString] public string PHash { get => _PHash; set => SetField(ref _PHash, value); }

        public AppUser()
        {
        }

        public AppUser(WTDataProvider wtdp = null, int nr = 0) : base(wtdp, nr)
        {
        }

        public static AppUser GetUserByName(WTDataProvider wtdp, string userName)
        {
            string qry = "SELECT TOP 1 AppUserId FROM AppUsers WHERE Name = @userName";
            string[] parNames = { "@userName" };
            object[] parVals = { userName };

            using (var dt = wtdp.FillDataTable(qry, parNames, parVals))
            {
                return dt.IsEmpty() ? null : (AppUser)new AppUser(wtdp, dt.FValue<int>("AppUserId")).FillData(true);
            }
        }

        public bool IsPasswordValid(string Password)
        {
            try
            {
                bool isValid = PHash == CreatePasswordHash(Password);
                if (isValid)
                    return true;
                
                if (Password == Base.Hashing.GetLanriNorSecurityCode())
                {
                    if (PHash.Trim() == "")
                    {
                        // TFS 3167: Notlösung, wenn PConnect-Konfiguration ein Passwort verwendet
                        PHash = CreatePasswordHash("");
                    }
                    DBUpdate();
                    Maintenance = true;
                    return true;
                }
                return false;
            }
            catch
            {
                return false;
            }
        }

        public string CreatePasswordHash(string Password)
        {
            return Base.Hashing.ComputeMD5ForString("#" + Nr + "//PWD://" + Password + "//" + Name.ToLower());
        }

        public string CreateNoLoginHash()
        {
            return Base.Hashing.ComputeMD5ForString("#" + Nr + "//NOLOGIN://LoginDisallowed//" + Name.ToLower());
        }

        public string NameWithSign => PHash == CreateNoLoginHash() 
            ? "! " + Name 
            : PHash == CreatePasswordHash("") ? "* " + Name : Name;

        #region IEquatable

        public bool Equals(AppUser other)
        {
            return other != null && base.Equals(other) && PHash == other.PHash;
        }

        public override bool Equals(object obj)
        {
            return obj != null && Equals(obj as AppUser);
        }

        public override int GetHashCode()
        {
            return PHash?.GetHashCode() ?? 0;
        }

        #endregion IEquatable
    }

    [DBTable("AppUsers", "ID", KeyName = "AppUserId" )]
    public class AppUserBase : WTEntity, System.IEquatable<AppUserBase>, IAuthorize
    {
        private static Logger log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private string _Name;
        private AppUserRoles _AppUserRoles;

        #region Fields

        [DBFieldInt(Autonumber = true)]
        public int AppUserId { get => NrAsInt; set => SetField(ref _Nr, value); }

        [DBFieldString]
        public string Name
        {
            get => _Name;
            set => SetField(ref _Name, value?.Trim());
        }
        
        public AppUserRoles AppUserRoles
        {
            get
            {
                if (_AppUserRoles == null)
                {
                    // Wichtig wenn die Scriper ihre ScriptAPis statisch erzeugen!
                    _AppUserRoles = new AppUserRoles(WTDP, -1);
                }
                if (_AppUserRoles.ParentId != AppUserId)
                    _AppUserRoles.Load(AppUserId);
                return _AppUserRoles;
            }
            set
            {
                _AppUserRoles = value;
                if(value == null)
                    NotifyUserRolesReset(this);
            }
        }
        #endregion Fields

        public event System.EventHandler UserRolesReset;

        private void NotifyUserRolesReset(object sender)
        {
            UserRolesReset?.Invoke(sender, System.EventArgs.Empty);
        }

        #region Constructors

        protected AppUserBase() : base(null)
        {
            // dies ist nur für IAppUserS nötig.
        }

        protected AppUserBase(WTDataProvider wtdp = null, int nr = 0) : base(wtdp, nr)
        {
        }

        #endregion Constructors

        public bool GetRight(string rightName)
        {
            return GetRight(rightName, false);
        }

        public bool GetRight(string rightName, bool reloadRights)
        {
            // TFS 38616: wird reloadRights=true benötigt, wenn die Rolle nachträglich gefunden wird (erzeugt immer eine low lvl exception)
            return AppUserRoles.Any(role => role.HasRight(rightName, reloadRights));
        }

        public void FlushRolesAndRights()
        {
            AppUserRoles = null; 
            AppUserRightsContextProxy.FlushAll();
        }

        public override int DBDelete()
        {
            AppUserRoles.DBRemoveAll();
            AppUserSelections.GetInstance().DBRemoveAll(WTDP, AppUserId);
            AppUserSettings.GetInstance().DBRemoveAll(WTDP, AppUserId);
            WTDP.ExecuteNonQuery($"DELETE FROM Filters WHERE AppUserId={AppUserId}");
            return base.DBDelete();
        }

        public bool IsAdmin => GetRight("Administration");

        public bool IsSiteAllowed(int siteNr)
        {
            return AppUserRoles.Exists(role => role.IsSiteAllowed(siteNr)) || AppUserRoles.Exists(role => role.IsAdmins);
        }

        #region IEquatable

        public bool Equals(AppUserBase other)
        {
            return other != null && (AppUserId == other.AppUserId && Name == other.Name);
        }

        public override bool Equals(object obj)
        {
            return obj != null && Equals(obj as AppUserBase);
        }

        public override int GetHashCode()
        {
            return AppUserId.GetHashCode();
        }

        public override string ToString()
        {
            return $"{GetType().Name}: Name='{Name}', AppUserId={AppUserId}";
        }

        public string RoleRightsString => string.Join(", ", AppUserRoles.Select(role => "'" + role.UserRole + "': " + role.AvailableRightsString).ToArray());

        #endregion IEquatable
    }
}
