using System;
using GalviDex.Base;

namespace GalviDex.Platform
{
    /// <summary>
    /// A number given to a form class, e.g. [ClassParameter(ClassParameters.AutoLoadedEntityNr, 1)]
    /// makes a WTEntityForm load entity 1 when it opens.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public class ClassParameterAttribute : Attribute
    {
        public ClassParameterAttribute(ClassParameters parameter, int value)
        {
            ParameterId = (int)parameter;
            ParameterValue = value;
        }

        public int ParameterId { get; }

        public int ParameterValue { get; }
    }
}
