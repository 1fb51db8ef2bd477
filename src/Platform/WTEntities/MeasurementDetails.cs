using System;

namespace GalviDex.Platform.WTEntities
{
    /// <summary>
    /// <para>Marks a property or field whose value depends on the unit system,
    /// imperial (in) or metric (mm).</para>
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false)]
    public class MeasurementDetails:Attribute
    {
        /// <summary>
        /// False still counts as a marker on the member but declares it independent of the unit
        /// system.
        /// </summary>
        public MeasurementDetails(bool unitSystemDependent = true)
        {
            UnitSystemDependent = unitSystemDependent;
        }

        public bool UnitSystemDependent { get; private set; }


    }
}
