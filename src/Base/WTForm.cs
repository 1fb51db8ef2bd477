/*
 * Provides a base form that wires logging, translation, access control, window position saving,
 * MDI parenting and keyboard shortcuts into every derived window. The constructor builds the
 * designer layout, hooks lifecycle handlers, attaches the form to the main MDI container if there
 * is one, and then calls Initialize, which picks the data provider and language and subscribes the
 * Load, close and visibility handlers. On Load, the form re-applies its styles, translates itself
 * and runs SetupAccess. Child forms are tracked in a FormsGroup so they can be closed or cancelled
 * together. The same file holds a wait-cursor scope, a Windows-message event payload and the
 * language-prefix attribute.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Media;
using System.Windows.Forms;
using GalviDex.Base.Entity;
using GalviDex.Base.UserAccess;
using NLog;
using GalviDex.Base.Translation;
using GalviDex.Base.Translation.DB;
using GalviDex.Base.Utils;
using GalviDex.Base.Utils.MMA;
using NLogLevel = NLog.LogLevel;
using NativeMethods = GalviDex.Base.UI.NativeMethods;

namespace GalviDex.Base
{
	public class WTForm : Form, IStorableWindow
	{
		private static int _wtfCounter = 0;
		/// <summary>
		/// Each instance takes the next counter value, so the first form created gets 1 and the
		/// next gets 2; WndProc compares this to a broadcast's WParam.
		/// </summary>
		protected virtual int UniqueID { get; } = ++_wtfCounter;
		protected bool IsLanriNorAppForm;
		protected const int GroupTreeForm_UID = -1;
		protected FormTranslator Translator;
		protected TempSettings TS = TempSettings.GetInstance();
		protected static readonly string CrLf = WTConst.CrLf;
		public readonly ToolTip toolTipWT;

		protected FormsGroup ChildForms;
		protected bool IsCancelled;

		private readonly IContainer _components = null;

		protected BindingFormat[] BindingFormats;

		private static readonly Logger log = LogManager.GetLogger(
			System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

		public static EntityBrowserLocatorServiceBase EntityBrowserLocator { get; set; }

		protected readonly WTStopWatch FormTimer;
		private const string TimerLogConstMsg = "FormTimer({0}): {2}:{3}ms/{4}ms";

		protected WTForm()
		{
			// The stopwatch starts here, before the designer layout, so each later lap measures
			// time since construction.
			FormTimer = FormTimer = WTStopWatch.GetRunning(GetType().Name, true, NLogLevel.Trace);

			InitializeComponent();

			VisibleChanged += (sender, args) => FormTimer.MarkLap(TimerLogMsg((((Control)sender).Visible ? "form is visible" : "form is not visible")));
			HandleCreated += (sender, args) => FormTimer.MarkLap(TimerLogMsg("form's handle is created"));

			Shown += (sender, args) => { };
			Load += (sender, args) => FormTimer.MarkLap(TimerLogMsg("form is loading"));
			Activated += (sender, args) => { };
			StyleChanged += (sender, args) => { };
			Closed += (sender, args) => FormTimer.MarkLap(TimerLogMsg("form is closed"));
			Deactivate += (sender, args) => { };

			LocationChanged += (__, ___) =>
							   {
							   };
			SizeChanged += (__, ___) =>
						   {
						   };

			// This runs before Initialize, so the MDI parent is already set when the load-time
			// handlers fire.
			SetMDIOptions();

			// Outside design mode, SetupSaveRestoreWindowHandlers later switches this to Manual so
			// a restored position can apply.
			StartPosition = FormStartPosition.CenterParent;

			BindingFormats = new BindingFormat[0];
			toolTipWT = new ToolTip();
			ChildForms = new FormsGroup();
			IsCancelled = false;
			// Lets the form see key presses before the focused control does, which
			// SetupKeyboardShortcuts depends on.
			KeyPreview = true;
			HideOnClose = false;

			Initialize();

			// Initialize subscribed FormClosing earlier, so child forms are closed even when this
			// handler cancels the close in order to hide.
			FormClosing += (object sender, FormClosingEventArgs ea) =>
						   {
							   ea.Cancel = HideOnClose;
							   if(HideOnClose)
							   {
								   Hide();
							   }
						   };

			VisibleChanged += (me, _) =>
							  {
								  if(!((Form)me).Visible)
								  {
									  OnHidden(EventArgs.Empty);
								  }
							  };

			// Subscribers to Hidden receive null arguments when the form closes, but
			// EventArgs.Empty when it is only hidden.
			Closed += (_, args) => OnHidden(null);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				_components?.Dispose();
			}

			// Runs whether or not disposing is true, so the total lifetime is logged on every
			// disposal path.
			FormTimer.StopWatch("{0} finished, overall execution time: {1}");
			base.Dispose(disposing);
		}

		protected string TimerLogMsg(string msg)
		{
			// Re-emits the placeholders so the stopwatch can fill them later; for example, "form
			// is loading" gives "FormTimer({0}): form is loading {2}:{3}ms/{4}ms".
			return string.Format("FormTimer({0}): {5} {2}:{3}ms/{4}ms", "{0}", "{1}", "{2}", "{3}", "{4}", msg);
		}

		public event EventHandler Hidden;

		private void OnHidden(EventArgs e)
		{
			Hidden?.Invoke(this, e);
		}

		public bool HideOnClose { get; set; }

		/// <summary>
		/// UpdateStyles in TranslateAndSetupAccessOnLoad makes WinForms read this again, so the
		/// MDI-only bit follows the parent assigned after construction.
		/// </summary>
		protected override CreateParams CreateParams
		{
			get
			{
				var cp = base.CreateParams;
				cp.ExStyle |= 0x04;
				if (MdiParent != null)
				{
					cp.ExStyle |= 0x40;
				}

				return cp;
			}
		}

		protected WTDataProvider WTDP { get; set; }

		public virtual string L10Name => Name;

		public WTLanguage WTLang { get; protected set; }

		protected FormWindowState PreviousWindowState;

		/// <summary>
		/// Does nothing in design mode. Otherwise the language comes from the argument, then from a
		/// WTLanguageInfo prefix on the class, then from the default instance.
		/// </summary>
		protected void Initialize(WTDataProvider wtDP = null, WTLanguage wtLang = null)
		{
			if (IsDesignMode)
			{
				return;
			}

			WTDP = wtDP ?? WTDataProvider.GetDefaultInstance();
			if (wtLang != null)
			{
				WTLang = wtLang;
			}
			else
			{
				var lAttr = Reflection.GetSingleCustomAttribute<WTLanguageInfo>(this);
				WTLang = lAttr == null ? WTLanguage.GetDefaultInstance() : WTLanguage.GetInstance(lAttr.Prefix);
			}

			Translator = new FormTranslator(WTLang, this);

			Activated += ResumeDrawingOnActivated;

			Load += (_, __) => TranslateAndSetupAccessOnLoad();

			FormClosing += (_, __) => ChildForms?.CloseAll();
			FormClosed += (_, __) => HandleIWTSingleMDIClientClosed();
			VisibleChanged += (_, __) => HandleIWTSingleMDIClientVisibleChanged();

			SetupSaveRestoreWindowHandlers();

			// Drawing of the main form is suspended when this form's handle appears and resumed
			// when this form is activated.
			HandleCreated += SuspendDrawingOnHandleCreated;

			KeyDown += SetupKeyboardShortcuts;

			Activated += (sender, _) => OnWTFormActivated(sender, EventArgs.Empty);
			Click += (sender, _) => ((Form)sender).Activate();
		}

		public static event EventHandler<EventArgs> WTFormActivated;

		public static void OnWTFormActivated(object sender, EventArgs e)
		{
			WTFormActivated?.Invoke(sender, e);
		}

		private void ResumeDrawingOnActivated(object sender, EventArgs e)
		{
			// Applies only when a main form exists, is not disposed and implements IWTMainForm,
			// and only when this form is not itself a main form.
			if (WTForms.MainAppForm != null && !WTForms.MainAppForm.IsDisposed 
				&& WTForms.MainAppForm as IWTMainForm != null && this as IWTMainForm == null)
			{
				WTForms.ResumeDrawing(WTForms.MainAppForm);
			}
		}

		private void SuspendDrawingOnHandleCreated(object sender, EventArgs e)
		{
			if (WTForms.MainAppForm != null && !WTForms.MainAppForm.IsDisposed
				&& WTForms.MainAppForm as IWTMainForm != null && this as IWTMainForm == null)
			{
				WTForms.SuspendDrawing(WTForms.MainAppForm);
			}
		}

		/// <summary>
		/// The checks are independent, so one key event may trigger several hooks; the Ctrl hooks
		/// are empty unless a subclass overrides them.
		/// </summary>
		private void SetupKeyboardShortcuts(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.F1)
			{
				ShowHelp();
			}

			if (e.Control && e.KeyCode == Keys.S)
			{
				RunSaveFunction();
			}

			if (e.Control && e.KeyCode == Keys.N)
			{
				RunNewFunction();
			}

			if (e.Control && e.KeyCode == Keys.Delete)
			{
				RunDelFunction();
			}
		}

		protected virtual void RunSaveFunction() { }

		protected virtual void RunNewFunction() { }

		protected virtual void RunDelFunction() { }

		protected static bool IsDesignMode
		{
			get { return WTForms.IsDesignMode; }
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WTForm));
			this.SuspendLayout();
            // 
            // WTForm
            // 
            this.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.ClientSize = new System.Drawing.Size(284, 262);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "WTForm";
            this.ResumeLayout(false);

		}

		private void TranslateAndSetupAccessOnLoad()
		{
			if (IsDesignMode)
			{
				return;
			}

			UpdateStyles();
			Translate();
			SetupAccess();
		}

		protected virtual IAccessProvider ProductLicenseOK
		{
			get
			{
				// In design mode, access is always granted, so the designer never needs a license
				// instance.
				return IsDesignMode ? AlwaysAllowed : DrabeRel.GetInstance<TLLicense>();
			}
		}

		protected bool IsAccessControlReady;
		protected static readonly IAccessProvider AlwaysAllowed = new AlwaysAllowed();

		protected virtual void SetupAccess()
		{
			IsAccessControlReady = true;
		}

		protected void Activate(object sender, EventArgs e)
		{
			Activate();
		}

		/// <summary>
		/// A closing single-MDI client always unlocks the main form's menu, whatever state its
		/// visibility handler left it in.
		/// </summary>
		private void HandleIWTSingleMDIClientClosed()
		{
			if (this is IWTSingleMDIClient && WTForms.MainAppForm != null)
			{
				var mainForm = WTForms.MainAppForm as IWTMainForm;
				if (mainForm != null)
				{
					mainForm.MenuLocked = false;
				}
			}
		}

		private void HandleIWTSingleMDIClientVisibleChanged()
		{
			if (this is IWTSingleMDIClient && WTForms.MainAppForm != null && !WTForms.MainAppForm.IsDisposed)
			{
				var mainForm = WTForms.MainAppForm as IWTMainForm;
				if (mainForm == null) return;
				// Showing a single-MDI client closes the other subforms and locks the menu; hiding
				// it unlocks the menu.
				if (Visible)
				{
					mainForm.CloseAllSubforms(this);
				}

				mainForm.MenuLocked = Visible;
			}
		}

		private void SetupSaveRestoreWindowHandlers()
		{
			StartPosition = FormStartPosition.Manual;

			// Closing and hiding pass saveOrRestore: true, while showing and loading call the
			// overload without it.
			Closed += (_, __) => StorableWindow.SaveRestoreWindow(this, saveOrRestore: true);

			VisibleChanged += (sender, __) => {
								  if (((Form)sender).Visible)
								  {
									  RestoreWindowWhenSettingsReady();
								  }
								  else
								  {
									  StorableWindow.SaveRestoreWindow(this, saveOrRestore: true);
								  }
							  };

			Load += (sender, __) => RestoreWindowWhenSettingsReady();
		}

		private void RestoreWindowWhenSettingsReady()
		{
			if (AppUserSettings.GetInstance().IsInitialized)
			{
				StorableWindow.SaveRestoreWindow(this);
				return;
			}

			// If settings are not yet loaded, the call waits for their Initialized event, and
			// SafeInvoke runs it against the form.
			AppUserSettings.GetInstance().Initialized += (_, __) => this.SafeInvoke(f => StorableWindow.SaveRestoreWindow(f));
		}

		public virtual Form StorableForm => this;

		public virtual string StorablePosAndSizeID => Name;

		/// <summary>
		/// Only Sizable and SizableToolWindow count as resizable; every other border style returns
		/// false.
		/// </summary>
		public virtual bool IsFormResizable => FormBorderStyle == FormBorderStyle.Sizable || FormBorderStyle == FormBorderStyle.SizableToolWindow;

		protected bool Painting
		{
			get { return _Painting; }
			// WM_SETREDRAW is sent only on a real change. Turning painting back on invalidates the
			// form and its children so any updates skipped meanwhile are drawn.
			set
			{
				if (value != _Painting)
				{
					_Painting = value;
					NativeMethods.SendMessage(Handle, NativeMethods.WM_SETREDRAW,
											  new IntPtr(_Painting ? 1 : 0), IntPtr.Zero);
					if (_Painting) Invalidate(true);
				}
			}
		}

		private bool _Painting = true;

		[Description("Occurs when desired Windows Message(s) caught."),
		 Category("Behavior")]
		public event EventHandler<WMEventArgs> WMReceived;

		private void OnWMReceived(object sender, WMEventArgs e)
		{
			if (WMReceived != null)
				WMReceived(this, e);
		}

		protected override void WndProc(ref Message m)
		{
			// WM_CLOSEALLWTFORMS with WParam 0 cancels every form, and a nonzero WParam cancels
			// only the form whose UniqueID matches; base.WndProc still runs afterwards.
			if (m.Msg == NativeMethods.WM_CLOSEWTFORM || 
				(m.Msg == NativeMethods.WM_CLOSEALLWTFORMS && (m.WParam.ToInt32() == 0 || m.WParam.ToInt32() == UniqueID)))
			{
				CancelForm();
			}
			else if (m.Msg == NativeMethods.WM_RELOADCUTDATA)
			{
				OnWMReceived(this, new WMEventArgs(m.Msg, m.WParam.ToInt32(), m.LParam.ToInt32()));
			}
			else if (m.Msg == 0x0210) // WM_PARENTNOTIFY
			{
				// A left click inside a child control activates this form, except when it is the
				// main application form.
				if (m.WParam.ToInt32() == NativeMethods.WM_LBUTTONDOWN && !ReferenceEquals(this, DrabeRel.MainAppForm))
				{
					Activate();
				}
			}

			base.WndProc(ref m);
		}

		/// <summary>
		/// Child forms are cancelled before this one, IsCancelled is set before Close, and with
		/// HideOnClose the form is only hidden.
		/// </summary>
		public virtual void CancelForm()
		{
			ChildForms.CancelAll();
			IsCancelled = true;
			Close();
		}

		protected virtual void Translate()
		{
			// Builds the translator lazily when Initialize did not create one but a language
			// exists.
			if (Translator == null && WTLang != null)
			{
				Translator = new FormTranslator(WTLang, this);
			}

			if (Translator != null)
			{
				log.Debug("Translating {0}", L10Name);
				var sw = WTStopWatch.Get(GetType(), "Translation", NLogLevel.Trace).StartWatch(false);
				Translator._tooltip = toolTipWT;
				Translator.Translate(this, true, true);
				log.Debug("{0} has been translated for {1}ms", Name, sw.StopWatch(""));
			}

			PostTranslate();
		}

		protected virtual void EnableControls(bool enabled)
		{
			foreach (var ctrl in BindingFormats.GetControls()) ctrl.SetLocked(!enabled);
		}

		/// <summary>
		/// Only the first BindingFormat's control is inspected; an empty array returns false.
		/// </summary>
		protected bool IsDataBound()
		{
			return BindingFormats.Length != 0 && BindingFormats[0].Ctrl.DataBindings.Count > 0;
		}

		protected DialogResult ShowMessageBox(string message)
		{
			return WTForms.ShowMessageBox(message);
		}

		protected DialogResult ShowErrorMessageBox(string message)
		{
			return WTForms.ShowErrorMessageBox(message, (Exception)null);
		}

		protected DialogResult ShowErrorMessageBox(Exception ex)
		{
			return WTForms.ShowErrorMessageBox(ex);
		}

		protected DialogResult ShowResultMessageBox(string message)
		{
			return WTForms.ShowResultMessageBox(message);
		}

		protected DialogResult ShowInfoMessageBox(string message)
		{
			return WTForms.ShowInfoMessageBox(message);
		}

		protected DialogResult ShowInfoOKCancelMessageBox(string message)
		{
			return WTForms.ShowInfoOKCancelMessageBox(message);
		}

		protected DialogResult ShowWarningMessageBox(string message)
		{
			return WTForms.ShowWarningMessageBox(message);
		}

		protected static bool WTYNBox(Msg.WT msgNum, string message = null)
		{
			// Uses the language from DrabeRel rather than this form's WTLang, and returns true
			// only for Yes.
			return WTForms.ShowYesNoMessageBox(DrabeRel.WTLang.GetMsg(msgNum, message)) == DialogResult.Yes;
		}

		protected DialogResult ShowYesNoMessageBox(string message)
		{
			return WTForms.ShowYesNoMessageBox(message);
		}

		protected DialogResult ShowErrorMessageBox(int msgNum, string defaultMsg = null)
		{
			// Looks up the entry with the "Box" prefix, whereas ShowErrorMessage below uses "Msg".
			return ShowErrorMessageBox(WTLang.GetMsgEntrySafe(msgNum, defaultMsg, "Box"));
		}

		protected DialogResult ShowErrorMessage(int msgNum, string defaultMsg = null)
		{
			return ShowErrorMessageBox(WTLang.GetMsgEntrySafe(msgNum, defaultMsg, "Msg"));
		}

		protected DialogResult ShowResultMessageBox(int msgNum, string defaultMsg = null)
		{
			return ShowResultMessageBox(WTLang.GetMsgSafe(msgNum, defaultMsg));
		}

		protected DialogResult ShowInfoMessageBox(int msgNum, string defaultMsg = null, string msgPrefix = "Msg")
		{
			return ShowInfoMessageBox(WTLang.GetMsgEntrySafe(msgNum, defaultMsg, msgPrefix));
		}

		protected DialogResult ShowWarningMessageBox(int msgNum, string defaultMsg = null, string msgPrefix = "Msg")
		{
			return ShowWarningMessageBox(WTLang.GetMsgEntrySafe(msgNum, defaultMsg, msgPrefix));
		}

		protected DialogResult ShowYesNoCancelMessageBox(int msgNum, string defaultMsg = null)
		{
			return WTForms.ShowYesNoCancelMessageBox(WTLang.GetMsgSafe(msgNum, defaultMsg));
		}

		protected void ShowHelp()
		{
			WTHelp.Instance.Show(this, 0);
		}

		/// <summary>
		/// These methods hide Form.ShowDialog rather than override it, so a call through a Form
		/// reference skips the MDI detach.
		/// </summary>
		public DialogResult ShowDialog()
		{
			return ShowDialog(null);
		}

		public DialogResult ShowDialog(IWin32Window owner)
		{
			// The form is detached from its MDI parent for the modal run; SetMDIOptions reattaches
			// it and recomputes ShowInTaskbar afterwards.
			DropMdiWindowManagerHandlers();
			MdiParent = null;
			var res = owner == null ? base.ShowDialog() : base.ShowDialog(owner);
			SetMDIOptions();
			return res;
		}

		/// <summary>
		/// Mono keeps the handlers of a form's MDI window manager when MdiParent is reset, and they then
		/// read the missing MdiParent on the next size or location change; the framework has no such field.
		/// </summary>
		protected void DropMdiWindowManagerHandlers()
		{
			var flags = System.Reflection.BindingFlags.NonPublic;
			// On runtimes without this private field, the lookup yields null and the method
			// returns without changes.
			var manager = typeof(Form).GetField("window_manager", flags | System.Reflection.BindingFlags.Instance)?.GetValue(this);
			if (manager == null)
				return;
			foreach (var name in new[] { "SizeChangedEvent", "LocationChangedEvent", "VisibleChangedEvent", "TextChangedEvent" })
			{
				var key = typeof(Control).GetField(name, flags | System.Reflection.BindingFlags.Static).GetValue(null);
				// Only handlers owned by the window manager are removed; an event with no handlers
				// yields an empty list.
				foreach (var handler in Events[key]?.GetInvocationList().Where(h => h.Target == manager) ?? Enumerable.Empty<Delegate>())
					Events.RemoveHandler(key, handler);
			}
		}

		private void SetMDIOptions()
		{
			if (WTForms.MainAppForm != null && WTForms.MainAppForm.IsMdiContainer)
			{
				// The form becomes an MDI child only when the main form is an MDI container.
				this.SafeInvoke(wtForm => wtForm.MdiParent = WTForms.MainAppForm);
			}

			SetShowInTaskbar();
		}

		protected virtual void SetShowInTaskbar()
		{
			// MDI children stay off the taskbar; top-level forms appear on it.
			ShowInTaskbar = (MdiParent == null);
		}

		protected void Beep()
		{
			SystemSounds.Beep.Play();
		}

		private void PostTranslate()
		{
		}

		protected static void ControlLockingAction(Control targetControl, bool isAllowed)
		{
			targetControl.SetLocked(!isAllowed);
		}

		protected static void ControlVisibilityAction(Control targetControl, bool isAllowed)
		{
			targetControl.Visible = isAllowed;
		}

		public static void SetupAccessForControls(IAccessProvider authProvider, params Control[] controls)
		{
			SetupAccessForControls(authProvider, ControlLockingAction, controls);
		}

		protected static void SetupAccessForControls(IAccessProvider authProvider,
												   Action<Control, bool> controlAction,
												   params Control[] controls)
		{
			// Applies the provider's current state immediately, then again on each
			// IsAllowedChanged. The subscription keeps the controls and the action referenced for
			// as long as the provider lives.
			RunAccessChangeAction(controls, controlAction, authProvider.IsAllowed, authProvider);

			authProvider.IsAllowedChanged += (sender, isAllowed) =>
			{
				RunAccessChangeAction(controls, controlAction, isAllowed, sender);
			};
		}

		public static void SetupAccessByAction(IAccessProvider authProvider, Action<bool> targetLockingAction)
		{
			targetLockingAction(authProvider.IsAllowed);

			// The handler ignores its isAllowed argument and reads authProvider.IsAllowed again.
			authProvider.IsAllowedChanged += (sender, isAllowed) => targetLockingAction(authProvider.IsAllowed);
		}

		private static void RunAccessChangeAction(Control[] controls,
												  Action<Control, bool> controlAction,
												  bool isAllowed,
												  object authProvider)
		{
			// The log names at most three controls; for example, five controls log as
			// "controls(5)(a, b, c, ...)".
			string moreControls = controls.Length > 3 ? ", ..." : "";
			log.Trace($">>> Setting {(isAllowed ? "UNLOCK" : "LOCK")} for controls({controls.Length})({string.Join(", ", controls.Take(3).Select(c => c.Name))}{moreControls}) using {authProvider}");

			foreach (var ctrl in controls)
			{
				controlAction(ctrl, isAllowed);
			}
		}
	}

	/// <summary>
	/// Meant for a using block: the constructor shows the wait cursor and Dispose restores the
	/// cursor that was saved.
	/// </summary>
	public class WaitingCursor : IDisposable
	{
		private Control Ctrl;
		private Cursor cursor;

		public WaitingCursor(Control ctrl = null)
		{
			Ctrl = ctrl;
			// Without a control, the global Cursor.Current is swapped; with one, only that
			// control's cursor and UseWaitCursor change.
			if (ctrl == null)
			{
				cursor = Cursor.Current;
				Cursor.Current = Cursors.WaitCursor;
			}
			else
			{
				cursor = ctrl.Cursor;
				ctrl.Cursor = Cursors.WaitCursor;
				ctrl.UseWaitCursor = true;
			}
			// Pumps messages so the cursor change is shown before the caller starts blocking work.
			Application.DoEvents();
		}

		public void Dispose()
		{
			if (Ctrl == null)
			{
				Cursor.Current = cursor;
			}
			else
			{
				Ctrl.Cursor = cursor;
				Ctrl.UseWaitCursor = false;
			}
			Application.DoEvents();
		}
	}

	public class WMEventArgs : EventArgs
	{
		public int msg;
		public int wParam;
		public int lParam;

		public WMEventArgs(int _msg, int _wParam, int _lParam)
		{
			msg = _msg;
			lParam = _lParam;
			wParam = _wParam;
		}
	}

	/// <summary>
	/// Inherited = true lets subclasses of an annotated form share its prefix, which Initialize
	/// passes to WTLanguage.GetInstance.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, Inherited = true, AllowMultiple = false)]
	public class WTLanguageInfo : System.Attribute
	{
		public readonly string Prefix;

		public WTLanguageInfo(string prefix)
		{
			this.Prefix = prefix;
		}
	}

	[System.Runtime.InteropServices.ComVisible(false)]
	public class FormsGroup : System.Collections.Generic.List<Form>
	{
		/// <summary>
		/// Rejects duplicates and reports whether the form was added. Calls made through a
		/// List&lt;Form&gt; reference bypass this check.
		/// </summary>
		public new bool Add(Form f)
		{
			if (Contains(f)) return false;
			else
			{
				base.Add(f);
				return true;
			}
		}

		public void CloseAll()
		{
			// Disposed and null entries are purged first, and the filter skips any that remain.
			RemoveGarbage();
			foreach (Form f in this.Where(f => f != null && !f.IsDisposed))
			{
				f.Close();
			}
		}

		private void RemoveGarbage()
		{
			try
			{
				// ToList takes a snapshot so that Remove does not change the sequence being
				// enumerated; an InvalidOperationException is swallowed, leaving any remaining
				// garbage in place.
				foreach (Form f in this.Where(f => f == null || f.IsDisposed).ToList()) Remove(f);
			}
			catch (System.InvalidOperationException)
			{
			}
		}

		public void CancelAll()
		{
			RemoveGarbage();
			// Only WTForm entries are cancelled; other live forms in the group are left open.
			foreach (Form f in this.Where(f => f != null && !f.IsDisposed)) (f as WTForm)?.CancelForm();
		}
	}
}
