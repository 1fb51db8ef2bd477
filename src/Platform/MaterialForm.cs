/*
 * Material picker with two tabs: a free search over all materials filtered by three configurable
 * text criteria and a "mine only" check box, and a classification browser where group 1 narrows
 * group 2, group 2 narrows the classes, and the chosen class fills a grid of its materials.
 * Callers get the form through GetInstance, which reuses one live form and drops the previous
 * caller's handlers, so they must subscribe to DataCommitted or Cancelled afterwards. Each
 * activation rebuilds both pages from the currently selected material, with IsLoading holding back
 * the cascading selection handlers meanwhile. Choices are written to SelectedEntity and
 * AppUserSelections before the result event fires, and material changes from EntityChangeObserver
 * are mirrored into both material tables.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using GalviDex.Base;
using GalviDex.Base.UI.Controls;
using GalviDex.Base.UI.Search;
using GalviDex.Base.UI.Properties;
using GalviDex.Platform;
using GalviDex.Platform.Search;
using GalviDex.Platform.WTEntities;
using GalviDex.Shared.UIConstants;

namespace GalviDex.Platform
{
    /// <summary>
    /// Single-window form: callers reach it only through GetInstance, since both constructors are
    /// private.
    /// </summary>
    [WTLanguageInfo("WTT")]
    [SkinInfo(SkinIds.Tooling)]
    public class MaterialForm : WTChildForm
    {
        #region static members

        // Logging
        private static readonly Logger log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// An instance of MaterialForm (for use as a singleton)
        /// </summary>
        private static MaterialForm instance;

        /// <summary>
        /// Obtain instance of the <c>MaterialForm</c>, new instance may be created
        /// </summary>
        /// <returns>The instance of <c>MaterialForm</c></returns>
        public static MaterialForm GetInstance(MaterialFormPreviewMode previewMode = MaterialFormPreviewMode.SelectOnly) 
        {
            // A form is reused until it is disposed or FormClosed clears the field. previewMode
            // only takes effect when a new form is built, because PreviewFormMode is readonly and
            // set only in the constructor; a reused form keeps its earlier mode.
            if (instance == null || instance.IsDisposed)
            {
                log.Debug("MaterialForm instance requested, new instance is being invoked");
                instance = new MaterialForm(previewMode);
            }
            else
                log.Debug("MaterialForm instance requested, using old instance");

            // Runs on every call, for new and reused forms alike, so handlers attached by an
            // earlier caller never receive this caller's result.
            return instance.RemoveSubscribers();
        }

        /// <summary>
        /// Setting the events to null from inside the class removes every subscriber at once.
        /// CustomCriteriaRestored goes back to false, so filter text is not saved again until
        /// RestoreCustomCriteria runs on the next activation. Returns this so GetInstance can
        /// return it directly.
        /// </summary>
        private MaterialForm RemoveSubscribers()
        {
            DataCommitted = null;
            Cancelled = null;
            CustomCriteriaRestored = false;

            return this;
        }

        #endregion static members

        #region Private members

        /// <summary>
        /// Default values for custom fields
        /// </summary>
        private readonly string[] customFieldsDefaults = { "StNr", "User", "AFNOR" };

        /// <summary>
        /// Array of configured custom field names
        /// </summary>
        private readonly string [] customFields = new string[3];

        /// <summary>
        /// Is form loading? For use in event handlers
        /// </summary>
        private bool IsLoading = true;

        #endregion private members

        #region Public members

        /// <summary>
        /// The material number for the active DataGridView
        /// </summary>
        private int? ActiveMaterialNr =>
            tabMatClass.SelectedTab != tabMaterialsPage ?
            (int?)dgvMCMaterials.MatNr :
            (int?)dgvMaterials.MatNr;

        /// <summary>
        /// The material class number for the active DataGridView
        /// </summary>
        private int? ActiveMatClassNr =>
            tabMatClass.SelectedTab != tabMaterialsPage ?
            (int?)dgv_MatClasses.MatClassNr :
            (int?)dgvMaterials.MatClassNr;

        #endregion public members


        #region Constructors

        /// <summary>
        /// Default constructor, needed by Visual Studio Designer
        /// </summary>
        private MaterialForm()
        {           
            // Runs before the preview-mode constructor body, so PreviewFormMode still holds its
            // default here; it is read later, in the page initializers that run on activation.
            Initialize();
        }

        /// <summary>
        /// Shared settings object that stores the last tab and the filter texts across instances of
        /// the form.
        /// </summary>
        private readonly AppUserSelections AppUserSelections = AppUserSelections.GetInstance();
        /// <summary>
        /// Constructor for the <c>MaterialForm</c>
        /// </summary>
        /// <param name="previewMode">Whether the form should be used for search only or both search and preview</param>
        private MaterialForm(MaterialFormPreviewMode previewMode) : this()
        {
            PreviewFormMode = previewMode;
            // Only Material changes reach this form; the id is converted to int before the table
            // lookups. The handler is kept so that closing the form takes it off the shared observer.
            EntityChangeObserver.DataChanged += materialChangedHandler = (context, sender, id, mode, state) =>
            {
                if (context == EntityContext.Material)
                    MaterialForm_MaterialChanged(sender, Convert.ToInt32(id), mode, state);
            };
        }
        /// <summary>
        /// Held so the same delegate can be removed in FormClosed and again in Dispose; without it,
        /// the shared observer would keep calling into a closed form.
        /// </summary>
        private readonly EntityChangeObserver.WTChangeHandler materialChangedHandler;
        /// <summary>
        /// Decides whether the Preview buttons are shown and which button layout the placement
        /// methods use.
        /// </summary>
        private readonly MaterialFormPreviewMode PreviewFormMode;

        /// <summary>
        /// Initializes the <c>MaterialForm</c> instance
        /// </summary>
        private void Initialize()
        {
            // Creates every control and designer event hookup, so it has to come before any
            // control is touched below.
            InitializeComponent();

            // Initialize the default filter set
            dgvMaterials.DVCriteriaSet = new DGVSelectionCriteriaSet();

            // The designer leaves SelPropertyName null on the three boxes, so the names are
            // assigned here.
            customCriteria0.SelPropertyName = "SelcustomCriteria0";
            customCriteria1.SelPropertyName = "SelcustomCriteria1";
            customCriteria2.SelPropertyName = "SelcustomCriteria2";
            // Falls back to the current Text when no caption is found for the form name.
            Text = WTLang.GetCaptionSafe(null, this.Name, this.Name, this.Text);
            
            // Must come before column setup and SetDgvMaterialsCriteria, since both read
            // customFields.
            GetCustomFields();
            dgv_MatGroups1.InitializeColumns();
            dgv_MatGroups2.InitializeColumns();
            dgv_MatClasses.InitializeColumns();
            dgvMCMaterials.InitializeColumns(customFields);            
            dgvMaterials.InitializeColumns(customFields);

            SetDgvMaterialsCriteria();
            
            // Activated fires each time the form gains focus, including after it was hidden and
            // shown again, so InitializeFormContent runs on every activation and not only once.
            this.Activated += MaterialForm_Activated;

            dgvMaterials.CounterChanged += dgvMaterials_CounterChanged;
            // The Cancel buttons are wired here rather than in the designer. Both close the form,
            // not just hide it, which also clears the singleton.
            btnCancelClass.Click += (_, __) => { CancelAndClose();  };
            btnCancelMaterial.Click += (_, __) => { CancelAndClose(); };

            // Loads each grid's data through WTDP once its columns exist. The class-materials grid
            // is not loaded here; it is filled through its ParentNr when a class is chosen.
            dgv_MatClasses.LoadData(WTDP);
            dgv_MatGroups2.LoadData(WTDP);
            dgv_MatGroups1.LoadData(WTDP);
            dgvMaterials.LoadData(WTDP);
        }


        #endregion Constructors

        private void dgvMaterials_CounterChanged(object sender, EventArgs e)
        {
            // Shows the row count of the search grid each time the grid reports a new count.
            lblCounter.Text = dgvMaterials.Counter.ToString();
        }


        private void MaterialForm_Activated(object sender, EventArgs e)
        {
            
            InitializeFormContent();
        }

        protected override void Translate()
        {
            Translator.Translate(this, true, false);
        }

        #region Form load & initialization

        private void MaterialForm_Load(object sender, EventArgs e)
        {
            log.Info("Loading Material form");
            try
            {
                // The starting tab comes from the stored mode. The Selected handler is attached
                // only afterwards, so this first selection is not written back.
                tabMatClass.SelectedTab = AppUserSelections.SelMatFormMode == SelectMaterialFormMode.SelectMaterial ? tabMaterialsPage : tabClassificationPage;

                // Attach the tab control selection change handler after initial selection has been set
                tabMatClass.Selected += tabMatClass_Selected;
            }
            catch (Exception ex)
            {
                log.Error($"An error has occured while loading {nameof(MaterialForm)}", ex);
                // The error is logged and rethrown unchanged.
                throw;
            }
            log.Info("Loading Material form finished");
        }

        private void tabMatClass_Selected(object sender, TabControlEventArgs e)
        {
            // Persists the tab on every switch. InitializeFormContent also switches tabs in code
            // and fires this handler, but it always ends on the tab it started from, so the stored
            // mode ends up unchanged.
            AppUserSelections.SelMatFormMode = e.TabPage == tabMaterialsPage ? SelectMaterialFormMode.SelectMaterial : SelectMaterialFormMode.SelectClassification;
        }

        /// <summary>
        /// Performs the form initialization (re-initialization) provided that there is DMC value set
        /// </summary>
        private void InitializeFormContent()
        {
            // While IsLoading is true the selection handlers do not cascade. The page initializers
            // pass forceChange instead, so only their own steps propagate.
            IsLoading = true;

            try
            {
                // Both pages are rebuilt, with the page that was showing done last, so it stays
                // selected and gets focus.
                if (tabMatClass.SelectedTab == tabMaterialsPage)
                {
                    tabMatClass.SelectedTab = tabClassificationPage;
                    InitializeMatClassPage();

                    tabMatClass.SelectedTab = tabMaterialsPage;
                    InitializeMaterialPage();

                    dgvMaterials.Focus();
                }
                else
                {
                    tabMatClass.SelectedTab = tabMaterialsPage;
                    InitializeMaterialPage();

                    tabMatClass.SelectedTab = tabClassificationPage;
                    InitializeMatClassPage();

                    dgv_MatClasses.Focus();                    
                }
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                // Cleared even when initialization throws, so later user clicks still cascade.
                IsLoading = false;
            }

            // Called directly so both print buttons match the rows present after initialization.
            dgvMCMaterials_SelectionChanged(null, EventArgs.Empty);
            dgvMaterials_SelectionChanged(null, EventArgs.Empty);
        }

        #region Initialize Materials page

        private void InitializeMaterialPage()
        {
            // Preview is offered only in SelectAndPreview mode. The layout is then rebuilt around
            // the visible buttons.
            btnEditMaterial.Visible = PreviewFormMode == MaterialFormPreviewMode.SelectAndPreview;
            SetMaterialButtonPlacement();

            // Restores the stored filter texts, which also re-enables saving them.
            RestoreCustomCriteria();
            // Moves the search grid to the material that is currently selected in the application.
            dgvMaterials.SelectedValue = SelectedEntity<Material>.KeyValue;
        }

        #endregion

        #region Material Class page

        /// <summary>
        /// Three-position code of the active class. Position 0 picks the group 1 row, position 1
        /// the group 2 row and position 2 the class row; it is "" when no class is selected.
        /// </summary>
        private string CurrentDMC;
        
        private void InitializeMatClassPage()
        {
            // With no selected material the class number is 0, and GetDMC is still queried with
            // it.
            CurrentDMC = GetDMC(SelectedEntity<Material>.Instance?.MatClassNr ?? 0);
            
            {                
                // Each level is positioned by one character and then forced down to the next level
                // even though IsLoading is true. For a code "ABC", group 1 is set by "A", group 2
                // is filtered by that group and set by "B", and the classes are filtered and set
                // by "C".
                dgv_MatGroups1.SetCurrentByPos(CurrentDMC[0].ToString());
                this.PromoteMatGroupsChange(dgv_MatGroups1, dgv_MatGroups2, dgv_MatGroups1.Nr, true);

                dgv_MatGroups2.SetCurrentByPos(CurrentDMC[1].ToString());
                this.PromoteMatGroupsChange(dgv_MatGroups2, dgv_MatClasses, dgv_MatGroups2.Nr, true);

                dgv_MatClasses.SetCurrentByPos(CurrentDMC[2].ToString());
                // Forced as well, so the labels and the class-materials grid follow the class that
                // was just positioned.
                PromoteMatClassesChange(true);
            }

            btnEditMatClass.Visible = PreviewFormMode == MaterialFormPreviewMode.SelectAndPreview;
            SetMatClassButtonPlacement();
            // Selects the current material in the class-materials grid, if it belongs to the
            // displayed class.
            dgvMCMaterials.SelectedValue = SelectedEntity<Material>.KeyValue;
        }

        

        private string GetDMC(long matClassNr)
        {
            // InitializeMatClassPage reads characters 0 to 2 of the result, so the value returned
            // must have at least three characters; the "111" passed as the second argument has
            // three.
            return WTDP.GetScalar<string>($"SELECT DMC FROM MatClasses WHERE Nr = {matClassNr};", "111");
        }
        #endregion Material Class page

        #endregion

        #region Custom criteria

        private void RestoreCustomCriteria()
        {
            // Stored filters 1 to 3 map to boxes 0 to 2 in order.
            customCriteria0.Text = AppUserSelections.SelMatFormFilter1;
            customCriteria1.Text = AppUserSelections.SelMatFormFilter2;
            customCriteria2.Text = AppUserSelections.SelMatFormFilter3;
            chkMineOnly.Checked = AppUserSelections.SelMatFormMyMatOnly;

            CustomCriteriaRestored = true;

            log.Debug("Restored custom criteria: '{0}', '{1}', '{2}', {3}", customCriteria0.Text, customCriteria1.Text, customCriteria2.Text, chkMineOnly.Checked);
        }

        private void SaveCustomCiteria()
        {
            // Does nothing until RestoreCustomCriteria has run, so filter changes raised while the
            // boxes still hold their initial or partly restored text do not overwrite the stored
            // filters.
            if (!CustomCriteriaRestored) return;

            log.Debug("Saving custom criteria: '{0}', '{1}', '{2}', {3}", customCriteria0.Text, customCriteria1.Text, customCriteria2.Text, chkMineOnly.Checked);

            AppUserSelections.SelMatFormFilter1 = customCriteria0.Text;
            AppUserSelections.SelMatFormFilter2 = customCriteria1.Text;
            AppUserSelections.SelMatFormFilter3 = customCriteria2.Text;
            AppUserSelections.SelMatFormMyMatOnly = chkMineOnly.Checked;
        }

        private void GetCustomFields()
        {
            log.Info("Getting custom fields for the Material form");
            try
            {
                // Each field is read from the settings on its own. An exception leaves the earlier
                // fields filled and the later ones null.
                customFields[0] = AppSettings.GetInstance(null).MaterialField1;
                customFields[1] = AppSettings.GetInstance(null).MaterialField2;
                customFields[2] = AppSettings.GetInstance(null).MaterialField3;
            }
            catch (Exception ex)
            {
                log.Error("An error has occured while getting custom fields for the Material form, using the default values", ex);
            }

            finally
            {
                // Only the first field is checked. If it is empty, all three defaults overwrite
                // the array, including a configured second or third field. If the first is set but
                // the second is null, the null is kept.
                if (customFields[0] == null || customFields[0].Length == 0)
                    customFieldsDefaults.CopyTo(customFields, 0);
            }

            log.Info(string.Format("The following custom fields are configured: {0}, {1}, {2}", customFields[0], customFields[1], customFields[2]));
        }

        #endregion Custom criteria

        #region Handle DMC selection

        /// <summary>
        /// Set by RestoreCustomCriteria and cleared by RemoveSubscribers; SaveCustomCiteria checks
        /// it.
        /// </summary>
        private bool CustomCriteriaRestored;

        #region DGV events handlers

        private void dgv_MatGroups1_SelectionChanged(object sender, EventArgs e)
        {
            PromoteMatGroupsChange(dgv_MatGroups1, dgv_MatGroups2, dgv_MatGroups1.Nr);
        }

        private void dgv_MatGroups2_SelectionChanged(object sender, EventArgs e)
        {
            PromoteMatGroupsChange(dgv_MatGroups2, dgv_MatClasses, dgv_MatGroups2.Nr);
        }

        /// <summary>
        /// Filters the next level by the master's number, or clears the filter with null when the
        /// master has no selected row. User changes cascade group 1 to group 2 to classes, but only
        /// when not loading, unless forced.
        /// </summary>
        private void PromoteMatGroupsChange(MatGroupsBaseDGV master, MatGroupsBaseDGV slave, int parentNr, bool forceChange = false)
        {
            if (forceChange || !IsLoading)
                slave.ParentNr = !master.IsItemSelected ? null : (int?) parentNr;
        }

        private void dgv_MatClasses_SelectionChanged(object sender, EventArgs e)
        {
            PromoteMatClassesChange();
        }

        /// <summary>
        /// With a class selected, the code labels are shown and its materials are loaded. Without
        /// one, the material grid is cleared and CurrentDMC is emptied. The print button state is
        /// refreshed in both cases.
        /// </summary>
        private void PromoteMatClassesChange(bool forceChange = false)
        {
            if (forceChange || !IsLoading)
            {
                if (dgv_MatClasses.IsItemSelected)
                {
                    SetMaterialLabels(dgv_MatClasses.CurrentRow);
                    dgvMCMaterials.ParentNr = dgv_MatClasses.MatClassNr;
                }
                else
                {
                    dgvMCMaterials.ParentNr = null;
                    CurrentDMC = "";
                }

                // raise the event manually 
                dgvMCMaterials_SelectionChanged(dgv_MatClasses, EventArgs.Empty);
            }
        }

        private void SetMaterialLabels(DataGridViewRow dr)
        {
            // The direct casts require string values in the DMC, Description and Quality cells.
            // The code is kept in CurrentDMC as well as shown.
            CurrentDMC = lblDMC.Text = (string)dr.Cells["DMC"].Value;
            lblDescription.Text = (string)dr.Cells["Description"].Value;
            lblQuality.Text = (string)dr.Cells["Quality"].Value;
        }


        #endregion DGV events handlers

        #endregion Handle DMC selection

        #region dgvMaterials criteria

        /// <summary>
        /// Set selection criteria for <c>dgvMaterials</c>
        /// Applies to Material search page only
        /// </summary>
        private void SetDgvMaterialsCriteria()
        {
            // The guard keeps the criteria and the FilterChanged subscription from being added
            // twice if this runs on a set that already has criteria.
            if (dgvMaterials.DVCriteriaSet.IsEmpty)
            {
                // Add custom search criteria
                customCriteria0.Criterion = dgvMaterials.DVCriteriaSet.AddCriterion(new StringTextCriterion(customFields[0]));
                customCriteria1.Criterion = dgvMaterials.DVCriteriaSet.AddCriterion(new StringTextCriterion(customFields[1]));
                customCriteria2.Criterion = dgvMaterials.DVCriteriaSet.AddCriterion(new StringTextCriterion(customFields[2]));

                // Filters on the "User" column when the box is checked.
                chkMineOnly.Criterion = dgvMaterials.DVCriteriaSet.AddCriterion(new MineOnlyCriterion("User"));

                // On selection criteria changed
                dgvMaterials.DVCriteriaSet.FilterChanged += DVCriteriaSet_FilterChanged;
            }
        }

        /// <summary>
        /// On custom criteria changes, save new custom criteria
        /// </summary>
        private void DVCriteriaSet_FilterChanged(object sender, EventArgs e)
        {
            // Any filter change is persisted, subject to the restore guard.
            SaveCustomCiteria();
        }


        #endregion dgvMaterials criteria

        #region Maintain DataTable integrity

        /// <summary>
        /// Added rows are inserted and Deleted rows removed; any other state is treated as an
        /// update. The sender is cast with as, so a sender that is not a Material reaches the add
        /// or update as null.
        /// </summary>
        private void MaterialForm_MaterialChanged(object sender, int id, UpdateMode updateMode, EntityState entityState)
        {
            // new data has been committed add it to the DT
            if (entityState is EntityState.Added)
                AddMaterial(id, sender as Material);
            else if (entityState is EntityState.Deleted)
                DeleteMaterial(id);
            else
                UpdateMaterial(id, sender as Material);

        }

        private void UpdateMaterial(int matNr, WTEntity entity)
        {
            // Both grids are updated because the same material can be listed in the search grid
            // and in the class grid.
            UpdateDataRow(matNr, dgvMCMaterials, entity);
            UpdateDataRow(matNr, dgvMaterials, entity);            
        }

        private void DeleteMaterial(int matNr)
        {
            DeleteDataRow(matNr, dgvMCMaterials);
            DeleteDataRow(matNr, dgvMaterials);
        }

        private void AddMaterial(int matNr, Material newMaterial)
        {
            AddDataRow(matNr, dgvMCMaterials, newMaterial);
            AddDataRow(matNr, dgvMaterials, newMaterial);
        }

        private static void UpdateDataRow(int matNr, WTDVDataGridView dgv, WTEntity entity)
        {
            // Find looks up the table's primary key. A material not loaded in this grid is
            // skipped.
            DataRow dr = dgv.DT.Rows.Find(matNr);

            if (dr != null)
                UpdateDataRowFromSource(entity, dr);
        }

        private static void UpdateDataItemFromSource(WTEntity srcEntity, DataRow destDR, string propertyName, string colName)
        {
            try
            {
                // A member missing from the entity throws WTItemNotFoundException, which is
                // swallowed, so that column keeps its current value.
                destDR[colName] = srcEntity.GetFieldOrPropertyValueByName(propertyName);
            }
            catch (WTItemNotFoundException)
            {
            }
        }


        private static void UpdateDataRowFromSource(WTEntity srcEntity, DataRow destDR)
        {
            // Every column is copied from the entity member with the same name.
            foreach (DataColumn dc in destDR.Table.Columns)
                UpdateDataItemFromSource(srcEntity, destDR, dc.ColumnName, dc.ColumnName);

            UpdateDataItemFromSource(srcEntity, destDR, "Description", "Description");
            UpdateDataItemFromSource(srcEntity, destDR, "Quality", "Quality");
        }

        private static void DeleteDataRow(int matNr, WTDVDataGridView dgv)
        {
            // A row that is not present is skipped, but the grid is still refreshed.
            dgv.DT.Rows.Find(matNr)?.Delete();
            dgv.Refresh();
        }

        private static DataRow AddDataRow(int matNr, WTDVDataGridView dgv, WTEntity entity)
        {
            DataTable dt = dgv.DT;
            DataRow dr = dt.NewRow();
            // The key is set first so the row has its number even if the entity has no Nr member.
            dr["Nr"] = matNr;

            UpdateDataRowFromSource(entity, dr);
            // If Nr is the table's primary key and the material is already listed, Add throws for
            // the duplicate key.
            dt.Rows.Add(dr);
            dgv.Refresh();

            return dr;
        }
        #endregion Maintain DataTable integrity

        #region Events handling

        /// <summary>
        /// Preview sends only the material number and keeps the form open; hideForm is false.
        /// </summary>
        private void btnEditMaterial_Click(object sender, EventArgs e)
        {
            if (dgvMaterials.IsItemSelected)
                ReturnResultToTheCaller(dgvMaterials.MatNr, null, false);
        }

        private void btnEditMatClass_Click(object sender, EventArgs e)
        {
            if (dgvMCMaterials.IsItemSelected)
                ReturnResultToTheCaller(dgvMCMaterials.MatNr, null, false);
        }

        private void btnSelectMaterial_Click(object sender, EventArgs e)
        {
            if (dgvMaterials.IsItemSelected)
                ReturnResultToTheCaller(dgvMaterials.MatNr, dgvMaterials.MatClassNr, true);
        }

        private void btnSelectMatClass_Click(object sender, EventArgs e)
        {
            // A class is required. The material is optional: with no material row selected, only
            // the class number is returned.
            if (dgv_MatClasses.IsItemSelected)
                ReturnResultToTheCaller(dgvMCMaterials.IsItemSelected ? dgvMCMaterials.MatNr : null, dgv_MatClasses.MatClassNr, true);
        }

        /// <summary>
        /// Cancel the selection and close the form
        /// </summary>
        private void CancelAndClose()
        {
            // Both numbers are null, so Cancelled is raised and the form is hidden before it is
            // closed.
            ReturnResultToTheCaller(null, null, true);
            Close();
        }

        /// <summary>
        /// Return the user's selection to the caller
        /// </summary>
        /// <param name="matNr"></param>
        /// <param name="matClassNr"></param>
        private void ReturnResultToTheCaller(int? matNr, int? matClassNr, bool hideForm)
        {
            // The selection is stored first, so handlers of the events below already see the new
            // SelectedEntity values.
            SaveAppUserSelections();

            MaterialFormResult result = new MaterialFormResult(matNr, matClassNr, hideForm);

            // Clear selection when Cancel (NOT committing) the data has been selected =>
            // OnDataCommitted is not fired but OnCanceled is
            if (!matNr.HasValue && !matClassNr.HasValue)
                OnCancelled();
            else
                OnDataCommitted(result);

            // Select and Cancel hide the form; Preview leaves it open.
            if (hideForm)
                Hide();
        }

        private void SaveAppUserSelections()
        {
            // Values come from whichever tab is showing. A missing value leaves the stored
            // selection unchanged.
            if (ActiveMaterialNr.HasValue)
                SelectedEntity<Material>.KeyValue = (int)ActiveMaterialNr;

            if (ActiveMatClassNr.HasValue)
                SelectedEntity<MatClass>.KeyValue  = (int)ActiveMatClassNr;

        }

        private void dgvMaterials_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter in the search grid acts like the Select button.
            if (e.KeyChar == '\r')
                btnSelectMaterial_Click(btnSelectMaterial, null);
        }

        private void MatClasses_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
                btnSelectMatClass_Click(dgv_MatClasses, null);
        }

        private void dgvMaterials_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex < 0)
                return;

            // Making the clicked cell current moves MatNr to that row before the select runs.
            // Header clicks, with index -1, are ignored.
            dgvMaterials.CurrentCell = dgvMaterials.Rows[e.RowIndex].Cells[e.ColumnIndex];
            btnSelectMaterial_Click(sender, null);
        }

        private void MatClasses_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // Same as the Select button of the class page, after moving to the clicked row.
            dgv_MatClasses.CurrentCell = dgv_MatClasses.Rows[e.RowIndex].Cells[e.ColumnIndex];
            btnSelectMatClass_Click(sender, null);
        }        

        private void MaterialForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            log.Debug("{0} is closed", this.GetType().Name);
            // Clearing the singleton makes the next GetInstance build a fresh form.
            instance = null;
            EntityChangeObserver.DataChanged -= materialChangedHandler;
        }

        /// <summary>
        /// Force a filtering after clicking on the column header
        /// </summary>
        private void dgvMaterials_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Reapplies the filter after a header click and moves to the first visible cell, which
            // may change the selected material.
            dgvMaterials.Filter();
            dgvMaterials.CurrentCell = dgvMaterials.GetFirstVisibleCell();
        }

        private void dgvMCMaterials_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex < 0)
                return;

            dgvMCMaterials.CurrentCell = dgvMCMaterials.Rows[e.RowIndex].Cells[e.ColumnIndex];
            // A double click on a class material returns that material together with its class.
            btnSelectMatClass_Click(sender, e);
        }

        private void btnPrintMaterials_Click(object sender, EventArgs e)
        {
            // Both print buttons use the same report path and print the rows currently bound to
            // their grid.
            WTPrint.Print(WTDP, dgvMaterials.DataSourceAsIEnumerable, "8-Admin\\Materials");
        }

        private void btnPrintMCMaterials_Click(object sender, EventArgs e)
        {
            WTPrint.Print(WTDP, dgvMCMaterials.DataSourceAsIEnumerable, "8-Admin\\Materials");
        }


        private void dgvMaterials_SelectionChanged(object sender, EventArgs e)
        {
            // Printing is allowed only while the grid shows at least one visible cell.
            btnPrintMaterials.Enabled = dgvMaterials.GetFirstVisibleCell() != null;
        }

        private void dgvMCMaterials_SelectionChanged(object sender, EventArgs e)
        {
            btnPrintMCMaterials.Enabled = dgvMCMaterials.GetFirstVisibleCell() != null;
        }

        /// <summary>
        /// Grid of the tab that is showing: the class-materials grid on the classification page,
        /// otherwise the search grid.
        /// </summary>
        private MCMaterialsDGV currentDgv => tabMatClass.SelectedTab != tabMaterialsPage ? dgvMCMaterials : dgvMaterials;

        public void ShowNextSearchEntry()
        {
            try
            {
                // Steps to the next visible row. Errors, such as when no row is selected, are
                // logged at debug level and swallowed. With no next row the result is -1, which
                // GetSearchEntry ignores.
                int nextRowNr = currentDgv.Rows.GetNextRow(currentDgv.SelectedRows[0].Index, DataGridViewElementStates.Visible);
                GetSearchEntry(currentDgv, nextRowNr);
            }
            catch (Exception ex)
            {
                log.Debug("Exception when selecting the next entry: " + ex.Message);
            }
        }

        public void ShowPrevSearchEntry()
        {
            try
            {
                // Same as ShowNextSearchEntry, stepping backwards.
                int prevRowNr = currentDgv.Rows.GetPreviousRow(currentDgv.SelectedRows[0].Index, DataGridViewElementStates.Visible);
                GetSearchEntry(currentDgv, prevRowNr);
            }
            catch (Exception ex)
            {
                log.Debug("Exception when selecting the previous entry: " + ex.Message);
            }
        }
        
        private void GetSearchEntry(WTDataGridView dgv, int rowNr)
        {
            if (rowNr > -1)
            {
                // The old row is deselected before the new one is selected, so only one row stays
                // selected.
                dgv.SelectedRows[0].Selected = false;
                dgv.Rows[rowNr].Selected = true;
                dgv.CurrentCell = dgv.Rows[rowNr].Cells[dgv.FirstVisibleColIndex];

                // The new material is sent to the caller at once, with the form kept open.
                if (dgv.IsItemSelected)
                    updateEditMaterialForm();
            }
        }
        private void updateEditMaterialForm()
        {
            // No class number is sent. When no material is active either, both numbers are null
            // and Cancelled is raised instead.
            ReturnResultToTheCaller(ActiveMaterialNr, null, false);
        }
        #endregion Events handling

        #region EventHandlers

        /// <summary>
        ///  Notify that changes to the data has been commited
        /// </summary>
        public event EventHandler<MaterialFormResult> DataCommitted;   // event

        protected void OnDataCommitted(MaterialFormResult e)
        {
            // The handler is copied to a local before the null check and invoke.
            EventHandler<MaterialFormResult> handler = DataCommitted;

            handler?.Invoke(this, e);
        }

        /// <summary>
        /// Notify the caller that no selection has been made
        /// </summary>
        public event EventHandler Cancelled;   // event

        protected void OnCancelled()
        {
            EventHandler handler = Cancelled;

            // Handlers receive null as EventArgs, not EventArgs.Empty.
            handler?.Invoke(this, null);
        }

        #endregion EventHandlers

        #region Control placement

        /// <summary>
        /// Set the buttons adjustments - need for different button text sizes
        /// </summary>
        private void SetMaterialButtonPlacement()
        {
            // Buttons are laid out from right to left with 6-pixel gaps. With the grid's right
            // edge at 667 and 75-pixel buttons, Preview sits at 592, Cancel at 511 and Select at
            // 430, matching the designer positions.
            btnEditMaterial.Left = dgvMaterials.Right - btnEditMaterial.Width;
            btnCancelMaterial.Left = btnEditMaterial.Left - btnCancelMaterial.Width - 6;
            btnSelectMaterial.Left = btnCancelMaterial.Left - btnSelectMaterial.Width - 6;

            // In preview mode the layout above is kept.
            if (PreviewFormMode == MaterialFormPreviewMode.SelectAndPreview)
            {
                btnCancelMaterial.Left = btnEditMaterial.Left - btnCancelMaterial.Width - 6;
                btnSelectMaterial.Left = btnCancelMaterial.Left - btnSelectMaterial.Width - 6;
                return;
            }

            // Without Preview, Select moves to 592 - 75 - 6 = 511 and Cancel takes the hidden
            // Preview slot at 592.
            btnSelectMaterial.Left = (btnEditMaterial.Left - btnSelectMaterial.Width - 6);
            btnCancelMaterial.Left = btnEditMaterial.Location.X;
        }

        private void SetMatClassButtonPlacement()
        {
            // Same layout, measured from the class-materials grid, whose right edge is also 667.
            btnEditMatClass.Left = dgvMCMaterials.Right - btnEditMatClass.Width;
            btnCancelClass.Left = btnEditMatClass.Left - btnCancelClass.Width - 6;
            btnSelectMatClass.Left = btnCancelClass.Left - btnSelectMatClass.Width - 6;

            if (PreviewFormMode == MaterialFormPreviewMode.SelectAndPreview)
            {
                btnCancelClass.Left = btnEditMatClass.Left - btnCancelClass.Width - 6;
                btnSelectMatClass.Left = btnCancelClass.Left - btnSelectMatClass.Width - 6;
                return;
            }

            btnSelectMatClass.Left = (btnEditMatClass.Left - btnSelectMatClass.Width - 6);
            btnCancelClass.Left = btnEditMatClass.Location.X;
        }

        private void dgvMaterials_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
        }
        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Container for designer components, disposed in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.TabControl tabMatClass;
        private System.Windows.Forms.TabPage tabMaterialsPage;
        private System.Windows.Forms.TabPage tabClassificationPage;
        private MCMaterialsDGV dgvMCMaterials;
        private MatClassesDGV dgv_MatClasses;
        private MatGroups2DGV dgv_MatGroups2;
        private GalviDex.Base.UI.Controls.WTButton btnSelectMatClass;
        private GalviDex.Base.UI.Controls.WTButton btnCancelClass;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private MatGroupsDGV dgv_MatGroups1;
        private System.Windows.Forms.TextBox lblQuality;
        private System.Windows.Forms.TextBox lblDescription;
        private System.Windows.Forms.TextBox lblDMC;
        private System.Windows.Forms.Label label1;
        private GalviDex.Base.UI.Search.CriterionCheckBox chkMineOnly;
        private GalviDex.Base.UI.Search.CriterionTextBox customCriteria2;
        private GalviDex.Base.UI.Search.CriterionTextBox customCriteria1;
        private GalviDex.Base.UI.Search.CriterionTextBox customCriteria0;
        private MaterialsDGV dgvMaterials;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private GalviDex.Base.UI.Controls.WTButton btnCancelMaterial;
        private GalviDex.Base.UI.Controls.WTButton btnSelectMaterial;
        private GalviDex.Base.UI.Controls.WTButton btnEditMaterial;
        private GalviDex.Base.UI.Controls.WTButton btnEditMatClass;
        private System.Windows.Forms.Label lblCounter;
        /// <summary>
        /// The two print buttons are public, unlike the other controls.
        /// </summary>
        public GalviDex.Base.UI.Controls.WTButton btnPrintMaterials;
        public GalviDex.Base.UI.Controls.WTButton btnPrintMCMaterials;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Releases designer components only on an explicit dispose.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // A form closed before it was shown is disposed without FormClosed.
            EntityChangeObserver.DataChanged -= materialChangedHandler;
            // The base form disposes its own resources last.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the two tab pages and their grids, buttons, criteria boxes and labels, and hooks
        /// the grid, button, FormClosed and Load events. Escape triggers the Cancel button of the
        /// search page.
        /// </summary>
        private void InitializeComponent()
        {
            GalviDex.Base.UI.Controls.WTDataGridViewEvenRowsCellStyle wtDataGridViewEvenRowsCellStyle1 = new GalviDex.Base.UI.Controls.WTDataGridViewEvenRowsCellStyle();
            GalviDex.Base.UI.Controls.WTDataGridViewCellStyle wtDataGridViewCellStyle1 = new GalviDex.Base.UI.Controls.WTDataGridViewCellStyle();
            GalviDex.Base.UI.Controls.WTDataGridViewCellStyle wtDataGridViewCellStyle2 = new GalviDex.Base.UI.Controls.WTDataGridViewCellStyle();
            GalviDex.Base.UI.Controls.WTDataGridViewEvenRowsCellStyle wtDataGridViewEvenRowsCellStyle2 = new GalviDex.Base.UI.Controls.WTDataGridViewEvenRowsCellStyle();
            GalviDex.Base.UI.Controls.WTDataGridViewCellStyle wtDataGridViewCellStyle3 = new GalviDex.Base.UI.Controls.WTDataGridViewCellStyle();
            GalviDex.Base.UI.Controls.WTDataGridViewCellStyle wtDataGridViewCellStyle4 = new GalviDex.Base.UI.Controls.WTDataGridViewCellStyle();
            GalviDex.Base.UI.Controls.WTDataGridViewEvenRowsCellStyle wtDataGridViewEvenRowsCellStyle3 = new GalviDex.Base.UI.Controls.WTDataGridViewEvenRowsCellStyle();
            GalviDex.Base.UI.Controls.WTDataGridViewCellStyle wtDataGridViewCellStyle5 = new GalviDex.Base.UI.Controls.WTDataGridViewCellStyle();
            GalviDex.Base.UI.Controls.WTDataGridViewCellStyle wtDataGridViewCellStyle6 = new GalviDex.Base.UI.Controls.WTDataGridViewCellStyle();
            GalviDex.Base.UI.Controls.WTDataGridViewEvenRowsCellStyle wtDataGridViewEvenRowsCellStyle4 = new GalviDex.Base.UI.Controls.WTDataGridViewEvenRowsCellStyle();
            GalviDex.Base.UI.Controls.WTDataGridViewCellStyle wtDataGridViewCellStyle7 = new GalviDex.Base.UI.Controls.WTDataGridViewCellStyle();
            GalviDex.Base.UI.Controls.WTDataGridViewCellStyle wtDataGridViewCellStyle8 = new GalviDex.Base.UI.Controls.WTDataGridViewCellStyle();
            GalviDex.Base.UI.Controls.WTDataGridViewEvenRowsCellStyle wtDataGridViewEvenRowsCellStyle5 = new GalviDex.Base.UI.Controls.WTDataGridViewEvenRowsCellStyle();
            GalviDex.Base.UI.Controls.WTDataGridViewCellStyle wtDataGridViewCellStyle9 = new GalviDex.Base.UI.Controls.WTDataGridViewCellStyle();
            GalviDex.Base.UI.Controls.WTDataGridViewCellStyle wtDataGridViewCellStyle10 = new GalviDex.Base.UI.Controls.WTDataGridViewCellStyle();
            this.dgvMaterials = new MaterialsDGV();
            this.dgv_MatClasses = new MatClassesDGV();
            this.dgv_MatGroups1 = new MatGroupsDGV();
            this.dgv_MatGroups2 = new MatGroups2DGV();
            this.dgvMCMaterials = new MCMaterialsDGV();
            this.tabMatClass = new System.Windows.Forms.TabControl();
            this.tabMaterialsPage = new System.Windows.Forms.TabPage();
            this.btnPrintMaterials = new GalviDex.Base.UI.Controls.WTButton();
            this.btnEditMaterial = new GalviDex.Base.UI.Controls.WTButton();
            this.btnCancelMaterial = new GalviDex.Base.UI.Controls.WTButton();
            this.btnSelectMaterial = new GalviDex.Base.UI.Controls.WTButton();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.lblCounter = new System.Windows.Forms.Label();
            this.customCriteria2 = new GalviDex.Base.UI.Search.CriterionTextBox();
            this.customCriteria1 = new GalviDex.Base.UI.Search.CriterionTextBox();
            this.customCriteria0 = new GalviDex.Base.UI.Search.CriterionTextBox();
            this.chkMineOnly = new GalviDex.Base.UI.Search.CriterionCheckBox();
            this.tabClassificationPage = new System.Windows.Forms.TabPage();
            this.btnPrintMCMaterials = new GalviDex.Base.UI.Controls.WTButton();
            this.btnEditMatClass = new GalviDex.Base.UI.Controls.WTButton();
            this.lblQuality = new System.Windows.Forms.TextBox();
            this.lblDescription = new System.Windows.Forms.TextBox();
            this.lblDMC = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.btnCancelClass = new GalviDex.Base.UI.Controls.WTButton();
            this.btnSelectMatClass = new GalviDex.Base.UI.Controls.WTButton();
            this.WTViewContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvMaterials)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_MatClasses)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_MatGroups1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_MatGroups2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvMCMaterials)).BeginInit();
            this.tabMatClass.SuspendLayout();
            this.tabMaterialsPage.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.tabClassificationPage.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // WTViewContainer
            // 
            this.WTViewContainer.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.WTViewContainer.Controls.Add(this.tabMatClass);
            this.WTViewContainer.Dock = System.Windows.Forms.DockStyle.None;
            this.WTViewContainer.Location = new System.Drawing.Point(1, 28);
            this.WTViewContainer.Size = new System.Drawing.Size(681, 452);
            // 
            // Titlebar
            // 
            this.Titlebar.Help = true;
            this.Titlebar.Location = new System.Drawing.Point(1, 1);
            this.Titlebar.Size = new System.Drawing.Size(681, 24);
            // 
            // dgvMaterials
            // 
            this.dgvMaterials.AllowUserToAddRows = false;
            this.dgvMaterials.AllowUserToDeleteRows = false;
            this.dgvMaterials.AllowUserToOrderColumns = true;
            this.dgvMaterials.AllowUserToResizeColumns = false;
            this.dgvMaterials.AllowUserToResizeRows = false;
            wtDataGridViewEvenRowsCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            wtDataGridViewEvenRowsCellStyle1.BackColor = System.Drawing.Color.WhiteSmoke;
            wtDataGridViewEvenRowsCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            wtDataGridViewEvenRowsCellStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
            wtDataGridViewEvenRowsCellStyle1.Format = "G";
            wtDataGridViewEvenRowsCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            wtDataGridViewEvenRowsCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            wtDataGridViewEvenRowsCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvMaterials.AlternatingRowsDefaultCellStyle = wtDataGridViewEvenRowsCellStyle1;
            this.dgvMaterials.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvMaterials.AutoFilter = false;
            this.dgvMaterials.AutoGenerateColumns = false;
            this.dgvMaterials.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvMaterials.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.DisplayedCells;
            this.dgvMaterials.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dgvMaterials.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleVertical;
            this.dgvMaterials.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvMaterials.Counter = 0;
            this.dgvMaterials.CriteriaSet = null;
            wtDataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            wtDataGridViewCellStyle1.BackColor = System.Drawing.Color.White;
            wtDataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            wtDataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
            wtDataGridViewCellStyle1.Format = "G";
            wtDataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            wtDataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            wtDataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvMaterials.DefaultCellStyle = wtDataGridViewCellStyle1;
            this.dgvMaterials.DT = null;
            this.dgvMaterials.DVCriteriaSet = null;
            this.dgvMaterials.Location = new System.Drawing.Point(3, 29);
            this.dgvMaterials.MultiSelect = false;
            this.dgvMaterials.Name = "dgvMaterials";
            this.dgvMaterials.parentMatClassNr = 0;
            this.dgvMaterials.ReadOnly = true;
            this.dgvMaterials.RowHeadersVisible = false;
            wtDataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            wtDataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            wtDataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            wtDataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            wtDataGridViewCellStyle2.Format = "G";
            wtDataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            wtDataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            wtDataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvMaterials.RowsDefaultCellStyle = wtDataGridViewCellStyle2;
            this.dgvMaterials.RowTemplate.Height = 16;
            this.dgvMaterials.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvMaterials.SelectedValue = null;
            this.dgvMaterials.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvMaterials.ShowCellToolTips = false;
            this.dgvMaterials.Size = new System.Drawing.Size(664, 359);
            this.dgvMaterials.SortBy = "";
            this.dgvMaterials.SQL = "";
            this.dgvMaterials.TabIndex = 1;
            this.dgvMaterials.ValueMember = "Nr";
            this.dgvMaterials.ValueMemberColumnName = "colID";
            this.dgvMaterials.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvMaterials_CellDoubleClick);
            this.dgvMaterials.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgvMaterials_ColumnHeaderMouseClick);
            this.dgvMaterials.SelectionChanged += new System.EventHandler(this.dgvMaterials_SelectionChanged);
            this.dgvMaterials.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.dgvMaterials_KeyPress);
            // 
            // dgv_MatClasses
            // 
            this.dgv_MatClasses.AllowUserToAddRows = false;
            this.dgv_MatClasses.AllowUserToDeleteRows = false;
            this.dgv_MatClasses.AllowUserToOrderColumns = true;
            this.dgv_MatClasses.AllowUserToResizeColumns = false;
            this.dgv_MatClasses.AllowUserToResizeRows = false;
            wtDataGridViewEvenRowsCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            wtDataGridViewEvenRowsCellStyle2.BackColor = System.Drawing.Color.WhiteSmoke;
            wtDataGridViewEvenRowsCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            wtDataGridViewEvenRowsCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            wtDataGridViewEvenRowsCellStyle2.Format = "G";
            wtDataGridViewEvenRowsCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            wtDataGridViewEvenRowsCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            wtDataGridViewEvenRowsCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgv_MatClasses.AlternatingRowsDefaultCellStyle = wtDataGridViewEvenRowsCellStyle2;
            this.dgv_MatClasses.AutoFilter = false;
            this.dgv_MatClasses.AutoGenerateColumns = false;
            this.dgv_MatClasses.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgv_MatClasses.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.DisplayedCells;
            this.dgv_MatClasses.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dgv_MatClasses.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.dgv_MatClasses.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgv_MatClasses.ColumnHeadersVisible = false;
            this.dgv_MatClasses.Counter = 0;
            this.dgv_MatClasses.CriteriaSet = null;
            wtDataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            wtDataGridViewCellStyle3.BackColor = System.Drawing.Color.White;
            wtDataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            wtDataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.ControlText;
            wtDataGridViewCellStyle3.Format = "G";
            wtDataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            wtDataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            wtDataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgv_MatClasses.DefaultCellStyle = wtDataGridViewCellStyle3;
            this.dgv_MatClasses.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgv_MatClasses.DT = null;
            this.dgv_MatClasses.DVCriteriaSet = null;
            this.dgv_MatClasses.Location = new System.Drawing.Point(452, 9);
            this.dgv_MatClasses.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.dgv_MatClasses.MultiSelect = false;
            this.dgv_MatClasses.Name = "dgv_MatClasses";
            this.dgv_MatClasses.ReadOnly = true;
            this.dgv_MatClasses.RowHeadersVisible = false;
            wtDataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            wtDataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.Window;
            wtDataGridViewCellStyle4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            wtDataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.ControlText;
            wtDataGridViewCellStyle4.Format = "G";
            wtDataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            wtDataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            wtDataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgv_MatClasses.RowsDefaultCellStyle = wtDataGridViewCellStyle4;
            this.dgv_MatClasses.RowTemplate.Height = 16;
            this.dgv_MatClasses.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dgv_MatClasses.SelectedValue = null;
            this.dgv_MatClasses.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgv_MatClasses.ShowCellToolTips = false;
            this.dgv_MatClasses.Size = new System.Drawing.Size(219, 195);
            this.dgv_MatClasses.SortBy = "";
            this.dgv_MatClasses.SQL = "";
            this.dgv_MatClasses.TabIndex = 2;
            this.dgv_MatClasses.ValueMember = "Nr";
            this.dgv_MatClasses.ValueMemberColumnName = "colID";
            this.dgv_MatClasses.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.MatClasses_CellDoubleClick);
            this.dgv_MatClasses.SelectionChanged += new System.EventHandler(this.dgv_MatClasses_SelectionChanged);
            this.dgv_MatClasses.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.MatClasses_KeyPress);
            // 
            // dgv_MatGroups1
            // 
            this.dgv_MatGroups1.AllowUserToAddRows = false;
            this.dgv_MatGroups1.AllowUserToDeleteRows = false;
            this.dgv_MatGroups1.AllowUserToOrderColumns = true;
            this.dgv_MatGroups1.AllowUserToResizeColumns = false;
            this.dgv_MatGroups1.AllowUserToResizeRows = false;
            wtDataGridViewEvenRowsCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            wtDataGridViewEvenRowsCellStyle3.BackColor = System.Drawing.Color.WhiteSmoke;
            wtDataGridViewEvenRowsCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            wtDataGridViewEvenRowsCellStyle3.ForeColor = System.Drawing.SystemColors.ControlText;
            wtDataGridViewEvenRowsCellStyle3.Format = "G";
            wtDataGridViewEvenRowsCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            wtDataGridViewEvenRowsCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            wtDataGridViewEvenRowsCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgv_MatGroups1.AlternatingRowsDefaultCellStyle = wtDataGridViewEvenRowsCellStyle3;
            this.dgv_MatGroups1.AutoFilter = false;
            this.dgv_MatGroups1.AutoGenerateColumns = false;
            this.dgv_MatGroups1.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgv_MatGroups1.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.DisplayedCells;
            this.dgv_MatGroups1.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dgv_MatGroups1.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.dgv_MatGroups1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgv_MatGroups1.ColumnHeadersVisible = false;
            this.dgv_MatGroups1.Counter = 0;
            this.dgv_MatGroups1.CriteriaSet = null;
            wtDataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            wtDataGridViewCellStyle5.BackColor = System.Drawing.Color.White;
            wtDataGridViewCellStyle5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            wtDataGridViewCellStyle5.ForeColor = System.Drawing.SystemColors.ControlText;
            wtDataGridViewCellStyle5.Format = "G";
            wtDataGridViewCellStyle5.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            wtDataGridViewCellStyle5.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            wtDataGridViewCellStyle5.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgv_MatGroups1.DefaultCellStyle = wtDataGridViewCellStyle5;
            this.dgv_MatGroups1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgv_MatGroups1.DT = null;
            this.dgv_MatGroups1.DVCriteriaSet = null;
            this.dgv_MatGroups1.Location = new System.Drawing.Point(6, 9);
            this.dgv_MatGroups1.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.dgv_MatGroups1.MultiSelect = false;
            this.dgv_MatGroups1.Name = "dgv_MatGroups1";
            this.dgv_MatGroups1.ReadOnly = true;
            this.dgv_MatGroups1.RowHeadersVisible = false;
            wtDataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            wtDataGridViewCellStyle6.BackColor = System.Drawing.SystemColors.Window;
            wtDataGridViewCellStyle6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            wtDataGridViewCellStyle6.ForeColor = System.Drawing.SystemColors.ControlText;
            wtDataGridViewCellStyle6.Format = "G";
            wtDataGridViewCellStyle6.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            wtDataGridViewCellStyle6.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            wtDataGridViewCellStyle6.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgv_MatGroups1.RowsDefaultCellStyle = wtDataGridViewCellStyle6;
            this.dgv_MatGroups1.RowTemplate.Height = 16;
            this.dgv_MatGroups1.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dgv_MatGroups1.SelectedValue = null;
            this.dgv_MatGroups1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgv_MatGroups1.ShowCellToolTips = false;
            this.dgv_MatGroups1.Size = new System.Drawing.Size(216, 195);
            this.dgv_MatGroups1.SortBy = "";
            this.dgv_MatGroups1.SQL = "";
            this.dgv_MatGroups1.TabIndex = 0;
            this.dgv_MatGroups1.ValueMember = "Nr";
            this.dgv_MatGroups1.ValueMemberColumnName = "colID";
            this.dgv_MatGroups1.SelectionChanged += new System.EventHandler(this.dgv_MatGroups1_SelectionChanged);
            // 
            // dgv_MatGroups2
            // 
            this.dgv_MatGroups2.AllowUserToAddRows = false;
            this.dgv_MatGroups2.AllowUserToDeleteRows = false;
            this.dgv_MatGroups2.AllowUserToOrderColumns = true;
            this.dgv_MatGroups2.AllowUserToResizeColumns = false;
            this.dgv_MatGroups2.AllowUserToResizeRows = false;
            wtDataGridViewEvenRowsCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            wtDataGridViewEvenRowsCellStyle4.BackColor = System.Drawing.Color.WhiteSmoke;
            wtDataGridViewEvenRowsCellStyle4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            wtDataGridViewEvenRowsCellStyle4.ForeColor = System.Drawing.SystemColors.ControlText;
            wtDataGridViewEvenRowsCellStyle4.Format = "G";
            wtDataGridViewEvenRowsCellStyle4.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            wtDataGridViewEvenRowsCellStyle4.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            wtDataGridViewEvenRowsCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgv_MatGroups2.AlternatingRowsDefaultCellStyle = wtDataGridViewEvenRowsCellStyle4;
            this.dgv_MatGroups2.AutoFilter = false;
            this.dgv_MatGroups2.AutoGenerateColumns = false;
            this.dgv_MatGroups2.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgv_MatGroups2.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.DisplayedCells;
            this.dgv_MatGroups2.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dgv_MatGroups2.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.dgv_MatGroups2.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgv_MatGroups2.ColumnHeadersVisible = false;
            this.dgv_MatGroups2.Counter = 0;
            this.dgv_MatGroups2.CriteriaSet = null;
            wtDataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            wtDataGridViewCellStyle7.BackColor = System.Drawing.Color.White;
            wtDataGridViewCellStyle7.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            wtDataGridViewCellStyle7.ForeColor = System.Drawing.SystemColors.ControlText;
            wtDataGridViewCellStyle7.Format = "G";
            wtDataGridViewCellStyle7.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            wtDataGridViewCellStyle7.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            wtDataGridViewCellStyle7.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgv_MatGroups2.DefaultCellStyle = wtDataGridViewCellStyle7;
            this.dgv_MatGroups2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgv_MatGroups2.DT = null;
            this.dgv_MatGroups2.DVCriteriaSet = null;
            this.dgv_MatGroups2.Location = new System.Drawing.Point(228, 9);
            this.dgv_MatGroups2.MultiSelect = false;
            this.dgv_MatGroups2.Name = "dgv_MatGroups2";
            this.dgv_MatGroups2.ReadOnly = true;
            this.dgv_MatGroups2.RowHeadersVisible = false;
            wtDataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            wtDataGridViewCellStyle8.BackColor = System.Drawing.SystemColors.Window;
            wtDataGridViewCellStyle8.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            wtDataGridViewCellStyle8.ForeColor = System.Drawing.SystemColors.ControlText;
            wtDataGridViewCellStyle8.Format = "G";
            wtDataGridViewCellStyle8.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            wtDataGridViewCellStyle8.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            wtDataGridViewCellStyle8.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgv_MatGroups2.RowsDefaultCellStyle = wtDataGridViewCellStyle8;
            this.dgv_MatGroups2.RowTemplate.Height = 16;
            this.dgv_MatGroups2.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dgv_MatGroups2.SelectedValue = null;
            this.dgv_MatGroups2.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgv_MatGroups2.ShowCellToolTips = false;
            this.dgv_MatGroups2.Size = new System.Drawing.Size(218, 195);
            this.dgv_MatGroups2.SortBy = "";
            this.dgv_MatGroups2.SQL = "";
            this.dgv_MatGroups2.TabIndex = 1;
            this.dgv_MatGroups2.ValueMember = "Nr";
            this.dgv_MatGroups2.ValueMemberColumnName = "colID";
            this.dgv_MatGroups2.SelectionChanged += new System.EventHandler(this.dgv_MatGroups2_SelectionChanged);
            // 
            // dgvMCMaterials
            // 
            this.dgvMCMaterials.AllowUserToAddRows = false;
            this.dgvMCMaterials.AllowUserToDeleteRows = false;
            this.dgvMCMaterials.AllowUserToOrderColumns = true;
            this.dgvMCMaterials.AllowUserToResizeColumns = false;
            this.dgvMCMaterials.AllowUserToResizeRows = false;
            wtDataGridViewEvenRowsCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            wtDataGridViewEvenRowsCellStyle5.BackColor = System.Drawing.Color.WhiteSmoke;
            wtDataGridViewEvenRowsCellStyle5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            wtDataGridViewEvenRowsCellStyle5.ForeColor = System.Drawing.SystemColors.ControlText;
            wtDataGridViewEvenRowsCellStyle5.Format = "G";
            wtDataGridViewEvenRowsCellStyle5.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            wtDataGridViewEvenRowsCellStyle5.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            wtDataGridViewEvenRowsCellStyle5.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvMCMaterials.AlternatingRowsDefaultCellStyle = wtDataGridViewEvenRowsCellStyle5;
            this.dgvMCMaterials.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvMCMaterials.AutoFilter = false;
            this.dgvMCMaterials.AutoGenerateColumns = false;
            this.dgvMCMaterials.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvMCMaterials.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dgvMCMaterials.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.dgvMCMaterials.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvMCMaterials.Counter = 0;
            this.dgvMCMaterials.CriteriaSet = null;
            wtDataGridViewCellStyle9.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            wtDataGridViewCellStyle9.BackColor = System.Drawing.Color.White;
            wtDataGridViewCellStyle9.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            wtDataGridViewCellStyle9.ForeColor = System.Drawing.SystemColors.ControlText;
            wtDataGridViewCellStyle9.Format = "G";
            wtDataGridViewCellStyle9.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            wtDataGridViewCellStyle9.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            wtDataGridViewCellStyle9.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvMCMaterials.DefaultCellStyle = wtDataGridViewCellStyle9;
            this.dgvMCMaterials.DT = null;
            this.dgvMCMaterials.DVCriteriaSet = null;
            this.dgvMCMaterials.Location = new System.Drawing.Point(2, 246);
            this.dgvMCMaterials.Margin = new System.Windows.Forms.Padding(0, 3, 0, 3);
            this.dgvMCMaterials.MultiSelect = false;
            this.dgvMCMaterials.Name = "dgvMCMaterials";
            this.dgvMCMaterials.parentMatClassNr = 0;
            this.dgvMCMaterials.ReadOnly = true;
            this.dgvMCMaterials.RowHeadersVisible = false;
            wtDataGridViewCellStyle10.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            wtDataGridViewCellStyle10.BackColor = System.Drawing.SystemColors.Window;
            wtDataGridViewCellStyle10.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            wtDataGridViewCellStyle10.ForeColor = System.Drawing.SystemColors.ControlText;
            wtDataGridViewCellStyle10.Format = "G";
            wtDataGridViewCellStyle10.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            wtDataGridViewCellStyle10.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            wtDataGridViewCellStyle10.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvMCMaterials.RowsDefaultCellStyle = wtDataGridViewCellStyle10;
            this.dgvMCMaterials.RowTemplate.Height = 16;
            this.dgvMCMaterials.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvMCMaterials.SelectedValue = null;
            this.dgvMCMaterials.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvMCMaterials.ShowCellToolTips = false;
            this.dgvMCMaterials.Size = new System.Drawing.Size(665, 142);
            this.dgvMCMaterials.SortBy = "";
            this.dgvMCMaterials.SQL = "";
            this.dgvMCMaterials.TabIndex = 5;
            this.dgvMCMaterials.ValueMember = "Nr";
            this.dgvMCMaterials.ValueMemberColumnName = "colID";
            this.dgvMCMaterials.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvMCMaterials_CellDoubleClick);
            this.dgvMCMaterials.SelectionChanged += new System.EventHandler(this.dgvMCMaterials_SelectionChanged);
            // 
            // tabMatClass
            // 
            this.tabMatClass.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabMatClass.Controls.Add(this.tabMaterialsPage);
            this.tabMatClass.Controls.Add(this.tabClassificationPage);
            this.tabMatClass.Location = new System.Drawing.Point(0, 0);
            this.tabMatClass.Name = "tabMatClass";
            this.tabMatClass.SelectedIndex = 0;
            this.tabMatClass.Size = new System.Drawing.Size(681, 449);
            this.tabMatClass.TabIndex = 0;
            // 
            // tabMaterialsPage
            // 
            this.tabMaterialsPage.Controls.Add(this.btnPrintMaterials);
            this.tabMaterialsPage.Controls.Add(this.btnEditMaterial);
            this.tabMaterialsPage.Controls.Add(this.btnCancelMaterial);
            this.tabMaterialsPage.Controls.Add(this.btnSelectMaterial);
            this.tabMaterialsPage.Controls.Add(this.tableLayoutPanel2);
            this.tabMaterialsPage.Controls.Add(this.dgvMaterials);
            this.tabMaterialsPage.Location = new System.Drawing.Point(4, 22);
            this.tabMaterialsPage.Name = "tabMaterialsPage";
            this.tabMaterialsPage.Padding = new System.Windows.Forms.Padding(3);
            this.tabMaterialsPage.Size = new System.Drawing.Size(673, 423);
            this.tabMaterialsPage.TabIndex = 0;
            this.tabMaterialsPage.Text = "Materials";
            this.tabMaterialsPage.ToolTipText = "Search materials";
            this.tabMaterialsPage.UseVisualStyleBackColor = true;
            // 
            // btnPrintMaterials
            // 
            this.btnPrintMaterials.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnPrintMaterials.BaseFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.btnPrintMaterials.FlatAppearance.BorderSize = 0;
            this.btnPrintMaterials.Font = null;
            this.btnPrintMaterials.ForeColor = System.Drawing.Color.FromArgb(66, 66, 66);
            this.btnPrintMaterials.Image = cmono.Printer_24x24;
            this.btnPrintMaterials.Location = new System.Drawing.Point(3, 390);
            this.btnPrintMaterials.Name = "btnPrintMaterials";
            this.btnPrintMaterials.Size = new System.Drawing.Size(30, 30);
            this.btnPrintMaterials.TabIndex = 5;
            this.btnPrintMaterials.Tag = "/T";
            this.btnPrintMaterials.UseVisualStyleBackColor = true;
            this.btnPrintMaterials.Click += new System.EventHandler(this.btnPrintMaterials_Click);
            // 
            // btnEditMaterial
            // 
            this.btnEditMaterial.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnEditMaterial.BaseFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.btnEditMaterial.Font = null;
            this.btnEditMaterial.ForeColor = System.Drawing.Color.FromArgb(66, 66, 66);
            this.btnEditMaterial.Location = new System.Drawing.Point(592, 394);
            this.btnEditMaterial.Name = "btnEditMaterial";
            this.btnEditMaterial.Size = new System.Drawing.Size(75, 23);
            this.btnEditMaterial.TabIndex = 2;
            this.btnEditMaterial.Text = "Preview";
            this.btnEditMaterial.UseVisualStyleBackColor = true;
            this.btnEditMaterial.Click += new System.EventHandler(this.btnEditMaterial_Click);
            // 
            // btnCancelMaterial
            // 
            this.btnCancelMaterial.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancelMaterial.BaseFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.btnCancelMaterial.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancelMaterial.Font = null;
            this.btnCancelMaterial.ForeColor = System.Drawing.Color.FromArgb(66, 66, 66);
            this.btnCancelMaterial.Location = new System.Drawing.Point(511, 394);
            this.btnCancelMaterial.Name = "btnCancelMaterial";
            this.btnCancelMaterial.Size = new System.Drawing.Size(75, 23);
            this.btnCancelMaterial.TabIndex = 4;
            this.btnCancelMaterial.Text = "Cancel";
            this.btnCancelMaterial.UseVisualStyleBackColor = true;
            // 
            // btnSelectMaterial
            // 
            this.btnSelectMaterial.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSelectMaterial.BaseFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.btnSelectMaterial.Font = null;
            this.btnSelectMaterial.ForeColor = System.Drawing.Color.FromArgb(66, 66, 66);
            this.btnSelectMaterial.Location = new System.Drawing.Point(430, 394);
            this.btnSelectMaterial.Name = "btnSelectMaterial";
            this.btnSelectMaterial.Size = new System.Drawing.Size(75, 23);
            this.btnSelectMaterial.TabIndex = 3;
            this.btnSelectMaterial.Text = "Select";
            this.btnSelectMaterial.UseVisualStyleBackColor = true;
            this.btnSelectMaterial.Click += new System.EventHandler(this.btnSelectMaterial_Click);
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel2.ColumnCount = 6;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 79F));
            this.tableLayoutPanel2.Controls.Add(this.lblCounter, 5, 0);
            this.tableLayoutPanel2.Controls.Add(this.customCriteria2, 2, 0);
            this.tableLayoutPanel2.Controls.Add(this.customCriteria1, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this.customCriteria0, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.chkMineOnly, 3, 0);
            this.tableLayoutPanel2.Location = new System.Drawing.Point(-1, 0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 1;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(671, 29);
            this.tableLayoutPanel2.TabIndex = 0;
            // 
            // lblCounter
            // 
            this.lblCounter.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblCounter.AutoSize = true;
            this.lblCounter.Location = new System.Drawing.Point(655, 8);
            this.lblCounter.Name = "lblCounter";
            this.lblCounter.Size = new System.Drawing.Size(13, 13);
            this.lblCounter.TabIndex = 4;
            this.lblCounter.Text = "0";
            this.lblCounter.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // customCriteria2
            // 
            this.customCriteria2.AppUserSelectionOperationsEnabled = false;
            this.customCriteria2.Criterion = null;
            this.customCriteria2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.customCriteria2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.customCriteria2.Location = new System.Drawing.Point(249, 3);
            this.customCriteria2.Name = "customCriteria2";
            this.customCriteria2.SelPropertyName = null;
            this.customCriteria2.Size = new System.Drawing.Size(117, 20);
            this.customCriteria2.TabIndex = 2;
            // 
            // customCriteria1
            // 
            this.customCriteria1.AppUserSelectionOperationsEnabled = false;
            this.customCriteria1.Criterion = null;
            this.customCriteria1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.customCriteria1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.customCriteria1.Location = new System.Drawing.Point(126, 3);
            this.customCriteria1.Name = "customCriteria1";
            this.customCriteria1.SelPropertyName = null;
            this.customCriteria1.Size = new System.Drawing.Size(117, 20);
            this.customCriteria1.TabIndex = 1;
            // 
            // customCriteria0
            // 
            this.customCriteria0.AppUserSelectionOperationsEnabled = false;
            this.customCriteria0.Criterion = null;
            this.customCriteria0.Dock = System.Windows.Forms.DockStyle.Fill;
            this.customCriteria0.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.customCriteria0.Location = new System.Drawing.Point(3, 3);
            this.customCriteria0.Name = "customCriteria0";
            this.customCriteria0.SelPropertyName = null;
            this.customCriteria0.Size = new System.Drawing.Size(117, 20);
            this.customCriteria0.TabIndex = 0;
            // 
            // chkMineOnly
            // 
            this.chkMineOnly.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.chkMineOnly.AutoSize = true;
            this.chkMineOnly.Criterion = null;
            this.chkMineOnly.Location = new System.Drawing.Point(372, 3);
            this.chkMineOnly.Name = "chkMineOnly";
            this.chkMineOnly.ReverseLogic = false;
            this.chkMineOnly.Size = new System.Drawing.Size(62, 23);
            this.chkMineOnly.TabIndex = 3;
            this.chkMineOnly.Text = "My only";
            this.chkMineOnly.UseVisualStyleBackColor = true;
            // 
            // tabClassificationPage
            // 
            this.tabClassificationPage.Controls.Add(this.btnPrintMCMaterials);
            this.tabClassificationPage.Controls.Add(this.btnEditMatClass);
            this.tabClassificationPage.Controls.Add(this.lblQuality);
            this.tabClassificationPage.Controls.Add(this.lblDescription);
            this.tabClassificationPage.Controls.Add(this.lblDMC);
            this.tabClassificationPage.Controls.Add(this.label1);
            this.tabClassificationPage.Controls.Add(this.tableLayoutPanel1);
            this.tabClassificationPage.Controls.Add(this.btnCancelClass);
            this.tabClassificationPage.Controls.Add(this.dgvMCMaterials);
            this.tabClassificationPage.Controls.Add(this.btnSelectMatClass);
            this.tabClassificationPage.Location = new System.Drawing.Point(4, 22);
            this.tabClassificationPage.Name = "tabClassificationPage";
            this.tabClassificationPage.Padding = new System.Windows.Forms.Padding(3);
            this.tabClassificationPage.Size = new System.Drawing.Size(673, 423);
            this.tabClassificationPage.TabIndex = 1;
            this.tabClassificationPage.Tag = "/T";
            this.tabClassificationPage.Text = "Classification";
            this.tabClassificationPage.ToolTipText = "Select material class";
            this.tabClassificationPage.UseVisualStyleBackColor = true;
            // 
            // btnPrintMCMaterials
            // 
            this.btnPrintMCMaterials.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnPrintMCMaterials.BaseFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.btnPrintMCMaterials.FlatAppearance.BorderSize = 0;
            this.btnPrintMCMaterials.Font = null;
            this.btnPrintMCMaterials.ForeColor = System.Drawing.Color.FromArgb(66, 66, 66);
            this.btnPrintMCMaterials.Image = cmono.Printer_24x24;
            this.btnPrintMCMaterials.Location = new System.Drawing.Point(3, 390);
            this.btnPrintMCMaterials.Name = "btnPrintMCMaterials";
            this.btnPrintMCMaterials.Size = new System.Drawing.Size(30, 30);
            this.btnPrintMCMaterials.TabIndex = 9;
            this.btnPrintMCMaterials.Tag = "/T";
            this.btnPrintMCMaterials.UseVisualStyleBackColor = true;
            this.btnPrintMCMaterials.Click += new System.EventHandler(this.btnPrintMCMaterials_Click);
            // 
            // btnEditMatClass
            // 
            this.btnEditMatClass.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnEditMatClass.BaseFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.btnEditMatClass.Font = null;
            this.btnEditMatClass.ForeColor = System.Drawing.Color.FromArgb(66, 66, 66);
            this.btnEditMatClass.Location = new System.Drawing.Point(592, 394);
            this.btnEditMatClass.Name = "btnEditMatClass";
            this.btnEditMatClass.Size = new System.Drawing.Size(75, 23);
            this.btnEditMatClass.TabIndex = 6;
            this.btnEditMatClass.Text = "Preview";
            this.btnEditMatClass.UseVisualStyleBackColor = true;
            this.btnEditMatClass.Click += new System.EventHandler(this.btnEditMatClass_Click);
            // 
            // lblQuality
            // 
            this.lblQuality.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblQuality.Location = new System.Drawing.Point(431, 4);
            this.lblQuality.Name = "lblQuality";
            this.lblQuality.ReadOnly = true;
            this.lblQuality.Size = new System.Drawing.Size(212, 20);
            this.lblQuality.TabIndex = 3;
            this.lblQuality.TabStop = false;
            // 
            // lblDescription
            // 
            this.lblDescription.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblDescription.Location = new System.Drawing.Point(215, 4);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.ReadOnly = true;
            this.lblDescription.Size = new System.Drawing.Size(212, 20);
            this.lblDescription.TabIndex = 2;
            this.lblDescription.TabStop = false;
            // 
            // lblDMC
            // 
            this.lblDMC.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblDMC.Location = new System.Drawing.Point(152, 4);
            this.lblDMC.Name = "lblDMC";
            this.lblDMC.ReadOnly = true;
            this.lblDMC.Size = new System.Drawing.Size(58, 20);
            this.lblDMC.TabIndex = 1;
            this.lblDMC.TabStop = false;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(3, 7);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(144, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "active Material Class:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 32.9771F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.74046F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.28244F));
            this.tableLayoutPanel1.Controls.Add(this.dgv_MatClasses, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.dgv_MatGroups2, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.dgv_MatGroups1, 0, 0);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(-4, 26);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.Padding = new System.Windows.Forms.Padding(6);
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 201F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(677, 213);
            this.tableLayoutPanel1.TabIndex = 4;
            // 
            // btnCancelClass
            // 
            this.btnCancelClass.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancelClass.BaseFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.btnCancelClass.Font = null;
            this.btnCancelClass.ForeColor = System.Drawing.Color.FromArgb(66, 66, 66);
            this.btnCancelClass.Location = new System.Drawing.Point(511, 394);
            this.btnCancelClass.Name = "btnCancelClass";
            this.btnCancelClass.Size = new System.Drawing.Size(75, 23);
            this.btnCancelClass.TabIndex = 8;
            this.btnCancelClass.Text = "Cancel";
            this.btnCancelClass.UseVisualStyleBackColor = true;
            // 
            // btnSelectMatClass
            // 
            this.btnSelectMatClass.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSelectMatClass.BaseFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.btnSelectMatClass.Font = null;
            this.btnSelectMatClass.ForeColor = System.Drawing.Color.FromArgb(66, 66, 66);
            this.btnSelectMatClass.Location = new System.Drawing.Point(430, 394);
            this.btnSelectMatClass.Name = "btnSelectMatClass";
            this.btnSelectMatClass.Size = new System.Drawing.Size(75, 23);
            this.btnSelectMatClass.TabIndex = 7;
            this.btnSelectMatClass.Text = "Select";
            this.btnSelectMatClass.UseVisualStyleBackColor = true;
            this.btnSelectMatClass.Click += new System.EventHandler(this.btnSelectMatClass_Click);
            // 
            // MaterialForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancelMaterial;
            this.ClientSize = new System.Drawing.Size(683, 500);
            this.MinimumSize = new System.Drawing.Size(683, 500);
            this.Name = "MaterialForm";
            this.Padding = new System.Windows.Forms.Padding(1, 1, 1, 17);
            this.Text = "Select Material";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MaterialForm_FormClosed);
            this.Load += new System.EventHandler(this.MaterialForm_Load);
            this.WTViewContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvMaterials)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_MatClasses)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_MatGroups1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_MatGroups2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvMCMaterials)).EndInit();
            this.tabMatClass.ResumeLayout(false);
            this.tabMaterialsPage.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.tabClassificationPage.ResumeLayout(false);
            this.tabClassificationPage.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
