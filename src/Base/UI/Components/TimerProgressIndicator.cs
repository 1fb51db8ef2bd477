/*
 * Shows a modal progress form that fills itself and closes on its own, so callers only call Show.
 * The duration is split into 50 ms ticks of a WinForms timer, which fire on the UI thread while
 * ShowDialog runs its message loop. Each tick advances the bar by one, and after the last tick
 * Finish stops the timer and hides the form, which ends ShowDialog.
 */
using System;
using System.Windows.Forms;

namespace GalviDex.Base.UI.Components
{
    /// <summary>
    /// Represents a self-contained progress indicator
    /// (has not to be explicitly stopped, closed or disposed)
    /// </summary>
    public class TimerProgressIndicator : ProgressFormIndicator
    {
        private const int MIN_DURATION = 200; // [ms]
        private const int StepDuration = 50; //[ms]

        private readonly int Duration;
        private readonly int Steps;

        private Timer timer;
        private int currentStep;
        public TimerProgressIndicator(int duration) :base(null, false)
        {
            Duration=duration;
            // Uses integer division: 1000 ms gives 20 steps, and 120 ms gives 2.
            Steps = Duration/StepDuration;
        }

        private void Start()
        {
            Init(Steps);
            // Below 200 ms no timer is created, so Show skips the dialog entirely.
            if (Duration < MIN_DURATION)
            {
                Finish();
                return;
            }

            timer = new Timer();
            timer.Tick += Timer_Tick;
            timer.Interval = StepDuration;
            timer.Start();
        }

        public override void Show()
        {
            Start();
            if (timer != null)
                progressForm.ShowDialog();
        }

        private void Timer_Tick(object sender, EventArgs e)
        {
            PerformStep(1);
            // With 20 steps the bar is full at tick 20, and Finish runs on tick 21, so the full
            // bar stays visible for one more tick.
            if(++currentStep > Steps)
            {
               Finish();
            }
        }

        private void Finish()
        {
            timer?.Stop();
            Hide();
        }
    }
}
