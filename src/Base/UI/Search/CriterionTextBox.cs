/*
 * Text box bound to a Criterion that validates text changes through the criterion and keeps the
 * text in AppUserSelections. Assigning Criterion registers it as a validator and hooks two error
 * providers to its Validated event. Each provider receives null on success or the exception on
 * failure.
 */
using System;
using System.ComponentModel;
using NLog;
using GalviDex.Base.UI.Controls;



namespace GalviDex.Base.UI.Search
{
    public class CriterionTextBox : BlinkOnErrorTextBox, IAppUserSelectable
    {
        private static readonly Logger log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        private static readonly AppUserSelections AUSel = AppUserSelections.GetInstance();
        private Criterion _Criterion;
        public Criterion Criterion
        {
            get => _Criterion;
            set
            {
                _Criterion = value;
                if (_Criterion != null)
                    RegisterValidator(_Criterion);
            }
        }


        public bool AppUserSelectionOperationsEnabled { get; set; }

        [Browsable(false)]
        public string SelPropertyName {get;set;}

        void RegisterValidator(Criterion cri)
        {
            // error providers to solve control coloring and text changing in auto valiadtion mode
            var ep = new BlinkControlErrorProvider(this);
            // Both providers receive the same result, in the order they were subscribed.
            cri.Validated += (sender, arg) => ep.SetResult(arg.Value);
            var ep1 = new UndoLastEnteredCharErrorProvider(this, true);
            cri.Validated += (sender, arg) => ep1.SetResult(arg.Value);

            AddValidator(cri, VALIDATE_ON.TEXT_CHANGED);
        }

        public void EnforceText(string text)
        {
            Text = text;
            Validate();
        }

        public void SaveAppUserSelection()
        {
            // Saving requires the switch on and a property name.
            if (AppUserSelectionOperationsEnabled && SelPropertyName.Length > 0)
            {
                log.Debug("Saving AppUserSelection value: {0}={1}", SelPropertyName, this.Text);
                AUSel.SetSetting(SelPropertyName, Text);
            }
        }

        public void RestoreAppUserSelection()
        {
            if (AppUserSelectionOperationsEnabled && SelPropertyName.Length > 0)
                try
                {
                    try
                    {
                        // Restores by property name. An InvalidOperationException keeps the
                        // current text; other errors are logged and rethrown.
                        Text = Convert.ToString(GalviDex.Base.Reflection.GetPropertyValue(AUSel, SelPropertyName));
                    }
                    catch (InvalidOperationException)
                    {
                    }
                    log.Debug("AppUserSelection value restored: {0}={1}", SelPropertyName, this.Text);
                }
                catch (Exception ex)
                {
                    log.Debug("Error happened when restoring AppUserSelection for {0}, see exception details below:", this.Name);
                    WTDebug.Exception2Console(ex);
                    throw;
                }
        }
    }
}
