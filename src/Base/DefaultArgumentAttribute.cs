/*
 * Marks a field as the default argument, passing its argument type to the base attribute.
 */
using System;
using System.Runtime.InteropServices;

namespace GalviDex.Base
{
    [AttributeUsage(AttributeTargets.Field), ComVisible(false)]
    public class DefaultArgumentAttribute : ArgumentAttribute
    {
        public DefaultArgumentAttribute(ArgumentType type) : base(type) { }
    }
}
