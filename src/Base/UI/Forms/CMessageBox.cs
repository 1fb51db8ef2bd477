/*
 * Shows a standard MessageBox whose button captions can be replaced. Show installs a CBT hook for
 * the current thread, then calls MessageBox.Show. When the dialog is activated, DialogHookProc
 * writes each non-null caption property into the button with the matching control ID, and the hook
 * is removed once the box closes. The hook handle and the delegate are static, so all instances
 * share them.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace GalviDex.Base.UI.Forms {
    public class CMessageBox {
        private delegate int HookProc(int nCode, IntPtr wParam, IntPtr lParam);
        /// <summary>
        /// Kept in a static field so the garbage collector cannot reclaim the delegate while native
        /// code still holds the callback pointer passed to SetWindowsHookEx.
        /// </summary>
        static HookProc dlgHookProc;

        [DllImport("kernel32.dll", CharSet = CharSet.Ansi)]
        private static extern uint GetCurrentThreadId();

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern int CallNextHookEx(int idHook, int nCode,
            IntPtr wParam, IntPtr lParam);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern bool UnhookWindowsHookEx(int idHook);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern int SetWindowsHookEx(
            int idHook, HookProc lpfn,
            IntPtr hInstance, int threadId);

        [DllImport("user32.dll")]
        private static extern bool SetDlgItemText(IntPtr hWnd, int nIDDlgItem, string lpString);

        private const long WH_CBT = 5;
        private const long HCBT_ACTIVATE = 5;
        /// <summary>
        /// Control IDs of the standard dialog buttons, the same values as the Win32 IDOK through
        /// IDNO results.
        /// </summary>
        private const int ID_BUT_OK = 1;
        private const int ID_BUT_CANCEL = 2;
        private const int ID_BUT_ABORT = 3;
        private const int ID_BUT_RETRY = 4;
        private const int ID_BUT_IGNORE = 5;
        private const int ID_BUT_YES = 6;
        private const int ID_BUT_NO = 7;

        /// <summary>
        /// Hook handle returned by SetWindowsHookEx and overwritten by each Show call;
        /// CallNextHookEx and UnhookWindowsHookEx both need it.
        /// </summary>
        private static int _hook;

        public string BUT_OK {
            set; get;
        }
        public string BUT_CANCEL {
            set; get;
        }
        public string BUT_ABORT {
            set; get;
        }
        public string BUT_RETRY {
            set; get;
        }
        public string BUT_IGNORE {
            set; get;
        }
        public string BUT_YES {
            set; get;
        }
        public string BUT_NO {
            set; get;
        }

        int DialogHookProc(int nCode, IntPtr wParam, IntPtr lParam) {
            // Negative codes must be passed on unprocessed, as the hook contract requires.
            if (nCode < 0) {
                return CallNextHookEx(_hook, nCode, wParam, lParam);
            }

            // For HCBT_ACTIVATE, wParam is the handle of the window about to be activated, so its
            // buttons are relabelled before the box is shown; a null caption leaves the system
            // text in place.
            if (nCode == HCBT_ACTIVATE) {
                if (BUT_OK != null)
                    SetDlgItemText(wParam, ID_BUT_OK, BUT_OK);
                if (BUT_CANCEL != null)
                    SetDlgItemText(wParam, ID_BUT_CANCEL, BUT_CANCEL);
                if (BUT_ABORT != null)
                    SetDlgItemText(wParam, ID_BUT_ABORT, BUT_ABORT);
                if (BUT_RETRY != null)
                    SetDlgItemText(wParam, ID_BUT_RETRY, BUT_RETRY);
                if (BUT_IGNORE != null)
                    SetDlgItemText(wParam, ID_BUT_IGNORE, BUT_IGNORE);
                if (BUT_YES != null)
                    SetDlgItemText(wParam, ID_BUT_YES, BUT_YES);
                if (BUT_NO != null)
                    SetDlgItemText(wParam, ID_BUT_NO, BUT_NO);
            }

            return CallNextHookEx(_hook, nCode, wParam, lParam);
        }

        public DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon) {
            dlgHookProc = new HookProc(DialogHookProc);
            // A zero module handle together with the current thread id scopes the hook to this
            // thread, the one on which MessageBox.Show creates the dialog.
            _hook = SetWindowsHookEx((int)WH_CBT, dlgHookProc, IntPtr.Zero, (int)GetCurrentThreadId());
            DialogResult result = MessageBox.Show(text, caption, buttons, icon);
            // MessageBox.Show blocks until the box closes, so the hook is removed right after the
            // dialog is gone.
            UnhookWindowsHookEx(_hook);
            return result;
        }
    }
}
