// Stand-in for the Jet OLE DB engine: the built-in functions of the Jet SQL dialect that SQLite lacks,
// registered as SQLite functions.
using System;
using System.Globalization;
using Mono.Data.Sqlite;

namespace JetStandIn
{
	internal static class JetFunctions
	{
		private static readonly Random random = new Random();

		internal static void Register()
		{
			foreach (var t in typeof(JetFunctions).GetNestedTypes(System.Reflection.BindingFlags.NonPublic))
				if (t.IsSubclassOf(typeof(SqliteFunction)))
					SqliteFunction.RegisterFunction(t);
		}

		private static bool IsNull(object o) => o == null || o is DBNull;

		private static string S(object o) => o is byte[] b ? System.Text.Encoding.UTF8.GetString(b) : Convert.ToString(o, CultureInfo.CurrentCulture);

		[SqliteFunction(Name = "CStr", Arguments = 1, FuncType = FunctionType.Scalar)]
		private sealed class CStr : SqliteFunction
		{
			public override object Invoke(object[] a) => IsNull(a[0]) ? throw new InvalidOperationException("Invalid use of Null") : S(a[0]);
		}

		/// <summary>Str(n): the number with a leading space for positive numbers.</summary>
		[SqliteFunction(Name = "Str", Arguments = 1, FuncType = FunctionType.Scalar)]
		private sealed class Str : SqliteFunction
		{
			public override object Invoke(object[] a)
			{
				if (IsNull(a[0])) return DBNull.Value;
				string s = Convert.ToString(a[0], CultureInfo.InvariantCulture);
				return s.StartsWith("-") ? s : " " + s;
			}
		}

		/// <summary>Val(s): the number at the start of the text (blanks ignored), 0 if there is none.</summary>
		[SqliteFunction(Name = "Val", Arguments = 1, FuncType = FunctionType.Scalar)]
		private sealed class Val : SqliteFunction
		{
			public override object Invoke(object[] a)
			{
				if (IsNull(a[0])) throw new InvalidOperationException("Invalid use of Null");
				string s = S(a[0]).Replace(" ", "").Replace("\t", "");
				int len = 0;
				while (len < s.Length && (char.IsDigit(s[len]) || (len == 0 && (s[0] == '-' || s[0] == '+')) || (s[len] == '.' && s.IndexOf('.') == len)))
					len++;
				double.TryParse(s.Substring(0, len), NumberStyles.Float, CultureInfo.InvariantCulture, out double d);
				return d;
			}
		}

		[SqliteFunction(Name = "Mid", Arguments = -1, FuncType = FunctionType.Scalar)]
		private sealed class Mid : SqliteFunction
		{
			public override object Invoke(object[] a)
			{
				if (IsNull(a[0])) return DBNull.Value;
				string s = S(a[0]);
				int start = Convert.ToInt32(a[1]) - 1;
				if (start >= s.Length) return "";
				int len = a.Length > 2 ? Math.Min(Convert.ToInt32(a[2]), s.Length - start) : s.Length - start;
				return s.Substring(start, len);
			}
		}

		[SqliteFunction(Name = "LeftStr", Arguments = 2, FuncType = FunctionType.Scalar)]
		private sealed class LeftStr : SqliteFunction
		{
			public override object Invoke(object[] a) => IsNull(a[0]) ? (object)DBNull.Value : S(a[0]).Substring(0, Math.Min(Convert.ToInt32(a[1]), S(a[0]).Length));
		}

		[SqliteFunction(Name = "RightStr", Arguments = 2, FuncType = FunctionType.Scalar)]
		private sealed class RightStr : SqliteFunction
		{
			public override object Invoke(object[] a)
			{
				if (IsNull(a[0])) return DBNull.Value;
				string s = S(a[0]);
				return s.Substring(s.Length - Math.Min(Convert.ToInt32(a[1]), s.Length));
			}
		}

		[SqliteFunction(Name = "Len", Arguments = 1, FuncType = FunctionType.Scalar)]
		private sealed class Len : SqliteFunction
		{
			public override object Invoke(object[] a) => IsNull(a[0]) ? (object)DBNull.Value : S(a[0]).Length;
		}

		[SqliteFunction(Name = "UCase", Arguments = 1, FuncType = FunctionType.Scalar)]
		private sealed class UCase : SqliteFunction
		{
			public override object Invoke(object[] a) => IsNull(a[0]) ? (object)DBNull.Value : S(a[0]).ToUpper(CultureInfo.CurrentCulture);
		}

		[SqliteFunction(Name = "LCase", Arguments = 1, FuncType = FunctionType.Scalar)]
		private sealed class LCase : SqliteFunction
		{
			public override object Invoke(object[] a) => IsNull(a[0]) ? (object)DBNull.Value : S(a[0]).ToLower(CultureInfo.CurrentCulture);
		}

		/// <summary>Switch(cond1, value1, cond2, value2, ...): the value of the first true condition, else Null.</summary>
		[SqliteFunction(Name = "Switch", Arguments = -1, FuncType = FunctionType.Scalar)]
		private sealed class Switch : SqliteFunction
		{
			public override object Invoke(object[] a)
			{
				for (int i = 0; i + 1 < a.Length; i += 2)
					if (!IsNull(a[i]) && Convert.ToDouble(a[i], CultureInfo.InvariantCulture) != 0)
						return a[i + 1];
				return DBNull.Value;
			}
		}

		[SqliteFunction(Name = "Rnd", Arguments = -1, FuncType = FunctionType.Scalar)]
		private sealed class Rnd : SqliteFunction
		{
			/// <summary>
			/// The argument is ignored, so every call gives a new number; in Jet a negative
			/// argument repeats one number per seed and 0 repeats the last one.
			/// </summary>
			public override object Invoke(object[] a)
			{
				lock (random)
					return random.NextDouble();
			}
		}

		/// <summary>Format(value, format): numbers and dates through the .NET custom format of the same letters.</summary>
		[SqliteFunction(Name = "Format", Arguments = -1, FuncType = FunctionType.Scalar)]
		private sealed class Format : SqliteFunction
		{
			public override object Invoke(object[] a)
			{
				if (IsNull(a[0])) return DBNull.Value;
				// Named formats such as "Percent" or "Short Date" are taken as custom patterns
				// here, unlike Jet, which knows them by name.
				string fmt = a.Length > 1 && !IsNull(a[1]) ? S(a[1]) : "";
				switch (a[0])
				{
					case long l: return l.ToString(fmt, CultureInfo.CurrentCulture);
					case double d: return d.ToString(fmt, CultureInfo.CurrentCulture);
					case string s when DateTime.TryParse(s, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime dt) && fmt.Length > 0:
						return dt.ToString(fmt.Replace("m", "M").Replace("n", "m"), CultureInfo.CurrentCulture);
					default: return S(a[0]);
				}
			}
		}
	}
}
