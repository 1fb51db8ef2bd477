using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO.Compression;
using System.Linq;
using System.Windows.Forms;
using GalviDex.Base.Info;
using GalviDex.Base.UI.Forms;
using NativeMethods = GalviDex.Base.UI.NativeMethods;

namespace GalviDex.Base
{
    /// <summary>
    /// Collection of Form Behaviour Extension methods, the centralized forms behaviour methods and interaction tools
    /// such as message boxes collection and and user requested file path finder.
    /// </summary>
    public static class WTForms
    {
        /// <summary>
        /// The main application form. Assigned once, normally in the Load event of the main form.
        /// </summary>
        public static System.Windows.Forms.Form MainAppForm;

        /// <summary>
        /// To avoid half visible Buttons of a Form located within Mdi window
        /// </summary>
        private const int MdiMinPadding = 3;


        /// <summary>
        /// Default header text for message boxes, error messages, tool tips, window captions, etc.: 
        /// </summary>
        public static readonly string DefaultMessageHeader = $"{ApplicationProperties.ProductTitle} {AppVersion.Major}.{AppVersion.Minor}.{AppVersion.Build}";

        /// <summary>
        /// Reads a shared flag, so callers can skip runtime-only work while a form is shown in the
        /// designer.
        /// </summary>
        public static bool IsDesignMode => GalviDex.Shared.Misc.Environment.IsDesignMode;

        // ---------------------------------------------------------------------
        // controls/forms event helpers
        // ---------------------------------------------------------------------
        #region controls/forms event helpers

        /// <summary>Applies new Databindings to one or more Controls.</summary>
        /// <param name="bindings">An updated BindingFormat object.</param>
        /// <example><code language="csharp" title="Example">
        /// class DialogWindow {
        ///   BindingFormat s1 = new BindingFormat( text_box, "Text", new Customer(), "Name" );
        ///   BindingFormat s2 = new BindingFormat( text_box, "Value", new Float(), "Value" );
        ///   <see cref="BindControls(BindingFormat[])">WTForms.BindControls</see>( s1, s2 );
        /// }</code>
        /// </example>
        public static void BindControls(object bindingSource, params BindingFormat[] bindingFormats) => new BindingFormatsList(bindingFormats).Bind(bindingSource, DataSourceUpdateMode.OnPropertyChanged);

        /// <summary>
        /// Same as the overload above, but the caller picks when the data source is updated. The
        /// other overload always uses OnPropertyChanged.
        /// </summary>
        public static void BindControls(object bindingSource, DataSourceUpdateMode dsUpdateMode, params BindingFormat[] bindingFormats) => new BindingFormatsList(bindingFormats).Bind(bindingSource, dsUpdateMode);

        /// <summary>Releases Databindings of one or more Controls.</summary>
        /// <param name="control">Control.</param>
        public static void UnBindControls(params Control[] ctrls) => ctrls.Cast<Control>().ToList().ForEach(c => c.DataBindings.Clear());

        /// <summary>Releases Databindings of one or more Controls passed within BindingFormat collection.</summary>
        /// <param name="control">Control.</param>
        public static void UnBindControls(IEnumerable<BindingFormat> bfs) => bfs.ToList().ForEach(b => b.Ctrl.DataBindings.Clear());


        /// <summary>
        /// Calls RefreshBoundValue on the control of each binding format, in enumeration order. An
        /// empty sequence does nothing.
        /// </summary>
        public static void ReadValues(IEnumerable<BindingFormat> bfs)
        {
            foreach (var b in bfs)
                b.Ctrl.RefreshBoundValue();
        }
        #endregion

        // ---------------------------------------------------------------------
        // message boxes
        // ---------------------------------------------------------------------
        #region message boxes

        /// <summary>Shows a fixed format message box.</summary>
        /// <param name="message">Message string.</param>
        public static DialogResult ShowMessageBox(string message) => showMessageBox(message, MessageBoxButtons.OK, MessageBoxIcon.None);

        /// <summary>Shows a fixed format error message box.</summary>
        /// <param name="message">Message string.</param>
        /// <param name="exception">Message string.</param>
        public static DialogResult ShowErrorMessageBox(string message, Exception ex = null)
        {
            // Without an exception this is the same plain OK box as ShowWarningMessageBox.
            if (ex == null)
                return showMessageBox(message, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

            // The closing question makes the next box a yes/no choice. OK means the user wants the
            // full exception text.
            string eMsg = message + "\n\n" + WTDebug.MessagesChainAsString(ex) + "\n\nDo you want to see further Information?";

            // Cancel, or closing the box, skips the details and still returns OK below.
            if (showMessageBox(eMsg, MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation) == DialogResult.OK)
            {
                // The Cancel button is relabelled as a clipboard action, so a Cancel result below
                // means "copy" and not "abort".
                CMessageBox m = new CMessageBox
                {
                    BUT_OK = "OK",
                    BUT_CANCEL = "=>Clipboard"
                };
                if (m.Show(ex.ToString(), "Detailed Error:", MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk) == DialogResult.Cancel)
                {
                    // The product header comes first so the pasted text shows which build raised
                    // the error. Clipboard access needs an STA thread.
                    Clipboard.SetText($"{DefaultMessageHeader}\n\n{ex}");
                }
            }
            // Always OK, whatever the user chose, so callers cannot tell whether details were
            // viewed or copied.
            return DialogResult.OK;
        }

        /// <summary>Shows the error message box.</summary>
        /// <param name="ex">The ex.</param>
        /// <returns>DialogResult.</returns>
        public static DialogResult ShowErrorMessageBox(Exception ex) => ShowErrorMessageBox(ex.Message, ex);

        /// <summary>Shows a fixed format question for two answer confirmation: yes or no.</summary>
        /// <param name="message">Message string.</param>
        public static DialogResult ShowYesNoMessageBox(string message) => showMessageBox(message, MessageBoxButtons.YesNo, MessageBoxIcon.Question);

        /// <summary>Shows a fixed format question for three answer confirmation: yes, no or cancel.</summary>
        /// <param name="message">Message string.</param>
        public static DialogResult ShowYesNoCancelMessageBox(string message) => showMessageBox(message, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);

        /// <summary>Shows a fixed format question for two answer confirmation: ok or cancel.</summary>
        /// <param name="message">Message string.</param>
        public static DialogResult ShowResultMessageBox(string message) => showMessageBox(message, MessageBoxButtons.OKCancel, MessageBoxIcon.Question);

        /// <summary>Shows a information message.</summary>
        /// <param name="message">Message string.</param>
        public static DialogResult ShowInfoMessageBox(string message) => showMessageBox(message, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

        /// <summary>Shows an information message.</summary>
        /// <param name="message">Message string.</param>
        public static DialogResult ShowInfoOKCancelMessageBox(string message) => showMessageBox(message, MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk);

        /// <summary>Shows a fixed format warning message box.</summary>
        /// <param name="message">Message string.</param>
        public static DialogResult ShowWarningMessageBox(string message)
            => showMessageBox(message, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

        /// <summary>Shows a paremeterized message box.</summary>
        /// <param name="message">Message string.</param>
        private static DialogResult showMessageBox(string message, MessageBoxButtons mButtons, MessageBoxIcon mIcon)
        {
            // Every box shares DefaultMessageHeader as its caption. No owner is passed, so the
            // currently active window owns the box.
            return MessageBox.Show(message, WTForms.DefaultMessageHeader, mButtons, mIcon);
        }
        #endregion

        // ---------------------------------------------------------------------
        // other messages and behaviours
        // ---------------------------------------------------------------------
        #region other messages and behaviours
        /// <summary>Use this function when the common message box is not accessible (e.g. when the heap is cleared at the end of a service)..</summary>
        /// <param name="err">Error message.</param>
        /// <param name="header">Header text.</param>
        /// <returns>Button message key as integer value.</returns>
        public static int ErrorMsgBoxW( object err, string header = null)
        {
            // An exception gives its Message and a string is passed as is. Any other type becomes
            // null through the "as" cast.
            string errString = (err is Exception ex) ? ex.Message : err as string;

            // Goes straight to the native API with no owner window, so it does not depend on any
            // Windows Forms object still existing. Returns the raw native button id, not a
            // DialogResult.
            return NativeMethods.MessageBox(IntPtr.Zero, errString, header ?? WTForms.DefaultMessageHeader, 0x50010);
        }

        /// <summary>Centers a WTForm on screen </summary>
        /// <param name="form">WTForm.</param>
        public static void CenterOnScreen( Form form)
        {
            Screen scPrimary = Screen.PrimaryScreen;
            // The primary screen always starts at 0,0, so half the free space is the absolute
            // position. Example: bounds 1920 wide, form 800 wide gives Left 560. A form larger
            // than the screen gets a negative position.
            form.Left = (scPrimary.Bounds.Width - form.Width) / 2;
            form.Top = (scPrimary.Bounds.Height - form.Height) / 2;
        }  // end of Form::CenterOnScreen()

        /// <summary>Centers a WTForm by owner Window.</summary>
        /// <param name="form">WTForm.</param>
        public static void CenterByOwner( Form form)
        {
            // An MDI child is centred in its parent container's own coordinates and then clamped
            // to MdiMinPadding, so it never starts above or left of the visible area.
            if (form.MdiParent != null)
            {
	            // Example: parent 1000 wide, form 400 wide gives Left 300. A form wider than its
	            // parent gives a negative value, which the next check raises to 3.
	            form.Left = form.Parent.Width / 2 - form.Width / 2;
	            if (form.Left < MdiMinPadding)
                    form.Left = MdiMinPadding;

	            form.Top = form.Parent.Height / 2 - form.Height / 2;
	            if (form.Top < MdiMinPadding)
                    form.Top = MdiMinPadding;
            }
            else if (form.Owner != null)
            {
	            // The owner's position is in screen coordinates, so the centre is absolute.
	            // Example: owner Left 100 and Width 800, form Width 400, gives Left 300.
	            form.Left = form.Owner.Left + form.Owner.Width / 2 - form.Width / 2;
	            form.Top = form.Owner.Top + form.Owner.Height / 2 - form.Height / 2;
	            // An owner near a screen edge can push the centred form off screen, so it is
	            // pulled back into the working area.
	            FixPosition(form);
            }
            else
                CenterOnScreen(form);
        }  // end of Form::CenterByOwner()
        /// <summary>
        /// Keeps a form mostly inside the working area of its screen (the screen without the
        /// taskbar). It moves the form only when more than half of it lies past the bottom, right
        /// or left edge, or when its top is above the area.
        /// </summary>
        private static void FixPosition(Form f)
        {
            Rectangle rec = Screen.GetWorkingArea(f);

            // Example: area bottom 1040, form height 400. Any Top above 840 is reset to 640, so
            // the bottom edges line up.
            if (f.Top > rec.Bottom - f.Height / 2)
                f.Top = rec.Bottom - f.Height;

            // Runs after the bottom check so the top edge wins when the form is taller than the
            // working area and the title stays reachable.
            if (f.Top < rec.Top)
                f.Top = rec.Top;

            if (f.Left > rec.Right - f.Width / 2)
                f.Left = rec.Right - f.Width;

            // Right below Left plus half the width means more than half of the form lies left of
            // the area.
            if (f.Right < rec.Left + f.Width / 2)
                f.Left = rec.Left;
        }

        /// <summary>Suspends the custom drawing procedure of a Control. </summary>
        /// <param name="control">The control.</param>
        public static void SuspendDrawing(Control control)
        {
            // With redraw off the control stops repainting until ResumeDrawing is called, so calls
            // must be paired. Reading Handle creates the window if it does not exist yet.
            NativeMethods.SendMessage(control.Handle, (int)NativeMethods.Msg.WM_SETREDRAW, new IntPtr(0), IntPtr.Zero);
        }

        public static void ResumeDrawing(Control control)
        {
            // Turning redraw back on does not repaint by itself. The Invalidate below repaints the
            // control and all its children.
            NativeMethods.SendMessage(control.Handle, (int)NativeMethods.Msg.WM_SETREDRAW, new IntPtr(1), IntPtr.Zero);
            control.Invalidate(true);
        }

        /// <summary> Asks the user for the save file path.</summary>
        /// <param name="filePath">The file path.</param>
        public static bool TryAskUserForSaveFilePath(string initialDir, string title, string filter, out string filePath )
        {
            // AddExtension appends the extension of the selected filter when the user types a name
            // without one.
            SaveFileDialog fDlg = new SaveFileDialog { AddExtension = true };

            return TryAskUserForFilePath(fDlg, initialDir, title, filter, out filePath);
        }

        /// <summary> Asks the user for the save file path with an initial file name.</summary>
        /// <param name="filePath">The file path.</param>
        /// <returns></returns>
        public static bool TryAskUserForSaveFilePath(string initialDir, string initialFileName, string title, string filter, out string filePath)
        {
            SaveFileDialog fDlg = new SaveFileDialog { AddExtension = true, FileName = initialFileName };

            return TryAskUserForFilePath(fDlg, initialDir, title, filter, out filePath);
        }

        // below functions all are USER INTERACTION
        /*! \brief Open the Open File Path dialog and get the user selection. */
        public static bool TryAskUserForOpenFilePath(string initialDir, string title, string filter, out string filePath)
        {
            // Only a single file can be picked. TryAskUserForFilePathMulti allows several.
            OpenFileDialog fDlg = new OpenFileDialog { Multiselect = false };

            return TryAskUserForFilePath(fDlg, initialDir, title, filter, out filePath);
        }

        public static bool TryAskUserForOpenFilePath(string initialDir, string initialFileName, string title, string filter, out string filePath)
        {
            OpenFileDialog fDlg = new OpenFileDialog { Multiselect = false, FileName = initialFileName };

            return TryAskUserForFilePath(fDlg, initialDir, title, filter, out filePath);
        }


        private static bool TryAskUserForFilePath(FileDialog fd, string initialDir, string title, string filter, out string filePath)
        {
            // A null path, or one starting with ".", is resolved against
            // WTDataPaths.FileServerPath and normalised. Null gives the server path itself. An
            // empty string does not start with "." and is passed on unchanged.
            fd.InitialDirectory = (initialDir?.StartsWith(".") ?? true) ?
                System.IO.Path.GetFullPath(System.IO.Path.Combine(WTDataPaths.FileServerPath, initialDir ?? "")) :
                initialDir;
            // Filter must be "description|pattern" pairs separated by "|". A malformed filter
            // makes FileDialog throw ArgumentException.
            fd.Filter = filter;
            fd.Title = title;

            if (fd.ShowDialog() == DialogResult.OK)
            {
                filePath = fd.FileName;
                return true;
            }
            // Cancel yields an empty string, never null. The folder picker below yields null
            // instead.
            filePath = "";
            return false;
        }
        /*! \brief Open the Open File Path dialog and get the user selection. */
        public static bool TryAskUserForFilePathMulti(string initialDir, string title, string filter, out string[] filePaths)
        {
            // Applies the same initial-directory rule as TryAskUserForFilePath.
            OpenFileDialog fDlg = new OpenFileDialog
            {
                Multiselect = true,
                InitialDirectory = (initialDir?.StartsWith(".") ?? true) ?
                    System.IO.Path.GetFullPath(System.IO.Path.Combine(WTDataPaths.FileServerPath, initialDir ?? "")) :
                    initialDir,
                Filter = filter,
                Title = title
            };

            if (fDlg.ShowDialog() == DialogResult.OK)
            {
                filePaths = fDlg.FileNames;
                return true;
            }
            // Cancel yields an empty array, never null, so callers can enumerate the result
            // without checking.
            filePaths = new string[0];
            return false;
        }


        public static bool TryGetFolderPath(Environment.SpecialFolder rootFolder, string title, string SelectedPath, out string folderPath)
        {
            FolderBrowserDialog fDlg = new FolderBrowserDialog
            {
                RootFolder = rootFolder,
                Description = title
            };

            // Null or empty leaves the dialog's default selection in place.
            if (!string.IsNullOrEmpty(SelectedPath))
                fDlg.SelectedPath = SelectedPath;


            if (fDlg.ShowDialog() == DialogResult.OK)
            {
                folderPath = fDlg.SelectedPath;
                return true;
            }
            else
            {
                // Null on cancel, unlike the file pickers, which return an empty string.
                folderPath = null;
                return false;
            }
        }
        #endregion
    }  // end of class WTForms
} // end of namespace GalviDex.Base
