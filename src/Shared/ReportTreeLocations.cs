/*
 * Relative backslash-separated folder paths, with a numeric prefix that orders the top-level
 * folders.
 */
namespace GalviDex.Shared {
    public static class ReportTreeLocations {
        public static string Parts = "1-Parts";
        public static string Tools = "2-Tools";
        public static string ToolLists = "3-ToolLists";
        public static string NCFolder = "4-NCFolders\\NCFolder";
        public static string NCFolderList= "4-NCFolders\\FolderList";
        public static string NCFileList=  "4-NCFolders\\FileList";
        public static string JobMaster = "5-Process\\JobMaster";
        /// <summary>
        /// The trailing backslash lets the Jobs and Duplos paths below be built by plain
        /// concatenation.
        /// </summary>
        public static string PCSLocation = "5-Process\\";
        /// <summary>
        /// Built once, when the class is first initialized; the fields are not readonly, and
        /// assigning a new PCSLocation later does not change this value.
        /// </summary>
        public static string PCSJobs = PCSLocation + "Jobs";
        public static string PCSDuplos = PCSLocation + "Duplos";
        public static string MatchCodes = "8-Admin\\MatchCodes";
        /// <summary>
        /// Verbatim and escaped strings both give a single backslash separator.
        /// </summary>
        public static string MachineTypes = @"8-Admin\Machine Types";
        public static string Groups = @"8-Admin\Groups";
        public static string Classes = @"8-Admin\Classes";
        public static string Materials = @"8-Admin\Materials";
        public static string ProcessLocations = @"8-Admin\Process\Locations";

        public static string Commissions = "6-Stock\\Commission";
        public static string ComSuggest = "6-Stock\\ComSuggest";
        public static string Addresses = "6-Stock\\Addresses";
    }
}
