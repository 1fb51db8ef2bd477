using System;

namespace GalviDex.WTPlugins
{
    /// <summary>
    /// Describes one custom data property that a plug-in adds to an entity.
    /// </summary>
    public interface ICustomDataPropertyDescriptor
    {
        string Name { get; }
        string Namespace { get; }
        Type PropertyType { get; }
        object DefaultValue { get; }
    }
}
