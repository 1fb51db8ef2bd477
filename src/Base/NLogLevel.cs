/*
 * Log severities from Trace (0) to Fatal (5), with Off last at 6.
 */
namespace GalviDex.Base
{
    public enum NLogLevel
    {
        Trace,
        Debug,
        Info,
        Warn,
        Error,
        Fatal,
        Off,
    }
}
