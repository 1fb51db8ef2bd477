using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using GalviDex.Base;
using GalviDex.Platform;
using Xunit;

namespace GalviDex.Tests
{
    /// <summary>
    /// Creates fresh database files beside LanriNor.exe from the shipped schema and starts the
    /// program once, the way LanriNorApp.Main does up to Application.Run.
    /// </summary>
    public class StartedApp : LanriNorApp
    {
        public static string Dir => Path.GetDirectoryName(typeof(LanriNorApp).Assembly.Location);

        public StartedApp()
        {
            foreach (var f in new[] { "LanriNor.mde", "WTData.mdb", "WTLang.mdb" })
                foreach (var p in Directory.GetFiles(Dir, f + "*"))
                    File.Delete(p);
            Run("sh", $"Schema/createdb.sh \"{Dir}\"");
            // The start waits until the front end's links are 6 s old, as Access needs.
            File.SetLastWriteTime(Path.Combine(Dir, "LanriNor.mde"), DateTime.Now.AddMinutes(-1));

            WTNLogger.ConfigureDefault();
            Assert.True(Start(new WTAppArguments { user = "Admin" }));
        }

        /// <summary>
        /// Makes another user the one logged on, as the start's logon does.
        /// </summary>
        public static void LogOnAs(Platform.WTEntities.AppUser user) => appUser = user;

        public static string Run(string file, string args)
        {
            var p = Process.Start(new ProcessStartInfo(file, args) { UseShellExecute = false, RedirectStandardOutput = true, WorkingDirectory = Dir });
            string output = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            Assert.True(p.ExitCode == 0, $"{file} {args} failed: {output}");
            return output;
        }
    }

    /// <summary>
    /// Finds a form's control by name, as the tests drive the screens.
    /// </summary>
    public static class Ui
    {
        public static T Find<T>(Control parent, string name) where T : Control => (T)parent.Controls.Find(name, true).Single();

        /// <summary>
        /// The main window's menu entry of that text.
        /// </summary>
        public static ToolStripMenuItem MenuEntry(string entry) =>
            WTForms.MainAppForm.MainMenuStrip.Items.OfType<ToolStripMenuItem>().SelectMany(m => m.DropDownItems.OfType<ToolStripMenuItem>()).Single(i => i.Text == entry);
    }

    [CollectionDefinition("App")]
    public class AppCollection : ICollectionFixture<StartedApp> { }
}
