using System.Linq;
using System.Windows.Forms;
using GalviDex.Base;
using GalviDex.Platform;
using Xunit;

namespace GalviDex.Tests
{
    [Collection("App")]
    public class StartTests
    {
        [Fact]
        public void StartOpensTheBackEndThroughTheFrontEndsLinkAndShowsTheMainWindow()
        {
            // The back end (WTData.mdb) and the front end (LanriNor.mde) are separate files.
            Assert.EndsWith("WTData.mdb", DrabeRel.WTDP.Datasource);
            Assert.EndsWith("LanriNor.mde", DrabeRel.LanriNorDataProvider.Datasource);
            Assert.Equal(WTLanguage.WTTECH_APPCODE, DrabeRel.WTLang.AppName);
            Assert.IsType<frmMain>(WTForms.MainAppForm);
            Assert.Same(WTForms.MainAppForm, DrabeRel.MainAppForm);
            Assert.Equal("Admin", WTTechApplication.appUser.Name);
            Assert.Equal("Admin", LocalSettings.GetInstance().PreviousUser);
            Assert.NotNull(LanriNorApp.Workstation);
            // The kernel holds the services (BusinessModule) and the shared licence providers (AccessProviderModule)
            Assert.IsType<Platform.Business.BusinessFacade.UserFacade>(DrabeRel.GetInstance<Business.Interfaces.IUserService>());
            // The licence provider is shared: two requests must return the same instance.
            Assert.Same(DrabeRel.GetInstance<Base.UserAccess.TLLicense>(), DrabeRel.GetInstance<Base.UserAccess.TLLicense>());
        }

        [Fact]
        public void EveryMenuEntryOfTheMainWindowOpensItsScreen()
        {
            WTForms.MainAppForm.Show();    // as Application.Run shows it
            var menu = WTForms.MainAppForm.MainMenuStrip;
            // Only the entries directly under each top-level menu are clicked, not deeper
            // submenus.
            var entries = menu.Items.OfType<ToolStripMenuItem>().SelectMany(m => m.DropDownItems.OfType<ToolStripMenuItem>()).ToList();
            Assert.NotEmpty(entries);
            foreach (var entry in entries)
            {
                var before = Application.OpenForms.Cast<Form>().ToList();
                // A single action: only the first dialog an entry opens is closed.
                var dialogs = new DialogActions(dialog => dialog.Close());    // a dialog returns when closed
                using (dialogs)
                    entry.PerformClick();
                Application.DoEvents();
                // A modal dialog is gone from OpenForms once it is closed, so it is counted
                // through dialogs.Shown.
                var opened = Application.OpenForms.Cast<Form>().Except(before).Union(dialogs.Shown).ToList();
                Assert.True(opened.Count == 1, $"{entry.Text} opened {opened.Count} forms");
                opened[0].Close();
                Application.DoEvents();
            }
        }
    }
}
