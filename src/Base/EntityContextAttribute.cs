using System;

namespace GalviDex.Base
{
    /// <summary>
    /// Names the entity kind of an entity class (read by WTDataBound and WTDataBoundList).
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = true)]
    public class EntityContextAttribute : Attribute
    {
        public EntityContextAttribute(EntityContext entityContext)
        {
            EntityContext = entityContext;
        }

        public EntityContext EntityContext { get; }
    }
}
