using System.Data.Common;
using System.Linq;

namespace GalviDex.Base
{
    /// <summary>
    /// Diagnosis.
    /// </summary>
    public static class Diag
    {
        /// <summary>
        /// Returns the parameter values of the query as a string,
        /// the values being separated by ", ".
        /// </summary>
        /// <returns>Query parameter values.</returns>
        /// <param name="cmd">DbCommand.</param>
        public static string QueryParametersValuesAsString(DbCommand cmd)
        {
            // Values only, without parameter names, in collection order. A command without
            // parameters yields an empty string.
            return string.Join(", ", cmd.Parameters.Cast<DbParameter>().Select(DbParameterAsString));
        }

        /// <summary>
        /// Returns the value of a parameter as a string: "null" for missing values,
        /// strings in single quotes, all other values as their text.
        /// </summary>
        /// <returns>Parameter value.</returns>
        /// <param name="p">Parameter.</param>
        private static string DbParameterAsString(DbParameter p)
        {
            // Both null and DBNull print as null. A string value "null" still shows in quotes, so
            // the two stay distinguishable.
            if (p.Value == null || p.Value == System.DBNull.Value) { return "null"; }
            // Only strings are quoted, and quotes inside the value are left as they are. The text
            // is for reading, not for running.
            if (p.Value is string) return string.Format("'{0}'", p.Value);
            return p.Value.ToString();
        }

        /// <summary>
        /// Converts SQL-query with parameters to human-readable format for debug purposes.
        /// </summary>
        /// <returns>Human-readable query with its parameter values.</returns>
        /// <param name="cmd">SQL-query.</param>
        public static string OleDbCommand2String(DbCommand cmd)
        {
            // Example: Query "SELECT 1 FROM T WHERE ID=?", then a tab-indented line "parametrized
            // with", then "5, 'abc'".
            return "Query \"" +
                cmd.CommandText +
                "\"\n\tparametrized with\n\t\"" +
                QueryParametersValuesAsString(cmd) +
                "\"";
        }
    }


}
