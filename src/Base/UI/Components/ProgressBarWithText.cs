/*
 * Pairs a progress bar with a text control: Show and Hide toggle both, and SetText writes the
 * text, refreshes it and pumps messages so it appears at once.
 */
using System.Windows.Forms;

namespace GalviDex.Base.UI.Components
{
    public class ProgressBarWithText : ProgressBarIndicator
    {
        protected Control TextControl { get; set; }

        /// <summary>
        /// Leaves the bar and the text control unset for subclasses that assign them themselves.
        /// </summary>
        protected ProgressBarWithText() { }

        public ProgressBarWithText(ProgressBar pBar, Control textControl) : base(pBar, true)
		{
			TextControl = textControl;
		}

        public override void Show() 
		{
            base.Show();
			TextControl.Visible = true;
		}
		
		public override void Hide()
        {
            base.Hide();
            TextControl.Visible = false;
        }

        public override void SetText(string text)
        {
            TextControl.Text = text;
            TextControl.Refresh();

            Application.DoEvents();
        }
    }
}
