/*
 * Drives a WinForms ProgressBar through the progress indicator interface, mapping Init, Step and
 * PerformStep straight onto the bar, and pumps the message loop after each step so the bar
 * repaints while work runs on the UI thread.
 */
using System.Windows.Forms;

namespace GalviDex.Base.UI.Components
{
    public class ProgressBarIndicator : DummyProgressIndicator
    {
        protected ProgressBar progressBar;

        /// <summary>
        /// When false, Show and Hide leave Visible alone, and Hide instead resets the bar to its
        /// minimum.
        /// </summary>
        private bool ChangeProgressbarVisibility;

        /// <summary>
        /// Leaves progressBar null, so a subclass using this constructor must override every member
        /// that reads it.
        /// </summary>
        protected ProgressBarIndicator() {}

        public ProgressBarIndicator(ProgressBar pBar, bool changeProgressbarVisibility = true)
		{
			progressBar = pBar;
			ChangeProgressbarVisibility = changeProgressbarVisibility;
		}

		public override int Step
		{
			get { return progressBar.Step; }
			set { progressBar.Step = value; }
		}

		public override void Show() 
		{
			if (ChangeProgressbarVisibility)
            {
                progressBar.Visible = true;
            }
		}
		
		public override void Hide()
        {
            if (ChangeProgressbarVisibility)
            {
                progressBar.Visible = false;
            }
            else
            {
                progressBar.Value = progressBar.Minimum;
            }
        }


        public override void Init(int minValue, int maxValue, int step, int initValue)
        {
            progressBar.Minimum = minValue;
            progressBar.Maximum = maxValue;
            progressBar.Step = step;
            progressBar.Value = initValue;
        }

        public override void PerformStep(int stepSize = DefaultStep) 
        {
            // The given size replaces the bar's Step, so it stays in effect for later steps on the
            // same bar.
            progressBar.Step = stepSize;
            progressBar.PerformStep();
            progressBar.Refresh();

            // DoEvents handles pending messages so the repaint shows, and it also lets other UI
            // events run at this point.
            Application.DoEvents();
        }
	}
}
