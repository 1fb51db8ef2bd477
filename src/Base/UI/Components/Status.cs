/*
 * Outcome levels OK, Fail and CriticalError, numbered 0 to 2.
 */
namespace GalviDex.Base.UI.Components
{
    public enum Status
    {
        OK = 0,
        Fail = 1,
        CriticalError = 2,
    }
}
