using System;
using System.Collections.Generic;
using GalviDex.Base;
using GalviDex.Base.UserAccess;

/// <summary>
/// Provides access control based on the user rights set by Client Configurator
/// </summary>
namespace GalviDex.Platform.UserAccess
{
    // control element's access provider which manipulates the element's enabled state based on the provided right's name
    public sealed class RoleRightAccessProvider : AccessProviderBase
    {
        private static readonly AppUserRightsContextProxy userRightsProxy = AppUserRightsContextProxy.GetInstance();

        private readonly string RightName;
        /// <summary>
        /// Derived from the creation time only to tell instances apart in ToString, e.g. ticks
        /// ending in 0x1A2B show as ID=1A2B.
        /// </summary>
        private readonly long ID = DateTime.Now.Ticks;

        public override string ToString() => $"{base.ToString()}/<{RightName}>/ID={ID & 0xFFFF:X}";
        private static bool HasRight(string rightName) => userRightsProxy.GetRight(rightName);

        public RoleRightAccessProvider(string rightName)
        {
            RightName = rightName;
            // Recomputes access every time the rights cache is flushed; this static subscription
            // is never removed.
            AppUserRightsContextProxy.Flushed += (_, __) => IsAllowed = HasRight(rightName);
            IsAllowed = HasRight(rightName);

        }
    }

    // factory producing and keeping the same instance of RoleRightAccessProvider per unique right name
    public class RoleRightAccessProviderFactory : IAccessProviderFactory
    {
        /// <summary>
        /// Not synchronized, so concurrent calls to Get for the same new name could create two
        /// providers.
        /// </summary>
        private readonly Dictionary<string, IAccessProvider> Instances = new Dictionary<string, IAccessProvider>();

        public IAccessProvider Get(string rightName)
        {
            if (!Instances.ContainsKey(rightName))
                Instances[rightName] = new RoleRightAccessProvider(rightName);
            return Instances[rightName];
        }
    }
}
