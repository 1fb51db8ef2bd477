/*
 * Log output targets, with None as 0 and the default value.
 */
namespace GalviDex.Base
{
    public enum LogDestination
    {
        None = 0,
        Console = 1,
        File = 2,
        RollingFile = 3,
        Stream = 4,
    }
}
