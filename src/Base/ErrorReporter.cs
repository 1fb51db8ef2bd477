/*
 * Delegate type for callbacks that receive an error message string.
 */
namespace GalviDex.Base
{
    public delegate void ErrorReporter(string message);
}
