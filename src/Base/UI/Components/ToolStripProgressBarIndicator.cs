/*
 * Drives a ToolStripProgressBar through the progress indicator interface, showing and hiding it
 * through Visible and mapping the range and steps onto it.
 */
using System.Windows.Forms;

namespace GalviDex.Base.UI.Components
{
    public class ToolStripProgressBarIndicator : DummyProgressIndicator
	{
		private ToolStripProgressBar progressBar;

        public ToolStripProgressBarIndicator(ToolStripProgressBar pBar)
		{
			progressBar = pBar;
		}

		public override int Step
		{
			get { return progressBar.Step; }
			set { progressBar.Step = value; }
		}

		public override void Show() 
		{
            progressBar.Visible = true;
		}
		
		public override void Hide()
        {
            progressBar.Visible = false;
        }


        /// <summary>
        /// Minimum and Maximum are set before Value, so the start value is checked against the new
        /// range, not the old one.
        /// </summary>
        public override void Init(int minValue, int maxValue, int step, int initValue)
        {
            progressBar.Minimum = minValue;
            progressBar.Maximum = maxValue;
            progressBar.Step = step;
            progressBar.Value = initValue;
        }

        public override void PerformStep(int stepSize = DefaultStep)
        {
            // The given size replaces Step for later calls, and DoEvents lets the strip repaint
            // before work on the UI thread resumes.
            progressBar.Step = stepSize;
            progressBar.PerformStep();

            Application.DoEvents();
        }
	}
}
