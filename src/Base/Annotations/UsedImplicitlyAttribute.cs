using System;

namespace GalviDex.Base.Annotations
{
    /// <summary>
    /// Marks a member that is used without a visible reference (by reflection, or replaced at
    /// run time), so it is not taken for unused.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public sealed class UsedImplicitlyAttribute : Attribute
    {
    }
}
