using System;
using System.Data;

namespace GalviDex.Base
{
	/// <summary>
	/// Reading typed field values from data rows and tables: DBNull gives default(T), other values
	/// are converted to T (nullable types to their underlying type).
	/// </summary>
	public static class DataExtensions
	{
		/// <summary>Converts a field value to <typeparamref name="T"/>; null and DBNull give default(T).</summary>
		public static T ToFieldType<T>(object value)
		{
			if (value == null || value is DBNull)
				return default(T);
			if (value is T typed)
				return typed;
			Type target = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
			if (target.IsEnum)
				return (T)Enum.ToObject(target, value);
			return Cvt.ConvertValue<T>(value);
		}

		public static T FValue<T>(this DataRow dr, string fieldName) => ToFieldType<T>(dr[fieldName]);

		public static T FValue<T>(this DataRow dr, int columnIndex) => ToFieldType<T>(dr[columnIndex]);

		/// <summary>The field's value in the first row; default(T) when the table has no rows.</summary>
		public static T FValue<T>(this DataTable dt, string fieldName) => dt.IsEmpty() ? default(T) : dt.Rows[0].FValue<T>(fieldName);

		public static T GetFieldValue<T>(this DataRow dr, string fieldName) => dr.FValue<T>(fieldName);

		/// <summary>True for a table that is null or has no rows.</summary>
		public static bool IsEmpty(this DataTable dt) => dt == null || dt.Rows.Count == 0;
	}
}
