/*
 * Check boxes that push their state into a Criterion: every CheckedChanged calls Criterion.Set
 * with the bool, inverted when ReverseLogic is set. AppUserSelectableCheckBox also saves its state
 * to the shared AppUserSelections instance on each user click and can restore it later. When the
 * restored state equals the current one, it raises CheckedChanged itself so the criterion is still
 * set.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using NLog;

namespace GalviDex.Base.UI.Search
{
    public class CriterionCheckBox : CheckBox
    {
        public Criterion Criterion {get;set;}
        public bool ReverseLogic { get; set; } // if true then control values are reversed in its Criterion

        bool CriterionChecked
        {
            // XOR with ReverseLogic: with ReverseLogic true, a checked box passes false to the
            // criterion.
            get => ReverseLogic ^ Checked; 
            set => Checked = value ^ ReverseLogic;
        }

        public CriterionCheckBox()
        {
            ReverseLogic = false;
            Initialize();
        }

        void Initialize()
        {
            this.CheckedChanged += CriterionCheckBox_CheckedChanged;
        }

        /// <summary>
        /// With no criterion assigned, the change is ignored.
        /// </summary>
        private void CriterionCheckBox_CheckedChanged(object sender, EventArgs e) => Criterion?.Set(CriterionChecked);

    }

    public class AppUserSelectableCheckBox : CriterionCheckBox, IAppUserSelectable
    {
        private static readonly Logger log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        private static readonly AppUserSelections AUSel = AppUserSelections.GetInstance();

        public AppUserSelectableCheckBox() : base()
        {
            AppUserSelectionOperationsEnabled = true;
            // Setting Checked from code does not raise Click, so only user clicks save here; code
            // that must also save uses SetCheckedAndSave.
            this.Click += (object sender, EventArgs args) => SaveAppUserSelection();
        }

        public bool AppUserSelectionOperationsEnabled { get; set; }
        [Browsable(false)]
        public string SelPropertyName { get; set; }
        public void SetCheckedAndSave(bool _checked)
        {
            Checked = _checked;
            SaveAppUserSelection();
        }

        public void SaveAppUserSelection()
        {
            // Saving needs both the switch on and a non-empty property name.
            if (AppUserSelectionOperationsEnabled && !string.IsNullOrEmpty(SelPropertyName))
            {
                log.Debug("Saving AppUserSelection value: {0}={1}", SelPropertyName, this.Checked);
                AUSel.SetSetting(SelPropertyName, Checked);
            }
        }

        public void RestoreAppUserSelection()
        {
            if (AppUserSelectionOperationsEnabled && !string.IsNullOrEmpty(SelPropertyName))
                try
                {
                    // we should remember this to perform necessary action further
                    var checkedPrevValue = Checked;
                    try
                    {
                        // Reads the saved value by property name; an InvalidOperationException
                        // leaves the box unchanged.
                        this.Checked = Convert.ToBoolean(GalviDex.Base.Reflection.GetPropertyValue(AUSel, SelPropertyName));
                    }
                    catch (InvalidOperationException)
                    {
                    }
                    log.Debug("AppUserSelection value restored: {0}={1}", SelPropertyName, this.Checked);

                    if (this.Checked == checkedPrevValue)       // we should manually call the event further because
                        this.OnCheckedChanged( EventArgs.Empty);   // no change was made via the property
                }
                catch (Exception ex)
                {
                    log.Debug("Error happened when restoring AppUserSelection for {0}, see exception details below:", this.Name);
                    WTDebug.Exception2Console(ex);
                    // After logging, the exception is rethrown to the caller.
                    throw;
                }
        }

    }

}
