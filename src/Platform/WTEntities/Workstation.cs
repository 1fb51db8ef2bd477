/*
 * Workstation records per site, keyed on an autonumbered WorkstationId, and lists of them. The
 * current machine's record is found by name and site and inserted when missing. That name is
 * worked out once per process from local settings, falling back to the computer name or the
 * application user's name, and is then cached in a static field. New records can get generated
 * names made of PC- and a running number of at least three digits.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Windows.Forms;
using GalviDex.Base;

namespace GalviDex.Platform.WTEntities
{
    [DBTable("Workstations", "ID", KeyName = "WorkstationId")]
    public class Workstation : WTDataBoundWithNumNoAutoKey
    {
        private int _WorkstationId;
        private int _SiteNr;
        private string _Name;
        private string _Comment;

        /// <summary>
        /// Cache for CurrentWorkstationName; it is filled on first read and not refreshed, so later
        /// changes to the settings are not seen.
        /// </summary>
        private static string _CurrentWorkstationName;

        public const string NewGenericNamePrefix = "PC-";

        [DBFieldInt(Autonumber = true)]
        public int WorkstationId { get { return _WorkstationId; } set { SetField(ref _WorkstationId, value); } }

        [DBFieldInt(DefaultValue = 1)]
        public int SiteNr { get { return _SiteNr; } set { SetField(ref _SiteNr, value); } }

        [DBFieldString]
        public string Name { get { return _Name; } set { SetField(ref _Name, value); } }

        [DBFieldString]
        public string Comment { get { return _Comment; } set { SetField(ref _Comment, value); } }

        public override string ToString()
        {
            return $"{GetType().Name} instance: WorkstationId={WorkstationId}, SiteNr={SiteNr}, Name='{Name}', Comment='{Comment}'";
        }

        /// <summary>
        /// A siteNr of int.MaxValue means Site.CurrentNr.
        /// </summary>
        public Workstation() : this(_wtdp: null, wsId: 0, siteNr: int.MaxValue) { }
        public Workstation(WTDataProvider _wtdp = null, int wsId = 0, int siteNr = int.MaxValue) : base(_wtdp)
        {
            WorkstationId = wsId;
            SiteNr = siteNr == int.MaxValue ? Site.CurrentNr : siteNr;
        }
        /// <summary>
        /// Generated names use the next index padded to at least three digits: last index 7 gives
        /// PC-008, and 999 gives PC-1000. Only Comment is copied from the source, and WorkstationId
        /// stays 0.
        /// </summary>
        public static Workstation GetNewInstance(Workstation sourceWorkstation = null, bool generateNewName = true, int siteNr = int.MaxValue)
        {
            Workstation workstation = new Workstation();
            if (generateNewName)
            {
                workstation.Name = $"{NewGenericNamePrefix}{(GetLastGenericWSIndex() + 1):000}";
            }
            if (sourceWorkstation != null)
            {
                workstation.Comment = sourceWorkstation.Comment;
            }
            workstation.SiteNr = siteNr == int.MaxValue ? Site.CurrentNr : siteNr;
            return workstation;
        }
        #region Workstations

        /// <summary>
        /// Parameterized lookup by exact name and site. It returns null when nothing matches;
        /// otherwise the first row fills the new instance.
        /// </summary>
        public static Workstation GetWorkstationByName(WTDataProvider wtdp, string workstationName, int SiteNr)
        {
            using (DataTable wsTable = wtdp.FillDataTable("SELECT WorkstationId, [Name], Comment, SiteNr FROM Workstations WHERE [Name] = @Name AND SiteNr = @SiteNr", sqlParamNames: new[] { "@Name", "@SiteNr" }, paramValues: new object[] { workstationName, SiteNr }))
            {
                if (wsTable.IsEmpty())
                    return null;
                Workstation workstation = new Workstation(wtdp, wsTable.FValue<int>(nameof(WorkstationId)));
                workstation.FillDataFromSource(wsTable.Rows[0]);
                return workstation;
            }
        }

        /// <summary>
        /// Inserts a record with the current name when this site has no matching row or its
        /// WorkstationId is 0, and returns that new record.
        /// </summary>
        public static Workstation GetCurrentWorkstation(int SiteNr)
        {
            WTDataProvider wtdp = WTDataProvider.GetDefaultInstance();
            Workstation wsRow = GetWorkstationByName(wtdp, CurrentWorkstationName, SiteNr);
            if (wsRow == null || wsRow.WorkstationId == 0)
            {
                wsRow = new Workstation(wtdp, 0, SiteNr) { Name = CurrentWorkstationName };
                wsRow.DBInsert();
            }
            return wsRow;
        }

        public static string CurrentWorkstationName
        {
            get
            {
                if (_CurrentWorkstationName == null)
                    _CurrentWorkstationName = GetCurrentWorkstationName();
                return _CurrentWorkstationName;
            }
        }

        /// <summary>
        /// The setting is trimmed and upper-cased, so the %WTUSERNAME% placeholder matches in any
        /// case. An empty setting uses the computer name. The placeholder uses the application
        /// user's name, or an empty string when there is no user.
        /// </summary>
        public static string GetCurrentWorkstationName()
        {
            var ls = LocalSettings.GetInstance();
            string ws = ls.WorkstationName.Trim().ToUpper();
            if (ws.Length == 0)
                ws = SystemInformation.ComputerName;
            else if (ws == "%WTUSERNAME%")
                ws = WTTechApplication.appUser?.Name.Trim().ToUpper() ?? string.Empty;
            return ws;
        }

        /// <summary>
        /// GetNewInstance adds one to this index to build the next generic name.
        /// </summary>
        public static int GetLastGenericWSIndex()
        {
            return GetWTDataProvider().GetScalar<int>(GetWTDataProvider().GetQuery.S_LastGenericWSIndex(NewGenericNamePrefix), 0);
        }

        /// <summary>
        /// The id arrives as an object and goes through Convert.ToInt32, so null gives 0. Returns
        /// true when any NCPorts row refers to that id.
        /// </summary>
        public static bool HasPorts(object intWorkstationId)
        {
            return GetWTDataProvider().ScalarExists($"SELECT TOP 1 Nr FROM {nameof(NCPorts)} WHERE {nameof(WorkstationId)} = {Convert.ToInt32(intWorkstationId)}");
        }

        #endregion
    }

    public class WorkstationsList : WTDataBoundList<Workstation>
    {
        public WorkstationsList(WTDataProvider wtdp) : base(wtdp) { }

        public override void DefaultSort()
        {
            SortByName();
        }

        public void SortByName()
        {
            // Null names sort as empty strings, ahead of non-empty ones.
            Sort((e1, e2) => (e1.Name ?? "").CompareTo(e2.Name ?? ""));
        }
    }

    public class WorkstationsBySiteList : WorkstationsList
    {
        private readonly int SiteNr;

        public WorkstationsBySiteList(WTDataProvider wtdp, int siteNr = int.MaxValue) : base(wtdp) { SiteNr = siteNr; }

        protected override string GetQuery()
        {
            // int.MaxValue takes the current site's WHERE clause from Site; any other value
            // filters on that exact SiteNr.
            string siteWhere = SiteNr == int.MaxValue ? Site.CurrentSiteSQLWhere(false) : $"SiteNr={SiteNr}";
            return $"SELECT {ItemKeyName}, {ItemDBMeta.GetFieldsAsString(null, false, true, false, false)} FROM {ItemTableName} WHERE {siteWhere} ORDER BY {ItemKeyName};";
        }
    }
}
