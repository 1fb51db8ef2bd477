/*
 * Extends the form-based progress indicator with a second bar on a detailed form, handed out as
 * its own indicator so sub-steps can be shown beside overall progress.
 */
using System.Windows.Forms;
using GalviDex.Base.UI.Forms;

namespace GalviDex.Base.UI.Components
{
    public class DetailedProgressFormIndicator : ProgressFormIndicator
    {
        private ProgressBarIndicator PBIndicator;

        public DetailedProgressFormIndicator(DetailedProgressIndicatorForm progressIndicatorForm = null, bool enableCancel = false) 
            : base(progressIndicatorForm ?? new DetailedProgressIndicatorForm(enableCancel), enableCancel)
        {
            // The cast holds because the base receives either the passed
            // DetailedProgressIndicatorForm or a new one, and false leaves the detail bar's
            // visibility alone on Show and Hide.
            PBIndicator = new ProgressBarIndicator(((DetailedProgressIndicatorForm)progressForm).prb_Details, false);
		}

		public IProgressIndicator GetSecondProgressIndicator()
		{
            return PBIndicator;
		}
    }

}
