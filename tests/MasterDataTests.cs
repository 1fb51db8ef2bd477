using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using GalviDex.Base;
using GalviDex.Base.UI.Messages;
using GalviDex.Base.UI.Search;
using GalviDex.Business.Interfaces;
using GalviDex.Models;
using GalviDex.Models.DataModels;
using GalviDex.Platform;
using GalviDex.Platform.Business.BusinessService;
using GalviDex.Platform.Controls;
using GalviDex.Platform.WTEntities;
using Xunit;
using static GalviDex.Tests.Ui;

namespace GalviDex.Tests
{
    [Collection("App")]
    public class MasterDataTests
    {
        static WTDataProvider DB => DrabeRel.WTDP;
        static string Unique(string prefix) => prefix + " " + Guid.NewGuid().ToString("N").Substring(0, 8);

        // ---- entities, revisions, entity log ----

        /// <summary>
        /// Each type is saved with a distinct value in every text field and loaded by its key into a
        /// new instance (every field comes back as written), copied as the program copies (the copy
        /// gets a key of its own), saved again and deleted.
        /// </summary>
        [Fact]
        public void EntitiesAreSavedLoadedCopiedAndDeletedThroughTheirTables()
        {
            // Parts, groups and match codes belong to the master owner.
            var owner = new Owner(null, AppUserSettings.GetInstance().MasterOwnerNr) { OName = "LanriNor" };
            if (!owner.Exists(false))
                owner.DBInsert();
            var types = new Func<WTDataBound>[]
            {
                () => new Part(), () => new Tool(), () => new ToolList(), () => new ToolListTool(), () => new ToolDuplo(),
                () => new Job(), () => new JobMaster(), () => new JobDuplos(), () => new NCFolder(), () => new NCObjectFile(),
                () => new NCMachine(), () => new Class(), () => new Group(), () => new MatchCode(), () => new Site(),
                () => new Account(), () => new ActionBase(), () => new Commission(), () => new Location(), () => new Machine(),
                () => new CutData(), () => new CustomData()
            };
            int n = 0;
            foreach (var create in types)
            {
                var entity = create();
                var fields = entity.GetType().GetProperties().Where(p => p.GetCustomAttribute<DBField>(true) != null && p.GetIndexParameters().Length == 0).ToList();
                foreach (var text in fields.Where(p => p.PropertyType == typeof(string) && p.CanWrite))
                    text.SetValue(entity, "T" + ++n);
                Assert.Equal(1, entity.DBInsert());
                object key = entity.GetKeyValue();

                var loaded = create();
                loaded.SetFieldOrPropertyValueByName(loaded.KeyName, key);
                loaded.FillData();
                foreach (var field in fields.Where(p => !new[] { typeof(DateTime), typeof(DateTime?), typeof(byte[]) }.Contains(p.PropertyType)))
                    Assert.True(Equals(field.GetValue(entity), field.GetValue(loaded)), $"{entity.GetType().Name}.{field.Name}");

                var copy = create();
                copy.CopyFrom(loaded, copyNotCopyableFields: false);
                Assert.Equal(1, copy.DBInsert());
                Assert.NotEqual(key, copy.GetKeyValue());

                loaded.Changed = true;
                Assert.Equal(1, loaded.DBUpdate());
                Assert.Equal(1, loaded.DBDelete());
                Assert.False(loaded.Exists(false));
                Assert.Equal(1, copy.DBDelete());
            }
        }

        [Fact]
        public void RevisionsGiveEntityAndDataModelTheStateOfTheLastRevision()
        {
            var folder = new NCFolder { Name = Unique("Folder") };
            folder.DBInsert();
            var model = new NCFolderDataModel { ID = folder.NrAsInt };
            var service = new RevisionService();
            Assert.Equal(RevisionStates.Edit, folder.GetLastRevisionState());
            Assert.Equal(RevisionStates.Edit, service.GetLastRevisionState(model));
            Assert.Equal(1, service.GetMaxRevision(model));

            foreach (var (revision, state) in new[] { (1, RevisionStates.Release), (2, RevisionStates.Lock) })
            {
                var rc = folder.GetRevisionInstance();
                rc.FillValuesFromEntity(folder);
                rc.Revision = revision;
                rc.ChangeToState = (int)state;
                rc.DBInsert();
            }
            var loaded = new NCFolder(null, folder.Nr);
            loaded.FillData();
            Assert.Equal(RevisionStates.Lock, loaded.RCState);
            Assert.Equal(RevisionStates.Lock, service.GetLastRevisionState(model));
            Assert.Equal(("Lock", "L"), (service.GetLastRevisionStateName(model), service.GetLastRevisionStateAbbreviation(model)));
            Assert.Equal(2, service.GetMaxRevision(model));

            // Only a tracked entity asks for the warning before it is used.
            var settings = AppSettings.GetInstance();
            bool tracked = settings.TrackNCFolder;
            try
            {
                settings.TrackNCFolder = false;
                Assert.False(loaded.RequiresRCWarning);
                settings.TrackNCFolder = true;
                Assert.True(loaded.RequiresRCWarning);
            }
            finally
            {
                settings.TrackNCFolder = tracked;
                folder.DBDelete();
            }
        }

        [Fact]
        public void RemovingTheFilesOfAFolderDeletesThoseThatNoOtherFolderLinks()
        {
            var folder = new NCFolder { Name = Unique("Folder") };
            var other = new NCFolder { Name = Unique("Folder") };
            folder.DBInsert();
            other.DBInsert();
            var own = new NCObjectFile(null, 0, folder.NrAsInt) { FileName = Unique("own") };
            var shared = new NCObjectFile(null, 0, folder.NrAsInt) { FileName = Unique("shared") };
            own.DBInsert();
            shared.DBInsert();
            DB.ExecuteNonQuery("INSERT INTO NCFoldersObjectsFiles (NCFolderNr, NCObjectsFilesNr) VALUES (@f, @o)", new[] { "@f", "@o" }, new object[] { other.NrAsInt, shared.NrAsInt });
            var files = new NCObjectFiles(null, folder.Nr);
            files.LoadData();
            Assert.Equal(2, files.Count);

            // The folder's links go first, as when the folder is removed.
            DB.ExecuteNonQuery("DELETE FROM NCFoldersObjectsFiles WHERE NCFolderNr = @f", new[] { "@f" }, new object[] { folder.NrAsInt });
            files.DBRemoveAll();
            Assert.Empty(files);
            Assert.False(own.Exists(false));
            Assert.True(shared.Exists(false));
            new NCObjectFile(null, shared.Nr, other.NrAsInt).DBDelete();
            folder.DBDelete();
            other.DBDelete();
        }

        [Fact]
        public void ADuploWithoutANextPlaceIsNotFixedToIt() => Assert.False(new NettoCalcDuplo { NextLocationPlaceId = null }.Fixed);

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static WeakReference[] NewJobs() => Enumerable.Range(0, 10).Select(_ => new WeakReference(new Job(null, 0))).ToArray();

        [Fact]
        public void JobsNoLongerUsedAreNotKeptByTheChangeObserver()
        {
            var jobs = NewJobs();
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();
            Assert.True(jobs.Count(j => j.IsAlive) < jobs.Length / 2);
        }

        [Fact]
        public void LoggedEntitiesRecordWhoAddedChangedAndDeletedThem()
        {
            object lastId = DB.ExecuteScalar("SELECT MAX(Id) FROM EntityLog");
            int after = lastId is DBNull || lastId == null ? 0 : Convert.ToInt32(lastId);
            var part = new Part { MID = Unique("Part") };
            part.DBInsert();
            part.Descript = "changed";
            part.DBUpdate();
            part.DBDelete();
            var master = new JobMaster { Name = Unique("Job master") };    // not a logged entity
            master.DBInsert();
            master.DBDelete();

            var rows = DB.FillDataTable("SELECT Entity, EntityKey, LogState, AppUserId, WorkstationId FROM EntityLog WHERE Id > @after ORDER BY Id",
                new[] { "@after" }, new object[] { after }).Rows.Cast<DataRow>().ToList();
            Assert.Equal(new[] { LogStates.Add, LogStates.Modify, LogStates.Delete }, rows.Select(r => (LogStates)Convert.ToInt32(r["LogState"])).ToArray());
            Assert.All(rows, r =>
            {
                Assert.Equal("Parts", r["Entity"]);
                Assert.Equal(part.NrAsInt, r["EntityKey"]);
                Assert.Equal(WTTechApplication.appUser.AppUserId, r["AppUserId"]);
                Assert.Equal(LanriNorApp.Workstation.WorkstationId, r["WorkstationId"]);
            });
        }

        // ---- master-data editors ----

        /// <summary>
        /// Moves an editor through the given ids, as a search window does.
        /// </summary>
        sealed class Browser : IPrevNextEntitySelector
        {
            readonly int[] ids;
            int pos;
            public Browser(params int[] ids) { this.ids = ids; }
            public void GoPrev() => Move(-1);
            public void GoNext() => Move(1);
            void Move(int step)
            {
                pos = Math.Max(0, Math.Min(ids.Length - 1, pos + step));
                PrevNextItemChanged?.Invoke(this, new SearchValueEventArgs<object>(ids[pos]));
            }
            public void SelectByValue(object key) => pos = Array.IndexOf(ids, key);
            public event EventHandler Hidden { add { } remove { } }
            public event EventHandler<SearchValueEventArgs<object>> PrevNextItemChanged;
        }

        /// <summary>
        /// Opens the job-master editor from its entry on the main window; error is what its load threw
        /// (the program's handler reports it and the user goes on).
        /// </summary>
        static frmJobMaster OpenJobMasterEditor(out Exception error)
        {
            WTForms.MainAppForm.Show();
            var entry = MenuEntry("Job master");
            var before = Application.OpenForms.Cast<Form>().ToList();
            Exception thrown = null;
            System.Threading.ThreadExceptionEventHandler report = (_, e) => thrown = e.Exception;
            Application.ThreadException += report;
            try
            {
                entry.PerformClick();
                Application.DoEvents();
            }
            finally
            {
                Application.ThreadException -= report;
            }
            error = thrown;
            return (frmJobMaster)Application.OpenForms.Cast<Form>().Except(before).Single();
        }

        [Fact]
        public void JobMasterEditorOpensFromTheMainWindowAndBrowsesButRefusesNewCopySaveAndDeleteWithoutLicence()
        {
            var first = new JobMaster { Name = Unique("First"), AutoUnload = false };
            var second = new JobMaster { Name = Unique("Second") };
            first.DBInsert();
            second.DBInsert();
            foreach (int step in new[] { 10, 20 })
                new SimplestJobStepType(first.NrAsInt, step).DBInsert();
            var editor = OpenJobMasterEditor(out var error);
            Assert.Null(error);
            var name = Find<TextBox>(editor, "txtName");
            var unloadReport = Find<TextBox>(editor, "txtUnloadReport");
            try
            {
                editor.LoadData(first.NrAsInt);
                Assert.Equal(first.Name, name.Text);
                Assert.Equal(new[] { 10, 20 }, ((IEnumerable<JobStepDataModel>)Find<DataGridView>(editor, "dgvJobSteps").DataSource).Select(s => s.JobStep));
                Assert.True(unloadReport.ReadOnly);    // no unload report without automatic unloading
                editor.EnterEntityBrowseMode(new Browser(first.NrAsInt, second.NrAsInt), false);
                editor.btnNext.PerformClick();
                Assert.Equal(second.Name, name.Text);
                Assert.False(unloadReport.ReadOnly);
                Assert.Equal(second.NrAsInt, TempSettings.GetInstance().ActiveJobMasterId);

                // The stand-in licences nothing: the buttons stay off with a job master loaded.
                foreach (var button in new[] { editor.btnNew, editor.btnCopy, editor.btnSave, editor.btnDelete })
                    Assert.False(button.Enabled, button.Name);
                editor.btnDelete.PerformClick();
                Assert.True(second.Exists(false));
            }
            finally
            {
                editor.Close();
                first.DBDelete();
                second.DBDelete();
            }
            Assert.False(editor.Visible || editor.IsDisposed);    // closing only hides the editor
        }

        [Fact]
        public void JobMasterEditorWhoseLoadFailsStillRefusesNewAndSaveWithoutLicence()
        {
            // The setting of the job master last worked on is damaged: the editor cannot load it.
            TempSettings.GetInstance().SetSetting(nameof(TempSettings.ActiveJobMasterId), "x");
            var editor = OpenJobMasterEditor(out var error);
            try
            {
                Assert.NotNull(error);
                foreach (var button in new[] { editor.btnNew, editor.btnSave })
                    Assert.False(button.Enabled, button.Name);
            }
            finally
            {
                editor.Close();
                TempSettings.GetInstance().ActiveJobMasterId = null;
            }
        }

        [Fact]
        public void JobMasterServiceAddsSavesCopiesAndDeletesOnlyUnusedJobMasters()
        {
            var service = DrabeRel.GetInstance<IJobMasterService>();
            var model = (JobMasterModel)service.GetModel();
            Assert.True(service.AddDataModel(model).OK);
            int id = model.CurrentDataModel.ID;
            Assert.Equal(id, TempSettings.GetInstance().ActiveJobMasterId);

            model.CurrentJobMaster.Name = Unique("Job master");
            model.CurrentJobMaster.WarningThresholdPercent = "15 %";
            Assert.True(service.SaveDataModelIfChanged(model).OK);
            var stored = new JobMaster(null, id);
            stored.FillData();
            Assert.Equal(model.CurrentJobMaster.Name, stored.Name);
            Assert.Equal(0.15f, stored.WarningThreshold, 3);

            service.CopyCurrentDataModel(model);
            int copyId = model.CurrentDataModel.ID;
            Assert.NotEqual(id, copyId);
            Assert.Equal(stored.Name, new JobMaster(null, copyId).FillSomeData(nameof(JobMaster.Name)) is JobMaster copy ? copy.Name : null);
            service.LoadDataModelIfFound(model, int.MaxValue);    // no such job master: the copy stays loaded
            Assert.Equal(copyId, model.CurrentDataModel.ID);
            Assert.True(service.DeleteCurrentDataModel(model).OK);
            Assert.Null(model.CurrentDataModel);
            Assert.Null(TempSettings.GetInstance().ActiveJobMasterId);

            // A job master that a location uses stays; the refusal lists the location.
            service.LoadDataModel(model, id);
            string location = Unique("Machine");
            DB.ExecuteNonQuery("INSERT INTO Locations (Name, JobMasterId) VALUES (@name, @id)", new[] { "@name", "@id" }, new object[] { location, id });
            var refused = service.DeleteCurrentDataModel(model);
            DB.ExecuteNonQuery("DELETE FROM Locations WHERE Name = @name", new[] { "@name" }, new object[] { location });
            Assert.False(refused.OK);
            Assert.Contains(location, refused.Data.ToString());
            Assert.True(stored.Exists(false));
            Assert.True(service.DeleteCurrentDataModel(model).OK);
            Assert.False(stored.Exists(false));
        }

        // ---- notes and the revision warning ----

        class NoteForm : WTEntityForm
        {
            public void Edit(NoteBase note, Control toggle) => EditNote(note, toggle);
        }

        /// <summary>
        /// The control that has the focus: the note editor's text box, which the popup focuses when it opens.
        /// </summary>
        static Control Focused() => Control.FromHandle((IntPtr)typeof(Control).Assembly.GetType("System.Windows.Forms.XplatUI")
            .GetMethod("GetFocus", BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).Invoke(null, null));

        [Fact]
        public void NotesAreWrittenInTheirPopupAndStoredChangedOrRemoved()
        {
            long nr = new Random().Next(100000, int.MaxValue);
            string Stored() => DB.ExecuteScalar("SELECT NoteText FROM NoteParts WHERE Nr = @nr", new[] { "@nr" }, new object[] { nr }) as string;
            WTForms.MainAppForm.Show();
            using (var form = new NoteForm())
            {
                var toggle = new CheckBox { Appearance = Appearance.Button, Checked = true };
                form.WTViewContainer.Controls.Add(toggle);
                form.Show();
                string Edit(string text)
                {
                    form.Edit(new NoteParts(null, nr), toggle);
                    var box = (TextBox)Focused();
                    string shown = box.Text;
                    box.Text = text;
                    ((ToolStripDropDown)box.TopLevelControl).Close();
                    return shown;
                }
                Assert.Equal("", Edit("first"));
                Assert.Equal("first", Stored());
                Assert.False(toggle.Checked);
                Assert.Equal(Shared.UIConstants.Colors.Forms.NotEmptyContentColor, toggle.BackColor);
                Assert.Equal("first", Edit("second"));
                Assert.Equal("second", Stored());
                Assert.Equal("second", Edit(""));
                Assert.Null(Stored());
                Assert.Equal(System.Drawing.Color.Transparent, toggle.BackColor);
            }
        }

        [Fact]
        public void RevisionWarningStopsBookingsOfLockedPartsUntilTheUserTurnsItOff()
        {
            var part = new Part { MID = Unique("Part"), UID = Unique("UID") };
            part.DBInsert();
            var rc = part.GetRevisionInstance();
            rc.FillValuesFromEntity(part);
            rc.Revision = 1;
            rc.ChangeToState = (int)RevisionStates.Lock;
            rc.DBInsert();
            var model = new ActionInsertModel();
            model.Action.PartID = part.ID;
            model.Action.UID = model.Action.DisplayedID = part.UID;
            model.Action.Quantity = 1;
            model.Action.Text = "Issue";
            var service = DrabeRel.GetInstance<IActionInsertService>();
            var settings = AppSettings.GetInstance();
            bool tracked = settings.TrackParts;
            string shown = null;
            try
            {
                settings.TrackParts = true;
                Assert.Same(ActionMessages.PartArchivedOrLocked, service.ValidateData(model).Message);

                using (var answer = new Timer { Interval = 50 })
                {
                    answer.Tick += (_, __) =>
                    {
                        var dialog = Application.OpenForms.OfType<RCWarningDialog>().FirstOrDefault(f => f.Visible);
                        if (dialog == null)
                            return;
                        answer.Stop();
                        shown = Find<Control>(dialog, "txtMessage").Text;
                        Find<CheckBox>(dialog, "chkDoNotDisplayAgain").Checked = true;
                        dialog.DialogResult = DialogResult.OK;
                    };
                    answer.Start();
                    Assert.True(RCWarningDialog.ResultIsOK(entityName: "part"));
                }
                Assert.StartsWith("Selected part is in Archived or Locked state!", shown);
                Assert.True(service.ValidateData(model).OK);
            }
            finally
            {
                settings.TrackParts = tracked;
                RCWarningDialog.DisplayItAgain = true;
                rc.DBDelete();
                part.DBDelete();
            }
        }
    }
}
