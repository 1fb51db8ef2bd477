/*
 * A dialog for editing the rights of each user role. InitModel loads a RoleRightModel through
 * IRoleService. DataBinding reads _model, so it needs InitModel to have run first. DataBinding
 * binds the role list and every checkbox to a named model property, then attaches one shared
 * CheckedChanged handler. Each user toggle is written back onto the model by reflection and passed
 * to AddRemoveRoleRight under that property name. Choosing another role refreshes the model while
 * a flag keeps the handler quiet. Linked checkboxes make a higher right force and lock the lower
 * ones.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using GalviDex.Business.Interfaces;
using GalviDex.Models;
using GalviDex.Base;

namespace GalviDex.Platform
{
    public partial class frmRoleRights : WTTechForm
    {
        /// <summary>
        /// Loads and refreshes the model, and receives each single right change.
        /// </summary>
        protected readonly IRoleService _roleService;
        private RoleRightModel _model;
        /// <summary>
        /// True while the service is filling the model, so any_cbx_CheckedChanged ignores the
        /// checkbox changes this causes.
        /// </summary>
        private bool _initModel;
        /// <summary>
        /// True during DataBinding, so values set by binding are not sent back to the service.
        /// </summary>
        private bool _initDataBinding;
        /// <summary>
        /// When set, Load selects the role with the highest UserRoleId, unless initSelectedRole
        /// matched a role first.
        /// </summary>
        public bool showLastAddRoleRights;
        /// <summary>
        /// When set, Load selects the role with this UserRoleId.
        /// </summary>
        public int? initSelectedRole;

        /// <summary>
        /// Checking this box checks and disables every descendant. Unchecking re-enables them but
        /// leaves their Checked state as it is. For example, checking cbxPartsND checks cbxPartsR
        /// and cbxPartsW and greys them out.
        /// </summary>
        private class CheckBoxWithDescendants : CheckBox
        {
            public readonly List<CheckBox> Descendants = new List<CheckBox>();
            protected override void OnCheckedChanged(EventArgs e)
            {
                // The base call comes first, so the parent's own CheckedChanged subscribers run
                // before any descendant changes.
                base.OnCheckedChanged(e);
                foreach (var cbx in Descendants)
                {
                    // Setting a descendant's Checked raises that box's own CheckedChanged, so each
                    // forced child is also persisted on its own.
                    if (Checked) cbx.Checked = true;
                    cbx.Enabled = !Checked;
                }
            }
        }

        public frmRoleRights(IRoleService roleService)
        {
            _roleService = roleService;

            InitializeComponent();

            // Needs the checkboxes that InitializeComponent creates.
            InitializeControlsToRights();
        }

        /// <summary>
        /// Builds the links. Administration implies the three other global rights. Each New/Del.
        /// box implies read and write for its row. Each process write right implies the matching
        /// read right.
        /// </summary>
        private void InitializeControlsToRights()
        {
            cbxAdministration.Descendants.Add(cbxChangePWD);
            cbxAdministration.Descendants.Add(cbxQLanriNorLic);
            cbxAdministration.Descendants.Add(cbxQCNCLic);

            cbxPartsND.Descendants.Add(cbxPartsR);
            cbxPartsND.Descendants.Add(cbxPartsW);
            cbxToolsND.Descendants.Add(cbxToolsR);
            cbxToolsND.Descendants.Add(cbxToolsW);
            cbxListsND.Descendants.Add(cbxListsR);
            cbxListsND.Descendants.Add(cbxListsW);
            cbxPicsND.Descendants.Add(cbxPicsR);
            cbxPicsND.Descendants.Add(cbxPicsW);
            cbxCutDataND.Descendants.Add(cbxCutDataR);
            cbxCutDataND.Descendants.Add(cbxCutDataW);

            cbxJobMasterW.Descendants.Add(cbxJobMasterR);
            cbxDuplosW.Descendants.Add(cbxDuplosR);
            cbxLocationsW.Descendants.Add(cbxLocationsR);
        }

        /// <summary>
        /// Initialize <see cref="_model"/> with data from DB
        /// </summary>
        protected override void InitModel()
        {
            _initModel = true;
            UseWaitCursor = true;
            // GetModel then Refresh. Here Refresh's return value replaces _model, while
            // lstRoles_SelectedIndexChanged discards it and relies on the same instance being
            // updated.
            _model = _roleService.GetModel<RoleRightModel>();
            _model = _roleService.Refresh(_model);
            UseWaitCursor = false;
            _initModel = false;
            base.InitModel();
        }

        /// <summary>
        /// Initalize all UI-elements with datcsource of model columns
        /// </summary>
        protected override void DataBinding()
        {
            _initDataBinding = true;
            // Shows each role's UserRole text and uses UserRoleId as the value.
            lstRoles.DataSource = _model.Roles;
            lstRoles.DisplayMember = "UserRole";
            lstRoles.ValueMember = "UserRoleId";

            // Each entry pairs a model property name with a control. any_cbx_CheckedChanged reads
            // that name back from the checkbox's first data binding, so these strings are also the
            // keys given to AddRemoveRoleRight.
            BindingFormats = new[] {
            new BindingFormat("Administration", this.cbxAdministration),
            new BindingFormat("ChangePWD", this.cbxChangePWD),
            new BindingFormat("QLanriNorLic", this.cbxQLanriNorLic),
            new BindingFormat("QCNCLic", this.cbxQCNCLic),
            new BindingFormat("SelectedRole", this.lstRoles),
            new BindingFormat("Parts_R", this.cbxPartsR),
            new BindingFormat("Parts_W", this.cbxPartsW),
            new BindingFormat("Parts_ND", this.cbxPartsND),
            new BindingFormat("Tools_R", this.cbxToolsR),
            new BindingFormat("Tools_W", this.cbxToolsW),
            new BindingFormat("Tools_ND", this.cbxToolsND),
            new BindingFormat("ToolPartsCatalog", this.cbxToolPartsCatalog),
            new BindingFormat("Lists_R", this.cbxListsR),
            new BindingFormat("Lists_W", this.cbxListsW),
            new BindingFormat("Lists_ND", this.cbxListsND),
            new BindingFormat("Pics_R", this.cbxPicsR),
            new BindingFormat("Pics_W", this.cbxPicsW),
            new BindingFormat("Pics_ND", this.cbxPicsND),
            new BindingFormat("CutData_R", this.cbxCutDataR),
            new BindingFormat("CutData_W", this.cbxCutDataW),
            new BindingFormat("CutData_ND", this.cbxCutDataND),
            new BindingFormat("CAMs", this.cbxCAMs),
            new BindingFormat("Classes", this.cbxClasses),
            new BindingFormat("Groups", this.cbxGroups),
            new BindingFormat("Machines", this.cbxMachines),
            new BindingFormat("Masks", this.cbxMasks),
            new BindingFormat("MatchCodes", this.cbxMatchcodes),
            new BindingFormat("Materials", this.cbxMaterials),
            new BindingFormat("Catalogs", this.cbxCatalogs),
            new BindingFormat("DXFConfig", this.cbxDXFConfig),
            new BindingFormat("PCS_JobMaster_R", this.cbxJobMasterR),
            new BindingFormat("PCS_Duplos_R", this.cbxDuplosR),
            new BindingFormat("PCS_Locations_R", this.cbxLocationsR),
            new BindingFormat("PCS_JobMaster_W", this.cbxJobMasterW),
            new BindingFormat("PCS_Duplos_W", this.cbxDuplosW),
            new BindingFormat("PCS_Locations_W", this.cbxLocationsW),
            new BindingFormat("PCS_UnrestrictedNetListEdit", this.cbxUnrestrictedNetListEdit),
            new BindingFormat("PCS_JC80_R", this.cbxJC80R),
            new BindingFormat("PCS_JC70_R", this.cbxJC70R),
            new BindingFormat("PCS_JC60_R", this.cbxJC60R),
            new BindingFormat("PCS_JC50_R", this.cbxJC50R),
            new BindingFormat("PCS_JC40_R", this.cbxJC40R),
            new BindingFormat("PCS_JC30_R", this.cbxJC30R),
            new BindingFormat("PCS_JC20_R", this.cbxJC20R),
            new BindingFormat("PCS_JC10_R", this.cbxJC10R),
            new BindingFormat("PCS_JC00_R", this.cbxJC00R),
            new BindingFormat("PCS_JC80_W", this.cbxJC80W),
            new BindingFormat("PCS_JC70_W", this.cbxJC70W),
            new BindingFormat("PCS_JC60_W", this.cbxJC60W),
            new BindingFormat("PCS_JC50_W", this.cbxJC50W),
            new BindingFormat("PCS_JC40_W", this.cbxJC40W),
            new BindingFormat("PCS_JC30_W", this.cbxJC30W),
            new BindingFormat("PCS_JC20_W", this.cbxJC20W),
            new BindingFormat("PCS_JC10_W", this.cbxJC10W),
            new BindingFormat("PCS_JC00_W", this.cbxJC00W),
            new BindingFormat("NCFolder_R", this.cbxNCFolder_R),
            new BindingFormat("NCFolder_W", this.cbxNCFolder_W),
            new BindingFormat("NCFolder_ID", this.cbxNCFolder_ID),
            new BindingFormat("NCFolder_CST", this.cbxNCFolder_CST),
            new BindingFormat("NCFolder_N", this.cbxNCFolder_N),
            new BindingFormat("NCFolder_D", this.cbxNCFolder_D),
            new BindingFormat("NCFolder_S", this.cbxNCFolder_S),
            new BindingFormat("NCOFiles_RE", this.cbxNCOFiles_RE),
            new BindingFormat("NCOFiles_RF", this.cbxNCOFiles_RF),
            new BindingFormat("NCOFiles_RG", this.cbxNCOFiles_RG),
            new BindingFormat("NCOFiles_RA", this.cbxNCOFiles_RA),
            new BindingFormat("Addresses", this.cbxAddresses),
            new BindingFormat("PriceList", this.cbxPriceList),
            new BindingFormat("LogisticsSetup", this.cbxLogisticsSetup),
            new BindingFormat("rc_cascade", this.cbxRCCascade),
            new BindingFormat("rc_tracking", this.cbxRCTracking),
            new BindingFormat("rc_settings", this.cbxRCSettingsManagement),
            new BindingFormat("Presetting", this.cbxPresetting),
            new BindingFormat("MEM", this.cbxMEM),
            new BindingFormat("RptDesigner", this.cbxRptDesigner),
            new BindingFormat("DXSearchPublicChange", this.cbxDXSearchPublicChange),
            };
            WTForms.BindControls(_model, BindingFormats);

            // Handlers are attached after binding while _initDataBinding is still true, so the
            // initial bound values are not persisted.
            SetEventHandlers_CheckBoxes_CheckedChange();

            _initDataBinding = false;
            // Runs after the flag is cleared. If it turns Administration on for the Admins role,
            // that change and its cascade to the descendant boxes do go through the handler.
            EnOrDisableAdministrationCheckbox();
        }

        private void EnOrDisableAdministrationCheckbox()
        {
            // Needs a selected role. The name test ignores case, so "ADMINS" also counts.
            var isAdmin = ((RoleItemModel)lstRoles.SelectedItem).UserRole.Equals("Admins", StringComparison.OrdinalIgnoreCase);

            // The Admins role always ends with Administration checked and locked. Other roles keep
            // their value, with the box enabled.
            cbxAdministration.Checked = cbxAdministration.Checked || isAdmin;
            cbxAdministration.Enabled = !isAdmin;
        }

        private void any_cbx_CheckedChanged(object sender, EventArgs e)
        {
            if (_initDataBinding || _initModel) return;
            var cbx = (CheckBox)sender;
            // The bound member name, e.g. "Parts_R" for cbxPartsR.
            var changedBitPropertyName = cbx.DataBindings[0].BindingMemberInfo.BindingField;

            var modelType = _model.GetType();
            var proInfo = modelType.GetProperty(changedBitPropertyName);
            // If the model has no property of that name, nothing is set, but AddRemoveRoleRight is
            // still called.
            if (proInfo != null)
                proInfo.SetValue(_model, cbx.Checked, null);
            _roleService.AddRemoveRoleRight(changedBitPropertyName, _model);
        }

        private void SetEventHandlers_CheckBoxes_CheckedChange()
        {
            foreach (var bindingFormat in this.BindingFormats)
            {
                var ctrlType = bindingFormat.Ctrl.GetType();
                // Matches on the exact runtime type name, so only these two checkbox types get the
                // handler.
                if (ctrlType.Name == "CheckBox" || ctrlType.Name == "CheckBoxWithDescendants")
                {
                    var cbx = (CheckBox)bindingFormat.Ctrl;
                    cbx.CheckedChanged += any_cbx_CheckedChanged;
                }
            }
        }

        private void lstRoles_SelectedIndexChanged(object sender, EventArgs e)
        {
            UseWaitCursor = true;

            // SelectedItem can be null, e.g. while the list has no selection; then the refresh is
            // skipped.
            _model.SelectedRole = (RoleItemModel)((ListBox)sender).SelectedItem;
            if (_model.SelectedRole != null)
            {
                // Suppresses persistence while the refreshed rights repaint the checkboxes.
                _initModel = true;
                _roleService.Refresh(_model);
                _initModel = false;
                EnOrDisableAdministrationCheckbox();
            }
            UseWaitCursor = false;
        }

        private void btnAllOn_Click(object sender, EventArgs e)
        {
            ChangeAllStates(true);
        }

        private void btnAllOff_Click(object sender, EventArgs e)
        {
            ChangeAllStates(false);
        }

        private void ChangeAllStates(bool CheckedState)
        {
            try
            {
                UseWaitCursor = true;
                // Painting is switched off around the bulk change and back on afterwards.
                Painting = false;
                // Only the currently visible tab is affected. The global rights and the role list
                // stay as they are.
                ClickBoxes(tabRights.SelectedTab, CheckedState);
                Painting = true;
            }
            finally
            {
                UseWaitCursor = false;
            }
        }

        /// <summary>
        /// Recurses into child controls before handling the control itself, in Controls order, and
        /// skips disabled boxes. For "Off" with cbxPartsND checked: cbxPartsND was added before
        /// cbxPartsW and cbxPartsR, so it is unchecked first. That re-enables both, and they are
        /// then unchecked too. Every change is persisted separately through the handler.
        /// </summary>
        private void ClickBoxes(Control sender, bool CheckedState)
        {
            // Is it a container (has controls)?
            // if so, repeat for sub-controls
            foreach (Control ctl in sender.Controls)
                ClickBoxes(ctl, CheckedState);

            // Is it a checkbox? if so, click it
            if (sender is CheckBox checkbox && checkbox.Enabled)
                checkbox.Checked = CheckedState;
        }

        private void frmRoleRights_Load(object sender, EventArgs e)
        {
            // Nothing to preselect unless one of the two options is set.
            if (!initSelectedRole.HasValue && !showLastAddRoleRights)
                return;

            // find last inserted role or the role with ID initSelectedRole
            int maxIDRole = -1, index = -1;
            // In one pass, tracks the highest UserRoleId and its index while looking for
            // initSelectedRole. A match selects that role and returns at once.
            for (int i = 0; i < _model.Roles.Count; i++)
            {
                if (maxIDRole < _model.Roles[i].UserRoleId)
                {
                    maxIDRole = _model.Roles[i].UserRoleId;
                    index = i;
                }
                if (initSelectedRole != null)
                {
                    if (initSelectedRole == _model.Roles[i].UserRoleId)
                    {
                        lstRoles.SetSelected(i, true);
                        return;
                    }
                }
            }
            // Selects the highest-id role only when it is not at position 0, since index must be
            // greater than 0.
            if (showLastAddRoleRights && index > 0)
                lstRoles.SetSelected(index, true);
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
