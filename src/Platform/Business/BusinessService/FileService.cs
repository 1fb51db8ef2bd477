/*
 * Finds file locations. A COM class's DLL path is found by two registry lookups: first from the
 * class name to its CLSID, then from that CLSID to the InprocServer32 path. The compact tool's
 * path is built under the application root directory.
 */
using System.IO;
using GalviDex.Base;
using GalviDex.Base.UI.Results;
using GalviDex.Platform.Business.BusinessService;

namespace GalviDex.Platform.Business.BusinessService
{
    public class FileService
    {
        /// <summary>
        /// The returned WTFile carries only the resolved DLL path as FullFilePath. When a registry
        /// value is missing, that path is an empty string.
        /// </summary>
        public WTFile GetDLLInformation(string clsName)
        {
            var fileInfo = new WTFile("");
            fileInfo.FullFilePath = GetDLLFilePath(GetClassID(clsName));
            return fileInfo;
        }

        public string GetWTCompactFilePath()
        {
            // Produces the root directory, then DBManager, then WT-DBCompact.exe.
            return Path.Combine(Path.Combine(WTIO.DrabeRelRootDirectory, "DBManager"), "WT-DBCompact.exe");
        }

        private string GetDLLFilePath(string clsId)
        {
            // A null value name reads the key's default value, and string.Empty is returned when
            // that value is absent.
            return (string)Microsoft.Win32.Registry.GetValue(@"HKEY_CLASSES_ROOT\CLSID\" + clsId + @"\InprocServer32", null, string.Empty);
        }

        private string GetClassID(string clsName)
        {
            return (string)Microsoft.Win32.Registry.GetValue(@"HKEY_CLASSES_ROOT\" + clsName + @"\CLSID", null, string.Empty);
        }
    }
}
