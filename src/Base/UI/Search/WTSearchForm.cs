using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using NLog;
using GalviDex.Base.DataAccess;
using GalviDex.Base.UI.ContextMenuHandling;
using GalviDex.Base.UI.Controls;
using GalviDex.Base.UserAccess;
using GalviDex.Shared;
using GalviDex.Shared.UIConstants;
using UIConstants = GalviDex.Shared.UIConstants;

// ReSharper disable HeapView.BoxingAllocation

namespace GalviDex.Base.UI.Search
{
   /// <summary>
   /// Search with dgv display, maintains and displays a search counter.
   /// </summary>
   public class WTSearchForm : WTSearchFormBase, IPrevNextEntitySelector
   {
      /// <summary>
      /// Backing field for dgv_Entities; assign it through the property so the low-performance
      /// handler gets hooked.
      /// </summary>
      private WTDataBoundDataGridViewBase _dgv_Entities;
      protected IAccessProvider isItemSelectedEnabler;
      protected IAccessProvider isRCEnabled;
      private IContainer components;
      protected WTButton btnEsc;
      protected WTButton btnOK;
      protected Label lbl_Counter;
      protected WTButton btnPrint;


      /// <summary>
      /// Default RC access provider. SetupAccess uses it only when isRCEnabled is still null at
      /// that point.
      /// </summary>
      protected readonly IAccessProvider isWTRCEnabled = new AccessProviderContainer(new OneOf(new TLLicense(), new NCLicense()),
                                                                                     new RCToolLicense());

      #region Properties

      /// <summary>
      /// Throws when read, so any derived form that uses the report tree must override it.
      /// </summary>
      protected override string ReportTreeLocation =>
         throw new NotImplementedException("Relevant ReportTreeLocation must be defined explicitly");

      /// <summary>
      /// Derived forms supply their grid through this property. The setter hooks
      /// LowPerformanceDetected each time a non-null grid is assigned.
      /// </summary>
      protected virtual WTDataBoundDataGridViewBase dgv_Entities
      {
         get { return _dgv_Entities; }
         set
         {
            _dgv_Entities = value;
            if (value != null)
               _dgv_Entities.LowPerformanceDetected += OnLowPerformanceDetected;
         }
      }
      #endregion Properties
      #region Constructors
      public WTSearchForm()
      {
         InitializeComponent();
         // Print starts on here, but SetupPrintAccess later ties it to whether an item is
         // selected.
         Titlebar.Print = true;
         WTViewContainer.BackColor = UIConstants.Colors.Forms.MainBackgroundColor;
      }

      #endregion

      #region SearchToolTip translation handling

      private ToolTip _searchToolTip = null;

      public ToolTip SearchToolTip
      {
         get { return _searchToolTip; } 
         set { _searchToolTip = value; }
      }

      protected override void Translate()
      {
         if (SearchToolTip != null)
            Translator._tooltip = SearchToolTip;  // switch to search tooltip
         base.Translate();
      }

      #endregion

      #region SelectedValue for sending search view data to associated EntityBrowser
      protected override object SelectedValue
      {
         get
         {
            // Only the first selected row counts. Its bound item must be a DataRowView, so the
            // grid has to be bound to table data. The ValueMember column gives the value, and the
            // result is null when nothing is selected.
            var selectedRows = dgv_Entities.SelectedRows;

            if (selectedRows.Count != 0)
            {
               var selectedRow = (DataRowView)selectedRows[0].DataBoundItem;
               return selectedRow[dgv_Entities.ValueMember];
            }
            else
               return null;
         }
      }

      /// <summary>
      /// Throws when read; derived forms that offer Show/Details must override it.
      /// </summary>
      protected virtual SearchContext BrowsingEntityType =>
         throw new NotImplementedException("Error! BrowsingEntityType is not defined for " +
                                           Name + ", thus, Show/Details functionality is not available");
      #endregion SelectedValue for sending search view data to associated EntityBrowser

      #region help for showing EntityBrowser

      /// <summary>
      /// Show the associated Browser if it is not loaded already. If it is loaded already, just move it to front.
      /// Based on user setting, SelectedValue of this search form shall be transferred to the browser, also.
      /// </summary>
      protected virtual void RequestEntityBrowse()
      {
         RequestEntityBrowse(this, BrowsingEntityType, SelectedValue);
      }

      #region help for searches in general

      /// <summary>
      /// Loads the value into the browser for this entity type, unless the value is null, then
      /// enters browse mode with the given selector for previous/next stepping.
      /// </summary>
      public static void RequestEntityBrowse(IPrevNextEntitySelector entitySelector, SearchContext entityType, object value,
                                             bool bringBrowserToFront = true, bool checkIfBrowserActive = false)
      {
         var entityBrowser = WTChildForm.EntityBrowserLocator.GetEntityBrowser(entityType);

         ActivateEntityBrowser(entityBrowser, entitySelector, bringBrowserToFront, value);
      }

      /// <summary>
      /// Before using this version, a complete check, with actions like showing a Msg requesting opening an EntityBrowser
      /// has to be implemented. It is an optional service routine used for e.g. navigating links.
      /// </summary>
      /// <param name="entitySelector"></param>
      /// <param name="entityType"></param>
      /// <param name="bringBrowserToFront"></param>
      /// <returns>true if an EntityBrowser is active, so that further processing is OK, thus, otherwise false is returned,
      /// indicating that further processing must not be done, e.g. for simply until browser is visible anyway.
      /// </returns>
      public static bool RequestEntityBrowseIfBrowserExistsAndActive(IPrevNextEntitySelector entitySelector, 
                                                                     SearchContext entityType, 
                                                                     bool bringBrowserToFront = true)
      {
         try
         {
            // A NotImplementedException from the lookup is caught below and reported as no active
            // browser.
            var entityBrowser = WTChildForm.EntityBrowserLocator.GetEntityBrowser(entityType);

            // Only a browser that is a visible Form counts as active. A null result or a non-Form
            // browser gives false. No data is loaded on this path.
            if ((entityBrowser as Form)?.Visible??false)
            {
               ActivateEntityBrowser(entityBrowser, entitySelector, bringBrowserToFront);
               return true;
            }

         }
         catch (NotImplementedException)
         { //Continue method after the try catch block.
         }

         // Reached when no visible browser exists or the lookup threw NotImplementedException.
         return false;
      }

      private static void ActivateEntityBrowser(IEntityBrowser entityBrowser, IPrevNextEntitySelector entitySelector,
                                                bool bringBrowserToFront,
                                                object value = null)
      {
         // Data is loaded before entering browse mode, so the browser shows the chosen record once
         // activated. A null value keeps the browser's current data.
         if (value != null)
            entityBrowser.LoadBrowseData(value);

         entityBrowser.EnterEntityBrowseMode(entitySelector, bringBrowserToFront);
      }

      #endregion help for searches in general

      #endregion help for showing EntityBrowser

      // Event Handler
      private void btn_OK_Click(object sender, EventArgs e)
      {
         btnOK_ClickedProc();
      }

      // Event Handler
      private void btn_Cancel_Click(object sender, EventArgs e)
      {
         // Set before Cancel raises Cancelled, so handlers already see DialogResult.Cancel.
         DialogResult = DialogResult.Cancel;
         Cancel();
         Close();
      }

      protected override void SetupAccess()
      {
         isItemSelectedEnabler = new ListItemSelection(dgv_Entities);
         // A provider assigned by a derived form before this call is kept; otherwise the
         // license-based default applies.
         isRCEnabled = isRCEnabled?? isWTRCEnabled;

         // Both providers are assigned before the base setup and the OK/print wiring below, which
         // read them.
         base.SetupAccess();

         SetupBtnOKAccess();
         SetupPrintAccess();
         WTForm.SetupAccessForControls(isRCEnabled, TDRCControls);
      }

      protected virtual void SetupBtnOKAccess()
      {
         WTForm.SetupAccessForControls(isItemSelectedEnabler, btnOK);
      }

      protected virtual void SetupPrintAccess()
      {
         // From here on, the titlebar Print state follows item selection, replacing the
         // constructor's true.
         WTForm.SetupAccessByAction(isItemSelectedEnabler, delegate(bool enabled) { Titlebar.Print = enabled; });
      }

      /// <summary>
      /// Returns array of controls that should have Transactionals Data RC access 
      /// </summary>
      protected virtual Control[] TDRCControls  // ReSharper disable once MemberCanBeProtected.Global
      {
         get
         {
            // Default is no controls. Override to list the controls gated by isRCEnabled.
            return new Control[0];
         }
      }
      #region Form Load Event Handlers
      private void WTSearchForm_Load(object sender, EventArgs e)
      {
         // In design mode no handlers are hooked and no data is loaded.
         if (WTForm.IsDesignMode)
            return;

         // Hooks
         dgv_Entities.SelectionChanged += dgv_Entities_SelectionChanged;
         dgv_Entities.DoubleClick += dgv_Entities_DoubleClick;
         dgv_Entities.CounterChanged += dgv_Entities_CounterChanged;

         // Data operations stay suspended while sources and user selections load.
         // ResumeDataOperations sits in finally, so a failure never leaves the grid suspended.
         dgv_Entities.SuspendDataOperations();   // Load DataSource first!

         try
         {
            // Any exception here is only logged, and loading continues with whatever was set up.
            LoadDataSources();

            RestoreUserSelectableControls();  // to restore user selected DropDown (e.g product group for customer)
         }
         catch (Exception exc)
         {
            // on general error, just continue as best as possible
            WTDebug.Exception2Console(exc);
         }
         finally
         {
            dgv_Entities.ResumeDataOperations();
         }

         // Data is loaded only after resuming and after user selections are restored, so loading
         // and filtering see the restored combo values.
         dgv_Entities.LoadData(WTDP);
         Filter();
      }
      #endregion Form Load Event Handlers

      /// <summary>
      /// Load data sources and filters for your form prior to data binding
      /// </summary>
      protected virtual void LoadDataSources()
      {
      }

      protected virtual void Filter()
      {
         dgv_Entities.Filter();
      }

      /// <summary>
      /// Check for type of sender = dgv for binding
      /// </summary>
      private void dgv_Entities_SelectionChanged(object sender, EventArgs e)
      {
         DGV_Selection_Changed(sender as DataGridView);
      }

      // just in case OverRide of the last one needs to be mandatory:
      // ReSharper disable once VirtualMemberNeverOverridden.Global
      protected virtual void DGV_Selection_Changed(DataGridView dgv)
      {
      }

      public void SetCurrentItem(int? activeId)
      {
         // Selection is set first, so the displayed cell is the one for activeId.
         dgv_Entities.SelectedValue = activeId;
         dgv_Entities.DisplayCurrentCell();
      }

      /// <summary>
      /// this is for restoring UserSelectableControls which are 
      /// ComboBoxes that select data for form data sources, e.g. 
      /// ProductGroup combo on CD search form.
      /// This also enables Persistence (tm), so that last selected 
      /// item is used to load data on next program start.
      /// 
      /// Method RestoreUserSelectableControls(this) recursively goes through every control that implements IUserSelectable
      /// and calls its RestoreUserSelectables() method.
      /// 
      /// CAUTION! The child controls' RestoreUserSelectables() methods must be defined at form1 level only, or the persistence 
      /// functionality will fail!
      /// E.g. ProductGroupCombo and OrgUnitCombo is being used at a Search Form, or an Entry Form; then either the entry OR
      /// the search from must define ProductGroupCombo.RestoreUserSelectables(), not both!
      /// </summary>
      protected virtual void RestoreUserSelectableControls()
      {
         ControlsExtensions.RecurseControls(this, RestoreUserSelectableControl);
      }

      private void RestoreUserSelectableControl(Control ctrl)
      {
         // ReSharper disable once PatternAlwaysOfType
         try
         {
            (ctrl as IAppUserSelectable)?.RestoreAppUserSelection();
         }
         catch (Exception exc)
         {
            WTDebug.Exception2Console(exc);
            // Rethrown after logging, so the caller sees the failure;
            // RestoreUserSelectableControls is called inside the Load catch, which logs it again.
            throw;
         }
      }

      #region Search Counter handling

      /// <summary>
      /// This is mainly for display of the Search Counter, which shows the number of records displayed in the
      /// Search DGV.<br/>Note that the event is received regardless of whether the form is visible, therefore take care 
      /// not to access/modify any visual controls.
      /// </summary>
      private void dgv_Entities_CounterChanged(object sender, EventArgs e)
      {
         DgvCounterChanged();
      }

      protected virtual void DgvCounterChanged()
      {
         // The counter event can arrive while the form is hidden (see summary), so keep this to
         // the label text.
         lbl_Counter.Text = dgv_Entities.Counter.ToString();
      }

      #endregion Search Counter handling

      /// <summary>
      /// Passes DoubleClicked item to the Parent Form (if OK button is active/enabled). E.g. for List selections.
      /// </summary>
      private void dgv_Entities_DoubleClick(object sender, EventArgs e)
      {
         // Needs both an enabled OK button and a selection, so a double-click never passes on a
         // value the OK button could not.
         if (btnOK.Enabled && dgv_Entities.IsItemSelected)
            btn_OK_Click(sender, null);  // OK button click passes info to the Parent Form - no messing around here!
      }

      // This is a little idea to take some action if a Search Form operates in low Perf mode.
      private void OnLowPerformanceDetected(object sender, EventArgs e)
      {
      }

      public void GoNext()
      {
         // The event is raised after the move and carries the new SelectedValue, which is null if
         // no row ends up selected.
         dgv_Entities.goNext();
         OnPrevNextItemChanged(new SearchValueEventArgs<object>(SelectedValue));
      }

      public void SelectByValue(object currentItemKeyValue)
      {
      }

      public void GoPrev()
      {
         dgv_Entities.goPrev(-1);
         OnPrevNextItemChanged(new SearchValueEventArgs<object>(SelectedValue));
      }

      private void WTSearchForm_FormClosed(object sender, FormClosedEventArgs e)
      {
         // Unhooks exactly the three handlers hooked in Load; the LowPerformanceDetected handler
         // stays attached.
         dgv_Entities.SelectionChanged -= dgv_Entities_SelectionChanged;
         dgv_Entities.DoubleClick -= dgv_Entities_DoubleClick;
         dgv_Entities.CounterChanged -= dgv_Entities_CounterChanged;
      }

      #region Dispose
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
      #endregion Dispose

      #region Windows Form Designer generated code
      /// <summary>
      /// Required method for Designer support - do not modify
      /// the contents of this method with the code editor.
      /// </summary>
      // ReSharper disable once SuggestBaseTypeForParameter
      private void InitializeComponent()
      {
         this.btnEsc = new WTButton();
         this.btnOK = new WTButton();
         this.lbl_Counter = new Label();
         this.btnPrint = new WTButton();
         this.WTViewContainer.SuspendLayout();
         this.SuspendLayout();
         // 
         // Titlebar
         // 
         Titlebar.Help = true;
         Titlebar.Size = new System.Drawing.Size(353, 24);
         // 
         // WTViewContainer
         // 
         this.WTViewContainer.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
         this.WTViewContainer.Controls.Add(this.btnPrint);
         this.WTViewContainer.Controls.Add(this.lbl_Counter);
         this.WTViewContainer.Dock = DockStyle.None;
         this.WTViewContainer.Size = new System.Drawing.Size(353, 172);
         // 
         // btnEsc
         // 
         this.btnEsc.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
         this.btnEsc.BaseFont = new Font("Microsoft Sans Serif", 8.25F);
         this.btnEsc.DialogResult = DialogResult.Cancel;
         this.btnEsc.Font = new Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
         this.btnEsc.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(66)))), ((int)(((byte)(66)))), ((int)(((byte)(66)))));
         this.btnEsc.Location = new System.Drawing.Point(195, 205);
         this.btnEsc.Name = "btnEsc";
         this.btnEsc.Size = new System.Drawing.Size(75, 23);
         this.btnEsc.TabIndex = 29;
         this.btnEsc.Tag = "/T";
         this.btnEsc.Text = "btnEsc";
         this.btnEsc.UseVisualStyleBackColor = true;
         this.btnEsc.Click += new EventHandler(this.btn_Cancel_Click);
         // 
         // btnOK
         // 
         this.btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
         this.btnOK.BaseFont = new Font("Microsoft Sans Serif", 8.25F);
         this.btnOK.DialogResult = DialogResult.OK;
         this.btnOK.Font = new Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
         this.btnOK.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(66)))), ((int)(((byte)(66)))), ((int)(((byte)(66)))));
         this.btnOK.Location = new System.Drawing.Point(276, 205);
         this.btnOK.Name = "btnOK";
         this.btnOK.Size = new System.Drawing.Size(75, 23);
         this.btnOK.TabIndex = 28;
         this.btnOK.Tag = "/T";
         this.btnOK.Text = "btnOK";
         this.btnOK.UseVisualStyleBackColor = true;
         this.btnOK.Click += new EventHandler(this.btn_OK_Click);
         // 
         // lbl_Counter
         // 
         this.lbl_Counter.AutoSize = true;
         this.lbl_Counter.ForeColor = SystemColors.ControlDark;
         this.lbl_Counter.Location = new System.Drawing.Point(337, 0);
         this.lbl_Counter.Name = "lbl_Counter";
         this.lbl_Counter.Size = new System.Drawing.Size(13, 13);
         this.lbl_Counter.TabIndex = 30;
         this.lbl_Counter.Text = "0";
         // 
         // btnPrint
         // 
         this.btnPrint.Anchor = AnchorStyles.Bottom;
         this.btnPrint.BaseFont = new Font("Microsoft Sans Serif", 8.25F);
         this.btnPrint.FlatAppearance.BorderSize = 0;
         this.btnPrint.Font = null;
         this.btnPrint.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(66)))), ((int)(((byte)(66)))), ((int)(((byte)(66)))));
         this.btnPrint.Image = global::GalviDex.Base.UI.Properties.cmono.Printer_32x32;
         this.btnPrint.Location = new System.Drawing.Point(3, 137);
         this.btnPrint.Name = "btnPrint";
         this.btnPrint.Size = new System.Drawing.Size(32, 32);
         this.btnPrint.TabIndex = 31;
         this.btnPrint.Tag = "/T";
         this.btnPrint.UseVisualStyleBackColor = true;
         this.btnPrint.Visible = false;
         // 
         // WTSearchForm
         // 
         this.AcceptButton = this.btnOK;
         this.CancelButton = this.btnEsc;
         this.ClientSize = new System.Drawing.Size(355, 248);
         this.Controls.Add(this.btnEsc);
         this.Controls.Add(this.btnOK);
         this.Name = "WTSearchForm";
         this.Padding = new Padding(1, 1, 1, 17);
         this.FormClosed += new FormClosedEventHandler(this.WTSearchForm_FormClosed);
         this.Load += new EventHandler(this.WTSearchForm_Load);
         this.Controls.SetChildIndex(this.btnOK, 0);
         this.Controls.SetChildIndex(this.btnEsc, 0);
         this.Controls.SetChildIndex(this.Titlebar, 0);
         this.Controls.SetChildIndex(this.WTViewContainer, 0);
         this.WTViewContainer.ResumeLayout(false);
         this.WTViewContainer.PerformLayout();
         this.ResumeLayout(false);
      }
      #endregion Windows Form Designer generated code
   }
}
