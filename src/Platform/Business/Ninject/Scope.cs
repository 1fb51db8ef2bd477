/*
 * Exposes one settable static Scope instance through Current.
 */
using Ninject;

namespace GalviDex.Platform.Business.Ninject
{
    public class Scope
    {
        public static Scope Current { get; set; }
    }
}
