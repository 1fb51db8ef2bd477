using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Serialization;
using GalviDex.Base;
using GalviDex.Business.Interfaces;
using GalviDex.GTCConverter;
using GalviDex.Models;
using GalviDex.Platform;
using GalviDex.Platform.Graphics;
using GalviDex.Platform.WTEntities;
using GalviDex.SDKx32;
using GalviDex.Shared.Misc.x32Compat;
using GalviDex.WTPlugins;
using Microsoft.Win32;
using WTDNCLib;
using Xunit;

namespace GalviDex.Tests
{
    [Collection("App")]
    public class ExternalTests
    {
        /// <summary>
        /// Puts a stand-in for another program at path: a script that writes the arguments it was
        /// started with to path + ".args", which is returned.
        /// </summary>
        internal static string StandIn(string path)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            // $* joins all arguments with single spaces, and $0 is the script's own path, so the
            // file lands beside it. The shell has already removed any quotes.
            File.WriteAllText(path, "#!/bin/sh\nprintf '%s\\n' \"$*\" > \"$0.args\"\n");
            // Without the execute bit the launcher could not start the script.
            StartedApp.Run("chmod", $"+x \"{path}\"");
            // Any file left by an earlier run is removed, so ArgumentsOf waits for this run's
            // arguments.
            File.Delete(path + ".args");
            return path + ".args";
        }

        /// <summary>
        /// The arguments a stand-in got; waits for one the launcher did not wait for.
        /// </summary>
        internal static string ArgumentsOf(string argsFile)
        {
            // This waits up to 100 × 100 ms, about 10 s. An empty file is waited on too, since the
            // shell may create it before it writes. If the file never appears, ReadAllText throws.
            for (int i = 0; i < 100 && !(File.Exists(argsFile) && new FileInfo(argsFile).Length > 0); i++)
                Thread.Sleep(100);
            return File.ReadAllText(argsFile).Trim();
        }

        static DataTable Query(string sql, params object[] values) =>
            DrabeRel.WTDP.FillDataTable(sql, values.Select((_, i) => "@P" + i).ToArray(), values);

        static void Execute(string sql, params object[] values) =>
            DrabeRel.WTDP.ExecuteNonQuery(sql, values.Select((_, i) => "@P" + i).ToArray(), values);

        [Fact]
        public void PrintingStartsTheReportingProgramOnTheReportForTheUser()
        {
            string dir = Path.Combine(WTIO.DrabeRelRootDirectory, "WT-Reporting");
            string args = StandIn(Path.Combine(dir, "WT-Reporting.exe"));
            try
            {
                WTPrint.Print(DrabeRel.WTDP, 4711, "2-Tools");

                string cmdLine = $" /dbpath:\"{WTIO.LanriNorMDEPath}\" /culture:{WTLanguage.CURRENT_UICULTURE} /user:Admin";
                // The script sees the arguments after the shell parsed them, so the quotes are
                // gone and the leading space is trimmed. The registry value keeps the quoted form.
                Assert.Equal("/report:2-Tools " + cmdLine.Replace("\"", "").Trim(), ArgumentsOf(args));
                Assert.Equal("/report:\"2-Tools\" " + cmdLine, Registry.GetValue(@"HKEY_CURRENT_USER\Software\LanriNor\WT-Reporting", "CommandLine", null));
                // The reporting program reads the ids to print from this session's rows of WTDIDList
                Assert.Equal(4711L, Convert.ToInt64(Query("SELECT ID FROM WTDIDList WHERE WTGUID = @P0", TempSettings.GetInstance().WTGUID).Rows[0][0]));
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void LaunchersStartTheirProgramsWithTheirCommandLines()
        {
            string root = WTIO.DrabeRelRootDirectory;
            string stockArgs = StandIn(Path.Combine(root, "WTXSB.exe"));
            string rcArgs = StandIn(Path.Combine(root, "WTXRC-lists.exe"));
            try
            {
                // The stock program of the part's place gets the part's fields, the amount and the action type
                var part = new CurrentActionModel { Place = "B", U1 = "1", U2 = "2", U3 = "3", U4 = "4", UNr = 5, MID = "M", UID = "U" };
                // Place "B" selects WTXSB.exe. U1 to U4 become /L /R /P /T, and "10" and "3"
                // become /Amount10 and /ActionType3.
                DrabeRel.GetInstance<IActionInsertWithExternalStockAppService>().StartExternalStockApp(part, "10", "3");
                Assert.Equal("/L1 /R2 /P3 /T4 /UNr5 /MIDM /UIDU /Amount10 /ActionType3", ArgumentsOf(stockArgs));

                // A revision state change waits for the program of the entity's table; a missing program is skipped
                new WTRCChangeAppLauncher("ToolLists", 12, 3).LaunchApp();
                // There is no wait here, since the launcher waits for the program to end.
                Assert.Equal("12 3", File.ReadAllText(rcArgs).Trim());
                // No program exists for NCFolders, and the call must not throw.
                new WTRCChangeAppLauncher("NCFolders", 12, 3).LaunchApp();
            }
            finally
            {
                // The pattern also takes each script's .args file.
                foreach (var f in new[] { "WTXSB.exe", "WTXRC-lists.exe" })
                    foreach (var p in Directory.GetFiles(root, f + "*"))
                        File.Delete(p);
            }
            // A program that cannot be started is reported with its path, but not with its command line, which may hold a password
            var e = Assert.Throws<DrabeRelException>(() => AppLauncher.Launch(Path.Combine(root, "missing.exe"), "-U sa -P secret", true, false));
            // The message quotes the path, which is why the quote follows "missing.exe".
            Assert.Contains("missing.exe'", e.Message);
            Assert.DoesNotContain("secret", e.Message);
        }

        [WTLanguageInfo("LT9")]
        class HelpForm : WTForm
        {
            /// <summary>
            /// The name and the LT9 attribute match the Object and Application of the JSON entry.
            /// </summary>
            public HelpForm() { Name = "frmHelp"; }
        }

        [Fact]
        public void HelpOpensThePageOfTheFormsHelpContextIdInTheHelpViewer()
        {
            string json = Path.GetTempFileName();
            File.WriteAllText(json, "[{\"Application\":\"LT9\",\"Object\":\"frmHelp\",\"Name\":\"frmHelp\",\"HelpContextId\":12345}]");
            string viewer = Path.Combine(Path.GetTempPath(), "helpviewer" + Guid.NewGuid()), args = StandIn(viewer);
            Environment.SetEnvironmentVariable("MONO_HELP_VIEWER", viewer);    // Mono's help opens pages with it
            try
            {
                new WTLanguage("LT9", new WTDictCachedEntriesProvider(new JsonWTLangDataSource(json)));
                using (var form = LanguageTests.TopLevel(() => new HelpForm()))
                {
                    // An id of 0 takes the form's own HelpContextId, 12345 from the JSON.
                    WTHelp.Instance.Show(form, 0);
                    Assert.Equal($"{DrabeRel.HelpFile}::/html\\12345.htm", ArgumentsOf(args));
                    // Ids below 10000 open the first page
                    File.Delete(args);
                    WTHelp.Instance.Show(form, 42);
                    Assert.Equal($"{DrabeRel.HelpFile}::/html\\10000.htm", ArgumentsOf(args));
                }
            }
            finally
            {
                // The static provider is reset, so later tests do not read entries from this
                // temporary file.
                typeof(WTLanguage).GetField("entriesProvider", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
                Environment.SetEnvironmentVariable("MONO_HELP_VIEWER", null);
                foreach (var f in new[] { json, viewer, args })
                    File.Delete(f);
            }
        }

        /// <summary>
        /// Found by its key after its assembly is copied into Plugins.
        /// </summary>
        public class TestPlugin : ICustomDataControl
        {
            public bool IsMatching(int entityContext) => false;
            public Control GetControl() => null;
            public string GetUniqueKey() => nameof(TestPlugin);
            public string GetCaption() => nameof(TestPlugin);
            public void SetData(WTEntity entity) { }
            public event PropertyChangedEventHandler CustomDataPropertyChanged { add { } remove { } }
        }

        [Fact]
        public void PlugInsInThePluginsFolderBesideTheProgramAreLoaded()
        {
            string dir = Path.Combine(StartedApp.Dir, "Plugins");
            Directory.CreateDirectory(dir);
            // The test assembly itself is copied; true overwrites a copy left by an earlier run.
            File.Copy(typeof(TestPlugin).Assembly.Location, Path.Combine(dir, "TestPlugin.dll"), true);
            // A library that is no assembly, such as a native one, is skipped and ends neither the scan nor the start
            File.WriteAllText(Path.Combine(dir, "Native.dll"), "no assembly");
            try
            {
                new PluginsLoader().LoadPluginTypes(typeof(ICustomDataControl));    // as the start does
                Assert.Contains(AssemblyTypesLoader.GetInstances<ICustomDataControl>(), p => p.GetUniqueKey() == nameof(TestPlugin));
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        /// <summary>
        /// Serializable so that the object can be put on the clipboard and read back as a Note.
        /// </summary>
        [Serializable]
        public class Note : IClipboardable
        {
            public string Text;
            public string SelfToString() => Text;
            public string SelfToHtml() => $"<b>{Text}</b>";
        }

        [Fact]
        public void TheClipboardCarriesTheTextAndTheObject()
        {
            WTClipboard.Set(new Note { Text = "drill 8" });
            Assert.Equal("drill 8", Clipboard.GetText());
            Assert.Equal("drill 8", ((Note)WTClipboard.Get(typeof(Note))).Text);
            // A type other than the one set gives null and does not throw.
            Assert.Null(WTClipboard.Get(typeof(Part)));
        }

        [Fact]
        public void PartPicturesAreExportedToDxfThroughTheRenderer()
        {
            var pic = new PartPic(DrabeRel.WTDP, 0) { PicDetail = new byte[] { 1, 2, 3 }, PicDraft2 = new byte[] { 4, 5 }, Ref2Z = 1.5f, Size2X = 20 };
            pic.DBInsert();
            // The picture is reloaded so that the export uses the stored values.
            var loaded = new PartPic(DrabeRel.WTDP, pic.ID);
            loaded.FillData();
            string dxf = Path.Combine(Path.GetTempPath(), $"PartPic{pic.ID}.dxf");
            try
            {
                WTCompHelpers.ExportDXF(loaded, dxf, DXFViewConfig.PicDraft2);
                // The expected line is built from these values: 2 bytes of PicDraft2, Ref2Z 1.5
                // and Size2X 20. Values not set show as 0.
                Assert.Contains("WTComp DXF2, 2 bytes of picture data, reference 1.5/0, size 0/20\r\n", File.ReadAllText(dxf));
                // Draft 1 falls back to the detail picture
                WTCompHelpers.ExportDXF(loaded, dxf, DXFViewConfig.PicDraft1);
                Assert.Contains("WTComp DXF1, 3 bytes of picture data", File.ReadAllText(dxf));
                // No shape: the renderer's error is wrapped; a missing folder is reported before the renderer starts
                Assert.IsType<WTCompException>(Assert.Throws<WTCompException>(() => WTCompHelpers.ExportDXF(loaded, dxf, DXFViewConfig.PartShape)).InnerException);
                // dxf is a file, so "none" below it cannot exist.
                Assert.Throws<DirectoryNotFoundException>(() => WTCompHelpers.ExportDXF(loaded, Path.Combine(dxf, "none", "x.dxf"), DXFViewConfig.PicDraft2));
            }
            finally
            {
                File.Delete(dxf);
            }
        }

        [Fact]
        public void MaskPicturesAreSavedByFormatAndTheirPngIsTakenFromTheSvg()
        {
            byte[] Encode(ImageFormat format)
            {
                using (var bmp = new Bitmap(4, 3))
                using (var ms = new MemoryStream())
                {
                    bmp.Save(ms, format);
                    return ms.ToArray();
                }
            }
            byte[] png = Encode(ImageFormat.Png), jpg = Encode(ImageFormat.Jpeg);    // an ordinary JFIF file
            string svg = MasksSubUtil.UpdateSvgTextWithInjectedImageString("<?xml version=\"1.0\"?>\r\n<svg>\r\n</svg>\r\n", Convert.ToBase64String(png));
            // These become A1 to A4. A3 is not written to disk, and A2 meets the file already
            // there.
            var pictures = new object[] { System.Text.Encoding.ASCII.GetBytes(svg), png, new byte[] { 0x15, 0x1c, 0x1a, 0, 0 }, jpg };
            for (int i = 0; i < pictures.Length; i++)
                Execute("INSERT INTO MasksSub (Nr, MaskNr, MasksSubCode, MasksSubPic) VALUES (@P0, 77, @P1, @P2)", 7701 + i, "A" + (i + 1), pictures[i]);

            var sub = new MasksSub(DrabeRel.WTDP, 7701);
            sub.FillData();
            Assert.Equal(png, sub.MasksSubPicPng);

            string dir = Path.Combine(Path.GetTempPath(), "MasksSubPic" + Guid.NewGuid());
            Directory.CreateDirectory(dir);
            // The file already exists, so A2's PNG must not replace it.
            File.WriteAllText(Path.Combine(dir, "77-A2.png"), "kept");
            try
            {
                MasksSubUtil.SaveImagesOnDisk(MasksSub.GetMasksSubDataRows().Where(r => Convert.ToInt16(r["MaskNr"]) == 77).ToArray(), dir);
                // The renderer's own format is not saved; an existing file is not replaced
                Assert.Equal(new[] { "77-A1.svg", "77-A2.png", "77-A4.jpg" }, Directory.GetFiles(dir).Select(Path.GetFileName).OrderBy(n => n));
                Assert.Equal(svg, File.ReadAllText(Path.Combine(dir, "77-A1.svg")));
                Assert.Equal(jpg, File.ReadAllBytes(Path.Combine(dir, "77-A4.jpg")));
                Assert.Equal("kept", File.ReadAllText(Path.Combine(dir, "77-A2.png")));
            }
            finally
            {
                Directory.Delete(dir, true);
                Execute("DELETE FROM MasksSub WHERE MaskNr = 77");
            }
        }

        [Fact]
        public void DncServerEventsReachTheirSubscribers()
        {
            var server = new WTDNCServer();
            // The event provider type is taken from the assembly of LanriNorApp and bound to this
            // server.
            var events = (_IWTDNCEvents_Event)Activator.CreateInstance(typeof(LanriNorApp).Assembly.GetType("WTDNCLib._IWTDNCEvents_EventProvider"), server);
            int done = 0, errors = 0;
            _IWTDNCEvents_OnDoneEventHandler onDone = () => done++;
            _IWTDNCEvents_OnErrorEventHandler onError = () => errors++;
            events.OnDone += onDone;
            events.OnError += onError;
            server.Raise(s => s.OnDone());
            server.Raise(s => s.OnError());
            Assert.Equal((1, 1), (done, errors));

            // A removed handler is unadvised, the last one too; a new one connects again and disposing unadvises it
            events.OnDone -= onDone;
            server.Raise(s => s.OnDone());
            events.OnError -= onError;
            server.Raise(s => s.OnError());
            Assert.Equal((1, 1), (done, errors));
            events.OnDone += onDone;
            server.Raise(s => s.OnDone());
            ((IDisposable)events).Dispose();
            server.Raise(s => s.OnDone());
            Assert.Equal((2, 1), (done, errors));
        }

        [Fact]
        public void ToolsTakeTheNextNumberAndTheirCuttingValuesFromTheirMask()
        {
            // MAX over no rows is DBNull, so the count starts from 0 and the first tool gets 1.
            object max = Query("SELECT MAX(Nr) FROM Tools").Rows[0][0];
            long last = max is DBNull ? 0 : Convert.ToInt64(max);
            var tool = new Tool(DrabeRel.WTDP, 0) { MaskNr = 7, DMC = 10, CWidth = 1.25f, NonMetric = true, Descript = "thread mill" };
            tool.DBInsert();
            Assert.Equal(last + 1, tool.Nr);
            Assert.Equal(OperationTypes.Screw, tool.GetOperationType());

            // The cutter takes ZMin from the tool's name-giving part: a non-metric thread's feed is 1 / ZMin
            Execute("INSERT INTO Parts (NameGiving, ZMin) VALUES (1, 0.5)");
            // MAX(ID) is the part just inserted.
            Execute("INSERT INTO ToolParts (ToolNr, Pos, PartID) VALUES (@P0, 1, (SELECT MAX(ID) FROM Parts))", tool.Nr);
            var loaded = new Tool(DrabeRel.WTDP, tool.Nr);
            var cutter = loaded.TPCutter;
            // Teeth and fz are read only after CalcNonDBProps has computed them.
            cutter.CalcNonDBProps();
            Assert.Equal(1, cutter.Teeth);
            Assert.Equal(2f, cutter.fz);
        }

        [Fact]
        public void TheConverterReportIsWrittenAndReadAsXml()
        {
            var item = new toolItem { organization = "org", MaskNr = "7" };
            item.graphics.Add(new model { format = "step", complexity = "simple", value = "m.stp" });
            item.graphics.Add(new image { type_prop = "png", value = "i.png" });
            item.graphics.Add(new drawing { format = "dxf", value = "d.dxf" });
            item.properties.Add(new property { name = "DC", value = "8" });
            var report = new Report();
            report.toolItems.Add(item);

            var xs = new XmlSerializer(typeof(Report));
            var xml = new StringWriter();
            xs.Serialize(xml, report);
            // organization and MaskNr are written as attributes, and type_prop as the attribute
            // "type".
            Assert.Contains("<toolItem organization=\"org\" MaskNr=\"7\">", xml.ToString());
            Assert.Contains("<image type=\"png\">i.png</image>", xml.ToString());

            // The round trip keeps each graphics item's own type, in order.
            var read = ((Report)xs.Deserialize(new StringReader(xml.ToString()))).toolItems.Single();
            Assert.Equal("step", Assert.IsType<model>(read.graphics[0]).format);
            Assert.Equal("png", Assert.IsType<image>(read.graphics[1]).type_prop);
            Assert.Equal("d.dxf", Assert.IsType<drawing>(read.graphics[2]).value);
            Assert.Equal("8", read.properties.Single().value);
        }

        [Fact]
        public void AWindowRequestWrittenToTheRegistryIsSeenAndHandledOnce()
        {
            int requested = 0, shown = 0;
            using (var watcher = new WindowReqWatcher(nameof(WindowReqWatcherTargets.JobFrame), () => shown++, id => requested = id))
            {
                // The handler passes the value to ReloadForm, which gives the id to the second
                // callback.
                watcher.RegistryValueChanged += (_, e) => watcher.ReloadForm(e.Value);
                WindowReqWatcher.NotifyEntityUpdated(WindowReqWatcherTargets.JobFrame, 17);
                watcher.FireRegistryValueChangedIfValueIsSet();
                Assert.Equal((17, 1), (requested, shown));

                // A handled request is reset to 0, which is no request
                Assert.Equal(0, Registry.GetValue($@"HKEY_USERS\{WTConst.WindowReqWatcherUsersRegistryPath}", "JobFrame", null));
                // The value is now 0, so nothing fires and shown stays 1.
                watcher.FireRegistryValueChangedIfValueIsSet();
                Assert.Equal(1, shown);
            }
        }
    }
}
