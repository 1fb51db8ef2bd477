// Stand-in for the Jet OLE DB engine: the data reader. It wraps the SQLite reader and hands out Jet's
// types: Jet has no 64-bit integer, so SQLite integers are read as Int32 where they fit.
using System;
using System.Collections;
using System.Data;
using System.Data.Common;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace JetStandIn
{
	public sealed class JetDataReader : DbDataReader
	{
		private readonly SqliteDataReader inner;
		private readonly SqliteCommand command;
		private readonly JetConnection closeWith;

		internal JetDataReader(SqliteDataReader inner, SqliteCommand command, JetConnection closeWith)
		{
			this.inner = inner;
			this.command = command;
			this.closeWith = closeWith;
		}

		private static object Narrow(object v) => v is long l && l >= int.MinValue && l <= int.MaxValue ? (int)l : v;

		public override object GetValue(int ordinal) => Narrow(inner.GetValue(ordinal));

		public override int GetValues(object[] values)
		{
			int n = Math.Min(values.Length, inner.FieldCount);
			for (int i = 0; i < n; i++)
				values[i] = GetValue(i);
			return n;
		}

		public override Type GetFieldType(int ordinal)
		{
			Type t = inner.GetFieldType(ordinal);
			return t == typeof(long) ? typeof(int) : t;
		}

		/// <summary>
		/// These getters convert whatever SQLite holds (the text "5" gives 5, 2.5 gives 2), unlike
		/// OleDbDataReader, which throws InvalidCastException when the column holds another type.
		/// </summary>
		public override int GetInt32(int ordinal) => Convert.ToInt32(inner.GetValue(ordinal));
		public override long GetInt64(int ordinal) => Convert.ToInt64(inner.GetValue(ordinal));
		public override short GetInt16(int ordinal) => Convert.ToInt16(inner.GetValue(ordinal));
		public override bool GetBoolean(int ordinal) => inner.GetBoolean(ordinal);
		public override byte GetByte(int ordinal) => inner.GetByte(ordinal);
		public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length) => inner.GetBytes(ordinal, dataOffset, buffer, bufferOffset, length);
		public override char GetChar(int ordinal) => inner.GetChar(ordinal);
		public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length) => inner.GetChars(ordinal, dataOffset, buffer, bufferOffset, length);
		public override string GetDataTypeName(int ordinal) => inner.GetDataTypeName(ordinal);
		public override DateTime GetDateTime(int ordinal) => inner.GetDateTime(ordinal);
		public override decimal GetDecimal(int ordinal) => Convert.ToDecimal(inner.GetValue(ordinal));
		public override double GetDouble(int ordinal) => Convert.ToDouble(inner.GetValue(ordinal));
		public override float GetFloat(int ordinal) => Convert.ToSingle(inner.GetValue(ordinal));
		public override Guid GetGuid(int ordinal) => inner.GetGuid(ordinal);
		/// <summary>SQLite names the columns of a parenthesised join uniquely ("Text:1" beside an other table's Text); Jet keeps the name.</summary>
		public override string GetName(int ordinal) => Regex.Replace(inner.GetName(ordinal), @":\d+$", "");
		public override int GetOrdinal(string name)
		{
			for (int i = 0; i < FieldCount; i++)
				if (string.Equals(GetName(i), name, StringComparison.OrdinalIgnoreCase))
					return i;
			return inner.GetOrdinal(name);
		}
		public override string GetString(int ordinal) => inner.GetString(ordinal);
		public override bool IsDBNull(int ordinal) => inner.IsDBNull(ordinal);
		public override int FieldCount => inner.FieldCount;
		public override object this[int ordinal] => GetValue(ordinal);
		public override object this[string name] => GetValue(GetOrdinal(name));
		public override int RecordsAffected => inner.RecordsAffected;
		public override bool HasRows => inner.HasRows;
		public override bool IsClosed => inner.IsClosed;
		public override int Depth => inner.Depth;
		public override bool NextResult() => inner.NextResult();
		public override bool Read() => inner.Read();
		public override IEnumerator GetEnumerator() => new DbEnumerator(this);

		/// <summary>The SQLite schema table with Jet's types and the declared text length as ColumnSize.</summary>
		public override DataTable GetSchemaTable()
		{
			DataTable st = inner.GetSchemaTable();
			if (st == null)
				return null;
			foreach (DataRow r in st.Rows)
			{
				if (r["DataType"] as Type == typeof(long))
					r["DataType"] = typeof(int);
				var m = Regex.Match(st.Columns.Contains("DataTypeName") ? Convert.ToString(r["DataTypeName"]) : "", @"\(\s*(\d+)\s*\)");
				if (m.Success)
					r["ColumnSize"] = int.Parse(m.Groups[1].Value);
			}
			return st;
		}

		public override void Close()
		{
			inner.Close();
			command.Dispose();
			closeWith?.Close();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && !inner.IsClosed)
				Close();
			base.Dispose(disposing);
		}
	}
}
