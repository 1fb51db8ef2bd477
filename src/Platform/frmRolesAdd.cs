/*
 * Dialog for entering a new role name. The text box is bound to RolesAddModel.Name, and OK saves
 * the role through the role service. DialogResult becomes OK only when a role was actually added,
 * and frmRoles relies on that before it reloads.
 */
using System;
using System.Windows.Forms;
using GalviDex.Base;
using static GalviDex.Base.Msg;
using GalviDex.Business.Interfaces;
using GalviDex.Models;

namespace GalviDex.Platform
{
    public sealed partial class frmRolesAdd : WTTechForm
    {
        private readonly IRoleService _roleService;
        private RolesAddModel _model;

        public frmRolesAdd(IRoleService roleService)
        {
            _roleService = roleService;
            InitializeComponent();
        }

        protected override void InitModel()
        {
            _model = _roleService.GetModel<RolesAddModel>();
            base.InitModel();
        }

        protected override void DataBinding()
        {
            BindingFormats = new[]
            {
                new BindingFormat("Name", txtRoleName)
            };

            WTForms.BindControls(_model, BindingFormats);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // An empty name leaves the dialog open with no message. An existing name shows an
            // error and also keeps the dialog open.
            if (string.IsNullOrEmpty(_model.Name)) return;

            if (!_roleService.ExistRole(_model.Name))
            {
                _roleService.AddRole(_model);
                DialogResult = DialogResult.OK;
            }
            else
            {
                ShowErrorMessageBox(WTLang.GetMsg(WTT.ExRoleAlreadyExists, "There already exists a User Role stored as \"<1>\"")
                    .Replace("<1>", _model.Name));
            }

        }
    }
}
