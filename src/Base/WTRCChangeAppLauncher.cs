/*
 * Starts a state change program chosen by entity type, named WTXRC-<entity>.exe in the root
 * directory. It passes the record id and the target state as two positional arguments and waits
 * for the program to finish.
 */
using System.IO;

namespace GalviDex.Base
{
    /// <summary>
    /// LanriNor Station controller launcher
    /// </summary>
    public class WTRCChangeAppLauncher : WTAppLauncher
    {
        private readonly string entityType;
        private readonly int id;
        private readonly int changeToState;

        public WTRCChangeAppLauncher(string baseTableName, int ID, int ChangeToState)
        {
            // Matching ignores case, so "NCFolders" becomes "folders"; any other name passes
            // through unchanged, so "Orders" gives WTXRC-Orders.exe. A null table name throws
            // here.
            switch (baseTableName.ToLower()) {
                case "toollists" : entityType = "lists";
                    break;
                case "ncfolders" : entityType = "folders";
                    break;
                case "ncobjectsfiles" : entityType = "files";
                    break;
                default : entityType = baseTableName;
                    break;
            }
            id = ID;
            changeToState = ChangeToState;
        }

        public override string AppPath => Path.Combine(WTIO.DrabeRelRootDirectory, "WTXRC-" + entityType + ".exe");
        public override string CmdLine => $"{id} {changeToState}";
        
        public void LaunchApp()
        {
            if (AppFileExists)
                LaunchApp("", true);
        }
    }
}
