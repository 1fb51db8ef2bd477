/*
 * Implements a combo-box-like ListControl from three parts: an embedded borderless TextBox, a
 * painted drop-down button, and a ListBox hosted in a ToolStripDropDown popup. Data binding,
 * display and value members, and formatting settings are mirrored onto the inner ListBox. The
 * control keeps its own selected index and copies the chosen item's text into the TextBox. Typing
 * autocompletes by prefix, validation can keep focus in the control while the text matches no
 * item, and the wheel, arrow keys and hover move the list selection. The IgnoreListBoxEvents flag
 * decides whether ListBox selection changes are committed. On validation the selected value is
 * saved to AppUserSelections under SelPropertyName, and it is restored when the control becomes
 * visible.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

using NLog;

using GalviDex.Base;
using GalviDex.Base.UI.Search;
using GalviDex.Shared;
using UIConstants = GalviDex.Shared.UIConstants;

namespace GalviDex.Base.UI.Controls {

    /// <summary>
    /// Selection state lives in _selectedIndex and the ListBox only mirrors it. SelectedItem and
    /// SelectedValue read from the ListBox only while _selectedIndex is above -1.
    /// </summary>
    public class WTComboBox : ListControl, IAppUserSelectable, IValueSelectableControl
    {

		// если истина, то ресайзим при необходимости
        private bool resize;

		// основной контрол
		protected ToolStripControlHost controlHost;

		// список
		protected ListBox listBox;

		// контрол выпадающего списка
		protected ToolStripDropDown popupControl;

		// скрываемый элемент редактирования
		protected TextBox textBox;

		// максимальное выводимое количество элементов
        private int _maxDropDownItems;

		// минимальная высота элемента
        private int minItemHeight;

		// максимальная высота элемента
        private int maxItemHeight;

		// выводимая высота всех видимых элементов
        private int visibleItemsHeight;

        // цвет фона
        private Color baseBackColor;

        /// <summary>
        /// A value of 0 makes the popup height come from the free space on the parent form; any
        /// other value is used directly as the available height.
        /// </summary>
        public int DropDownHeight { get; set; }
        /// <summary>
        /// When true, the popup opens upward whenever there is more room above the control than
        /// below it on the form.
        /// </summary>
        public bool MaximizeHeightWhenDroppingDown { get; set; }


        /// <summary>
        /// Exposes the ListBox's collection, so these are the items the popup shows and FindLBOItem
        /// searches.
        /// </summary>
        public ListBox.ObjectCollection Items {
            get { return listBox.Items; }
        }
        /// <summary>
        /// A value of 0 or less makes the popup as wide as the control.
        /// </summary>
        public int DropDownWidth { get; set; }
        public int MaxDropDownItems
        {
            get
            {
                return _maxDropDownItems;
            }
            set
            {
                _maxDropDownItems = value;
                // Clears the cached item heights so that the next drop-down measures them again.
                ResetDropDownHeights();
            }
        }
        /// <summary>
        /// Forces the popup below the control even when DroppedDownProc chose to open it upward.
        /// </summary>
        public bool ForcePopDown { get; set; }

        // отнормированный признак того, что все элементы имеют одинаковую высоту
        private bool areAllItemsSameHeight
        {
            get
            {
                // maxItemHeight > 0 rules out the reset state (min int.MaxValue, max 0). For
                // example, heights 15 and 15 give true, and 15 and 30 give false.
                return maxItemHeight > 0 && minItemHeight == maxItemHeight;
            }
        }

        // сброс высот элементов
        private void ResetDropDownHeights() {
            minItemHeight = int.MaxValue;
            maxItemHeight = visibleItemsHeight = 0;
        }

        /// <summary>
        /// Order matters here. Heights are reset and DataSourceChanging is raised before the list
        /// is replaced. The ListBox takes the display member before the base property changes.
        /// Finally the first binding re-reads its value so the selection matches the new list.
        /// </summary>
        public new Object DataSource
        {
            get
            {
                return base.DataSource;
            }
            set
            {
                ResetDropDownHeights();
                OnDataSourceChanging();
                listBox.DataSource = value;
                listBox.DisplayMember = base.DisplayMember;
                base.DataSource = value;
                if (DataBindings.Count>0) {
                    // Pulls the bound value from the data source back into this control after the
                    // list has changed.
                    DataBindings[0].ReadValue();
                }
            }
        }


        public bool Sorted
        {
            get
            {
                return listBox.Sorted;
            }
            set
            {
                listBox.Sorted = value;
            }
        }
        [Category("Behavior")]
        [Description("Indicates whether the code or the OS will handle the drawing of elements in the list.")]
        public DrawMode DrawMode
        {
            get
            {
                return listBox.DrawMode;
            }
            set
            {
                listBox.DrawMode = value;
            }
        }
        /// <summary>
        /// DropDownList is the default; in that style the ReadOnly setter always makes the TextBox
        /// read-only.
        /// </summary>
        private ComboBoxStyle _dropDownStyle = ComboBoxStyle.DropDownList;
        public ComboBoxStyle DropDownStyle
        {
            get
            {
                return _dropDownStyle;
            }
            set
            {
                _dropDownStyle = value;
                Invalidate(true);
            }
        }

        // формирование цвета на основании текущего состояния
        private Color GetCurrentColor() {
            // Disabled controls use DisabledBackColor; enabled ones use the color last set through
            // BackColor.
            return Enabled ? baseBackColor : DisabledBackColor;
        }

        // установка цвета по умолчанию с учетом текущего состояния
        private void SetBackColorInternal(Color? newColor = null) {
            // Passing false leaves baseBackColor untouched, so temporary disabled or error colors
            // do not replace the chosen color.
            SetBackColor(newColor ?? GetCurrentColor(), false);
        }

        // цвет фона
        new public Color BackColor
        {
            get
            {
                return _backColor;
            }
            set
            {
                SetBackColor(value, true);
            }
        }
        private Color _backColor = DefaultBackColor;
        private void SetBackColor(Color backColor, bool setInitialBackColor)
        {
            if (setInitialBackColor)
            {
                baseBackColor = backColor;
            }
            // The TextBox gets the same color so the text area blends with the background painted
            // by DrawToBuffer.
            _backColor = textBox.BackColor = backColor;
            Invalidate(true);
        }
        [Category("Appearance")]
        [Description("Column padding. Defaults to 6.")]
        public int ColumnPadding { get; set; }

        [Description("Row padding. Defaults to 4.")]
        [Category("Appearance")]
        public int RowPadding { get; set; }

        public StringFormat ItemStringFormat { get; set; }

        [Description("Text area border style")]
        [Category("Appearance")]
        public ButtonBorderStyle TextAreaBorderStyle { get; set; }

        /// <summary>
        /// Used by GetCurrentColor and DrawToBuffer while the control is disabled.
        /// </summary>
        public Color DisabledBackColor = DefaultDisabledBackColor;
        public Color BorderColor = UIConstants.Colors.Borders.DefaultBorderColor;

        /// <summary>
        /// Raised by the IsDroppedDown setter only once the popup reports being open. The
        /// constructor subscribes a handler here that restores the default cursor after DoDropDown
        /// set the wait cursor.
        /// </summary>
        [Category("Behavior")]
        [Description("Occurs when IsDroppedDown changed to True.")]
        public event BNDroppedDownEventHandler DroppedDown;

        /// <summary>
        /// Hides the base event. OnSelectedIndexChanged raises this one first and then the base
        /// event.
        /// </summary>
        [Category("Behavior")]
        [Description("Occurs when the SelectedIndex property changes.")]
        public new event EventHandler SelectedIndexChanged;

        [Category("Behavior")]
        [Description("Occurs whenever a particular item/area needs to be painted.")]
        public new event BNDrawItemEventHandler DrawItem;

        [Description("Occurs whenever a particular item's height needs to be calculated.")]
        [Category("Behavior")]
        public new event BNMeasureItemEventHandler MeasureItem;

        [Description("Emulation of ComboBox's SelectionChangeCommitted event. Occurs when the SelectedIndex property changes.")]
        [Category("Behavior")]
        public event EventHandler SelectionChangeCommitted;
        /// <summary>
        /// Mirrors the popup's real state: the popup's Opened and Closed handlers set it, not the
        /// IsDroppedDown setter.
        /// </summary>
        protected bool _isDroppedDown { get; set; }
        /// <summary>
        /// Setting true runs DroppedDownProc to size and show the popup; setting false closes it.
        /// DroppedDown is raised afterwards only if _isDroppedDown is true by then.
        /// </summary>
        public virtual bool IsDroppedDown {
            get
            {
                return _isDroppedDown;
            }
            set
            {
                // Re-enables propagation of ListBox selection changes whenever the popup is opened
                // or closed through this property.
                IgnoreListBoxEvents = false;
                if (value)
                {
                    DroppedDownProc();
                }
                else
                {
                    popupControl.Close();
                }
                Invalidate(true);
                if (_isDroppedDown)
                {
                    OnDroppedDown(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Sizes the ListBox to fit the space below or above the control inside the parent form,
        /// then shows the popup there. Example, with DropDownHeight 0,
        /// MaximizeHeightWhenDroppingDown off, ten 15 px items and 120 px below the control: 120 is
        /// not under 32 (2*15+2), so the list opens below. The visible height of 150 is not under
        /// 120, so availableHeight becomes 120/15*15 = 120 and the ListBox is 122 px high.
        /// </summary>
        protected virtual void DroppedDownProc() {
            controlHost.Control.Width = DropDownWidth>0? DropDownWidth: Width;
            listBox.Refresh();
            // When MaxDropDownItems is 0, every item counts as visible.
            int dlgItems = MaxDropDownItems == 0 ? listBox.Items.Count : MaxDropDownItems;
            ToolStripDropDownDirection dir = ToolStripDropDownDirection.BelowRight;
            if (listBox.Items.Count > 0)
            {
            
                // Measures only when heights are not already known to be uniform; right after a
                // reset the check is false, so measuring runs.
                if (!areAllItemsSameHeight)
                {
                    for (int i = 0; i < listBox.Items.Count; i++)
                    {
                        int h = listBox.GetItemHeight(i);
                        if (maxItemHeight < h)
                        {
                            maxItemHeight = h;
                        }
                        if (minItemHeight > h)
                        {
                            minItemHeight = h;
                        }
                        // Only the first dlgItems heights are added to the visible height.
                        if (i <= dlgItems - 1)
                        {
                            visibleItemsHeight += h;
                        }
                    }
                }
                // расстояние от start-а формы до начала компонента
                    
                var form = this.GetParentForm();
                // Free space above and below is measured in screen coordinates against the parent
                // form's client area, not the whole screen.
                int topSpace = PointToScreen(new Point(0, 0)).Y - form.PointToScreen(new Point(0, 0)).Y;
                int bottomSpace = form.PointToScreen(new Point(0, form.ClientSize.Height)).Y - PointToScreen(new Point(0, Height)).Y;

                // смотрим, куда будем дальше крутить выпадатель
                int availableHeight;
                    
                // если вылазим за пределы остатка части формы, которая начинается после listbox-а
                // То проверяем, может можно выпихнуть лист вверх
                if (bottomSpace < (DropDownHeight == 0 ? maxItemHeight * 2 + 2 : DropDownHeight)
                    || (MaximizeHeightWhenDroppingDown && topSpace > bottomSpace))
                {
                    // Opens upward when the space below cannot hold the requested height (two item
                    // heights plus 2 when DropDownHeight is 0), or when maximizing and there is
                    // more room above.
                    dir = ToolStripDropDownDirection.AboveRight;
                    availableHeight = (DropDownHeight == 0 ? topSpace : DropDownHeight);
                }
                else
                {
                    availableHeight = DropDownHeight == 0 ? bottomSpace : DropDownHeight;
                }
                // If all visible items fit, the list is exactly tall enough for them but never
                // shorter than one item. The +2 covers the FixedSingle border.
                if (visibleItemsHeight<availableHeight)
                {
                    listBox.Height = (visibleItemsHeight < maxItemHeight ? maxItemHeight : visibleItemsHeight) + 2;
                }
                else
                {
                    // выдравниваем по высоте элементов - дробная часть не должна попадать
                    if (minItemHeight== maxItemHeight) {
                        // Integer division trims to whole items, e.g. 100/15*15 = 90.
                        availableHeight = availableHeight / minItemHeight * minItemHeight;
                    }
                    listBox.Height = availableHeight + 2;
                }
                    
            }
            else
            {
                // An empty list still gets a small fixed height so the popup shows.
                listBox.Height = 15;
            }

            if (ForcePopDown)
            {
                dir =ToolStripDropDownDirection.BelowRight;
            }

            // Opening below places the popup at the control's bottom edge. Opening above anchors
            // it at the top edge so it grows upward.
            popupControl.Show(this, new Point(0, dir == ToolStripDropDownDirection.BelowRight? this.Height:0), dir);
        }


        public bool ReadOnly
        {
            get
            {
                return textBox.ReadOnly;
            }
            set
            {
                // The TextBox stays read-only in DropDownList style whatever value is set.
                textBox.ReadOnly = value || DropDownStyle == ComboBoxStyle.DropDownList;
            }
        }

        private bool _NullValueEnabled;
        /// <summary>
        /// Allows empty or unmatched text. Clearing the text then clears the selection, and
        /// validation accepts text that matches no item.
        /// </summary>
        public bool NullValueEnabled { get { return _NullValueEnabled; } set { _NullValueEnabled = value; } }

        protected readonly object NullValue;


        [Category("Focus")]
        [Description(" If true, leaving the control is prohibited if no item is found in the list by input of the textbox part. CausesValidation must be set to true to enable this!")]
        [DefaultValue(true)]
        public bool DenyLeavingOnAbsentEntry { get; set; }

        [Category("Focus")]
        [DefaultValue(true)]
        [Description("Indicates whether this component raises validation events")]
        public new bool CausesValidation {
            get
            {
                return base.CausesValidation;
            }
            set
            {
                textBox.CausesValidation = value;
                base.CausesValidation = value;
            }
        }
        /// <summary>
        /// When true, moving the mouse over the popup moves the ListBox highlight without
        /// committing it.
        /// </summary>
        public bool UpdateSelectedIndexOnHover { get; set; } = true;


        private bool _IgnoreListBoxEvents;

        /// <summary>
        /// Builds the TextBox inside the control and the ListBox inside the popup, then wires their
        /// events. CausesValidation is assigned only after textBox exists, because its setter
        /// writes to it.
        /// </summary>
        public WTComboBox()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.ContainerControl, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.Selectable, true);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            SetStyle(ControlStyles.UserMouse, true);
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.Selectable, true);

            // The control's own background is transparent; DrawToBuffer paints BackColor itself.
            base.BackColor = Color.Transparent;
            Height = 20;
            Width = 95;
            ColumnPadding = 6;
            RowPadding = 4;
            ItemStringFormat = new StringFormat(StringFormatFlags.NoWrap);
            _isDroppedDown = false;
            SuspendLayout();
            textBox = new TextBox();
            textBox.BorderStyle = BorderStyle.None;
            textBox.Location = new Point(3, 3);
            textBox.Size = new Size(60, 14);
            textBox.TabIndex = 0;
            textBox.WordWrap = false;
            textBox.Margin = new Padding(0);
            textBox.Padding = new Padding(0);
            textBox.TextAlign = HorizontalAlignment.Left;
            Controls.Add(textBox);
            ResumeLayout(false);
            // Positions the TextBox and computes rectBtn and rectContent before the popup parts
            // exist.
            AdjustControls();
            listBox = new ListBox();
            listBox.IntegralHeight = true;
            listBox.BorderStyle = BorderStyle.FixedSingle;
            listBox.SelectionMode = SelectionMode.One;
            // A separate BindingContext gives the ListBox its own CurrencyManager, so its position
            // is not shared with other controls bound to the same source.
            listBox.BindingContext = new BindingContext();
            TextAreaBorderStyle = ButtonBorderStyle.Solid;

            controlHost = new ToolStripControlHost(listBox);
            controlHost.Padding = new Padding(0);
            controlHost.Margin = new Padding(0);
            controlHost.AutoSize = false;

            popupControl = new ToolStripDropDown();
            popupControl.Padding = new Padding(0);
            popupControl.Margin = new Padding(0);
            // The popup sizes itself to the hosted ListBox, whose height DroppedDownProc sets.
            popupControl.AutoSize = true;
            popupControl.DropShadowEnabled = false;
            popupControl.Items.Add(controlHost);

            popupControl.PreviewKeyDown += popupControl_PreviewKeyDown;
            popupControl.Closed += popupControl_Closed;
            popupControl.Closing += popupControl_Closing;
            popupControl.Opened += popupControl_Opened;

            EnabledChanged += WTComboBox_EnabledChanged;

            CausesValidation = true;
            DenyLeavingOnAbsentEntry = true;
            listBox.MeasureItem += _listBox_MeasureItem;
            listBox.DrawItem += _listBox_DrawItem;
            listBox.MouseClick += _listBox_MouseClick;
            listBox.MouseMove += _listBox_MouseMove;
            listBox.SelectedValueChanged += listBox_SelectedValueChanged;
            listBox.SelectedIndexChanged += listBox_SelectedIndexChanged;
            // Keys pressed inside the ListBox go through the same handler as the popup, so Return
            // commits there too.
            listBox.PreviewKeyDown += popupControl_PreviewKeyDown;
            textBox.Resize += _textBox_Resize;
            textBox.TextChanged += _textBox_TextChanged;
            textBox.PreviewKeyDown += textBox_PreviewKeyDown;
            textBox.KeyDown += textBox_KeyDown;
            textBox.Validating += textBox_Validating;
            textBox.GotFocus += textBox_GotFocus;
            DataBindings.CollectionChanged +=  DataBindings_CollectionChanged;

            // Restores the cursor after DoDropDown set the wait cursor before opening.
            DroppedDown += (_, args) => {
                System.Windows.Forms.Cursor.Current = Cursors.Default;
            };

            // Each successful validation stores the current value in AppUserSelections.
            this.Validated += (object sender, EventArgs args) => {
                this.SaveAppUserSelection();
            };

            // Becoming visible reloads the stored value; becoming hidden does nothing.
            this.VisibleChanged += (object sender, EventArgs args) => {
                if (((Control)sender).Visible) {
                    this.RestoreAppUserSelection();
                }
            };

            

        }


        /// <summary>
        /// Mirrors bindings added to or removed from this control onto the inner ListBox, so the
        /// list's selection also follows the bound data.
        /// </summary>
        private void DataBindings_CollectionChanged(object sender, CollectionChangeEventArgs e)
        {
            Binding binding = e.Element as Binding;
            switch (e.Action)
            {
                case CollectionChangeAction.Add:
                    // After the color refresh, an added binding is copied to the ListBox only if
                    // ListBox has a property with the same name, found by reflection.
                    SetBackColorInternal();
                    // только если у listbox-а есть такое свойство
                    if (listBox.GetType().GetProperty(binding.PropertyName) != null) { listBox.DataBindings.Add(binding.PropertyName, binding.DataSource, binding.BindingMemberInfo.BindingField); }
                    break;
                // An empty binding collection also clears the ListBox bindings. The ListBox's own
                // currency manager for the data source is then refreshed.
                case CollectionChangeAction.Refresh:
                    if (DataBindings.Count == 0) { listBox.DataBindings.Clear(); }
                    if (DataSource != null)
                    {
                        ((CurrencyManager)listBox.BindingContext[DataSource]).Refresh();
                    }
                    break;
                // The ListBox binding is matched by field name and data source, because the
                // ListBox received a new Binding object rather than the removed one.
                case CollectionChangeAction.Remove:
                    Binding foundBinding = null;
                    foreach (Binding b in listBox.DataBindings)
                    {
                        if (binding.BindingMemberInfo.BindingField == b.BindingMemberInfo.BindingField
                            && binding.DataSource == b.DataSource)
                        {
                            foundBinding = b;
                            break;
                        }
                    }
                    if (foundBinding != null)
                    {
                        listBox.DataBindings.Remove(foundBinding);
                    }
                    break;
            }
        }

		// признак того, что игнорировать события в списке следует
        private bool IgnoreListBoxEvents
        {
            get
            {
                return _IgnoreListBoxEvents;
            }
            set
            {
                _IgnoreListBoxEvents = value;
            }
        }

        /// <summary>
        /// Copies the ListBox text into the TextBox through SetText, which leaves it unmodified so
        /// autocomplete does not react, then raises SelectedValueChanged.
        /// </summary>
        private void listBox_SelectedValueChanged(object sender, EventArgs e)
        {
            if (!IgnoreListBoxEvents)
            {
                SetText(listBox.Text);
                OnSelectedValueChanged(e);
            }
        }

        /// <summary>
        /// Commits the ListBox index through SelectedIndex, which updates the text and raises the
        /// change events.
        /// </summary>
        private void listBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!IgnoreListBoxEvents)
            {
                SelectedIndex = listBox.SelectedIndex;
            }
        }

        /// <summary>
        /// Return commits the highlighted item as if it were clicked. Any other key marks the
        /// ListBox moves that follow as previews.
        /// </summary>
        private void popupControl_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                _listBox_MouseClick(listBox, null);
                return;
            }
            IgnoreListBoxEvents = true;
        }

        /// <summary>
        /// Cancelling a close caused by clicking the button keeps the popup open, so OnMouseDown's
        /// toggle closes it instead of reopening it.
        /// </summary>
        private void popupControl_Closing(object sender, ToolStripDropDownClosingEventArgs e)
        {
            if (e.CloseReason == ToolStripDropDownCloseReason.AppClicked)
            {
                if (RectangleToScreen(rectBtn).Contains(MousePosition))
                {
                    e.Cancel = true;
                }
            }
        }

        private void popupControl_Closed(object sender, ToolStripDropDownClosedEventArgs e)
        {
            _isDroppedDown = false;
        }

        private void popupControl_Opened(object sender, EventArgs e)
        {
            _isDroppedDown = true;
        }

        /// <summary>
        /// Passes Enabled on to the popup and every child, then switches the background between
        /// baseBackColor and DisabledBackColor.
        /// </summary>
        private void WTComboBox_EnabledChanged(object sender, EventArgs e)
        {
            popupControl.Enabled = Enabled;
            controlHost.Enabled = Enabled;
            textBox.Enabled = Enabled;
            listBox.Enabled = Enabled;
            SetBackColorInternal();
        }

        /// <summary>
        /// SelectedIndexChanged is raised here even though the index itself did not change.
        /// </summary>
        protected override void OnDisplayMemberChanged(EventArgs e)
        {
            listBox.DisplayMember = DisplayMember;
            OnSelectedIndexChanged(EventArgs.Empty);
            base.OnDisplayMemberChanged(e);
        }
        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            Invalidate(true);
        }
        protected override void OnForeColorChanged(EventArgs e)
        {
            textBox.ForeColor = ForeColor;
            base.OnForeColorChanged(e);
        }
        /// <summary>
        /// Formatting settings are copied to the ListBox, whose GetItemText produces the texts
        /// shown in the TextBox and searched by FindLBOItem.
        /// </summary>
        protected override void OnFormatInfoChanged(EventArgs e)
        {
            listBox.FormatInfo = FormatInfo;
            base.OnFormatInfoChanged(e);
        }
        protected override void OnFormatStringChanged(EventArgs e)
        {
            listBox.FormatString = FormatString;
            base.OnFormatStringChanged(e);
        }
        protected override void OnFormattingEnabledChanged(EventArgs e)
        {
            listBox.FormattingEnabled = FormattingEnabled;
            base.OnFormattingEnabledChanged(e);
        }

        // шрифт
        public override Font Font
        {
            get
            {
                return base.Font;
            }
            set
            {
                // The TextBox height follows its font, so layout is flagged for AdjustControls to
                // reposition it and rebuild the button rectangle.
                resize = true;
                textBox.Font = value;
                base.Font = value;
                Invalidate(true);
            }
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            Invalidate(true);
            base.OnMouseEnter(e);
        }

        /// <summary>
        /// Focus always moves to the TextBox; the popup toggles only when the press is inside
        /// rectBtn. base.OnMouseDown is not called.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            textBox.Focus();

            if (RectangleToScreen(rectBtn).Contains(MousePosition))
            {
                DoDropDown(! IsDroppedDown);
            }
        }

        /// <summary>
        /// The wait cursor is set only when opening, and the DroppedDown handler from the
        /// constructor resets it.
        /// </summary>
        private void DoDropDown(Boolean isDroppedDown) {
            if (isDroppedDown) {
                Cursor.Current = Cursors.WaitCursor; // в dropDown-е может быть долго как-то
            }
            Invalidate(true);
            IsDroppedDown = isDroppedDown;
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            Invalidate();
        }

        /// <summary>
        /// A negative Delta (wheel down) moves to the next item; a positive one moves to the
        /// previous item. With the pointer outside rectContent, the move is only a ListBox preview
        /// and is not committed.
        /// </summary>
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            if (! RectangleToScreen(rectContent).Contains(MousePosition))
            {
                IgnoreListBoxEvents = true;
            }
            if (e.Delta < 0)
            {
                MoveToNext();
            }
            else
            {
                MoveToPrev();
            }
        }
        /// <summary>
        /// Stops at the last item. With no selection (-1), it moves to index 0 if any item exists.
        /// </summary>
        private void MoveToNext()
        {
            if (listBox.SelectedIndex < listBox.Items.Count - 1)
            {
                listBox.SelectedIndex++;
            }
        }
        /// <summary>
        /// Stops at the first item; with no selection, nothing changes.
        /// </summary>
        private void MoveToPrev()
        {
            if (listBox.SelectedIndex > 0)
            {
                listBox.SelectedIndex--;
            }
        }

        /// <summary>
        /// The TextBox usually holds the focus, so its GotFocus is routed into this control's
        /// OnGotFocus.
        /// </summary>
        private void textBox_GotFocus(object sender, EventArgs e)
        {
            OnGotFocus(e);
        }
        protected override void OnGotFocus(EventArgs e)
        {
            IgnoreListBoxEvents = false;
            Invalidate(true);
            base.OnGotFocus(e);
        }

        /// <summary>
        /// The base LostFocus is not raised while the pointer is over the button, so pressing the
        /// button does not count as leaving the control.
        /// </summary>
        protected override void OnLostFocus(EventArgs e)
        {
            IgnoreListBoxEvents = false;
            if (!ContainsFocus)
            {
                Invalidate();
            }
            if (!RectangleToScreen(rectBtn).Contains(MousePosition))
            {
                base.OnLostFocus(e);
            }
        }

        /// <summary>
        /// Raises the own event, then the base event, then SelectionChangeCommitted, so every index
        /// change also counts as committed.
        /// </summary>
        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            if (SelectedIndexChanged != null)
            {
                SelectedIndexChanged(this, e);
            }

            base.OnSelectedIndexChanged(e);

            OnSelectionChangeCommitted(e);

        }

        protected void OnSelectionChangeCommitted(EventArgs e)
        {
            if (SelectionChangeCommitted != null)
            {
                SelectionChangeCommitted(this, e);
            }
        }

        protected override void OnValueMemberChanged(EventArgs e)
        {
            // The ListBox needs ValueMember for SelectedValue lookups; SelectedIndexChanged is
            // raised even though the index is the same.
            listBox.ValueMember = ValueMember;
            OnSelectedIndexChanged(EventArgs.Empty);
            base.OnValueMemberChanged(e);
        }

        protected override void OnResize(EventArgs e)
        {
            if (resize)
            {
                resize = false;
                AdjustControls();
            }
            Invalidate(true);
        }

        /// <summary>
        /// Paints the background, a flat combo button in the rightmost DropDownButtonWidth pixels,
        /// and the border. The TextBox draws over the left part itself.
        /// </summary>
        private void DrawToBuffer(Graphics g)
        {
            g.FillRectangle(Enabled ? new SolidBrush(BackColor) : new SolidBrush(DisabledBackColor), 0, 0, Width, Height);
            ControlPaint.DrawComboButton(g, new Rectangle(Width - DropDownButtonWidth, 0, DropDownButtonWidth, Height), ButtonState.Flat);
            ControlPaint.DrawBorder(g, new Rectangle(0, 0, Width, Height), BorderColor, TextAreaBorderStyle);
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            DrawToBuffer(e.Graphics);
        }

		// внутренний индекс отобранного элемента
        private int _selectedIndex = -1;
        /// <summary>
        /// The index is cleared to -1 with empty text when -1 is requested or the ListBox has no
        /// DataSource or no items. A value at or beyond the item count leaves the index unchanged.
        /// Example: items A, B, C with index 0; setting 2 selects C and shows "C", while setting 5
        /// keeps index 0 and only refreshes the color.
        /// </summary>
        public override int SelectedIndex {
            get
            {
                return _selectedIndex;
            }
            set
            {
                if (_selectedIndex != value)
                {
                    try
                    {
                        // The previous index decides at the end whether SelectedIndexChanged is
                        // raised.
                        int index = _selectedIndex;
                        if (listBox.DataSource == null || value == -1 || listBox.Items.Count == 0)
                        {
                            _selectedIndex = -1;
                            SetText("");
                        }
                        else if (value < listBox.Items.Count)
                        {
                            _selectedIndex = value;
                            listBox.SelectedIndex = value;
                            SetText(listBox.GetItemText(listBox.SelectedItem));
                        }

                        SetBackColorInternal();

                        // Raised only when the held index differs from the index held before, so
                        // clearing an already-cleared list raises nothing.
                        if (index != _selectedIndex)
                        {
                            OnSelectedIndexChanged(EventArgs.Empty);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Logs and then rethrows, so callers still receive the original exception.
                        WTDebug.Exception2Console(ex, true, "");
                        throw;
                    }
                    
                }
            }
        }
        /// <summary>
        /// Setting selects in the ListBox first and then commits whatever index the ListBox ends up
        /// with. textBox_Validating passes a found item, or null, this way.
        /// </summary>
        public new object SelectedItem
        {
            get
            {
                if (SelectedIndex > -1)
                {
                    return listBox.SelectedItem;
                }
                else
                {
                    return null;
                }
            }
            set
            {
                listBox.SelectedItem = value;
                SelectedIndex = listBox.SelectedIndex;
                SetBackColorInternal();
            }
        }
        //IValueSelectableControl
        public Control Ctrl { get { return this; } }

        /// <summary>
        /// Returns null while nothing is selected, and also when the ListBox throws
        /// IndexOutOfRangeException.
        /// </summary>
        public new object SelectedValue
        {
            get
            {
                try
                {
                    if (SelectedIndex > -1)
                    {
                        return listBox.SelectedValue;
                    }
                    else
                    {
                        return null;
                    }
                }
                catch (IndexOutOfRangeException)
                {
                    return null;
                }
            }
            set
            {
                // Both null and DBNull clear the selection. Otherwise the ListBox finds the item
                // by ValueMember and its resulting index is committed.
                if (value == null || value == DBNull.Value)
                {
                    SelectedIndex = -1;
                    return;
                }
                listBox.SelectedValue = value;
                SelectedIndex = listBox.SelectedIndex;
            }
        }

		// обработчик движения мыши
        private void _listBox_MouseMove(object sender, MouseEventArgs e)
        {
            // Highlights the item under the pointer as a preview only. Events are ignored, so the
            // TextBox and SelectedIndex stay unchanged until a click or Return.
            if (!UpdateSelectedIndexOnHover) { return; }
            IgnoreListBoxEvents = true;
            for (int i = 0; i < listBox.Items.Count; i++)
            {
                if (listBox.GetItemRectangle(i).Contains(listBox.PointToClient(MousePosition)))
                {
                    listBox.SelectedIndex = i;
                    return;
                }
            }
        }

		// обработчик щелчка мыши
        private void _listBox_MouseClick(object sender, MouseEventArgs e)
        {
            // Also called with null arguments by the Return handlers. It commits only when exactly
            // one ListBox item is selected, then closes the popup.
            IgnoreListBoxEvents = false;
            if (listBox.Items.Count == 0 || listBox.SelectedItems.Count != 1)
            {
                return;
            }
            SelectedIndex = listBox.SelectedIndex;
            if (DropDownStyle == ComboBoxStyle.DropDownList)
            {
                Invalidate(true);
            }
            IsDroppedDown = false;
        }

        /// <summary>
        /// Forwards owner-draw requests with this control as sender; index -1 (the empty list area)
        /// is not forwarded.
        /// </summary>
        private void _listBox_DrawItem(object sender, DrawItemEventArgs e)
        {
            if (e.Index >= 0 && DrawItem != null)
            {
                DrawItem(this, e);
            }
        }

        private void _listBox_MeasureItem(object sender, MeasureItemEventArgs e)
        {
            // Forwards variable-height measuring to subscribers; the heights measured here feed
            // DroppedDownProc's sizing.
            if (MeasureItem != null)
            {
                MeasureItem(this, e);
            }
        }

		// обработчик изменения размера области редактирования
        private void _textBox_Resize(object sender, EventArgs e)
        {
            // A TextBox size change, for example after a font change, recomputes the layout and
            // hit rectangles.
            AdjustControls();
        }

        override public String Text
        {
            get
            {
                return textBox.Text;
            }
            set
            {
                // The TextBox holds the text; nothing happens when the value equals the current
                // text.
                if (textBox.Text != value)
                {
                    textBox.Text = value;
                    base.Text = value;
                }
            }
        }

        /// <summary>
        /// Clearing Modified first makes _textBox_TextChanged skip autocomplete for text set by
        /// code.
        /// </summary>
        private void SetText(String text)
        {
            textBox.Modified = false;
            Text = text;
        }

		// обработчик валидации
        private void textBox_Validating(object sender, CancelEventArgs e)
        {
            // The text must equal an item's text, ignoring case; otherwise focus cannot leave
            // unless NullValueEnabled is set. A match, or null with NullValueEnabled, becomes the
            // selection. The background shows the error color while leaving is cancelled.
            if (DenyLeavingOnAbsentEntry)
            {
                object item = FindLBOItem(textBox.Text, false);
                if (item == null && !NullValueEnabled)
                {
                    e.Cancel = true;
                }
                else
                {
                    SelectedItem = item;
                }
            }
            SetBackColorInternal(e.Cancel ? WTTextBox.ErrorColor : GetCurrentColor());
        }

        /// <summary>
        /// True only while SelectedIndex is above -1 and the ListBox reports a non-null item.
        /// </summary>
        public bool IsItemSelected { get { return SelectedItem != null; } }

        /// <summary>
        /// Set by key events so that navigation and deletion keys do not trigger autocomplete in
        /// the TextChanged that follows.
        /// </summary>
        private bool SkipListBoxLookup;

        private void _textBox_TextChanged(object sender, EventArgs e)
        {
            if (textBox.Text.Length == 0 && NullValueEnabled)
            {
                //это приведет к переводу outside engine в new mode
                SelectedValue = null;
            }
            else if (textBox.Modified && ! SkipListBoxLookup)
            {
                String typedText = textBox.Text; // тот, что вбивается
                object item = FindLBOItem(textBox.Text);    // ищем "нам ближайший" а не целиком точное совпадение
                if (item != null)
                {

                    // The first item whose text starts with the typed text replaces it, and the
                    // added tail is selected so further typing overwrites it. Example: typing "mo"
                    // with item "Monday" shows "Monday" with "nday" selected (start 2, length 4).
                    String fillText = listBox.GetItemText(item);
                    SetText(fillText);
                    textBox.Select(typedText.Length, fillText.Length - typedText.Length);
                }
            }
            // TextChanged is raised for every TextBox change, including text set by code and
            // autocomplete.
            OnTextChanged(e);
        }

        /// <summary>
        /// Returns the first item, in list order, whose display text starts with the pattern (the
        /// default) or equals it, ignoring case under the invariant culture. Returns null when
        /// nothing matches. An empty pattern matches the first item by prefix.
        /// </summary>
        private object FindLBOItem(String pattern, bool lookupBySubstring=true)
        {
            foreach (object o in listBox.Items)
            {
                String str = listBox.GetItemText(o);
                if (lookupBySubstring && str.StartsWith(pattern,StringComparison.InvariantCultureIgnoreCase))
                {
                    return o;
                }
                if (! lookupBySubstring && str.Equals(pattern,StringComparison.InvariantCultureIgnoreCase))
                {
                    return o;
                }
            }
            return null;
        }

        // признак того, что это навигационный кнопка - срабатывает в этом случае только поведение в объекте
        private static bool IsNavigationKey(Keys key)
        {
            // Back and Delete are included so that removing text does not bring the autocompleted
            // tail straight back.
            return key == Keys.Up || key == Keys.Down
                //для навигации по текущей позиции в поле textBox-а
                || key == Keys.Left || key == Keys.Right || key == Keys.Prior || key == Keys.Next || key == Keys.Home || key == Keys.End
                || key == Keys.Back || key == Keys.Delete;
        }
        //корректирует координату курсира, чтобы исключить выход за пределы текста
        private int FixCaretPosition(int pos)
        {
            // Clamps to the range 0..Text.Length: for "abc", -1 becomes 0 and 9 becomes 3.
            if (pos < 0) return 0;
            if (pos <= textBox.Text.Length) return pos;
            return textBox.Text.Length;
        }

        private void SetTextBoxCaretPosition(Position pos_base = Position.End, int offset = 0)
        {
            // Places a collapsed caret relative to the start, the end, or either edge of the
            // selection, plus offset, then clamps it.
            int caretPos = 0;
            switch (pos_base)
            {
                case Position.Start:
                    caretPos = offset;
                    break;
                case Position.End:
                    caretPos = textBox.Text.Length + offset;
                    break;
                case Position.SelectionStart:
                    caretPos = textBox.SelectionStart + offset;
                    break;
                case Position.SelectionEnd:
                    caretPos = textBox.SelectionStart + textBox.SelectionLength + offset;
                    break;
            }
            textBox.Select(FixCaretPosition(caretPos), 0);
        }

        private void textBox_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            // Runs before KeyDown and records whether the next TextChanged may autocomplete. With
            // the popup closed, Up/Down without modifiers step the ListBox selection, which
            // commits because IgnoreListBoxEvents was just cleared.
            SkipListBoxLookup = IsNavigationKey(e.KeyCode);
            if (!IsDroppedDown)
            {
                IgnoreListBoxEvents = false;
            }
            if (e.Modifiers == 0 && !IsDroppedDown)
            {
                if (e.KeyCode == Keys.Up)
                {
                    MoveToPrev();
                }
                if (e.KeyCode == Keys.Down)
                {
                    MoveToNext();
                }

            }
        }
        private void textBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (IsNavigationKey(e.KeyCode))
            {
                SkipListBoxLookup = true;
            }
            
            // With a selection (typically the autocompleted tail) and no Shift, Left/Right
            // collapse the caret around the selection start, and Back/Delete remove the selected
            // text; all of these are handled here.
            if (textBox.SelectionLength>0 && !e.Shift) {
                //если у нас есть какой-то выделенный текст обработаем отдельно некоторые особые клавиши и выйдем. 
                switch (e.KeyCode) {
                    case Keys.Left:
                        SetTextBoxCaretPosition(Position.SelectionStart,-1);
                        e.Handled = true;
                        return;
                    case Keys.Right:
                        SetTextBoxCaretPosition(Position.SelectionStart,1);
                        e.Handled = true;
                        return;
                    case Keys.Back:
                    case Keys.Delete:
                        // Example: "Monday" with "nday" selected (start 2) becomes "Mo" with the
                        // caret at 2. SkipListBoxLookup is already true for these keys, so the
                        // resulting TextChanged does not autocomplete again.
                        int pos = textBox.SelectionStart;
                        String left = textBox.Text.Substring(0, textBox.SelectionStart);
                        String right = textBox.Text.Substring(textBox.SelectionStart + textBox.SelectionLength);
                        textBox.Text = left + right;
                        SetTextBoxCaretPosition(Position.Start, pos);
                        e.Handled = true;
                        return;
                }
            } 
            
            

            //реализация фичи открытия списка при нажатии Alt+стрелка вни 
            if (e.KeyCode == Keys.Down && e.Alt)
            {
                // Alt+Down selects the first item matching the typed prefix, opens the popup and
                // moves focus into the list.
                object item = FindLBOItem(textBox.Text, true);
                if (item != null) { SelectedItem = item; }
                DoDropDown(true);
                listBox.Focus();
            }
            if (e.KeyCode == Keys.Down)
            {
                // Every Down press, with or without Alt, is consumed and moves the caret to the
                // start.
                SetTextBoxCaretPosition(Position.Start);
                e.Handled = true;
            }
            else if (e.KeyCode == Keys.Return && IsDroppedDown)
            {
                // Return while the popup is open commits the highlighted item.
                _listBox_MouseClick(listBox, null);
                e.Handled = true;
            }
        }
        
        /// <summary>
        /// Centers the TextBox vertically and makes rectBtn the 18 px strip at the right edge, with
        /// the TextBox ending one pixel before it. rectContent spans the whole width. Example:
        /// height 20 with a 14 px TextBox gives Top 3, and both rectangles are 20 px high.
        /// </summary>
        private void AdjustControls()
        {
            SuspendLayout();

            resize = true;
            textBox.Left = 5;
            textBox.Top = (Height - textBox.Height) >> 1;
            //запомним прямоугольники:
            //одна под кнопкой
            rectBtn = new Rectangle(ClientRectangle.Width - 18, ClientRectangle.Top, 18, textBox.Height + 2 * textBox.Top);
            //вторая, что "слева вся, без кнопки
            textBox.Width = (rectBtn.Left - 1) - textBox.Left;
            //третья под всю, кроме кнопки
            rectContent = new Rectangle(ClientRectangle.Left, ClientRectangle.Top, ClientRectangle.Width, textBox.Height + 2 * textBox.Top);

            ResumeLayout();
            Invalidate(true);
        }

        /// <summary>
        /// Hit-test areas in client coordinates, converted to screen coordinates at each use.
        /// rectBtn is used by mouse down, popup closing and lost focus, and rectContent by the
        /// wheel. Both are real only after AdjustControls runs.
        /// </summary>
        private Rectangle rectBtn = new Rectangle(0, 0, 1, 1), rectContent = new Rectangle(0, 0, 1, 1);

        protected virtual void OnDroppedDown(object sender, EventArgs e) {
            if (DroppedDown != null) {
                DroppedDown(this, e);
            }
        }

        /// <summary>
        /// Lists supplied by the base ListControl go straight to the ListBox's DataSource, which
        /// SelectedIndex checks.
        /// </summary>
        protected override void SetItemsCore(IList items)
        {
            listBox.DataSource = items;
        }

        protected override void RefreshItem(int index)
        {
        }

        /// <summary>
        /// Decided from the running process name, not from the component's site.
        /// </summary>
        public new bool DesignMode
        {
            get
            {
                return Process.GetCurrentProcess().ProcessName == "devenv";
            }
        }

        protected event EventHandler DataLoaded;
        /// <summary>
        /// Each On method here raises its event with null EventArgs, and only when there are
        /// subscribers.
        /// </summary>
        protected virtual void OnDataLoaded()
        {
            if (DataLoaded != null)
            {
                DataLoaded(this, null);
            }
        }

        protected event EventHandler DataLoading;
        protected virtual void OnDataLoading()
        {
            if (DataLoading != null)
            {
                DataLoading(this, null);
            }
        }

        public event EventHandler DataSourceChanging;
        /// <summary>
        /// The DataSource setter calls this before the list is replaced.
        /// </summary>
        protected virtual void OnDataSourceChanging()
        {
            if (DataSourceChanging != null)
            {
                DataSourceChanging(this, null);
            }
        }

        public event EventHandler DataBound;
        protected virtual void OnDataBound()
        {
            if (DataBound != null)
            {
                DataBound(this, null);
            }
        }

        /// <summary>
        /// Counts any binding; the members below work only with the first one.
        /// </summary>
        public bool IsBound
        {
            get
            {
                return DataBindings.Count > 0;
            }
        }

        /// <summary>
        /// Writes to the data source only when the selected item yields a non-null value. The base
        /// SetBoundValue writes through DataBindings[0], which reads the bound property from the
        /// control.
        /// </summary>
        public void UpdateBoundValue()
        {
            if (IsBound)
            {
                object value = GetValueAsObject();
                if (value != null)
                {
                    SetBoundValue(value);
                }
            }
        }

        /// <summary>
        /// Reads the ValueMember field or property of the selected item by reflection; returns null
        /// when the list is empty or nothing is selected.
        /// </summary>
        public virtual object GetValueAsObject()
        {
            if (Items.Count > 0 && SelectedIndex > -1)
            {
                return Reflection.GetFieldOrPropertyValueByName(Items[SelectedIndex], ValueMember);
            }
            return null;
        }

        public virtual void SetBoundValue(object val)
        {
            if (IsBound)
            {
                DataBindings[0].WriteValue();
            }
        }

        /// <summary>
        /// Refreshes the currency manager of this control's own BindingContext before repainting.
        /// The ListBox's separate context is refreshed by the Refresh action in
        /// DataBindings_CollectionChanged.
        /// </summary>
        public override void Refresh()
        {
            if (DataSource != null)
            {
                ((CurrencyManager)BindingContext[DataSource]).Refresh();
            }
            base.Refresh();
        }

        public void UnbindData()
        {
            // Clearing the collection fires its Refresh action, which also clears the ListBox
            // bindings.
            DataBindings.Clear();
        }

        #region для сохранения при выборе в AppUserSelections (вычленено из класса WTComboBoxDB)--------------------------
        /// <summary>
        /// The key under which the value is stored; leaving it empty disables both saving and
        /// restoring.
        /// </summary>
        [Browsable(false)]
        public string SelPropertyName { get; set; }

        //управление сохранением и автоматическим восстановлением списка в AppUser
        public bool AppUserSelectionOperationsEnabled { get; set; }

        /// <summary>
        /// SaveAppUserSelection does nothing while this is true.
        /// </summary>
        protected bool IsRestoringAppUserSelection;


        //сохранить отобранное значение
        public virtual void SaveAppUserSelection()
        {
            // Stores SelectedValue under SelPropertyName, which may be null when nothing is
            // selected.
            if (AppUserSelectionOperationsEnabled && !String.IsNullOrEmpty(SelPropertyName) && !IsRestoringAppUserSelection)
            {
                log.Debug($"{Name}: saving AppUserSelection.{SelPropertyName}={SelectedValue}");
                AppUserSelections.GetInstance().SetSetting(SelPropertyName, SelectedValue);
            }
        }

        //восстановить значение
        public virtual void RestoreAppUserSelection()
        {
            // The stored value is read as int?. No stored value clears the selection; a value
            // equal to the current one only re-raises SelectedValueChanged; any other value is
            // applied. Example: stored 5 with current 5 re-raises the event, while stored 7 sets
            // SelectedValue to 7. The flag is cleared in finally even when an error is logged and
            // rethrown.
            if (!AppUserSelectionOperationsEnabled || String.IsNullOrEmpty(SelPropertyName))
            {
                return;
            }
            IsRestoringAppUserSelection = true;
            try
            {
                int? appUserValue = AppUserSelections.GetInstance().GetSetting<int?>(SelPropertyName, null);
                if (!appUserValue.HasValue)
                {
                    Reset();
                }
                // !!! Внимание !!! код после выполнения SelectedValue = appUserValue будет выполнен даже при одинаковых значениях
                // если у компонента не навешены обработчики SelectedValueChanged 
                // и SelectedIndexChanged - следствия уже не зависят от наличия 
                // обработчиков
                else if ( SelectedValue != null && appUserValue == Convert.ToInt32(SelectedValue))
                {
                    // чтобы не было StakOverflow при обработке OnSelectedValueChanged
                    // если там кто-то добавит обратно RestoreAppUserSelection
                    OnSelectedValueChanged(EventArgs.Empty);
                }
                else
                {
                    SelectedValue = appUserValue;
                }
                log.Debug($"AppUserSelection value restored: {SelPropertyName}={SelectedValue}");
            }
            catch (Exception err)
            {
                log.Warn("{0}: an error has occured when restoring value of AppUserSelections.{1}: {2}", Name, SelPropertyName, err.Message);
                throw;
            }
            finally
            {
                IsRestoringAppUserSelection = false;
            }
        }

        #endregion

        #region Подгонка под старый формат WTComboBoxDB




        private static readonly Logger log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        protected static readonly Color DefaultBackColor = Color.White;
        protected static readonly Color DefaultDisabledBackColor = SystemColors.Control;
        /// <summary>
        /// Width of the painted button in DrawToBuffer. It is static, so changing it affects every
        /// instance.
        /// </summary>
        internal static Int32 DropDownButtonWidth = 17;

        protected void Reset()
        {
            // Clears the selection and text through SelectedIndex; used when no stored value
            // exists.
            SelectedIndex = -1;
        }

        /// <summary>
        /// Maps the interface event onto the base ListControl event, which
        /// listBox_SelectedValueChanged and RestoreAppUserSelection raise through
        /// OnSelectedValueChanged.
        /// </summary>
        event EventHandler IValueSelectableControl.SelectedValueChanged {
            add {
                base.SelectedValueChanged += value;
            }
            remove {
                base.SelectedValueChanged -= value;
            }
        }
        #endregion
    }

}
