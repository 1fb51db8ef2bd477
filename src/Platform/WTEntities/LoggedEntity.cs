/*
 * Marks classes whose changes EntityLog.Add records; derived classes inherit the mark.
 */
using System;

namespace GalviDex.Platform.WTEntities
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct, AllowMultiple = false, Inherited = true)]
    public class LoggedEntity : Attribute
    { }
}
