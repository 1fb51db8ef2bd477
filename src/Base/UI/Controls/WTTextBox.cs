/*
 * Base text box for the others here. It draws a single border, empties its text when its last data
 * binding is removed and ClearTextIfDataBindingsEmpty is set, and switches between a window and a
 * control background as ReadOnly changes. Blink applies a visual error state by calling an action
 * with true, waits on a BackgroundWorker thread, then calls the action with false from
 * RunWorkerCompleted. The background, cursor and rectangle variants differ only in that action.
 * Key presses are swallowed during the blink unless the caller asks otherwise.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace GalviDex.Base.UI.Controls
{
    public class WTTextBox : EnterTextBox
    {
        public const int DEFAULT_BLINK_DURATION = 500;
        /// <summary>
        /// ControlErrorProviders cannot be used as they can change color during blink.
        /// So this blinkObject has to be set instead
        /// </summary>
        public static Color ErrorColor = Color.Pink;

        /// <summary>
        /// Set while a blink runs. A Blink call during that time returns at once, whatever action
        /// it asks for.
        /// </summary>
        private volatile bool isBlinking;
        private Color savedBkColor;
        private Cursor savedCursor;
        private bool isErrorRectangle;

        public WTTextBox()
        {
            BorderStyle = BorderStyle.FixedSingle;
            ClearTextIfDataBindingsEmpty = true;
            DataBindings.CollectionChanged += DataBindingsOnCollectionChanged;
            ReadOnlyChanged += (a, b) =>
            {
                BackColor = ReadOnly ? SystemColors.Control : SystemColors.Window;
            };
        }

        /// <summary>
        /// Redeclared so the designer's default matches the FixedSingle set in the constructor.
        /// </summary>
        [DefaultValue(typeof(BorderStyle), "FixedSingle")]
        public new BorderStyle BorderStyle
        {
            get { return base.BorderStyle; }
            set { base.BorderStyle = value; }
        }

        [DefaultValue(true)]
        public bool ClearTextIfDataBindingsEmpty { get; set; }

        void DataBindingsOnCollectionChanged(object sender, CollectionChangeEventArgs collectionChangeEventArgs)
        {
            if (ClearTextIfDataBindingsEmpty && DataBindings.Count < 1)
            {
                Text = "";
            }
        }

        #region Blinking
        public void Blink(int duration = DEFAULT_BLINK_DURATION, bool suppressKeyPressDuringBlink = true,
            Action<bool> blinkingAction = null)
        {
            if (isBlinking)
            {
                return;
            }
            isBlinking = true;
            if (suppressKeyPressDuringBlink)
            {
                KeyPress += SuppressKeyPressing;
            }

            blinkingAction = blinkingAction ?? BlinkBackColorAction;
            blinkingAction(true);
            var blinker = new BackgroundWorker();
            blinker.DoWork += delegate
            {
                // Only the worker thread sleeps, so the UI keeps painting; the duration is in
                // milliseconds.
                Thread.Sleep(duration);
            };
            blinker.RunWorkerCompleted += delegate
            {
                // When Blink is called on the UI thread, BackgroundWorker raises this event on
                // that thread, so the control can be touched here.
                blinkingAction(false);
                if (suppressKeyPressDuringBlink)
                {
                    KeyPress -= SuppressKeyPressing;
                }
                isBlinking = false;
            };

            blinker.RunWorkerAsync();
        }

        void BlinkBackColorAction(bool blink)
        {
            if (blink)
            {
                savedBkColor = BackColor;
                BackColor = ErrorColor;
            }
            else
            {
                BackColor = savedBkColor;
            }
            Refresh();
        }

        void BlinkCursorAction(bool blink)
        {
            if (blink)
            {
                savedCursor = Cursor;
                Cursor = Cursors.No;
            }
            else
            {
                Cursor = savedCursor;
            }
        }

        public void BlinkCursor() => Blink(DEFAULT_BLINK_DURATION, true, BlinkCursorAction);

        public void BlinkRectangle() => Blink(DEFAULT_BLINK_DURATION, true, BlinkRectangleAction);

        private void BlinkRectangleAction(bool isError)
        {
            isErrorRectangle = isError;
            // The paint message makes CustomDrawProc redraw the frame in the new color.
            NativeMethods.SendMessage(Handle, NativeMethods.WM_PAINT, IntPtr.Zero, IntPtr.Zero);
        }

        /// <summary>
        /// Outside a blink the frame is drawn in BackColor, so it blends in.
        /// </summary>
        Color ErrorRectangleColor => isErrorRectangle ? Color.Red : BackColor;

        protected override void CustomDrawProc(Graphics g)
        {
            base.CustomDrawProc(g);
            using (Pen p = new Pen(ErrorRectangleColor))
            {
                // DrawRectangle covers the given width plus one pixel. So a 100-pixel-wide box
                // gets a frame from x 1 to 98, one pixel inside each edge.
                g.DrawRectangle(p, 1, 1, Width - 3, Height - 3);
            }
        }

        void SuppressKeyPressing(object sender, KeyPressEventArgs ea) => ea.Handled = true;
        #endregion Blinking

        public override string ToString() => Name + "(" + GetType().Name + ": '" + Text + "')";
    }
}
