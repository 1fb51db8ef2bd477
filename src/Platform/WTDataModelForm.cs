/*
 * Binds an entity service and its model to a master-data form: header buttons create, copy, delete
 * and save records through the service, and record loads go through LoadData. Every change of the
 * model's current record is logged to the service's action log, passed to
 * CurrentDataModelChangedProc for subclasses and refreshes the revision-status button. Pending
 * edits are saved before actions that load, add, copy or print a record, and the save, copy,
 * delete and print actions do nothing while no record is loaded.
 */
using System;
using System.Windows.Forms;
using GalviDex.Base;
using GalviDex.Base.UI.Forms;
using GalviDex.Base.UI.Messages;
using GalviDex.Base.UI.Results;
using GalviDex.Models.DataModels;
using GalviDex.Platform.UserAccess;
using GalviDex.Protection;
using GalviDex.Services;

namespace GalviDex.Platform
{
    public partial class WTDataModelForm : WTMasterDataForm
    {
        /// <summary>
        /// Set only by the service constructor; _model comes from _service.GetModel and is the
        /// object every load, save, copy and delete acts on.
        /// </summary>
        protected GalviDex.Business.Interfaces.IEntityService _service;
        protected GalviDex.Business.Interfaces.IEntityModel _model;

        #region Initialization

        private void InitializeComponent()
        {
            this.wtMasterDataHeader.SuspendLayout();
            this.SuspendLayout();
            // 
            // rbpDataset
            // 
            this.rbpDataset.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.rbpDataset.Size = new System.Drawing.Size(127, 85);
            // 
            // rbpNavigation
            // 
            this.rbpNavigation.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.rbpNavigation.Size = new System.Drawing.Size(75, 85);
            this.Titlebar.Help = true;
            // 
            // WTEntityForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(647, 465);
            this.Name = "WTEntityForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.WTEntityModelForm_FormClosing);
            this.wtMasterDataHeader.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private void InitializeInstance()
        {
            this.InitializeComponent();

            Titlebar.Print = true;

            wtMasterDataHeader.SaveButtonClick += (_, __) => HandleSaveButtonClick();
            wtMasterDataHeader.NewButtonClick += (_, __) => HandleNewButtonClick();
            wtMasterDataHeader.CopyButtonClick += wtMasterDataHeader_CopyButtonClick;
            wtMasterDataHeader.DeleteButtonClick += (_, __) => HandleDeleteButtonClick();
            wtMasterDataHeader.RCStatusButtonClick += wtMasterDataHeader_RCStatusButtonClick;
            // _model must already be assigned here, which is why the service constructor sets it
            // before calling this method.
            _model.DataModelChanged += WTEntityForm_DataModelChanged;

            // License changes for every product are forwarded through SafeInvoke; LicenseChanged
            // itself reacts only to EW10 and NC10.
            WTLicense.OnLicenseChange += (WTLicense.Product section, WTLicense.Mode newLicenseStatus) =>
                this.SafeInvoke((WTDataModelForm d) => d.LicenseChanged(section, newLicenseStatus));

            wtMasterDataHeader.PrevButtonClick += wtMasterDataFooter_PrevButtonClick;
            wtMasterDataHeader.NextButtonClick += wtMasterDataFooter_NextButtonClick;
            wtMasterDataHeader.SWinButtonClick += wtMasterDataFooter_SWinButtonClick;

            Text = "WTEntityForm";
        }

        private void LicenseChanged(WTLicense.Product section, WTLicense.Mode newLicenseStatus)
        {
            if (section == WTLicense.Product.EW10 || section == WTLicense.Product.NC10)
            {
                if (!IsDisposed)
                {
                    // Controls are enabled only while a record is loaded, so a license change
                    // cannot enable editing on an empty form.
                    EnableControls(_model.CurrentDataModel != null);
                }
            }
        }

        private void WTEntityForm_DataModelChanged(object sender, EventArgs e)
        {
            // The sender is cast to BaseDataModel, so the model must raise this event with a
            // BaseDataModel as sender.
            _service.AddToActionLog((BaseDataModel)sender);
            CurrentDataModelChangedProc((BaseDataModel)sender);
            UpdateLastRevisionOnButton();
        }

        protected virtual void CurrentDataModelChangedProc(BaseDataModel dataModel)
        {
            //method stub (do nothing)
        }

        #endregion

        #region Record navigation

        public virtual void LoadData(int id)
        {
            // Defaults to the variant that passes true, calling LoadDataModel rather than
            // LoadDataModelIfFound.
            LoadData(id, true);
        }

        protected virtual void LoadData(int id, bool unloadEntityIfNotFound)
        {
            if (unloadEntityIfNotFound)
            {
                _service.LoadDataModel(_model, id);
            }
            else
            {
                _service.LoadDataModelIfFound(_model, id);
            }
        }

        private void OnKeyDown(object sender, KeyEventArgs e)
        {
            // Modifiers must equal Control exactly, so Ctrl+Shift+Left does not navigate.
            // SuppressKeyPress keeps the handled keystroke from reaching the focused control.
            if (e.Modifiers == Keys.Control)
            {
                if (e.KeyCode == Keys.Left)
                {
                    e.SuppressKeyPress = true;
                    this.HandlePrevItem();
                }
                else if (e.KeyCode == Keys.Right)
                {
                    e.SuppressKeyPress = true;
                    this.HandleNextItem();
                }
                else if (e.KeyCode == Keys.S)
                {
                    e.SuppressKeyPress = true;
                    // Ctrl+S uses SaveData, which asks the service to save even when nothing
                    // changed.
                    this.SaveData();
                }
            }
        }

        #endregion
        #region Edit

        protected void SaveData()
        {
            // Both save methods skip when no record is loaded and show the same error box when the
            // result is not OK; SaveDataIfChanged below leaves the change check to the service.
            if (_model.CurrentDataModel != null)
            {
                Result result = _service.SaveDataModel(_model);

                if (!result.OK)
                {
                    EntityMessages.ErrorSaveRecord.ShowErrorMessageBox();
                }
            }
        }

        protected void SaveDataIfChanged()
        {
            if (_model.CurrentDataModel != null)
            {
                Result result = _service.SaveDataModelIfChanged(_model);

                if (!result.OK)
                {
                    EntityMessages.ErrorSaveRecord.ShowErrorMessageBox();
                }
            }
        }

        #endregion

        #region Revision control stuff

        private bool GetRCVisible()
        {
            // States at or below Unknown count as untracked; such a record shows revision status
            // only with a valid RC tool license and TrackSettings true.
            bool isUntrackedRevisionState = (Models.States.RCState)_service.GetLastRevisionState(_model) <= Models.States.RCState.Unknown;

            return isUntrackedRevisionState && WTLicenseProxy.IsRCToolLicenseValid && TrackSettings;
        }

        protected virtual void UpdateLastRevisionOnButton()
        {
            // Example: a revisioned record in a state above Unknown always shows its abbreviation;
            // one at Unknown or below shows it only when GetRCVisible allows, otherwise text and
            // tooltip are cleared.
            if (_service.IsRevisionedDataModel(_model) && ((Models.States.RCState)_service.GetLastRevisionState(_model) > Models.States.RCState.Unknown || GetRCVisible()))
            {
                // The abbreviation follows WTConst.CrLf and a space, while the tooltip carries the
                // full state name.
                btnRCStatus.Text = WTConst.CrLf + " " + _service.GetLastRevisionStateAbbreviation(_model);
                toolTipWT.SetToolTip(btnRCStatus, _service.GetLastRevisionStateName(_model));
            }
            else
            {
                btnRCStatus.Text = string.Empty;
                toolTipWT.SetToolTip(btnRCStatus, string.Empty);
            }
        }

        #endregion
        #region Buttons & events

        protected void wtMasterDataHeader_CloseButtonClick(object sender, EventArgs e)
        {
            Close();
        }

        protected void wtMasterDataHeader_CopyButtonClick(object sender, EventArgs e)
        {
            if (_model.CurrentDataModel != null)
            {
                if (EntityMessages.QueryCopyRecord.ShowConfirmationBox() == DialogResult.OK)
                {
                    // Pending edits are saved before the service copies the current record, and
                    // the revision button is refreshed afterwards.
                    SaveDataIfChanged();
                    _service.CopyCurrentDataModel(_model);
                    UpdateLastRevisionOnButton();
                }
            }
        }

        /// <summary>
        /// Returns the service result's OK flag; false when no record is loaded or the user
        /// declines. On failure the result shows its own message.
        /// </summary>
        protected virtual bool HandleDeleteButtonClick()
        {
            if (_model.CurrentDataModel != null)
            {
                if (EntityMessages.QueryDeleteRecord.ShowConfirmationBox() == DialogResult.OK)
                {
                    Result result = _service.DeleteCurrentDataModel(_model);
                    result.ShowMessageIfFailed();
                    UpdateLastRevisionOnButton();
                    return result.OK;
                }
            }
            return false;
        }

        protected virtual bool HandleNewButtonClick()
        {
            // Unlike copy and delete, this needs no loaded record; pending edits are saved before
            // the new record is added.
            if (EntityMessages.QueryCreateRecord.ShowConfirmationBox() == DialogResult.OK)
            {
                SaveDataIfChanged();

                Result result = _service.AddDataModel(_model);

                UpdateLastRevisionOnButton();

                return result.OK;
            }

            return false;
        }

        private void HandlePrintButtonClick(object sender, EventArgs e)
        {
            Print();
        }

        protected override void Print()
        {
            if (_model.CurrentDataModel != null)
            {
                SaveDataIfChanged();

                // Unsaved edits are written first, then the current record is printed by its ID.
                WTPrint.Print(WTDP, _model.CurrentDataModel.ID, ReportTreeLocation);
            }
        }

        protected virtual void wtMasterDataHeader_RCStatusButtonClick(object sender, EventArgs e)
        {
        }

        protected virtual void HandleSaveButtonClick()
        {
            if (_model.CurrentDataModel != null)
            {
                SaveData();
            }
        }

        #endregion

    }
}
