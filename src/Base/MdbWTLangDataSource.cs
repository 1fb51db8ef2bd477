/*
 * Reads language entries from an Access database's Translations table through a WTDataProvider
 * that is created on first use, for a path that falls back to WTIO.WTLangPath. Both queries share
 * one SQL template: {0} takes an optional " TOP 1" and {1} an optional WHERE clause, and values
 * are embedded after their single quotes are doubled. GetEntries loads the rows for the requested
 * applications between an open and a close of the connection and maps each row to a found entry.
 * GetEntry runs a TOP 1 query for an exact application, object and name. SaveEntries throws.
 */
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;

namespace GalviDex.Base
{
    public class MdbWTLangDataSource : IWTLangDataSource
    {
        private static readonly Logger log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private WTDataProvider _wtdp = null;

        readonly string mdbPath = null;

        /// <summary>
        /// Created on first access, so constructing the source does not contact the database.
        /// </summary>
        WTDataProvider wtdp => _wtdp ?? (_wtdp = WTDataProvider.GetInstance(mdbPath));

        private const string entryKeyName = "CKey";

        /// <summary>
        /// For example, formatting with " TOP 1" and " WHERE Name='X'" gives "SELECT TOP 1
        /// Application, Object, Name, Caption, ToolTip, HelpContextID, Application+Object+Name AS
        /// CKey FROM Translations WHERE Name='X'".
        /// </summary>
        private const string sqlQuery =
            "SELECT{0} Application, Object, Name, Caption, ToolTip, HelpContextID, "
            + "Application+Object+Name" // it's just a combined string from 3 fields, because Access has a limitation not allowing the use of derived field in SELECT;
            + " AS " + entryKeyName
            + " FROM Translations{1}";

        public MdbWTLangDataSource(string wtLangMdbPath)
        {
            mdbPath = wtLangMdbPath ?? WTIO.WTLangPath;
        }


        public bool Exists => File.Exists(mdbPath);

        /// <summary>
        /// An iterator: the query runs on the first enumeration, and every row becomes a new entry
        /// marked Found.
        /// </summary>
        public IEnumerable<IWTLangEntry> GetEntries(params string[] appPrefixes)
        {
            var allEntries = GetTranslationsDataTable(appPrefixes);

            foreach (DataRow dr in allEntries.Rows)
            {
                yield return new WTLangEntry
                {
                    Application = dr.FValue<string>(nameof(WTLangEntry.Application)),
                    Object = dr.FValue<string>(nameof(WTLangEntry.Object)),
                    Name = dr.FValue<string>(nameof(WTLangEntry.Name)),
                    Caption = dr.FValue<string>(nameof(WTLangEntry.Caption)),
                    ToolTip = dr.FValue<string>(nameof(WTLangEntry.ToolTip)),
                    HelpContextId = dr.FValue<int>(nameof(WTLangEntry.HelpContextId)),
                    Found = true
                };
            }
        }


        public IWTLangEntryData GetEntry(string application, string obj, string name)
        {
            return GetSingleEntryFromDataTable(application, obj, name);
        }

        /// <summary>
        /// Saving is not supported by this source.
        /// </summary>
        public void SaveEntries(params IWTLangEntry[] entries) => throw new System.NotImplementedException();

        /// <summary>
        /// Doubling quotes keeps a value inside its SQL string literal, so O'Neil becomes O''Neil.
        /// A null stays null and then concatenates as an empty string, which gives Application=''.
        /// </summary>
        private static string Quote(string value) => value?.Replace("'", "''");

        private IWTLangEntryData GetSingleEntryFromDataTable(string application, string obj, string name)
        {
            IWTLangEntryData getSingleEntry(DataRow dr) => new WTLanguageEntry(
                dr.FValue<string>(nameof(IWTLangEntryData.Caption))
                , dr.FValue<string>(nameof(IWTLangEntryData.ToolTip))
                , dr.FValue<int?>("HelpContextID") ?? 0)
            { Found = true };

            // For "App", "Frm" and "Btn" this appends " WHERE Application='App' AND [Object]='Frm'
            // AND Name='Btn'" after "SELECT TOP 1".
            var query = string.Format(sqlQuery, " TOP 1", " WHERE Application='" + Quote(application) + "' AND [Object]='" + Quote(obj) + "' AND Name='" + Quote(name) + "'");

            log.Trace("Retrieving single WTLang record with: '{0}'", query);
            // Unlike the bulk load, this path does not open or close the connection around the
            // fill.
            var dt = wtdp.FillDataTable(query);
            log.Trace($"    ...{dt.Rows.Count} WTLang entries loaded");

            // Only the first row is used, and an empty result gives the shared Empty entry.
            if (dt.Rows.Count > 0)
                return getSingleEntry(dt.Rows[0]);

            return WTLanguageEntry.Empty;
        }


        /// <summary>
        /// Builds the same query as GetTranslationsDataTable but runs the open, fill and close
        /// inside Task.Run.
        /// </summary>
        private async Task<DataTable> GetTranslationsDataTableAsync(params string[] appNames)
        {
            // For ["A","B"] this gives " WHERE Application='A' OR Application='B'". With no names
            // there is no WHERE, so the whole table is read.
            var appsClause = appNames.Any()
                ? " WHERE " + string.Join(" OR ", appNames.Select(appName => "Application='" + Quote(appName) + "'"))
                : "";

            var query = string.Format(sqlQuery, "", appsClause);

            log.Debug("Retrieving WTLang entries ({2}) from '{0}' using query: '{1}'", wtdp, query, string.Join(",", appNames));

            var table = await Task.Run(() =>
            {
                log.Trace("        ...opening data connection");
                wtdp.OpenConnection();
                log.Trace("            ...opening data connection - OK");

                var dataTable = wtdp.FillDataTable(query);

                wtdp.CloseConnection();
                log.Trace("        ...data connection closed");
                return dataTable;
            });

            log.Debug($"    ...{table.Rows.Count} WTLang entries loaded");
            return table;
        }

        private DataTable GetTranslationsDataTable(params string[] appNames)
        {
            var appsClause = appNames.Any()
                ? " WHERE " + string.Join(" OR ", appNames.Select(appName => "Application='" + Quote(appName) + "'"))
                : "";

            var query = string.Format(sqlQuery, "", appsClause);

            log.Debug("Retrieving WTLang entries ({2}) from '{0}' using query: '{1}'", wtdp, query, string.Join(",", appNames));

            log.Trace("        ...opening data connection");
            wtdp.OpenConnection();
            log.Trace("            ...opening data connection - OK");

            var dataTable = wtdp.FillDataTable(query);

            wtdp.CloseConnection();
            log.Trace("        ...data connection closed");

            log.Debug($"    ...{dataTable.Rows.Count} WTLang entries loaded");
            return dataTable;
        }

        public override string ToString()
        {
            return GetType().Name + "(" + mdbPath + ")";
        }
    }
}
