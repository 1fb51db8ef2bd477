/*
 * Extension methods that write a display text and a tag to a grid column, a toolbar item or a
 * control, and optionally a tooltip text; the text is assigned and the tag appended in each
 * overload.
 */
using System.Windows.Forms;

namespace GalviDex.Base
{
    public static class WTLangExtensions
    {
        public static void ApplyWTLangEntry(this DataGridViewColumn ctrl, string headerText, string tag, string toolTipText = null, ToolTip parentToolTip = null)
        {
            ctrl.HeaderText = headerText;
            // Tag is an object, so += concatenates as strings: a null Tag becomes just tag, and an
            // existing "A" with tag "B" becomes "AB".
            ctrl.Tag += tag;

            // ToolTipText is written only when a ToolTip is passed, even though that ToolTip
            // object itself is not used here.
            if (parentToolTip != null)
                ctrl.ToolTipText = toolTipText;
        }

        public static void ApplyWTLangEntry(this ToolStripItem ctrl, string text, string tag, string toolTipText = null, ToolTip parentToolTip = null)
        {
            ctrl.Text = text;
            ctrl.Tag += tag;

            if (parentToolTip != null)
                ctrl.ToolTipText = toolTipText;
        }

        public static void ApplyWTLangEntry(this Control ctrl, string text, string tag, string toolTipText = null, ToolTip parentToolTip = null)
        {
            ctrl.Text = text;
            ctrl.Tag += tag;

            // Controls show tooltips through the ToolTip component, so with no parentToolTip
            // nothing is registered.
            parentToolTip?.SetToolTip(ctrl, toolTipText);
        }
    }
}
