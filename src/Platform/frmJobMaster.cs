using System;
using System.Data;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;
using GalviDex.Base;
using GalviDex.Business.Interfaces;
using GalviDex.Models;
using GalviDex.Models.DataModels;
using GalviDex.Platform.WTEntities;
using GalviDex.Shared;

namespace GalviDex.Platform
{
    /// <summary>
    /// Editor of the job masters (JobMasterModel). The kernel binds it under the name "frmJobMaster",
    /// which is what gives it the job masters' IEntityService (BusinessModule).
    /// </summary>
    public class frmJobMaster : WTDataModelForm
    {
        private readonly JobMasterModel _jobMasterModel;

        public frmJobMaster(IEntityService service) : base(service)
        {
            // _model comes from the base constructor; if it is not a JobMasterModel, the cast
            // throws InvalidCastException.
            _jobMasterModel = (JobMasterModel)_model;
            InitializeComponent();
            // This is subscribed after InitializeComponent, since ShowModelFlags needs the
            // controls to exist.
            _jobMasterModel.PropertyChanged += (_, __) => ShowModelFlags();
        }

        protected override string ReportTreeLocation => ReportTreeLocations.JobMaster;

        /// <summary>
        /// The write right and the installed printers are set before the controls are bound; then the
        /// job master last worked on (TempSettings ActiveJobMasterId) is loaded if it still exists.
        /// </summary>
        protected override void InitModel()
        {
            _jobMasterModel.HasWritePermission = AppUserRightsContextProxy.GetInstance().GetRight("PCS_JobMaster_W");
            // Rows.Add with one value fills the first column, which DataBinding reads as
            // PrinterName, so that column must stay first.
            foreach (string printer in PrinterSettings.InstalledPrinters)
                _jobMasterModel.Printers.Rows.Add(printer);
            base.InitModel();
            // This runs only when the setting holds an int; with none stored, nothing is loaded
            // here.
            if (TS.ActiveJobMasterId is int id)
                LoadData(id, false);
        }

        protected override void DataBinding()
        {
            cboJobType.DataSource = new WTDataBoundList<TypeOfJobMaster>(WTDP).LoadData();
            cboJobType.ValueMember = nameof(TypeOfJobMaster.ID);
            cboJobType.DisplayMember = nameof(TypeOfJobMaster.Caption);
            // The suggestions are fixed at binding time, so printers installed later are not
            // offered until the form is bound again.
            txtPrinter.AutoCompleteCustomSource.AddRange(_jobMasterModel.Printers.Rows.Cast<DataRow>().Select(row => (string)row["PrinterName"]).ToArray());
            BindingFormats = new[]
            {
                new BindingFormat(nameof(JobMasterDataModel.Name), txtName),
                new BindingFormat(nameof(JobMasterDataModel.JobType), cboJobType),
                new BindingFormat(nameof(JobMasterDataModel.ToolListReport), txtToolListReport),
                new BindingFormat(nameof(JobMasterDataModel.UseDefaultPrinter), chkUseDefaultPrinter),
                new BindingFormat(nameof(JobMasterDataModel.ToolListPrinter), txtPrinter),
                new BindingFormat(nameof(JobMasterDataModel.Preset), chkPreset),
                new BindingFormat(nameof(JobMasterDataModel.DelPresetFile), chkDelPresetFile),
                new BindingFormat(nameof(JobMasterDataModel.AutoUnload), chkAutoUnload),
                new BindingFormat(nameof(JobMasterDataModel.AutoUnloadStep), txtAutoUnloadStep),
                new BindingFormat(nameof(JobMasterDataModel.UnloadReport), txtUnloadReport),
                new BindingFormat(nameof(JobMasterDataModel.WarningThresholdPercent), txtWarningThreshold),
                new BindingFormat(nameof(JobMasterDataModel.UnrestrictedNetListEdit), chkUnrestrictedNetListEdit)
            };
            // This applies the data model that is current now, as the change handler only runs on
            // later changes.
            CurrentDataModelChangedProc(_model.CurrentDataModel);
            ShowModelFlags();
        }

        /// <summary>
        /// The model's flags share their fields and are not all announced under their own names, so
        /// every change of the model shows all of them again.
        /// </summary>
        private void ShowModelFlags()
        {
            txtPrinter.ReadOnly = _jobMasterModel.IsPrinterTextboxReadOnly;
            txtUnloadReport.ReadOnly = _jobMasterModel.IsUnloadReportReadOnly;
            btnUnloadReport.Enabled = _jobMasterModel.IsUnloadReportButtonEnabled;
        }

        /// <summary>
        /// The controls follow the current job master; with none they are left unbound.
        /// </summary>
        protected override void CurrentDataModelChangedProc(BaseDataModel dataModel)
        {
            // Old bindings are removed first so the controls no longer write into the previous job
            // master. A null model also clears the grid.
            WTForms.UnBindControls(BindingFormats);
            dgvJobSteps.DataSource = (dataModel as JobMasterDataModel)?.JobSteps;
            if (dataModel != null)
                WTForms.BindControls(dataModel, BindingFormats);
        }

        private void btnUnloadReport_Click(object sender, EventArgs e)
        {
            // Cancelling the dialog leaves UnloadReport as it was.
            using (var dialog = new OpenFileDialog { FileName = _jobMasterModel.CurrentJobMaster.UnloadReport })
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    _jobMasterModel.CurrentJobMaster.UnloadReport = dialog.FileName;
        }

        #region WinForms generated code
        private TextBox txtName;
        private ComboBox cboJobType;
        private TextBox txtToolListReport;
        private CheckBox chkUseDefaultPrinter;
        private TextBox txtPrinter;
        private CheckBox chkPreset;
        private CheckBox chkDelPresetFile;
        private CheckBox chkAutoUnload;
        private TextBox txtAutoUnloadStep;
        private TextBox txtUnloadReport;
        private Button btnUnloadReport;
        private TextBox txtWarningThreshold;
        private CheckBox chkUnrestrictedNetListEdit;
        private DataGridView dgvJobSteps;

        /// <summary>
        /// Every row takes exactly three cells. The empty Label fills a missing third cell so the
        /// next row starts in the first column.
        /// </summary>
        private void InitializeComponent()
        {
            var layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 3, AutoScroll = true };
            void AddRow(string caption, Control ctrl, Control extra = null)
            {
                ctrl.Dock = DockStyle.Fill;
                layout.Controls.Add(new Label { Text = caption, Tag = "/T", AutoSize = true, Anchor = AnchorStyles.Left });
                layout.Controls.Add(ctrl);
                layout.Controls.Add(extra ?? new Label());
            }
            txtName = new TextBox { Name = "txtName" };
            cboJobType = new ComboBox { Name = "cboJobType", DropDownStyle = ComboBoxStyle.DropDownList };
            txtToolListReport = new TextBox { Name = "txtToolListReport" };
            chkUseDefaultPrinter = new CheckBox { Name = "chkUseDefaultPrinter" };
            txtPrinter = new TextBox { Name = "txtPrinter", AutoCompleteMode = AutoCompleteMode.SuggestAppend, AutoCompleteSource = AutoCompleteSource.CustomSource };
            chkPreset = new CheckBox { Name = "chkPreset" };
            chkDelPresetFile = new CheckBox { Name = "chkDelPresetFile" };
            chkAutoUnload = new CheckBox { Name = "chkAutoUnload" };
            txtAutoUnloadStep = new TextBox { Name = "txtAutoUnloadStep" };
            txtUnloadReport = new TextBox { Name = "txtUnloadReport" };
            btnUnloadReport = new Button { Name = "btnUnloadReport", Text = "...", AutoSize = true };
            btnUnloadReport.Click += btnUnloadReport_Click;
            txtWarningThreshold = new TextBox { Name = "txtWarningThreshold" };
            chkUnrestrictedNetListEdit = new CheckBox { Name = "chkUnrestrictedNetListEdit" };
            dgvJobSteps = new DataGridView { Name = "dgvJobSteps", ReadOnly = true, AllowUserToAddRows = false, Height = 150 };
            WTViewContainer.SuspendLayout();
            SuspendLayout();
            AddRow("Name", txtName);
            AddRow("Job type", cboJobType);
            AddRow("Tool list report", txtToolListReport);
            AddRow("Use default printer", chkUseDefaultPrinter);
            AddRow("Printer", txtPrinter);
            AddRow("Preset", chkPreset);
            AddRow("Delete preset file", chkDelPresetFile);
            AddRow("Unload automatically", chkAutoUnload);
            AddRow("Unload at step", txtAutoUnloadStep);
            AddRow("Unload report", txtUnloadReport, btnUnloadReport);
            AddRow("Warning threshold", txtWarningThreshold);
            AddRow("Unrestricted net list edit", chkUnrestrictedNetListEdit);
            AddRow("Job steps", dgvJobSteps);
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            WTViewContainer.Controls.Add(layout);
            ClientSize = new System.Drawing.Size(647, 560);
            Name = "frmJobMaster";
            Text = "Job master";
            Tag = "/T";
            WTViewContainer.ResumeLayout(false);
            ResumeLayout(false);
        }
        #endregion
    }
}
