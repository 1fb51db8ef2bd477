/*
 * Points the assembly type loader at a Plugins folder beside the executing assembly, with *.dll as
 * the file pattern; TryGetActualDir returns false when that location has no directory or the
 * folder is absent.
 */
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace GalviDex.Base
{
    public class PluginsLoader : AssemblyTypesLoader
    {
        protected override bool TryGetActualDir(out DirectoryInfo actualDirInfo)
        {
            var sPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            if (null == sPath)
            {
                actualDirInfo = null;
                return false;
            }
            actualDirInfo = new DirectoryInfo(Path.Combine(sPath, "Plugins"));
            return actualDirInfo.Exists;
        }

        public PluginsLoader() : base("*.dll"){}
    }
}
