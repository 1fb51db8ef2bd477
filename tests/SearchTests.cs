using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using GalviDex.Base;
using GalviDex.Base.UI.Search;
using GalviDex.Platform;
using GalviDex.Platform.Controls;
using GalviDex.Platform.Controls.Search;
using GalviDex.Platform.Search;
using GalviDex.Platform.WTEntities;
using GalviDex.Shared;
using Xunit;
using static GalviDex.Tests.Ui;

namespace GalviDex.Tests
{
    [Collection("App")]
    public class SearchTests
    {
        static readonly WTDataProvider WTDP = DrabeRel.WTDP;
        readonly string tag = Guid.NewGuid().ToString("N").Substring(0, 8);

        public SearchTests() => WTForms.MainAppForm.Show();    // as Application.Run shows it


        int AddMachine(string name, bool disableTools = false, bool disableToolLists = false)
        {
            WTDP.ExecuteNonQuery("INSERT INTO Machines (Name, DisableTools, DisableToolLists) VALUES (@Name, @DT, @DL)",
                new[] { "@Name", "@DT", "@DL" }, new object[] { name + tag, disableTools, disableToolLists });
            return Convert.ToInt32(WTDP.ExecuteScalar("SELECT Nr FROM Machines WHERE Name = @Name", new[] { "@Name" }, new object[] { name + tag }));
        }

        /// <summary>
        /// As the user types it: the criterion boxes take only the input of a focused box.
        /// </summary>
        static void Type(Control form, string box, string text)
        {
            var control = Find<Control>(form, box);
            control.Focus();
            control.Text = text;
        }

        static List<object> Column(DataGridView grid, string column) =>
            grid.Rows.Cast<DataGridViewRow>().Select(r => ((DataRowView)r.DataBoundItem)[column]).ToList();

        [Fact]
        public void AToolsMachineSearchListsItsMachinesFiltersThemAndSetsTheChosenOne()
        {
            int mill = AddMachine("Mill ", disableToolLists: true), lathe = AddMachine("Lathe "), saw = AddMachine("Saw ", disableTools: true);
            var selections = AppUserSelections.GetInstance();
            var (machine, forTools, forLists) = (SelectedEntity<Machine>.KeyValue, selections.SelMachineNrT, selections.SelMachineNrL);
            var search = MachineSearch.GetInstance(EntityContext.Tool);
            try
            {
                search.Show();
                var grid = Find<DataGridView>(search, "dgv_Machines");
                // A tool's search leaves out the machines that take no tools.
                Assert.Contains(lathe, Column(grid, "Nr"));
                Assert.DoesNotContain(saw, Column(grid, "Nr"));

                Type(search, "txtFilter", "mill " + tag);
                Assert.Equal(new object[] { mill }, Column(grid, "Nr"));
                Assert.Equal("1 / 1", Find<Control>(search, "lbl_Counter").Text);

                Find<Button>(search, "btnOK").PerformClick();
                Assert.True(search.IsDisposed);
                Assert.Equal(mill, SelectedEntity<Machine>.KeyValue);
                Assert.Equal(mill, selections.SelMachineNrT);
                Assert.Equal(forLists, selections.SelMachineNrL);    // the mill takes no tool lists
            }
            finally
            {
                search.Close();
                SelectedEntity<Machine>.KeyValue = machine;
                selections.SelMachineNrT = forTools;
                selections.SelMachineNrL = forLists;
            }
        }

        [Fact]
        public void ASearchPrintsTheIdsOfItsRowsThroughTheReportingProgram()
        {
            int mill = AddMachine("Mill "), lathe = AddMachine("Lathe ");
            var search = MachineSearch.GetInstance(EntityContext.Machine);
            var session = TempSettings.GetInstance().WTGUID;
            string dir = System.IO.Path.Combine(WTIO.DrabeRelRootDirectory, "WT-Reporting");
            ExternalTests.StandIn(System.IO.Path.Combine(dir, "WT-Reporting.exe"));
            try
            {
                search.Show();
                Type(search, "txtFilter", tag);
                var print = Find<Label>(search, "lblPrint");
                Assert.True(print.Visible);
                // Printed twice: the second time as after a restart or from a second workstation (a new session id).
                foreach (var guid in new[] { session, Guid.NewGuid().ToString() })
                {
                    TempSettings.GetInstance().WTGUID = guid;
                    var error = Record.Exception(() => typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(print, new object[] { EventArgs.Empty }));

                    // The ids wait for the reporting program in this session's rows of the id list.
                    var ids = WTDP.FillDataTable("SELECT ID FROM WTDIDList WHERE WTGUID = @G ORDER BY ID", new[] { "@G" }, new object[] { guid });
                    Assert.Equal(new long[] { Math.Min(mill, lathe), Math.Max(mill, lathe) }, ids.Rows.Cast<DataRow>().Select(r => Convert.ToInt64(r[0])));
                    // The reporting program is started on the report.
                    Assert.Null(error);
                    Assert.Contains($"/report:\"{ReportTreeLocations.MachineTypes}\"", (string)Microsoft.Win32.Registry.GetValue(@"HKEY_CURRENT_USER\Software\LanriNor\WT-Reporting", "CommandLine", null));
                }
            }
            finally
            {
                search.Close();
                TempSettings.GetInstance().WTGUID = session;
                System.IO.Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void AnEntitySearchHandsTheChosenKeyToItsCaller()
        {
            int mill = AddMachine("Mill ");
            AddMachine("Lathe ");
            object chosen = null;
            var caller = MaterialForm.GetInstance();
            try
            {
                DXSearchValueSelector.Get().SelectValue(SearchContext.Machine, value => chosen = value, caller);
                var search = Application.OpenForms.OfType<DXSearchForm>().Single();
                Assert.Same(caller.MdiParent, search.MdiParent);

                Type(search, "txtFilter", "mill " + tag);    // in any text column
                Assert.Equal(new object[] { mill }, Column(Find<DataGridView>(search, "dgv_Entities"), "Nr"));
                Find<Button>(search, "btnOK").PerformClick();
                Assert.Equal(mill, chosen);
                Assert.True(search.IsDisposed);
            }
            finally
            {
                caller.Close();
            }
        }

        [Fact]
        public void AnEntityFormsSearchStartsOnItsEntityStaysOpenForTheNextAndReportsCancel()
        {
            AddMachine("Mill ");
            int lathe = AddMachine("Lathe ");
            var chosen = new List<object>();
            bool cancelled = false;
            // As WTEntityForm asks for it, with its entity.
            var search = DrabeRel.DxSearchLocator.Get(DXEntitySearchContextProvider.Instance.GetEntitySearchContext(SearchContext.Machine)
                .SwitchTo(SearchMode.Browse).WithValue(lathe));
            search.DataChanged += (_, e) => chosen.Add(e.Value);
            search.Cancelled += (_, __) => cancelled = true;
            search.DisplayThis(WTForms.MainAppForm);

            Find<Button>(search.Form, "btnOK").PerformClick();
            Assert.Equal(new object[] { lathe }, chosen);
            Assert.True(search.Form.Visible);
            Find<Button>(search.Form, "btnEsc").PerformClick();
            Assert.True(cancelled);
            Assert.True(search.Form.IsDisposed);
        }

        [Fact]
        public void AFilterControlLimitsTheEntitySearchToTheToolsOfTheActivePart()
        {
            int part = new Random().Next(1000000, 2000000), withPart = part + 1, other = part + 2;
            string[] names = { "@P", "@W", "@O" };
            var values = new object[] { part, withPart, other };
            WTDP.ExecuteNonQuery("INSERT INTO Parts (ID) VALUES (@P)", names, values);
            WTDP.ExecuteNonQuery("INSERT INTO Tools (Nr, StockState) VALUES (@W, 0), (@O, 0)", names, values);
            WTDP.ExecuteNonQuery("INSERT INTO ToolParts (ToolNr, Pos, PartID) VALUES (@W, 1, @P)", names, values);
            var active = ActiveEntity<Part>.KeyValue;
            ActiveEntity<Part>.KeyValue = part;
            var search = DrabeRel.DxSearchLocator.Get(DXEntitySearchContextProvider.Instance.GetEntitySearchContext(SearchContext.Tool).SwitchTo(SearchMode.Selection))
                .SetupPluginControlSources(() => new Control[] { new ActivePartSelectionControl() });
            try
            {
                search.DisplayThis(WTForms.MainAppForm);
                var grid = Find<DataGridView>(search.Form, "dgv_Entities");
                Assert.Contains(other, Column(grid, "Nr"));
                search.SetPluginControlValue(nameof(ActivePartSelectionControl), true);    // "Active component" checked
                Assert.Equal(new object[] { withPart }, Column(grid, "Nr"));
            }
            finally
            {
                search.Form.Close();
                ActiveEntity<Part>.KeyValue = active;
            }
        }

        /// <summary>
        /// "Details" hands the chosen row to the editor of its entity where the program has one (the
        /// job masters); for a tool it reports that there is none.
        /// </summary>
        [Fact]
        public void DetailsOfASearchOpenTheEditorOfItsEntityWhereTheProgramHasOne()
        {
            WTDP.ExecuteNonQuery("INSERT INTO Tools (Nr, StockState) VALUES (@Nr, 0)", new[] { "@Nr" }, new object[] { new Random().Next(2000000, 3000000) });
            var master = new JobMaster { Name = "Details " + tag };
            master.DBInsert();
            var search = DrabeRel.DxSearchLocator.Get(DXEntitySearchContextProvider.Instance.GetEntitySearchContext(SearchContext.Tool).SwitchTo(SearchMode.Browse));
            var selector = (IPrevNextEntitySelector)search.Form;
            frmJobMaster editor = null;
            try
            {
                search.DisplayThis(WTForms.MainAppForm);
                Assert.Throws<NotImplementedException>(() => Find<Button>(search.Form, "btnDetails").PerformClick());
                Assert.False(WTSearchForm.RequestEntityBrowseIfBrowserExistsAndActive(selector, SearchContext.Tool));

                WTSearchForm.RequestEntityBrowse(selector, SearchContext.JobMaster, master.NrAsInt);
                editor = Application.OpenForms.OfType<frmJobMaster>().Single(f => f.Visible);
                Assert.Equal(master.Name, Find<TextBox>(editor, "txtName").Text);
                Assert.Same(selector, editor.CurrentEntitySelector);
                Assert.True(WTSearchForm.RequestEntityBrowseIfBrowserExistsAndActive(selector, SearchContext.JobMaster));
            }
            finally
            {
                editor?.Close();
                search.Form.Close();
                master.DBDelete();
            }
        }

        [Fact]
        public void ACatalogLimitsTheEntitySearchAndTheTextFilterStillApplies()
        {
            int owner = new Random().Next(1000, 30000), inCatalog = owner * 10, other = inCatalog + 1, outside = inCatalog + 2;
            WTDP.ExecuteNonQuery("INSERT INTO Owner (Nr, OName) VALUES (@O, @Name)", new[] { "@O", "@Name" }, new object[] { owner, "Catalog " + tag });
            WTDP.ExecuteNonQuery("INSERT INTO Groups (ID, Name1) VALUES (@O, 'Mills')", new[] { "@O" }, new object[] { owner });
            WTDP.ExecuteNonQuery("INSERT INTO Masks (Nr, Code) VALUES (@O, 'M')", new[] { "@O" }, new object[] { owner });
            WTDP.ExecuteNonQuery("INSERT INTO Parts (ID, OwnerNr, GroupID, MaskNr, KeyWord) VALUES (@A, @O, @O, @O, 'Fräser 10'), (@B, @O, @O, @O, 'Bohrer 10'), (@C, 0, @O, @O, 'Fräser 12')",
                new[] { "@A", "@B", "@C", "@O" }, new object[] { inCatalog, other, outside, owner });
            var search = DrabeRel.DxSearchLocator.Get(DXEntitySearchContextProvider.Instance.GetEntitySearchContext(SearchContext.Part).SwitchTo(SearchMode.Selection))
                .SetupPluginControlSources(() => new Control[] { new CatalogFilterControl() });
            try
            {
                search.DisplayThis(WTForms.MainAppForm);
                Find<CatalogsComboBox>(search.Form, "cboCatalogs").SelectedValue = owner;    // the catalog chosen
                Type(search.Form, "txtFilter", "Fräser*");    // and the text: only the catalog's mills
                Assert.Equal(new object[] { inCatalog }, Column(Find<DataGridView>(search.Form, "dgv_Entities"), "PartId"));
            }
            finally
            {
                search.Form.Close();
            }
        }

        [Fact]
        public void TheDataSourceOfEverySearchContextRunsOnTheSchema()
        {
            var allParameters = new[] { "MatClassNr", "ToolNr", "ListNr", "PartId", "NCFolderNr", "SiteNr", "OwnerNr" }
                .Select(name => new KeyValuePair<string, object>(name, 1)).ToArray();
            foreach (var context in new[] { SearchContext.Part, SearchContext.MatchingPart, SearchContext.MatchingPartForTool, SearchContext.Tool,
                SearchContext.ToolList, SearchContext.Machine, SearchContext.NCFolder, SearchContext.NCFolderByFolder, SearchContext.NCFolderByFile,
                SearchContext.Job, SearchContext.ToolDuplo, SearchContext.Commission })
            {
                var search = DXEntitySearchContextProvider.Instance.GetEntitySearchContext(context);
                foreach (var parameters in new[] { new KeyValuePair<string, object>[0], allParameters })
                {
                    var rows = (DataTable)search.DataSourceProvider.ResetParameters().GetDataSourceFunc(search.DataSourceContext, parameters)();
                    Assert.True(rows.Columns.Contains(search.KeyFieldName) && rows.Columns.Contains(search.PrintKeyFieldName), $"{context}, {parameters.Length} parameters");
                }
            }
        }

        [Fact]
        public void AnOpenMaterialListShowsANewMaterialAndAClosedOneNoLonger()
        {
            var closed = MaterialForm.GetInstance();
            closed.Show();
            var closedGrid = Find<Base.UI.Controls.WTDVDataGridView>(closed, "dgvMaterials");
            closed.Close();
            int closedRows = closedGrid.DT.Rows.Count;
            var form = MaterialForm.GetInstance();
            var material = new Material { Description = "New " + tag };
            WTDP.ExecuteNonQuery("INSERT INTO Materials (Nr, Description) VALUES (7000, 'Old')");    // the new one's number follows it
            try
            {
                form.Show();
                material.DBInsert();
                Assert.NotNull(Find<Base.UI.Controls.WTDVDataGridView>(form, "dgvMaterials").DT.Rows.Find(material.Nr));
                Assert.Equal(closedRows, closedGrid.DT.Rows.Count);
            }
            finally
            {
                form.Close();
                WTDP.ExecuteNonQuery("DELETE FROM Materials WHERE Nr >= 7000");
            }
        }

        [Fact]
        public void ADateIsTypedIntoItsBoxAndOneThatDoesNotParseIsPutBackOnLeaving()
        {
            using (var form = new Form())
            {
                var date = new Base.UI.Controls.DateTimeTextBox();
                var next = new TextBox { Top = 30 };
                form.Controls.AddRange(new Control[] { date, next });
                form.Show();
                date.Focus();
                foreach (char c in "2026-12-17")
                    date.Text += c;
                Assert.Equal("2026-12-17", date.Text);
                next.Focus();
                date.Focus();
                date.Text = "2026-13-17";
                next.Focus();
                Assert.Equal("2026-12-17", date.Text);
            }
        }

        [Fact]
        public void AMaterialIsChosenThroughItsClassificationOrFromTheList()
        {
            WTDP.ExecuteNonQuery("INSERT INTO MatGroups1 (Nr, Description) VALUES (1, 'Steel'), (2, 'Cast iron')");
            WTDP.ExecuteNonQuery("INSERT INTO MatGroups2 (Nr, Description, MatGroup1Nr) VALUES (21, 'Grey', 2)");
            WTDP.ExecuteNonQuery("INSERT INTO MatClasses (Nr, DMC, Description, Quality, MatGroup2Nr) VALUES (211, '211', 'Grey cast iron', 'GJL', 21)");
            WTDP.ExecuteNonQuery("INSERT INTO Materials (Nr, Description, Quality, MatClassNr, StNr) VALUES (5001, 'GG-25', 'GJL-250', 211, '0.6025'), (5002, 'C45', 'C45E', NULL, '1.0503')");
            var selections = AppUserSelections.GetInstance();
            var (filter, material) = (selections.SelMatFormFilter1, SelectedEntity<Material>.KeyValue);
            MaterialFormResult result = null;
            var form = MaterialForm.GetInstance();
            form.DataCommitted += (_, r) => result = r;
            try
            {
                form.Show();
                var tabs = Find<TabControl>(form, "tabMatClass");
                // Group, subgroup and class each show the entries of the one chosen above them.
                tabs.SelectedTab = Find<TabPage>(form, "tabClassificationPage");
                var groups = Find<DataGridView>(form, "dgv_MatGroups1");
                groups.CurrentCell = groups.Rows[1].Cells[1];
                Assert.Equal(new object[] { 21 }, Column(Find<DataGridView>(form, "dgv_MatGroups2"), "Nr"));
                Assert.Equal(new object[] { 5001 }, Column(Find<DataGridView>(form, "dgvMCMaterials"), "Nr"));
                Assert.Equal("211", Find<Control>(form, "lblDMC").Text);
                Find<Button>(form, "btnSelectMatClass").PerformClick();
                Assert.Equal((5001, 211), (result.MatNr, result.ClassNr));
                Assert.False(form.Visible);

                form.Show();
                tabs.SelectedTab = Find<TabPage>(form, "tabMaterialsPage");
                Type(form, "customCriteria0", "1.05");    // the first material field, StNr
                Assert.Equal(new object[] { 5002 }, Column(Find<DataGridView>(form, "dgvMaterials"), "Nr"));
                Find<Button>(form, "btnSelectMaterial").PerformClick();
                Assert.Equal((5002, (int?)null), (result.MatNr, result.ClassNr));
            }
            finally
            {
                form.Close();
                selections.SelMatFormFilter1 = filter;
                SelectedEntity<Material>.KeyValue = material;
            }
        }
    }
}
