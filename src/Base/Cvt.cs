/*
 * Converts boxed values with Convert.ChangeType, unwrapping Nullable targets first, so int?
 * converts as int.
 */
using System;

namespace GalviDex.Base
{
    public static class Cvt
    {
        public static T ConvertValue<T>(this object value) => ((T)Convert.ChangeType(value, Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T)));

        public static object ConvertTo(this object value, Type targetType)
        {
            Type underlyingTargetType = Nullable.GetUnderlyingType(targetType) ?? targetType;
            // A null value yields null instead of reaching ChangeType.
            return (value == null ? null : Convert.ChangeType(value, underlyingTargetType));
        }
    }
}
