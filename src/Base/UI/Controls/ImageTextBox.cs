/*
 * Text box that can show a button carrying ValidationImage at its right edge, with a balloon
 * tooltip for a message. The button is created on the first use of btn. ShowImage and HideImage
 * toggle the button and also set the edit control's right margin through EM_SETMARGINS, so typed
 * text stays clear of the button while it is visible.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GalviDex.Base.UI.Controls
{
    public class ImageTextBox : ValidatableTextBox
    {
        private Button _btn;
        readonly ToolTip tt = new ToolTip { AutomaticDelay = 500, Active = true, IsBalloon = true, };

        public Image ValidationImage { get; set; }

        Button btn
        {
            get
            {
                if (_btn == null)
                {
                    SetButton();
                }

                return _btn;
            }
            set
            {
                _btn = value;
            }
        }

        int ButtonMarginSide => 2;

        /// <summary>
        /// ButtonMarginSide is always 2, so the width is shifted into the upper 16 bits: a 25-pixel
        /// button gives 25 &lt;&lt; 16 = 1638400.
        /// </summary>
        int ButtonMarginLength =>
            (ButtonMarginSide != 2) ? btn.Width & 0xFFFF : btn.Width << 16;

        private void SetButton()
        {
            _btn = new Button { Size = new Size(25, ClientSize.Height + 2) };
            _btn.Location = new Point(ClientSize.Width - btn.Width, -1);
            _btn.Cursor = Cursors.Default;
            // The image is copied when the button is made, so setting ValidationImage afterwards
            // does not reach it.
            _btn.Image = ValidationImage;
            _btn.BackColor = Control.DefaultBackColor;
            _btn.Visible = false;
            Controls.Add(btn);
        }

        public void ShowImage(string toolTipText)
        {
            ImageVisible = true;
            tt.SetToolTip(btn, toolTipText);
        }

        public void HideImage()
        {
            tt.SetToolTip(btn, "");
            ImageVisible = false;
        }

        private bool ImageVisible
        {
            get { return btn.Visible; }
            set
            {
                btn.Visible = value;
                NativeMethods.SendMessage(Handle, NativeMethods.EM_SETMARGINS, (IntPtr)ButtonMarginSide, (IntPtr)((value) ? ButtonMarginLength : 0));
            }
        }
    }
}
