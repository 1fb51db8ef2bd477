/*
 * Implements the progress indicator interface with no visible effect: only Step is stored,
 * subclasses override what they need, and Dispose calls Hide so a using block ends with the
 * indicator hidden.
 */
using System;

namespace GalviDex.Base.UI.Components
{
    public class DummyProgressIndicator : IProgressIndicator, IDisposable
    {
        public const int DefaultStep = 1;

        public DummyProgressIndicator() {}

    public virtual int Step { get; set; }

    public virtual void Show() 
		{
		}
		
		public virtual void Hide()
		{
		}

        public virtual void Init(int minValue, int maxValue, int step, int initValue)
        {
            Step = step;
        }

        public virtual void Init(int maxValue = 100)
        {
            // Defaults to range 0..maxValue, step 1 and start 0; for example, Init() gives 0..100.
            Init(0, maxValue, DefaultStep, 0);
		}

        public virtual void PerformStep(int stepSize = DefaultStep) { }
		public virtual void PerformStep(string stepDescription) { }	
		public virtual void SetText(string text) { }
		
		public virtual void Dispose() 
		{
			Hide();
		}

        public event EventHandler Cancelled;
        /// <summary>
        /// Subclasses raise Cancelled through this method, and with no subscribers nothing happens.
        /// </summary>
        protected virtual void OnCancelled(EventArgs ea)
        {
            Cancelled?.Invoke(this, ea);
		}
	}
}
