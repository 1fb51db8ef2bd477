/*
 * Maps NCMachines rows, keyed by Nr, including the command and export settings of each machine.
 * Its insert can create a unique placeholder name and then replace it with a localized name that
 * contains the assigned number. RemoveAttachedNCFolders deletes the machine's folders together
 * with their file links and any orphaned object files. RemoveReferences clears the rows in other
 * tables that point to the machine. NCMachinesAll and NCMachinesList are collection types, and
 * NCMachinesList sorts by name by default.
 */
using System;
using GalviDex.Base;

namespace GalviDex.Platform.WTEntities
{
    [DBTable("NCMachines", "ID", KeyName = "Nr")]
    [EntityContext(EntityContext.NCMachine)]
    public class NCMachine : WTAutoNrEntity
    {
        private string _Name;
        [DBFieldString(DefaultValue = null)] public string Name { get => _Name; set => SetField(ref _Name, value, nameof(Name)); }

        private string _Descript;
        [DBFieldString(DefaultValue = null)] public string Descript { get => _Descript; set => SetField(ref _Descript, value, nameof(Descript)); }

        private string _CommandExe;
        [DBFieldString(DefaultValue = null)] public string CommandExe { get => _CommandExe; set => SetField(ref _CommandExe, value, nameof(CommandExe)); }

        private string _CommandParams;
        [DBFieldString(DefaultValue = null)] public string CommandParams { get => _CommandParams; set => SetField(ref _CommandParams, value, nameof(CommandParams)); }

        private string _CommandToolTip;
        [DBFieldString(DefaultValue = null)] public string CommandToolTip { get => _CommandToolTip; set => SetField(ref _CommandToolTip, value, nameof(CommandToolTip)); }

        private bool _FolderNameTypeFixed;
        [DBFieldBool(DefaultValue = true)] public bool FolderNameTypeFixed { get => _FolderNameTypeFixed; set => SetField(ref _FolderNameTypeFixed, value, nameof(FolderNameTypeFixed)); }

        private string _ExportPath;
        [DBFieldString(DefaultValue = null)]
        public string ExportPath { get => _ExportPath; set => SetField(ref _ExportPath, value, nameof(ExportPath)); }

        public NCMachine() : base(null, 0L) { }

        /// <summary>
        /// The given id is stored in Nr, not passed to the base, which always receives 0.
        /// </summary>
        public NCMachine(WTDataProvider _wtdp, int mpID = 0) : base(_wtdp, 0L)
        {
            Nr = mpID;
        }

        public long DBInsert(bool generateNameIfEmpty = false)
        {
            string guid = null;
            if (generateNameIfEmpty)
            {
                // A GUID formatted without hyphens has 32 hex characters, and the first 20 are
                // kept as a temporary name that is very unlikely to collide.
                guid = Guid.NewGuid().ToString().Replace("-", "").Substring(0, 20);
                if (string.IsNullOrEmpty(Name))
                {
                    Name = guid;
                }
            }
            // Nr is read only after this insert, so the final name can include the number assigned
            // here.
            var result = base.DBInsert();

            // Name still equals the placeholder only when the name was generated, so a
            // caller-supplied name is never replaced. If generateNameIfEmpty is false, guid is
            // null and this is skipped.
            if (result > 0 & generateNameIfEmpty && Name == guid)
            {
                // Message 32 from the "NC" language set is followed directly by the number, and a
                // second write stores the renamed row.
                Name = WTLanguage.GetInstance("NC").GetMsg(32) + Nr.ToString();
                DBUpdate();
            }

            return result;
        }

        /// <summary>
        /// True as soon as any NCFolders row points to this machine's Nr.
        /// </summary>
        public bool HasNCFoldersAttached => WTDP.ScalarExists($"SELECT TOP 1 * FROM NCFolders WHERE NCMachineNr = {Nr}");

        public void RemoveAttachedNCFolders()
        {
            // The link rows must go first, because the next statement treats any object file that
            // no link references as orphaned.
            WTDP.ExecuteNonQuery(@"
                DELETE FROM NCFoldersObjectsFiles 
                   WHERE Nr IN
                   (
                        SELECT NCFoldersObjectsFiles.Nr
                        FROM NCFoldersObjectsFiles
                        INNER JOIN NCFolders ON NCFolders.Nr = NCFoldersObjectsFiles.NCFolderNr
                        WHERE NCFolders.NCMachineNr=@MachineNr
                    )
                ;", new[] { "MachineNr" }, new object[] { Nr }, null, null, false);

            // This statement is not limited to this machine: it deletes every NCObjectsFiles row
            // that no folder link references anymore.
            WTDP.ExecuteNonQuery(@"
                DELETE FROM NCObjectsFiles 
                    WHERE Nr NOT IN
                    (
                        SELECT NCFoldersObjectsFiles.NCObjectsFilesNr
                        FROM NCFoldersObjectsFiles
                    )
                ;", null, null, false);

            // The folders are deleted last, after their links are gone.
            WTDP.ExecuteNonQuery("DELETE FROM NCFolders WHERE NCMachineNr=@MachineNr;", new[] { "MachineNr" }, new object[] { Nr }, null, null, false);
        }

        public void RemoveReferences()
        {
            string[] tabs = new string[] { "NCMachineEditors", "NCMachinePath", "NCPorts", "NCRoleMachines" };
            foreach (string tab in tabs)
            {
                // Rows in these four tables are deleted outright.
                WTDP.ExecuteNonQuery($"DELETE FROM {tab} WHERE NCMachineNr=@NCMachineNr", new[] { "@NCMachineNr" }, new object[] { Nr }, null, null, false);
            }

            // Locations are kept, only detached from the machine.
            WTDP.ExecuteNonQuery("UPDATE Locations SET NCMachineNr=NULL WHERE NCMachineNr=@NCMachineNr", new[] { "@NCMachineNr" }, new object[] { Nr }, null, null, false);
        }
    }

    public class NCMachinesAll : EntitiesList<NCMachine>
    {
        public NCMachinesAll(WTDataProvider wtdp) : base(wtdp) { }
    }

    public class NCMachinesList : WTDataBoundList<NCMachine>
    {
        public NCMachinesList(WTDataProvider wtdp) : base(wtdp) { }

        public override void DefaultSort()
        {
            SortByName();
        }

        public void SortByName()
        {
            // Null names count as empty strings, so they sort first. string.CompareTo uses
            // culture-sensitive ordering.
            this.Sort((e1, e2) => (e1.Name ?? "").CompareTo(e2.Name ?? ""));
        }
    }
}
