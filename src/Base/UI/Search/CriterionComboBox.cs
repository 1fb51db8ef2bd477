/*
 * Combo box that feeds its SelectedValue into a criterion and keeps the choice in
 * AppUserSelections. An optional master check box enables or disables it: with
 * MasterCheckBoxAsDisabler true, a checked master disables the combo, and clicking the combo moves
 * the master back to the enabling state. Saving is off from construction and while the data source
 * is changing. It is switched on once the data source has changed, and the SelectedValueChanged
 * handler is attached then. RestoreAppUserSelection reapplies a saved integer value or resets the
 * combo.
 */
using System;
using System.Windows.Forms;
using NLog;
using GalviDex.Base.UI.Controls;


namespace GalviDex.Base.UI.Search
{
    public class CriterionComboBox : WTComboBox, IAppUserSelectable
    {

        private static readonly Logger log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        public ICriterion Criterion;
        private CheckBox _MasterCheckBox;
        public CheckBox MasterCheckBox
        {
            get => _MasterCheckBox;
            // Attaching a master applies its current state at once, so colors and criteria are
            // right before its first CheckedChanged.
            set
            {
                _MasterCheckBox = value;
                if (value != null)
                {
                    _MasterCheckBox.CheckedChanged += _MasterCheckBox_CheckedChanged;
                    _MasterCheckBox_CheckedChanged(_MasterCheckBox, new System.EventArgs());
                }
            }
        }

        public bool MasterCheckBoxAsDisabler = true;

        private void _MasterCheckBox_CheckedChanged(object sender, System.EventArgs e) => ProcessMasterCheckBoxChange((sender as CheckBox).Checked);

        protected virtual void ProcessMasterCheckBoxChange(bool isChecked)
        {
            // The enabled state is isChecked XOR MasterCheckBoxAsDisabler; with the default true,
            // a checked master gives the disabled color and SwitchCriteria(false).
            BackColor = (isChecked ^ MasterCheckBoxAsDisabler) ? WTComboBox.DefaultBackColor : WTComboBox.DefaultDisabledBackColor;
            SwitchCriteria(isChecked ^ MasterCheckBoxAsDisabler);
        }

        /// <summary>
        /// Empty hook for subclasses that react to enabling or disabling.
        /// </summary>
        protected virtual void SwitchCriteria(bool enableCriteria)
        {
        }

        public CriterionComboBox()
        {
            this.AppUserSelectionOperationsEnabled = false;
            this.Click += CriterionComboBox_Click;
            this.DataSourceChanging += CriterionComboBox_DataSourceChanging;
            this.DataSourceChanged += CriterionComboBox_DataSourceChanged;
        }

        private void SetMasterBoxChecked(bool _checked)
        {
            // A selectable master also records the new state in AppUserSelections; a plain
            // CheckBox is only toggled.
            if (MasterCheckBox != null)
                if (MasterCheckBox is AppUserSelectableCheckBox)
                    (MasterCheckBox as AppUserSelectableCheckBox).SetCheckedAndSave(_checked);
                else
                    MasterCheckBox.Checked = _checked;
        }


        private void CriterionComboBox_Click(object sender, System.EventArgs e)
        {
            // Clicking the combo moves the master to the enabling state, which means unchecked
            // with the default settings.
            SetMasterBoxChecked(!MasterCheckBoxAsDisabler);
        }

        private void CriterionComboBox_DataSourceChanging(object sender, EventArgs e)
        {
            // Selection changes raised while the data source is being replaced are therefore not
            // saved.
            AppUserSelectionOperationsEnabled = false;
        }

        private void CriterionComboBox_DataSourceChanged(object sender, System.EventArgs e)
        {
            this.AppUserSelectionOperationsEnabled = true;
            // The selection handler is attached only once a data source exists.
            if (this.DataSource != null)
            {
                this.SelectedValueChanged += CriterionComboBox_SelectedValueChanged;
                if ((this.SelPropertyName??string.Empty).Length > 0)
                    if (!AppUserSelections.GetInstance().SettingExists(this.SelPropertyName))   // there's no App User Selection setting saved yet
                    {
                        CriterionComboBox_SelectedValueChanged(this, System.EventArgs.Empty);   // we have to set the criterion initial value - either empty of blank depending on Master Box Checked / Unchecked
                        SetMasterBoxChecked( this.MasterCheckBoxAsDisabler );                   // If App User Selection were saved we wouldn't reset the value because it would be reset further in restoring one
                    }
            }
        }
        public virtual void LoadData(WTDataProvider wtdp)
        {
        }

        private void CriterionComboBox_SelectedValueChanged(object sender, System.EventArgs e) => SetCriteria(SelectedValue);

        protected virtual void SetCriteria(object selectedValue)
        {
            // A null selection resets the criterion without saving; a real selection is applied
            // and then saved.
            if (this.Criterion != null)
                if (selectedValue==null)
                    (this.Criterion as Criterion).Reset();
                else
                {
                    (this.Criterion as Criterion).Set(selectedValue);
                    SaveAppUserSelection();
                }
        }

        public override void RestoreAppUserSelection()
        {
            if (!AppUserSelectionOperationsEnabled ||  string.IsNullOrEmpty(SelPropertyName)) 
                return;

            // The flag stays set for the whole restore and is cleared in finally, even when an
            // exception is rethrown.
            IsRestoringAppUserSelection = true;

            try
            {
                AppUserSelections aus = AppUserSelections.GetInstance();
                // Saved values are read as int?, so the selection is expected to be convertible to
                // an integer.
                var SetValue = aus.GetSetting<int?>(this.SelPropertyName);

                // No saved value, or one equal to NullValue, resets the combo and puts the master
                // in its disabling state. When the saved value equals the current selection,
                // assigning it would raise no change, so OnSelectedValueChanged is called directly
                // to reapply the criterion.
                if (!SetValue.HasValue || SetValue.Equals(NullValue))
                {
                    Reset();
                    if (MasterCheckBox != null)
                        SetMasterBoxChecked(this.MasterCheckBoxAsDisabler);
                }
                else
                    if (this.SelectedValue != null && SetValue == Convert.ToInt32(this.SelectedValue))
                        this.OnSelectedValueChanged(EventArgs.Empty);
                                                                // otherwise, set SelectedValue:
                    else
                        SelectedValue = SetValue;

                log.Debug("AppUserSelection value restored: {0}={1}", this.SelPropertyName, this.SelectedValue);

            }
            catch (Exception ex)
            {
                log.Warn("An error has occured when restoring value of '{0}' in AppUserSelections: {1}", this.SelPropertyName, ex.Message);
                throw;
            }
            finally
            {
                IsRestoringAppUserSelection = false;
            }
        }
    }
}
