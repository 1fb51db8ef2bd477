using System.Windows.Forms;

namespace GalviDex.Platform
{
    public static class FormExtensions
    {
        /// <summary>
        /// Shows the form, restores it when it is minimized and puts it in front of the others.
        /// </summary>
        public static void ShowAndBringToFront(this Form form)
        {
            form.Show();
            if (form.WindowState == FormWindowState.Minimized)
                form.WindowState = FormWindowState.Normal;
            form.BringToFront();
        }
    }
}
