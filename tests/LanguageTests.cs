using System;
using System.Reflection;
using System.Windows.Forms;
using GalviDex.Base;
using Xunit;

namespace GalviDex.Tests
{
    /// <summary>
    /// Tests in the "App" collection share the started program, its main window and its language
    /// source.
    /// </summary>
    [Collection("App")]
    public class LanguageTests
    {
        /// <summary>
        /// Creates a program window as a top-level one: the main window, an MDI container that
        /// would take it as a child, is not shown in the tests.
        /// </summary>
        internal static T TopLevel<T>(Func<T> create) where T : Form
        {
            // The main window is cleared only while create runs and is restored in finally, even
            // if the constructor throws.
            var mainWindow = WTForms.MainAppForm;
            WTForms.MainAppForm = null;
            try { return create(); }
            finally { WTForms.MainAppForm = mainWindow; }
        }

        /// <summary>
        /// Adds rows to the Translations table of WTLang.mdb and runs the test on a fresh
        /// WTLanguage that reads that file (the program does so when no WTLang.json ships beside
        /// it); then the languages return to the source the start chose.
        /// </summary>
        static void WithTranslations(string application, string[][] rows, Action<WTLanguage> test)
        {
            // Rows hold Object, Name, Caption and an optional ToolTip, which is null when a row
            // has three entries.
            var db = WTDataProvider.GetInstance(WTIO.WTLangPath);
            foreach (var row in rows)
                db.ExecuteNonQuery("INSERT INTO Translations (Application, [Object], Name, Caption, ToolTip, HelpContextId) VALUES (@A, @O, @N, @C, @T, 7)",
                    new[] { "@A", "@O", "@N", "@C", "@T" }, new object[] { application, row[0], row[1], row[2], row.Length > 3 ? row[3] : null });
            try
            {
                // The language reads the .mdb through its own cache, so the rows inserted above
                // are seen whatever the running program loaded.
                test(new WTLanguage(application, new WTDictCachedEntriesProvider(new MdbWTLangDataSource(WTIO.WTLangPath))));
            }
            finally
            {
                // If the private static field entriesProvider is renamed, GetField returns null
                // and this line throws.
                typeof(WTLanguage).GetField("entriesProvider", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            }
        }

        [Fact]
        public void TheShippedJsonFileIsTheLanguageOfTheStartedProgram()
        {
            Assert.True(new JsonWTLangDataSource(WTIO.WTLangJsonPath).Exists);
            // The JSON file answers the LanguageIdentification entry with "en-US".
            Assert.Equal("en-US", DrabeRel.WTLang.GetCaptionSafe("All", "All", "LanguageIdentification", "none"));
            Assert.Equal("Save", DrabeRel.WTLang.GetCaptionSafe("All", "frmParts", "btnSave", "Save"));
        }

        [Fact]
        public void TranslationsOfTheLanguageDatabaseAreFoundAndMissingOnesFallBackToTheDefault()
        {
            // "\\n" is a backslash and an n, not a line break; GetMsg turns it into CrLf. The
            // object "Msg" with name "007" is found as message 7.
            WithTranslations("LT1", new[] { new[] { "Msg", "007", "First line\\nsecond line" }, new[] { "frmParts", "btnSave", "Store" } }, lang =>
            {
                // The object name matches in any case: "FRMPARTS" finds the row stored as
                // "frmParts".
                Assert.Equal("Store", lang.GetCaptionSafe("LT1", "FRMPARTS", "btnSave", "Save"));
                Assert.Equal("Save", lang.GetCaptionSafe("LT1", "frmParts", "btnMissing", "Save"));
                Assert.Equal("First line" + WTConst.CrLf + "second line", lang.GetMsg(7));
                Assert.Equal("First line" + WTConst.CrLf + "second line", lang.GetMsgSafe(7, "default"));
                // For a message with no row, GetMsgSafe returns its default and GetMsg returns an
                // empty string.
                Assert.Equal("default", lang.GetMsgSafe(8, "default"));
                Assert.Equal("", lang.GetMsg(8));
                // A message asked by enum that has no row here comes back as the member's name.
                Assert.Equal(nameof(Msg.WT.DatabaseNotExistInSpecifiedPath), lang.GetMsg(Msg.WT.DatabaseNotExistInSpecifiedPath));
            });
        }

        /// <summary>
        /// "LT2" must match the application that WithTranslations inserts the rows under.
        /// </summary>
        [WTLanguageInfo("LT2")]
        class PartsForm : WTForm
        {
            /// <summary>
            /// Only controls tagged "/T" are translated, so Plain keeps "plain". The form's own
            /// "/t" is lower case, and its title is still translated.
            /// </summary>
            public readonly Button Tagged = new Button { Name = "btnTagged", Tag = "/T", Text = "tagged" };
            public readonly Button Plain = new Button { Name = "btnPlain", Text = "plain" };

            public PartsForm()
            {
                Name = "frmLangParts";
                Tag = "/t";
                Text = "title";
                // The panel nests Tagged one level down, to show its row is still found under the
                // form's name.
                var panel = new Panel { Name = "pnl" };
                panel.Controls.Add(Tagged);
                Controls.AddRange(new Control[] { panel, Plain });
            }
        }

        [Fact]
        public void FormsTranslateTheirControlsTaggedT()
        {
            var rows = new[]
            {
                new[] { "frmLangParts", "frmLangParts", "Parts" },
                new[] { "frmLangParts", "btnTagged", "Tagged caption", "Tagged tip" },
                new[] { "frmLangParts", "btnPlain", "Plain caption" }
            };
            WithTranslations("LT2", rows, _ =>
            {
                using (var form = TopLevel(() => new PartsForm()))
                {
                    // Translation is checked only after the form is shown and its messages are
                    // run.
                    form.Show();
                    Application.DoEvents();

                    Assert.Equal("Parts", form.Text);
                    // Nested controls are looked up under the form's name.
                    Assert.Equal("Tagged caption", form.Tagged.Text);
                    Assert.Equal("Tagged tip", form.toolTipWT.GetToolTip(form.Tagged));
                    Assert.Equal("plain", form.Plain.Text);
                }
                Application.DoEvents();
            });
        }
    }
}
