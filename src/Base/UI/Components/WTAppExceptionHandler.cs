/*
 * Reports unhandled exceptions in an error dialog, logs them, and may close the application. An
 * instance holds a fixed message and supplies handlers for exceptions on the UI thread and on
 * other threads. Both paths end in the static ProcessException, which shows the dialog and can
 * then show the full exception text with a copy-to-clipboard choice. It exits when the user picks
 * Abort or when showing the dialog fails.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using GalviDex.Base.UI.Forms;

namespace GalviDex.Base.UI.Components
{
	public class WTAppExceptionHandler
    {
		private static readonly Logger log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private readonly String ErrorMessage;

        public WTAppExceptionHandler(String errorMessage)
        {
			ErrorMessage = errorMessage;
		}

        public void OnUIThreadException(object sender, System.Threading.ThreadExceptionEventArgs t)
        {
			ProcessException(t.Exception);
		}

        public void OnNonUIThreadException(object sender, UnhandledExceptionEventArgs t)
        {
			// ExceptionObject is passed as a format argument of a new WTException rather than
			// rethrown as the exception itself.
			ProcessException(new WTException("Non-UI thread exception occured: {0}", t.ExceptionObject)); 
		}

        public void ProcessException(Exception e)
        {
            ProcessException(e,ErrorMessage);
		}

        public static void ProcessException(Exception e, String errorMessage, Boolean offerFurtherInfo = true)
        {
            // Starts as Cancel, so if showing the dialog throws, the later check calls
            // Application.Exit again.
            DialogResult result = DialogResult.Cancel;
			try
			{
				log.Info("Displaying ThreadExceptionDialog with message: "+errorMessage);
				log.Debug("Exception happened: {0}", WTDebug.Exception2String(e));
				result = ShowThreadExceptionDialog(e, errorMessage, offerFurtherInfo);
			}
			catch(Exception ex)
			{
				try
				{
					log.Debug("An error while displaying ThreadExceptionDialog happened. Displaying error info: {0}", WTDebug.Exception2String(ex));
					WTForms.ShowErrorMessageBox(e);
				}
				finally
				{
					log.Debug("Exiting application");
					// Exit runs in finally, so the application is asked to close even when the
					// fallback message box fails too.
					Application.Exit();
				}
			}
			if (offerFurtherInfo)
			{
				// Yes comes from the three-button layout and OK from the two-button one; both mean
				// the user asked for details.
				if ((result == DialogResult.Yes)||(result == DialogResult.OK))
				{
					CMessageBox detailBox = new CMessageBox();
					detailBox.BUT_OK = "OK";
					detailBox.BUT_CANCEL = "=>Clipboard";
					DialogResult res = detailBox.Show(e.ToString(),"Detailed Error:", MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk);
					// The Cancel button is relabelled, so Cancel here means copy the product
					// version and the exception text to the clipboard.
					if (res == DialogResult.Cancel)
						Clipboard.SetText(String.Format("{0}\n\n{1}", Application.ProductVersion, e));
				}
			}
            // Abort is the Cancel button in both layouts, so it exits; No, or OK in the
            // single-button layout, keeps the application running.
            if (result == DialogResult.Cancel)
            {
                Application.Exit();
            }
        }

        private static DialogResult ShowThreadExceptionDialog(Exception e, String errorMessage, Boolean offerFurtherInfo = true)
        {
			CMessageBox detailBox;
			MessageBoxButtons buttons;
			// When the flag is set, No is offered to continue without details; otherwise only Yes
			// and Abort are offered, or one button when no details are offered.
			if (TempSettings.GetInstance().WTIsReady)
			{
				detailBox = new CMessageBox();
				detailBox.BUT_YES = "Yes";
				detailBox.BUT_NO = "No";
				detailBox.BUT_CANCEL = "Abort";
				buttons = MessageBoxButtons.YesNoCancel;
			}
			else
			{
				detailBox = new CMessageBox();
				detailBox.BUT_OK = "Yes";
				detailBox.BUT_CANCEL = "Abort";
				if (offerFurtherInfo)
				{
					buttons = MessageBoxButtons.OKCancel;
				}
				else
				{
					buttons = MessageBoxButtons.OK;
				}
			}

			// For a null exception the chain text is null, which string concatenation treats as
			// empty.
			String msg = errorMessage + "\n\n" + (e != null ? WTDebug.MessagesChainAsString(e) : null) + (offerFurtherInfo ? "\n\nDo you want to see further Information?" : "");
			return detailBox.Show(msg, WTForms.DefaultMessageHeader, buttons, MessageBoxIcon.Error);
		}
	}
}
