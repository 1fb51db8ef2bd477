/*
 * Shows progress on a separate ProgressIndicatorForm. Its prb_Process bar carries the range and
 * the steps, and the form itself is the text control, so SetText writes to the form's Text. A
 * cancel on the form is forwarded as this indicator's Cancelled event.
 */
using System;

namespace GalviDex.Base.UI.Components
{
    public class ProgressFormIndicator : ProgressBarWithText
    {
        protected Forms.ProgressIndicatorForm progressForm;

        /// <summary>
        /// Uses the parameterless base constructor, so no ProgressBar is set and every member that
        /// would touch one is overridden here.
        /// </summary>
        public ProgressFormIndicator(Forms.ProgressIndicatorForm progressIndicatorForm = null, bool enableCancel=true)
        {
            progressForm = progressIndicatorForm ?? new Forms.ProgressIndicatorForm(enableCancel);

            // The handler is attached only when cancel is enabled; otherwise the form never raises
            // this indicator's Cancelled event.
            if (enableCancel)
            {
                progressForm.Cancelled += new EventHandler(ProgressForm_Cancelled);
			}

		    TextControl = progressForm;
		}

        private void ProgressForm_Cancelled(object sender, EventArgs e)
        {
            OnCancelled(e);
        }

        public override int Step
        {
            get { return progressForm.prb_Process.Step; }
            set { progressForm.prb_Process.Step = value; }
        }

        public override void Show()
        {
            progressForm.Show();
            // Activate brings the modeless form to the front after Show.
            progressForm.Activate();
        }

        public override void Hide()
        {
            progressForm.Hide();
        }

        public override void Init(int minValue, int maxValue, int step, int initValue)
        {
            progressForm.prb_Process.Minimum = minValue;
            progressForm.prb_Process.Maximum = maxValue;
            progressForm.prb_Process.Step = step;
            progressForm.prb_Process.Value = initValue;
        }

        public override void PerformStep(int stepSize = DefaultStep)
        {
            // As with a plain bar, the step size stays set for later steps; unlike the base, no
            // Refresh is called before DoEvents.
            progressForm.prb_Process.Step = stepSize;
            progressForm.prb_Process.PerformStep();

            System.Windows.Forms.Application.DoEvents();
        }
    }

}
