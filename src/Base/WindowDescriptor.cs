using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace GalviDex.Base
{
    // https://stackoverflow.com/a/44703452/3603128
    // https://stackoverflow.com/questions/5407180/how-to-store-type-as-a-class-field
    public class WindowDescriptor
    {
        public System.IntPtr hwnd;
        public Type WindowClassType;
        public string WindowTitle;

        public WindowDescriptor(IntPtr _hwnd, Type windowClassType, string windowTitle)
        {
            hwnd = _hwnd;
            WindowClassType = windowClassType;
            WindowTitle = windowTitle;
        }

        /// <summary>
        /// The handle is the main window of the process, not of the form passed in. Only the type
        /// and title come from the form.
        /// </summary>
        public static WindowDescriptor GetWindowDescriptor(Form form)
        {
            // This local is never read.
            IntPtr hWnd = IntPtr.Zero;
            Process proc = Process.GetCurrentProcess();
            return new WindowDescriptor(proc.MainWindowHandle, form.GetType(), form.Text);
        }
    }

}
