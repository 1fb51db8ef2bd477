using System;
using System.Drawing;
using System.Windows.Forms;

namespace GalviDex.Platform.Controls
{
    /// <summary>
    /// Shows a control in a drop-down below another control; it closes when the user clicks
    /// elsewhere or presses Esc.
    /// </summary>
    public class Popup : ToolStripDropDown
    {
        private readonly Control content;
        private readonly Control parent;

        public Popup(Control content, Control parent)
        {
            this.content = content;
            this.parent = parent;
            AutoSize = false;
            Padding = Padding.Empty;
            Size = content.Size;
            Items.Add(new ToolStripControlHost(content) { AutoSize = false, Margin = Padding.Empty, Padding = Padding.Empty, Size = content.Size });
        }

        /// <summary>
        /// Raised once the drop-down has closed.
        /// </summary>
        public event EventHandler DropDownClosed;

        /// <summary>
        /// Opens the drop-down under the left edge of the parent control.
        /// </summary>
        public new void Show()
        {
            Show(parent, new Point(0, parent.Height));
        }

        protected override void OnOpened(EventArgs e)
        {
            base.OnOpened(e);
            content.Focus();
        }

        protected override void OnClosed(ToolStripDropDownClosedEventArgs e)
        {
            base.OnClosed(e);
            DropDownClosed?.Invoke(this, EventArgs.Empty);
        }
    }
}
