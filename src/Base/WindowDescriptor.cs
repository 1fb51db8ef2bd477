using System;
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
        /// The handle, type and title all come from the form passed in.
        /// </summary>
        public static WindowDescriptor GetWindowDescriptor(Form form)
        {
            // Handle of the form itself.
            IntPtr hWnd = form.Handle;
            return new WindowDescriptor(hWnd, form.GetType(), form.Text);
        }
    }

}
