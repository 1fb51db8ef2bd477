/*
 * Check box drawn as a toggle button whose back colour follows its checked state; the colour
 * updates both on click and on any programmatic change of Checked.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GalviDex.Base.UI.Controls
{
    public class SwitchCheckBox : CheckBox
    {
        public SwitchCheckBox()
        {
            Appearance = Appearance.Button;

            CheckedChanged += ( sender, args ) => { BackColor = this.Checked ? this.BackColorChecked : this.BackColorUnChecked; };
        }

        public Color BackColorUnChecked { get; set; } = SystemColors.ControlLight;
        public Color BackColorChecked { get; set; } = SystemColors.Highlight;

        protected override void OnClick( EventArgs e )
        {
            // base.OnClick is not called, so the toggle is done here.
            Checked = !Checked;
            BackColor = Checked ? this.BackColorChecked : this.BackColorUnChecked;
        }
    }
}
