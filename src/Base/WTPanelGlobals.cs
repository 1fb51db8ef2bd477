/*
 * Holds the shared category string constant WTCustom.
 */
namespace GalviDex.Base
{
    public static class WTPanelGlobals
    {
        public const string WTCategory = "WTCustom";
    }
}
