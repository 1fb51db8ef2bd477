using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using GalviDex.Base;
using GalviDex.Platform;
using Microsoft.Win32;
using Xunit;

namespace GalviDex.Tests
{
    [Collection("App")]
    public class SettingsTests
    {
        /// <summary>
        /// The user who logged on at the start; the user's settings were read for that user.
        /// </summary>
        static int UserId => LanriNorApp.appUser.AppUserId;

        static object Scalar(WTDataProvider db, string sql, int userId = 0) =>
            db.FillDataTable(sql, new[] { "@U" }, new object[] { userId }).Rows[0][0];

        [Fact]
        public void AppSettingsAreReadAndWrittenInTheDatabase()
        {
            var settings = AppSettings.GetInstance();
            int before = settings.TrackMethod;
            try
            {
                // The setter writes through at once: the row holds 7 before anything is read back.
                settings.TrackMethod = 7;
                Assert.Equal(7, Scalar(DrabeRel.WTDP, "SELECT ValL FROM AppSettings WHERE Setting = 'TrackMethod'"));
                Assert.Equal(7, settings.TrackMethod);
            }
            finally
            {
                settings.TrackMethod = before;
            }
        }

        [Fact]
        public void TemporarySettingsLiveInTheRegistryUnderTheirOwnKeys()
        {
            var temp = TempSettings.GetInstance();
            var process = ProcessTempSettings.GetInstance();
            try
            {
                temp.ActiveJobId = 41;
                process.ActiveJobId = 42;
                // Only the temp settings are checked in the registry; the process settings must
                // keep their own value, 42, under a separate store.
                Assert.Equal(41, Registry.GetValue(@"HKEY_CURRENT_USER\Software\LanriNor\LanriNor\Settings\Temp", "ActiveJobId", null));
                // Flush must keep the value 41; the asserts check it is still read back
                // afterwards.
                temp.Flush();
                Assert.Equal(41, temp.ActiveJobId);
                Assert.Equal(42, process.ActiveJobId);
            }
            finally
            {
                temp.ActiveJobId = null;
                process.ActiveJobId = null;
            }
            // This runs only if the try block passed: a null that was flushed must read back as
            // null.
            temp.Flush();
            Assert.Null(temp.ActiveJobId);
        }

        [Fact]
        public void SelectionsFollowTheWorkstationsSiteInTheUsersDatabaseRows()
        {
            var local = LocalSettings.GetInstance();
            var selections = AppUserSelections.GetInstance();
            int? site = local.SiteNr;
            try
            {
                // Setting the workstation's site also sets the user's selection and its database
                // row.
                local.SiteNr = 77;
                Assert.Equal(77, selections.SelSiteNr);
                Assert.Equal(77, Scalar(DrabeRel.WTDP, "SELECT ValL FROM AppUserSelections WHERE Selection = 'SelSiteNr' AND AppUserId = @U", UserId));
            }
            finally
            {
                local.SiteNr = site;
            }
        }

        [Fact]
        public void LocalSettingsAreKeptInTheFrontEndsTableAndInTheXmlFile()
        {
            var local = LocalSettings.GetInstance();
            string xml = Path.Combine(WTIO.DrabeRelDataDirectory, "WTLSet.xml");
            string exportPath = local.ExportPath;
            int? site = local.SiteNr;
            try
            {
                local.ExportPath = "/exports/t1";
                // A null site is stored as DBNull in the table and left out of the XML file
                // entirely.
                local.SiteNr = null;
                local.WriteToDB(DrabeRel.LanriNorDataProvider, 0);
                local.WriteToXml();
                Assert.Equal("/exports/t1", Scalar(DrabeRel.LanriNorDataProvider, "SELECT ExportPath FROM LanriNor"));
                Assert.Equal(DBNull.Value, Scalar(DrabeRel.LanriNorDataProvider, "SELECT SiteNr FROM LanriNor"));
                Assert.Contains("<ExportPath>/exports/t1</ExportPath>", File.ReadAllText(xml));
                Assert.DoesNotContain("<SiteNr", File.ReadAllText(xml));

                local.ExportPath = "changed";
                // ReRead replaces the unsaved change with the stored value; ReReadFromXml does the
                // same from the file.
                local.ReRead(DrabeRel.LanriNorDataProvider, 0);
                Assert.Equal("/exports/t1", local.ExportPath);

                local.ExportPath = "changed";
                local.ReReadFromXml();
                Assert.Equal("/exports/t1", local.ExportPath);
            }
            finally
            {
                local.ExportPath = exportPath;
                local.SiteNr = site;
                File.Delete(xml);
            }
        }

        class SettingsWindow : WTForm
        {
            public SettingsWindow()
            {
                // The name is the key the window's place is stored under; the test uses the same
                // string with SetWindowPos.
                Name = "frmSettingsWindow";
                FormBorderStyle = FormBorderStyle.Sizable;
            }
        }

        [Fact]
        public void UserSettingsAndWindowPositionsAreKeptInTheRegistryAndTheUsersDatabaseRows()
        {
            var user = AppUserSettings.GetInstance();
            int userId = UserId;
            string title = ApplicationProperties.ProductTitle;
            try
            {
                using (var window = LanguageTests.TopLevel(() => new SettingsWindow()))
                {
                    window.Show();
                    // These are set after Show, because showing restores a saved place and would
                    // overwrite them.
                    window.Location = new Point(123, 45);
                    window.Size = new Size(321, 234);
                    window.Close();
                }
                // This lets the close messages run, which start the background save.
                Application.DoEvents();
                // Closing saves the place in the background; the shutdown writes the settings after that.
                StorableWindow.PendingSave.Wait();
                user.UAddr1 = "Main Street 1";
                user.WriteToDB(DrabeRel.WTDP, userId);
                Assert.Equal("Main Street 1", Scalar(DrabeRel.WTDP, "SELECT ValC FROM AppUserSettings WHERE Setting = 'UAddr1' AND AppUserId = @U", userId));

                user.UAddr1 = "";
                // A position of 1, 1 is set in memory only; ReRead must bring back the stored 123,
                // 45.
                user.SetWindowPos(title, "frmSettingsWindow", 1, 1);
                user.ReRead(DrabeRel.WTDP, userId);
                Assert.Equal("Main Street 1", user.UAddr1);
                using (var window = LanguageTests.TopLevel(() => new SettingsWindow()))
                {
                    // What the window does when it is shown; not shown, it saves no place in the background.
                    StorableWindow.RestoreWindow(window);
                    Assert.Equal(new Point(123, 45), window.Location);
                    Assert.Equal(new Size(321, 234), window.Size);
                }
            }
            finally
            {
                // This removes all of the user's rows, including the saved window place.
                user.DBRemoveAll(DrabeRel.WTDP, userId);
                user.UAddr1 = "";
            }
        }
    }
}
