/*
 * Signals progress only through the mouse cursor: the wait cursor on Show and the default on Hide,
 * while its Init, PerformStep and SetText overrides do nothing.
 */
using System.Windows.Forms;

namespace GalviDex.Base.UI.Components
{
    public class WaitingProgressIndicator : DummyProgressIndicator
    {
        /// <summary>
        /// Returns the initialized instance
        /// </summary>
        /// <returns></returns>
        public static WaitingProgressIndicator GetInstance()
        {
            // The instance is returned already shown, so callers only need Hide or Dispose, and
            // the base Dispose calls Hide.
            WaitingProgressIndicator wpi = new WaitingProgressIndicator();
            wpi.Show();
            return wpi;
        }
        public override void Show() 
		{
            Cursor.Current = Cursors.WaitCursor;
        }
		
		public override void Hide()
        {
            Cursor.Current = Cursors.Default;
        }

        public override void Init(int minValue, int maxValue, int step, int initValue)
        {
        }

        public override void Init(int maxValue)
        {
        }

        public override void PerformStep(int stepSize = DefaultStep)
        {
        }

        public override void SetText(string text)
        {
        }
    }
}
