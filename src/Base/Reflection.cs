using System;
using System.Diagnostics;
using System.Reflection;

namespace GalviDex.Base
{
    /// <summary>
    /// Reflection shortcuts: attributes of a type, values of fields and properties by name, and
    /// the calling method.
    /// </summary>
    public static class Reflection
    {
        /// <summary>
        /// The attribute T of the object's type (inherited ones included), or null; more than one
        /// throws AmbiguousMatchException.
        /// </summary>
        public static T GetSingleCustomAttribute<T>(this object obj) where T : Attribute
        {
            return GetSingleCustomAttribute<T>(obj.GetType());
        }

        public static T GetSingleCustomAttribute<T>(Type type) where T : Attribute
        {
            return (T)Attribute.GetCustomAttribute(type, typeof(T), true);
        }

        /// <summary>
        /// Null when the object has no public property of that name.
        /// </summary>
        public static object GetPropertyValue(this object obj, string propertyName)
        {
            return obj.GetType().GetProperty(propertyName, BindingFlags.Public | BindingFlags.Instance)?.GetValue(obj, null);
        }

        /// <summary>
        /// The value of the public field or property of that name; null when there is none.
        /// </summary>
        public static object GetFieldOrPropertyValueByName(object obj, string name)
        {
            var field = obj.GetType().GetField(name, BindingFlags.Public | BindingFlags.Instance);
            return field != null ? field.GetValue(obj) : GetPropertyValue(obj, name);
        }

        /// <summary>
        /// Throws MissingMemberException when the object has no public field or property of that name.
        /// </summary>
        public static void SetFieldOrPropertyValueByName(object obj, string name, object value)
        {
            var type = obj.GetType();
            var field = type.GetField(name, BindingFlags.Public | BindingFlags.Instance);
            if (field != null)
                field.SetValue(obj, value);
            else
                (type.GetProperty(name, BindingFlags.Public | BindingFlags.Instance)
                    ?? throw new MissingMemberException(type.Name, name)).SetValue(obj, value, null);
        }

        public static object GetDefaultValue(Type type)
        {
            return type.IsValueType ? Activator.CreateInstance(type) : null;
        }

        /// <summary>
        /// "Type.Method" of the method the given number of frames above the caller (1 = the
        /// caller's caller), or of the outermost frame when the stack is shorter.
        /// </summary>
        public static string GetCallerProcName(int level = 1)
        {
            var frames = new StackTrace(1, false).GetFrames() ?? new StackFrame[0];
            if (frames.Length == 0)
                return string.Empty;
            var method = frames[Math.Min(level, frames.Length - 1)].GetMethod();
            return $"{method?.DeclaringType?.Name}.{method?.Name}";
        }
    }
}
