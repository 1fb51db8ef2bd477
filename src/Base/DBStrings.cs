using System.Linq;

namespace GalviDex.Base
{
	/// <summary>
	/// Helper class to create sql standard statements
	/// </summary>
	public static class DBStrings
	{
		/// <summary>
		/// Build a proper sql where string using one or more WHERE conditions as string parameters.
		/// </summary>
		/// <param name="whereClauses">One or more where clause strings, e.g. "WHERE workingcopyflag=1 WHERE wsname='HelloWorld'"</param>
		/// <returns>Return a proper concatenated where string entered by refinements, i.e. two wheres are concatenated with AND.</returns>
		public static string SQLWhere(params string[] whereClauses)
		{
			// Null and empty clauses are dropped and the rest are joined as given, so each must be
			// a bare condition: ("a=1", null, "b=2") gives " WHERE a=1 AND b=2".
			string composedWhereClause = string.Join(" AND ", whereClauses.Where(w => !string.IsNullOrEmpty(w)));

			// With no usable clause the result is "", so callers can append it unconditionally.
			// The leading space lets it follow a table name directly.
			return string.IsNullOrEmpty(composedWhereClause) ? "" : (@" WHERE " + composedWhereClause);
		}
	}
}
