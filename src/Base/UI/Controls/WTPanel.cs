namespace GalviDex.Base.UI.Controls
{
    using System;
    using System.Windows.Forms;

    /// <summary>
    /// Auxiliary panel class that defers the size changed handling.
    /// </summary>
    public class WTPanel : Panel
    {
        /// <summary>
        /// <see cref="System.Windows.Forms.Panel.OnSizeChanged(EventArgs)"/>
        /// </summary>
        /// <param name="e"></param>
        protected override void OnSizeChanged(EventArgs e)
        {
            // Reading Handle creates the window handle if needed, since BeginInvoke throws without
            // one.
            var _ = this.Handle;
            // Base handling runs after the current message, so SizeChanged subscribers see the
            // change late.
            this.BeginInvoke(new MethodInvoker(() =>
            {
                base.OnSizeChanged(e);
            }));
        }
    }
}
