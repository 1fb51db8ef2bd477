/*
 * Stores one value of any simple type in four nullable columns: one for text, one for integers,
 * one for floating numbers and one for booleans. The requested or supplied .NET type decides which
 * column is read or written. Nullable types are unwrapped first, so int? maps the same way as int.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using GalviDex.Base;
using GalviDex.WTPlugins;

namespace GalviDex.Platform.WTEntities
{
    public abstract class AnyTypeData : WTNrEntity, IAnyTypeData
    {
        private string _ValC;
        [DBFieldString(DefaultValue = null)]
        public string ValC { get => _ValC; set => SetField(ref _ValC, value); }
        /// <summary>
        /// Each of these helpers returns an empty string when its column is null, so ToString lists
        /// only the set columns, e.g. "…: Nr=5, ValL=3".
        /// </summary>
        private string ValCToString =>(ValC == null ? "" : $", {nameof(ValC)}='{ValC}'");

        private int? _ValL;
        [DBFieldInt(DefaultValue = null)]
        public int? ValL { get => _ValL; set => SetField(ref _ValL, value); }
        private string ValLToString => (!ValL.HasValue ? "" : $", {nameof(ValL)}={ValL}");

        private double? _ValF;
        [DBFieldFloat(DefaultValue = null)]
        public double? ValF { get => _ValF; set => SetField(ref _ValF, value); }
        private string ValFToString => (!ValF.HasValue ? "" : $", {nameof(ValF)}={ValF}");

        private bool? _ValB;
        [DBFieldBool(DefaultValue = null)]
        public bool? ValB { get => _ValB; set => SetField(ref _ValB, value); }
        private string ValBToString => (!ValB.HasValue ? "" : $", {nameof(ValB)}={ValB}");

        public override string ToString()
        {
            return $"{base.ToString()}: {nameof(Nr)}={Nr}{ValCToString}{ValLToString}{ValFToString}{ValBToString}";
        }

        /// <summary>
        /// Reports true if any non-null value has been set
        /// </summary>
        public virtual bool HasValue => ValF != null || ValL != null || ValC != null || ValB != null;

        /// <summary>
        /// Generic value getter method
        /// </summary>
        public T Value<T>()
        {
            // A null column yields default(T), so Value<int>() with ValL unset returns 0 and
            // Value<string>() returns null.
            var x = GetValue(typeof(T));
            return x != null ? x.ConvertValue<T>() : default;
        }

        public object Value(Type propertyType)
        {
            
            return GetValue(propertyType).ConvertTo(propertyType);
        }

        private object GetValue(Type propertyType)
        {
            // Types outside the four groups, such as DateTime, throw NotImplementedException.
            Type p1 = Nullable.GetUnderlyingType(propertyType) ?? propertyType;
            if (p1.IsOneOf(typeof(char), typeof(string)))
                return ValC;
            if (p1 == typeof(bool))
                return ValB;
            if (p1.IsOneOf(typeof(decimal), typeof(double), typeof(float)))
                return ValF;
            if (p1.IsOneOf(typeof(byte), typeof(int), typeof(long), typeof(sbyte), typeof(short), typeof(uint), typeof(ulong), typeof(ushort)))
                return ValL;
            throw new NotImplementedException("The target type is not supported: " + propertyType.FullName);
        }

        /// <summary>
        /// Generic value setter method
        /// </summary>
        public void SetValue(object value)
        {
            // A null value throws NullReferenceException here, before any column changes.
            Type p1 = value.GetType();
            Type p2 = Nullable.GetUnderlyingType(p1) ?? p1;
            // Only the matched column is written and the others keep earlier values, so HasValue
            // can stay true from an older assignment. Integral inputs are narrowed with
            // Convert.ToInt32, which throws OverflowException beyond the int range, e.g.
            // 3000000000 as a long.
            if (p2.IsOneOf(typeof(char), typeof(string)))
                ValC = value.ToString();
            else if (p2 == typeof(bool))
                ValB = Convert.ToBoolean(value);
            else if (p2.IsOneOf(typeof(decimal), typeof(double), typeof(float)))
                ValF = Convert.ToDouble(value);
            else if (p2.IsOneOf(typeof(byte), typeof(int), typeof(long), typeof(sbyte), typeof(short), typeof(uint), typeof(ulong), typeof(ushort)))
                ValL = Convert.ToInt32(value);
            else
                throw new NotImplementedException("The target type is not supported: " + p1.FullName);
        }

        /// <summary>
        /// Passes no data provider to the base.
        /// </summary>
        protected AnyTypeData() : base(null) { }
    }
}
