using System;

namespace GalviDex.Base
{
    /// <inheritdoc />
    /// <summary>
    /// Attribute to reference a type that inherits from WTDataBoundMetaDescriptor
    /// from classes that inherit from WTDataBound.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
    public class DBMetaDescriptor : Attribute
    {
        /// <summary>
        /// Inherited = true means subclasses use this descriptor type unless they declare their
        /// own. Only one is allowed per class.
        /// </summary>
        public Type DBMetaType;
        public DBMetaDescriptor(Type dbMetaType)
        {
            this.DBMetaType = dbMetaType;
        }
    }
}
