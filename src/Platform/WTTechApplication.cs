using GalviDex.Base;
using GalviDex.Platform.WTEntities;

namespace GalviDex.Platform
{
    /// <summary>
    /// Base of the application classes of the suite: the user who is logged on.
    /// </summary>
    public partial class WTTechApplication : DrabeRel
    {
        public static AppUser appUser { get; protected set; }
    }
}
