/*
 * Draws a borderless child form with its own frame, resize grip and Titlebar, and answers
 * WM_NCHITTEST itself so that dragging its edges and corners resizes it. The constructor builds
 * the controls and reads a skin from a SkinInfo attribute. Outside design mode it also wires the
 * Titlebar buttons and Load handlers, which apply the skin colours and decide resizability from
 * MinimumSize and MaximumSize. Activation of any WTForm reaches AnyWtFormActivated, which calls
 * MarkActive to swap the border and title colours and raise IsActivatedChanged. Subclasses hook in
 * through InitModel, DataBinding, Print, SetColorTheme and ReportTreeLocation.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using GalviDex.Shared.Misc;
using Color = System.Drawing.Color;
using Cursor = System.Windows.Forms.Cursor;
using Point = System.Drawing.Point;

namespace GalviDex.Base
{
    public class WTChildForm : WTForm, IWTForm
    {
        /// <summary>
        /// Win32 codes for a non-client left-button press and a hit on the caption area.
        /// </summary>
        public const int WM_NCLBUTTONDOWN = 0xA1;
        public const int HT_CAPTION = 0x2;
        private const int CGripIconSize = 16;

        /// <summary>
        /// Win32 hit-test results that WndProc returns so that Windows starts the matching edge or
        /// corner resize.
        /// </summary>
        private const int HTLEFT = 10;
        private const int HTRIGHT = 11;
        private const int HTTOP = 12;
        private const int HTTOPLEFT = 13;
        private const int HTTOPRIGHT = 14;
        private const int HTBOTTOM = 15;
        private const int HTBOTTOMLEFT = 16;
        private const int HTBOTTOMRIGHT = 17;

        /// <summary>
        /// Width in pixels of the band along each edge that WndProc treats as a resize handle.
        /// </summary>
        private readonly int _gripSize = 10;

        private System.Drawing.Color _activeColor;

        private Color _borderColor = Color.Gray;
        private int _borderWidth = 1;
        private readonly Color _gradientEndColor = Color.White;
        private readonly Color _gradientStartColor = Color.White;
        private Color _inactiveColor = Color.Gray;

        /// <summary>
        /// Padding used on the top, left and right sides; also the right-hand inset of the painted
        /// size grip.
        /// </summary>
        private int StandardPadding = 1;

        public Skin Skin;

        private System.ComponentModel.IContainer components;
        public Panel WTViewContainer;
        protected UI.Controls.Titlebar Titlebar;

        /// <summary>
        /// Hit areas in client coordinates, recomputed from ClientSize on each access; with a
        /// 284x262 client, TopRightCorner covers x 274 to 283 and y 0 to 9.
        /// </summary>
        private Rectangle TopBorder => new Rectangle(0, 0, ClientSize.Width, _gripSize);
        private Rectangle LeftBorder => new Rectangle(0, 0, _gripSize, ClientSize.Height);
        private Rectangle BottomBorder => new Rectangle(0, ClientSize.Height - _gripSize, ClientSize.Width, _gripSize);
        private Rectangle RightBorder => new Rectangle(ClientSize.Width - _gripSize, 0, _gripSize, ClientSize.Height);
        private Rectangle TopLeftCorner => new Rectangle(0, 0, _gripSize, _gripSize);
        private Rectangle TopRightCorner => new Rectangle(ClientSize.Width - _gripSize, 0, _gripSize, _gripSize);
        private Rectangle BottomLeftCorner => new Rectangle(0, ClientSize.Height - _gripSize, _gripSize, _gripSize);

        private Rectangle BottomRightCorner =>
            new Rectangle(ClientSize.Width - _gripSize, ClientSize.Height - _gripSize, _gripSize, _gripSize);


        #region Mutator/Accessor
        /// <summary>Sets/Gets Width of frame</summary>
        [System.ComponentModel.Category("WTCustom")]
        [Browsable(true)]
        [DefaultValue(1)]
        public int BorderWidth
        {
            get => _borderWidth;
            // Every colour and width setter calls Invalidate, so the frame is repainted with the
            // new value.
            set
            {
                _borderWidth = value;
                Invalidate();
            }
        }

        [Browsable(true)]
        [DefaultValue("Color.Gray")]
        [Category("WTCustom")]
        public Color BorderColor
        {
            get => _borderColor;
            set
            {
                _borderColor = value;
                Invalidate();
            }
        }

        [Browsable(true)]
        [Category("WTCustom")]
        public Color ActiveColor
        {
            get => _activeColor;
            set
            {
                _activeColor = value;
                Invalidate();
            }
        }


        [Browsable(true)]
        [Category("WTCustom")]
        [DefaultValue("Color.Gray")]
        public Color InactiveColor
        {
            get => _inactiveColor;
            set
            {
                _inactiveColor = value;
                Invalidate();
            }
        }
        #endregion

        private void InitializeSkin()
        {
            // The skin comes from a SkinInfo attribute read for this instance; without one, Skin
            // stays null and ApplySkin does nothing.
            SkinInfo skinInfo = Reflection.GetSingleCustomAttribute<SkinInfo>(this);
            if (skinInfo != null)
                Skin = Base.Skin.GetSkin(skinInfo.SkinId);
        }

        /// <summary>
        /// A null argument keeps the current skin; returns this so calls can be chained, and the
        /// skin is applied by the Load handler through ApplySkin.
        /// </summary>
        public WTChildForm SetSkin(Skin skin = null)
        {
            Skin = skin ?? Skin;
            return this;
        }

        private void ApplySkin(Skin skin = null)
        {
            // Falls back to the stored Skin; layout is suspended so the theme and header colours
            // take effect in one pass.
            skin = skin ?? Skin;
            if (skin == null) return;

            this.SuspendLayout();
            SetColorTheme(skin.BaseColor);
            SetHeaderColors(skin);
            this.ResumeLayout();
        }

        protected virtual void SetColorTheme(System.Drawing.Color color)
        {
            // Only ActiveColor changes here, and MarkActive copies it into BorderColor when the
            // form becomes active.
            ActiveColor = color;
        }

        private void SetHeaderColors(Skin skin)
        {
            // Copies the skin's four header colours so that Titlebar.Active can switch between the
            // active and inactive pairs.
            if (skin == null) return;

            Titlebar.ActiveBackColor = skin.ActiveHeaderBackColor;
            Titlebar.InactiveBackColor = skin.InactiveHeaderBackColor;
            Titlebar.ActiveForeColor = skin.ActiveHeaderForeColor;
            Titlebar.InactiveForeColor = skin.InactiveHeaderForeColor;
        }

        private bool _resizeable;
        
        public bool Resizeable
        {
            get {  return _resizeable;  }
            protected set
            {
                _resizeable = value;
                // While resizable, the bottom padding is 17 instead of 1; the docked
                // WTViewContainer then ends above the 16-pixel grip that PaintProc draws.
                Padding = new Padding(StandardPadding, StandardPadding, StandardPadding, _resizeable ? HTBOTTOMRIGHT : StandardPadding);
                Invalidate();
            }
        }

        public override bool IsFormResizable => base.IsFormResizable || _resizeable;

        public WTChildForm()
        {
            // The skin is read before InitializeComponent builds the Titlebar, so SetHeaderColors
            // is deferred to Load.
            InitializeSkin();

            InitializeComponent();
            // Clears the native caption; the visible title is kept by the overridden Text on the
            // Titlebar.
            base.Text = "";

            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            // Opaque stops the system background erase, so PaintBackground must fill every clipped
            // area itself; double buffering avoids flicker.
            SetStyle(ControlStyles.Opaque, true);

            ActiveColor = Shared.UIConstants.Colors.Borders.DefaultOuterFocusBorderColor;
            WTViewContainer.BackColor = Shared.UIConstants.Colors.Forms.MainBackgroundColor;

            // In the designer, no events are wired and no skin is applied.
            if (IsDesignMode)
                return;

            // Load handlers run in the order they were added: the skin first, then SetResizeable.
            Load += (_, __) => ApplySkin();

            WTFormActivated += AnyWtFormActivated;

            Titlebar.HelpClicked += (_, __) => ShowHelp();
            Titlebar.MinimizeClicked += (a, b) =>
            {
                WindowState = FormWindowState.Minimized;
                Show();
            };
            // Toggles only between Normal and Maximized; a minimized form is left as it is.
            Titlebar.MaximizeClicked += (a, b) =>
            {
                if (WindowState == FormWindowState.Maximized)
                    WindowState = FormWindowState.Normal;
                else if (WindowState == FormWindowState.Normal)
                    WindowState = FormWindowState.Maximized;
                Show();
            };
            Titlebar.CloseClicked += (_, __) => Close();
            Titlebar.PrintClicked += (_, __) => Print();

            // Resizability is recomputed whenever either size limit changes, as well as on Load.
            MaximumSizeChanged += (_, __) => SetResizeable();
            MinimumSizeChanged += (_, __) => SetResizeable();
            Load += (_, __) => SetResizeable();
        }

        protected override void OnLoad(EventArgs e)
        {
            // InitModel runs before base.OnLoad, so data bindings exist before the Load handlers
            // (skin, resizeable, access setup) run; they run even when loading the data fails.
            try { InitModel(); }
            finally { base.OnLoad(e); }
        }

        protected override void OnCreateControl()
        {
            // The ControlBox is hidden each time the control is created, because the Titlebar
            // provides its own buttons.
            if (ControlBox)
                ControlBox = false;
            base.OnCreateControl();
        }

        private void SetResizeable()
        {
            // Fixed size only when both limits are equal and not empty: 400x300 for both gives
            // false, while an empty MaximumSize gives true.
            Resizeable = !MaximumSize.Equals(MinimumSize) || MaximumSize.IsEmpty;
        }

        protected virtual void Print()
        {
        }

        protected event EventHandler<bool> IsActivatedChanged;

        private void OnIsActivatedChanged(bool newIsActivated)
        {
            IsActivatedChanged?.Invoke(this, newIsActivated);
        }

        private bool _isActivated;

        private bool IsActivated
        {
            get => _isActivated;
            set
            {
                // Equivalent to value != _isActivated, so the event fires only on a real change.
                if ((_isActivated && !value) || (!_isActivated && value))
                {
                    _isActivated = value;
                    OnIsActivatedChanged(value);
                }
            }
        }

        private void AnyWtFormActivated(object sender, EventArgs eventArgs)
        {
            // The sender is the form that was activated; this form turns inactive when another
            // form is the sender and active when it is the sender itself.
            if (IsActivated && sender != this)
                MarkActive(false);
            else if (!IsActivated && sender == this)
                MarkActive(true);
        }

        public void MarkActive(bool isActive)
        {
            IsActivated = isActive;
            // Setting BorderColor repaints the frame in the active or inactive colour.
            BorderColor = isActive ? ActiveColor : InactiveColor;
            Titlebar.Active = isActive;
        }

        protected virtual void InitModel()
        {
            // Called from OnLoad before the Load handlers run; overrides can prepare data and then
            // call DataBinding.
            DataBinding();
        }

        protected virtual void DataBinding()
        {
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            PaintProc(e);
        }

        private void PaintProc(PaintEventArgs ea)
        {
            // Paint background
            PaintBackground(ea.Graphics, ea.ClipRectangle);

            // Draw grip
            if (Resizeable)
            {
                // With a 284x262 client, padding 1 and border 1, the grip sits at x 267, y 246,
                // size 16x16, in the bottom-right corner.
                Rectangle imgRect = new Rectangle(
                    ClientSize.Width - StandardPadding - CGripIconSize,
                    ClientSize.Height - CGripIconSize - _borderWidth + 1,
                    CGripIconSize, CGripIconSize);
                ControlPaint.DrawSizeGrip(ea.Graphics, BackColor, imgRect);
            }

            // The frame is drawn last over the whole form bounds, so the fill and the grip never
            // cover it.
            ControlPaint.DrawBorder(ea.Graphics, new Rectangle(0, 0, Width, Height), _borderColor, ButtonBorderStyle.Solid);
        }

        private void PaintBackground(Graphics g, Rectangle clipRectangle)
        {
            // Paint background.
            g.FillRectangle(new SolidBrush(Shared.UIConstants.Colors.Forms.MainBackgroundColor), clipRectangle);
        }

        /// <summary>
        /// Returns a GraphicsPath of the round round border.
        /// </summary>
        /// <param RECT="Rectangle"></param>
        /// <param depth="int"></param>
        /// <returns>GraphicsPath of the round round border</returns>
        private static GraphicsPath GetRoundPath(Rectangle r, int depth)
        {
            // Four quarter arcs go clockwise from the top-left corner, each inside a
            // depth-by-depth square, joined by GraphicsPath's connecting lines; the final line
            // runs up the left side toward r.Y + depth / 2.
            GraphicsPath functionReturnValue = new GraphicsPath();

            functionReturnValue.AddArc(r.X, r.Y, depth, depth, 180, 90);
            functionReturnValue.AddArc(r.X + r.Width - depth, r.Y, depth, depth, 270, 90);
            functionReturnValue.AddArc(r.X + r.Width - depth, r.Y + r.Height - depth, depth, depth, 0, 90);
            functionReturnValue.AddArc(r.X, r.Y + r.Height - depth, depth, depth, 90, 90);
            functionReturnValue.AddLine(r.X, r.Y + r.Height - depth, r.X, r.Y + depth / 2);

            return functionReturnValue;
        }

        /// <summary>
        /// Returns a GraphicsPath of the rectangle.
        /// </summary>
        /// <param RECT="Rectangle"></param>
        /// <returns>GraphicsPath of the soft rectangle</returns>
        private static GraphicsPath GetRectPath(Rectangle r)
        {
            GraphicsPath functionReturnValue = new GraphicsPath();

            // Four lines trace the rectangle clockwise, starting from the top-left corner.
            functionReturnValue.AddLine(r.X, r.Y, r.X + r.Width, r.Y);
            functionReturnValue.AddLine(r.X + r.Width, r.Y, r.X + r.Width, r.Y + r.Height);
            functionReturnValue.AddLine(r.X + r.Width, r.Y + r.Height, r.X, r.Y + r.Height);
            functionReturnValue.AddLine(r.X, r.Y + r.Height, r.X, r.Y);

            return functionReturnValue;
        }

        public override string Text
        {
            // The title lives on the Titlebar; before the Titlebar exists, reads return an empty
            // string and writes are ignored.
            get => Titlebar?.Text ?? "";
            set
            {
                if (Titlebar == null || Titlebar.Text == value) return;
                Titlebar.Text = value;
                // TextChanged is raised only when the title really changes.
                OnTextChanged(EventArgs.Empty);
            }
        }

        protected override void WndProc(ref Message m)
        {
            // The default handling runs first; its hit-test result is then replaced only inside
            // the grip bands.
            base.WndProc(ref m);

            if (m.Msg == (int)UI.NativeMethods.WM.WM_NCHITTEST && Resizeable)
            {
                Point p = this.PointToClient(Cursor.Position);
                // Corners are tested before edges because each corner square also lies inside two
                // edge bands; a point outside all bands keeps the default result.
                if (TopLeftCorner.Contains(p))
                    m.Result = (IntPtr)HTTOPLEFT;
                else if (TopRightCorner.Contains(p))
                    m.Result = (IntPtr)HTTOPRIGHT;
                else if (BottomLeftCorner.Contains(p))
                    m.Result = (IntPtr)HTBOTTOMLEFT;
                else if (BottomRightCorner.Contains(p))
                    m.Result = (IntPtr)HTBOTTOMRIGHT;

                else if (TopBorder.Contains(p))
                    m.Result = (IntPtr)HTTOP;
                else if (LeftBorder.Contains(p))
                    m.Result = (IntPtr)HTLEFT;
                else if (RightBorder.Contains(p))
                    m.Result = (IntPtr)HTRIGHT;
                else if (BottomBorder.Contains(p))
                    m.Result = (IntPtr)HTBOTTOM;
            }
        }

        protected virtual string ReportTreeLocation => "";

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            WTViewContainer = new Panel();
            Titlebar = new UI.Controls.Titlebar();
            SuspendLayout();
            // 
            // WTViewContainer
            // 
            WTViewContainer.Dock = DockStyle.Fill;
            WTViewContainer.Location = new Point(1, 1);
            WTViewContainer.Name = "WTViewContainer";
            WTViewContainer.Size = new System.Drawing.Size(282, 260);
            WTViewContainer.TabIndex = 0;
            // 
            // Titlebar
            // 
            Titlebar.Dock = DockStyle.Top;
            Titlebar.Maximize = false;
            Titlebar.Minimize = false;
            Titlebar.AutoSize = false;
            Titlebar.Print = false;
            Titlebar.Margin = new Padding(0);
            Titlebar.SendToBack();
            Titlebar.Name = "WTTitlebar";
            // 
            // WTChildForm
            // 
            AutoScaleMode = AutoScaleMode.Inherit;
            ClientSize = new System.Drawing.Size(284, 262);
            Controls.Add(WTViewContainer);
            Controls.Add(Titlebar);
            DoubleBuffered = true;
            Margin = new Padding(0);
            Padding = new Padding(0);
            Name = "WTChildForm";
            Text = "WTChildForm";
            ControlBox = false;
            ResumeLayout(false);
        }
    }
}
