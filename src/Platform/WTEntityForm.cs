/*
 * Base form that shows one database-bound entity at a time and lets the user create, copy, save,
 * delete and print it, or move to other records through search forms and prev/next selectors.
 * CurrentEntity is the shared state. Setting it raises CurrentEntityChanged, whose handlers log
 * the view, push the entity into plugin custom-data controls, resync the active selector and
 * recolor the revision status. LoadData and AddNewEntity then call RefreshData to rebind the
 * controls. Search forms and prev/next selectors report a picked id, and the form saves the
 * current record if it changed before loading that id. SetupAccess composes access providers that
 * gate the New, Copy, Save and Delete operations and the revision status button.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using GalviDex.Base;
using GalviDex.Base.UI.Data;
using GalviDex.Base.UI.Forms;
using GalviDex.Base.UI.Search;
using System.Linq;
using GalviDex.Base.UserAccess;
using GalviDex.Platform.WTEntities;
using GalviDex.Platform.UserAccess;
using GalviDex.Platform.Controls;
using GalviDex.Platform.Search;
using GalviDex.WTPlugins;
using GalviDex.Shared;

namespace GalviDex.Platform
{
    /// <summary>
    /// An additional base DB-bound form for non-ug ALDENOR software
    /// </summary>
    public class WTEntityForm : WTMasterDataForm, IEntityBrowser, IWTDataBoundContainer
    {
        /// <summary>
        /// Allowed only while the current entity's revision state is below Release; it is assigned
        /// in SetupAccess and is null before that.
        /// </summary>
        protected IAccessProvider RCStateOK;
        /// <summary>
        /// Composite of a non-null current entity, the Entity_W right and the product license,
        /// built in SetupAccess.
        /// </summary>
        protected IAccessProvider CurrentEntityNotNull__Entity_W__licenseOK;
        /// <summary>
        /// The previous composite narrowed further by RCStateOK, so it also needs the revision
        /// state to be below Release.
        /// </summary>
        protected IAccessProvider CurrentEntityNotNull__Entity_W__licenseOK__RCStateOK;

        #region Declarations
        //--------------------------------------------------------------------------------------------------
        private static readonly Logger log = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
        //--------------------------------------------------------------------------------------------------
        //--------------------------------------------------------------------------------------------------
        //Application-wide class instances
        //--------------------------------------------------------------------------------------------------
        protected static readonly AppUserSelections AppUserSel = AppUserSelections.GetInstance();
        /// <summary>
        /// Application-wide settings store, used here to persist the selected tab index of each tab
        /// control.
        /// </summary>
        protected static readonly AppUserSettings AppUserSet = AppUserSettings.GetInstance();
        //--------------------------------------------------------------------------------------------------

        protected virtual IAccessProvider Entity_R => AlwaysAllowed;
        /// <summary>
        /// Write right for the entity; subclasses override it, and the New and Delete rights below
        /// fall back to it.
        /// </summary>
        protected virtual IAccessProvider Entity_W => AlwaysAllowed;
        /// <summary>
        /// Defaults to Entity_W, so a subclass that overrides only Entity_W also governs creating
        /// records.
        /// </summary>
        protected virtual IAccessProvider Entity_N => Entity_W;
        /// <summary>
        /// Defaults to Entity_W, so deleting follows the write right unless a subclass overrides
        /// it.
        /// </summary>
        protected virtual IAccessProvider Entity_D => Entity_W;

        /// <summary>
        /// Builds the form's access providers, fills the operation enablers and then runs the base
        /// setup; the revision button wiring and the CurrentEntityChanged hook are added after the
        /// base call.
        /// </summary>
        protected override void SetupAccess()
        {
            // Tracks whether the form currently holds an entity; the composites below all include
            // it.
            CurrentEntityNotNull = new CurrentEntityNotNull(this);
            // The lambda passes only while the entity's revision state is less than Release, e.g.
            // states before Release keep editing enabled.
            RCStateOK = new EntityRevisionState(this, rcState => rcState < RevisionStates.Release);

            // RCX needs both a valid license and a current entity; when it denies,
            // HandleRCStateChange receives true and paints the undefined state yellow.
            RCX.Add(ProductLicenseOK, CurrentEntityNotNull);

            // The revision button needs an entity that is revision-tracked and the "RC_Tracking"
            // role right at the same time.
            RCEnabled.Add(new AccessProviderContainer(new CurrentEntityIsRCTracked(this), roleRightAccessProviders.Get("RC_Tracking")));

            CurrentEntityNotNull__Entity_W__licenseOK = new AccessProviderContainer(CurrentEntityNotNull, Entity_W, ProductLicenseOK);
            CurrentEntityNotNull__Entity_W__licenseOK__RCStateOK = new AccessProviderContainer(CurrentEntityNotNull__Entity_W__licenseOK, RCStateOK);
            // New is gated only by Entity_N, so it does not depend on having a current entity.
            NewOpEnabler.Add(Entity_N);
            // Copy requires both the write and the create right.
            CopyOpEnabler.Add(Entity_W, Entity_N);
            // Saving requires the write right and a revision state below Release, so released,
            // locked or archived records cannot be saved.
            SaveOpEnabler.Add(Entity_W, RCStateOK);
            // Deleting likewise requires the delete right and a revision state below Release.
            DeleteOpEnabler.Add(Entity_D, RCStateOK);
            base.SetupAccess();

            // The RC status button's availability follows RCEnabled.
            WTForm.SetupAccessForControls(RCEnabled, btnRCStatus);
            // Whenever RCX changes its verdict, the status color is recomputed with the negated
            // result.
            WTForm.SetupAccessByAction(RCX, isAllowed => HandleRCStateChange(!isAllowed));

            /*  
                Track revision state changes.
                Add feedback from domain entity to form
            */
            CurrentEntityChanged += (sender, args) =>
            {
                // Only revisioned entities get status coloring; for other entities the previous
                // color stays.
                if (args.WTDB is IRevisionedEntity rcEntity)
                {
                    // Colors the newly current entity at once, before any of its own events fire.
                    HandleRCStateChange(!RCX.IsAllowed);

                    // The reported state argument is ignored; HandleRCStateChange rereads RCState
                    // from the entity, because newRCState keeps its Undefined default.
                    rcEntity.RevisionStateChanged += (_, rcState) => HandleRCStateChange(!RCX.IsAllowed);
                    // Turning tracking on or off can change RCEnabled, and with it IsRCVisible, so
                    // the color is recomputed too.
                    rcEntity.IsRCTrackedChanged += (_, rcState) => HandleRCStateChange(!RCX.IsAllowed);
                }
            };
        }

        /// <summary>
        /// Overridden with an empty body, so calls here change no control state.
        /// </summary>
        protected override void EnableControls(bool enabled) { }

        /// <summary>
        /// True only when the revision state is below Release, the product is licensed and revision
        /// tracking is enabled for the entity and the user.
        /// </summary>
        private bool IsRCVisible => RCStateOK.IsAllowed && ProductLicenseOK.IsAllowed && RCEnabled.IsAllowed;

        /// <summary>
        /// Shows the abbreviation of the last revision state on the status button, with its full
        /// name as a tooltip, or clears both.
        /// </summary>
        private void UpdateLastRevisionOnButton()
        {
            // Text is shown when the state is at or past Release (RCStateOK denies) or when
            // IsRCVisible holds; it is cleared when the state is below Release but the license or
            // RCEnabled denies, and for entities that are not RevisionedEntity.
            if (CurrentEntity is RevisionedEntity rcEntity && !(RCStateOK.IsAllowed && !IsRCVisible))
            {
                // CrLf puts the abbreviation on a second line of the button text.
                btnRCStatus.Text = $"{WTConst.CrLf} {rcEntity.GetLastRevisionStateAbbreviation()}";
                toolTipWT.SetToolTip(btnRCStatus, rcEntity.GetLastRevisionStateName());
            }
            else
            {
                btnRCStatus.Text = String.Empty;
                toolTipWT.SetToolTip(btnRCStatus, String.Empty);
            }
        }

        /// <summary>
        /// Maps the revision state to a status color: Release green, Lock red, Archive black; any
        /// other state is yellow when noLicenseOrNotOwner is set, dark blue when IsRCVisible holds,
        /// and otherwise the main menu background.
        /// </summary>
        private void HandleRCStateChange(bool noLicenseOrNotOwner, RevisionStates newRCState = RevisionStates.Undefined)
        {
            // The button text is refreshed for every entity, including ones that are not
            // revisioned.
            UpdateLastRevisionOnButton();

            // Non-revisioned or null entities keep whatever color was last set.
            if (CurrentEntity is IRevisionedEntity wTEntity)
            {
                // An explicit newRCState wins; Undefined means read the entity's current state.
                RevisionStates RCStatus = newRCState == RevisionStates.Undefined ? wTEntity.RCState : newRCState;
                try
                {
                    switch (RCStatus)
                    {
                        case RevisionStates.Release: SetStatusColor(Color.Green); break;
                        case RevisionStates.Lock: SetStatusColor(Color.Red); break;
                        case RevisionStates.Archive: SetStatusColor(Color.Black); break;
                        default:
                            {
                                // Order matters: the yellow warning takes precedence over the
                                // visible-tracking blue.
                                if (noLicenseOrNotOwner) SetStatusColor(Color.Yellow); 
                                else
                                if (IsRCVisible)
                                    SetStatusColor(Color.DarkBlue);
                                else
                                    SetStatusColor(Shared.UIConstants.Colors.Forms.MainMenuBackgroundColor); break;
                            }
                    }
                }
                catch (Exception) { SetStatusColor(Shared.UIConstants.Colors.Forms.MainMenuBackgroundColor); }
            }
        }
        #endregion "Declarations"

        #region "Properties"

        /// <summary>
        /// Message table for generic messages such as the add, save and delete errors and prompts,
        /// as opposed to the form's own WTLang.
        /// </summary>
        protected static WTLanguage WTTechLang => WTLanguage.GetInstance("WTT");

        // A WTDataBound instance that is currently being displayed/edited on the form
        public virtual WTDataBound CurrentEntity
        {
            // Backing field starts null.
            get => _CurrentEntity;
            set
            {
                // Compared by reference: assigning the same instance, or null when already null,
                // raises no event.
                if (value != _CurrentEntity)
                {
                    _CurrentEntity = value;
                    // Handlers run synchronously here; see InitializeInstance and SetupAccess for
                    // what they do.
                    OnCurrentEntityChanged(new WTDataBoundEventArgs(_CurrentEntity));
                }
            }
        }
        /// <summary>
        /// Read and written only through CurrentEntity, so every change goes through the event.
        /// </summary>
        private WTDataBound _CurrentEntity;
        #endregion "Properties"

        #region "Events"
        /// <summary>
        /// Raised only when the reference actually changes; args.WTDB carries the new entity or
        /// null.
        /// </summary>
        public event EventHandler<WTDataBoundEventArgs> CurrentEntityChanged;

        protected void OnCurrentEntityChanged(WTDataBoundEventArgs e) { CurrentEntityChanged?.Invoke(this, e); }

        protected virtual bool isNCForm => false;
        #endregion "Events"

        #region "Protected fields"
        /// <summary>
        /// Builds role-right providers by name, e.g. "RC_Tracking" in SetupAccess.
        /// </summary>
        protected readonly IAccessProviderFactory roleRightAccessProviders = new RoleRightAccessProviderFactory();

        /// <summary>
        /// Conditions for showing the revision status button; filled in SetupAccess.
        /// </summary>
        protected readonly IAccessProviderContainer RCEnabled = new AccessProviderContainer();
        /// <summary>
        /// License plus non-null entity; filled in SetupAccess.
        /// </summary>
        protected readonly IAccessProviderContainer RCX = new AccessProviderContainer();
        //--------------------------------------------------------------------------------------------------
        // User rights access
        protected readonly AppUserRightsContextProxy userRights = AppUserRightsContextProxy.GetInstance();
        //--------------------------------------------------------------------------------------------------
        //--------------------------------------------------------------------------------------------------
        protected int MsgCopy = 4;
        /// <summary>
        /// Message number for the create prompt; 0 skips the confirmation.
        /// </summary>
        protected int MsgCreate = 2;
        /// <summary>
        /// A value of 0 skips the delete confirmation; any other value shows the prompt.
        /// </summary>
        protected int MsgDelete = 7;
        //--------------------------------------------------------------------------------------------------
        // A registry of all opened search forms.
        protected readonly HashSet<Form> searchForms = new HashSet<Form>();

        /// <summary>
        /// Passed to every note editor opened by EditNote.
        /// </summary>
        protected bool NoteReadOnly;
        /// <summary>
        /// Taken from EntityContextAttribute on the concrete class, or NONE; it selects which
        /// plugin custom-data controls load.
        /// </summary>
        protected readonly EntityContext EntityContext;
        /// <summary>
        /// Parameter id to value, from ClassParameterAttribute; key 0 makes the form load that
        /// entity id on its Load event.
        /// </summary>
        protected Dictionary<int, int> AttributedParameters;
        #endregion "Protected fields"

        /// <summary>Preinitializes fields</summary>
        protected WTEntityForm()
        {
            // The attribute is read from the runtime type, so it describes the concrete subclass.
            EntityContext = this.GetSingleCustomAttribute<EntityContextAttribute>()?.EntityContext ?? EntityContext.NONE;
            // Inherited attributes count too, since the inherit flag is true.
            IEnumerable<ClassParameterAttribute> cpas = GetType().GetCustomAttributes<ClassParameterAttribute>(true);
            // Two attributes with the same ParameterId make ToDictionary throw an
            // ArgumentException.
            AttributedParameters = cpas.ToDictionary(attr => attr.ParameterId, attr => attr.ParameterValue);
            // Lets the form be hidden instead of disposed; see WTEntityForm_FormClosing.
            HideOnClose = true;
            // Must run after AttributedParameters is filled, because it looks up parameter 0.
            InitializeInstance();
            // Runs last; until then customDataControls is null.
            LoadCustomDataControls();
        }

        /// <summary>
        /// Standard handler for the New button click event
        /// </summary>
        protected virtual void AddNewEntity(WTDataBound newEntity)
        {
            if (newEntity != null)
            {
                try
                {
                    newEntity.DBInsert();
                    //Make new record current and update on-form controls
                    CurrentEntity = newEntity;
                    // Needed because the CurrentEntityChanged handlers rebind controls only for
                    // null; a non-null entity is bound here.
                    RefreshData();
                }
                catch (Exception ex)
                {
                    log.Error("An error while adding a new record has occured", ex);
                    ShowErrorMessageBox(WTTechLang.GetMsgSafe(3, "An error while adding a new record has occured"));
                }
            }
        }

        protected virtual void BindCombos() { }

        public event EventHandler DataBindingStarted;

        /// <summary>
        /// Raised first in BindData, before combos and controls are filled.
        /// </summary>
        private void FireDataBindingStarted() { DataBindingStarted?.Invoke(this, EventArgs.Empty); }

        /// <summary>
        /// Populates data-bound controls with values of current DataBaund instance fields
        /// </summary>
        protected virtual void BindData()
        {
            log.Debug($">>>>>>>>>>>>> Binding data controls");

            FireDataBindingStarted();

            BindCombos();
            WTForms.BindControls(CurrentEntity, BindingFormats);
        }

        /// <summary>
        /// Registers and displays a search form
        /// </summary>
        /// <param name="f"></param>
        /// <returns></returns>
        protected WTSearchForm CallSearchForm(WTSearchForm f)
        {
            searchForms.Add(f);
            // Removing before adding keeps a repeatedly opened search form from calling the
            // handlers twice; removing a handler that was never added does nothing.
            f.DataChanged -= SearchDataChanged;
            f.Hidden -= SearchForm_Hidden;
            f.DataChanged += SearchDataChanged;
            f.Hidden += SearchForm_Hidden;
            f.ShowAndBringToFront();
            f.Activate();
            return f;
        }

        /// <summary>
        /// Uses the form's own WTLang for the messages.
        /// </summary>
        protected bool CheckBeforeDelete(string tableName, string lookupValueFieldName, long lookupValue, string displayedValueFieldName, int WTLangNonDeleteRefMsgNr, int WTLangFieldMsgNr)
        {
            return CheckBeforeDelete(tableName, lookupValueFieldName, lookupValue, displayedValueFieldName, WTLang, WTLangNonDeleteRefMsgNr, WTLangFieldMsgNr);
        }

        /// <summary>
        /// Returns true when no records refer to lookupValue, and false otherwise; on false the
        /// user may view up to 20 referring entries, followed by "..." and a total line.
        /// </summary>
        public static bool CheckBeforeDelete(string tableName, string lookupValueFieldName, long lookupValue, string displayedValueFieldName, WTLanguage WTL, 
          int WTLangNonDeleteRefMsgNr, int WTLangFieldMsgNr)
        {
            // Each string is the displayedValueFieldName value of a referring record.
            List<string> recs2Display = WTDataProvider.GetDefaultInstance().ListOfReferences(tableName, lookupValueFieldName, lookupValue, displayedValueFieldName);
            if (recs2Display.Count == 0) return true;
            // "$" in the message is replaced by the text of WTLangFieldMsgNr, or the table name
            // when that message is missing.
            if (WTForms.ShowInfoOKCancelMessageBox(WTL.GetMsgSafe(WTLangNonDeleteRefMsgNr,
                  "Current entity refers to some related data records ($),\nso the operation is being cancelled.\nContinue with displaying these records info?")
                .Replace("$", WTL.GetMsgSafe(WTLangFieldMsgNr, tableName))) == DialogResult.OK)
            {
                // For example, 30 references are cut to 22 lines: the first 20 names, "...", and
                // the total line.
                if (recs2Display.Count > 20)
                {
                    recs2Display.Insert(20, "...");
                    recs2Display.Insert(21, WTTechLang.GetMsgSafe(33, "Total:") + recs2Display.Count.ToString());
                    recs2Display = recs2Display.GetRange(0, 22);
                }
                WTForms.ShowInfoMessageBox(displayedValueFieldName + ":\n" + String.Join("\n", recs2Display.ToArray()));
            }
            return false;
        }

        /// <summary>
        /// Called on a tool menu Enabled event
        /// </summary>
        /// <returns></returns>
        protected virtual bool CloseCanExecute() { return true; }

        /// <summary>
        /// Invokes the standard close behavior
        /// </summary>
        protected virtual void CloseExecuted() { wtMasterDataHeader_CloseButtonClick(); }

        /// <summary>
        /// Hook for a tool menu Enabled query; true by default.
        /// </summary>
        protected virtual bool CopyCanExecute() { return true; }

        /// <summary>
        /// Id 0 asks for a fresh, unsaved instance, used by New and Copy.
        /// </summary>
        protected virtual WTDataBound GetEntityInstance() { return GetEntityInstance(0); }

        /// <summary>
        /// Subclasses must override this; the base throws, so New, Copy and LoadData fail without
        /// an override.
        /// </summary>
        protected virtual WTDataBound GetEntityInstance(int id) { throw new WTEntityException("Method is not implemented yet"); }

        /// <summary>
        /// Copies the current entity with all its attributes and adds it to DB as a new record
        /// </summary>
        protected virtual void CopyData()
        {
            WTDataBound newEntity = GetEntityInstance();
            newEntity.CopyFrom(CurrentEntity);
            AddNewEntity(newEntity);
        }

        /// <summary>
        /// Invokes the standard copy behavior
        /// </summary>
        protected virtual void CopyExecuted() { wtMasterDataHeader_CopyButtonClick(null, null); }

        /// <summary>
        /// No debug behavior in this form.
        /// </summary>
        protected override void DebugProc() { }

        /// <summary>
        /// Deletes the current record from DB
        /// </summary>
        protected virtual void DeleteData()
        {
            CurrentEntity.DBDelete();
            CurrentEntity = null;
        }

        /// <summary>
        /// Invokes the standard delete behavior
        /// </summary>
        protected virtual void DeleteExecuted() { HandleDeleteButtonClick(); }

        /// <summary>
        /// Called on a tool menu Enabled event 
        /// </summary>
        /// <returns></returns>
        protected virtual bool DeletetCanExecute() { return true; }

        /// <summary>
        /// Shows the note presence state
        /// </summary>
        /// <param name="presented"></param>
        protected virtual void DisplayNotePresence(bool presented, Control noteControl)
        {
            // Colors the control with the not-empty color when a note exists, and transparent
            // otherwise.
            noteControl.BackColor = presented ? Shared.UIConstants.Colors.Forms.NotEmptyContentColor : Color.Transparent;
        }

        /// <summary>
        /// Opens note editor in non-modal mode. Displays Checked status in a parent control.
        /// </summary>
        /// <param name="noteEntity"></param>
        /// <param name="parentControl"></param>
        protected void EditNote(NoteBase noteEntity, Control parentControl)
        {
            //Save ID
            long noteId = noteEntity.Nr;
            // Nr is captured before FillData and put back afterwards, so the note keeps the key it
            // was given whatever FillData loads.
            noteEntity.FillData(true);
            noteEntity.Nr = noteId;

            // NoteReadOnly decides whether the user may edit the text.
            var NoteEditor = new NoteEditorPopup(noteEntity.NoteText, parentControl) { ReadOnly = NoteReadOnly };
            NoteEditor.Popup.DropDownClosed +=
              (_, __) =>
              {
                  // The checkbox that opened the editor is unchecked whenever the popup closes,
                  // changed or not.
                  if (parentControl is CheckBox chBox) chBox.Checked = false;
                  if (NoteEditor.NoteTextChanged)
                  {
                      noteEntity.NoteText = NoteEditor.NoteText;
                      // Checks the database (false argument) to choose between delete, update and
                      // insert.
                      bool exists = noteEntity.Exists(false);
                      if (string.IsNullOrEmpty(noteEntity.NoteText) && exists)
                      {
                          noteEntity.DBDelete();
                      }
                      else
                          if (exists)
                              noteEntity.DBUpdate();
                          else
                              noteEntity.DBInsert();
                  }
                  // Runs even when the text did not change, so the indicator always matches the
                  // note.
                  DisplayNotePresence(!string.IsNullOrEmpty(noteEntity.NoteText), parentControl);
              };
            // Show returns at once; saving happens later in the DropDownClosed handler.
            NoteEditor.Popup.Show();
        }

        /// <summary>
        /// Closes all open search forms and clears their registry
        /// </summary>
        protected void CloseAllSearchForms()
        {
            // Iterates a snapshot, since closing a form can run handlers that touch the set.
            foreach (var f in searchForms.ToList())
            {
                // Null entries fail the == false checks and are skipped, as are disposed and
                // hidden forms.
                if (f?.Disposing == false && f?.IsDisposed == false && f.Visible)
                    f.Close();
            }
            // The registry is emptied even for forms that were skipped above.
            searchForms.Clear();
        }

        /// <summary>
        /// Default search context; subclasses that call CallDXSearchWithoutShiftKey without an
        /// argument must override it, or it throws.
        /// </summary>
        protected virtual SearchContext DxSearchContext => throw new NotSupportedException();

        /// <summary>
        /// Builds a new search form (DEFAULT means DxSearchContext) and displays it unless Shift
        /// alone is held; only a displayed form is added to searchForms.
        /// </summary>
        protected bool CallDXSearchWithoutShiftKey(SearchContext searchContext = SearchContext.DEFAULT) 
        {
            var dxF = GetNewDXSearch(searchContext == SearchContext.DEFAULT ? DxSearchContext : searchContext);
            if (!CallDXSearchWithoutShiftKey(MdiParent, dxF))
                return false;

            else
            {
                // Registered so CloseAllSearchForms closes it along with the others.
                searchForms.Add(dxF as Form);
                return true;
            }
        }

        public static bool CallDXSearchWithoutShiftKey(Form mdiParent, IDXSearch dxSearch) 
        {
            // Exact comparison: Shift together with Ctrl or Alt does not block the search.
            if (ModifierKeys == Keys.Shift)
            {
                return false; // block DX if Shift key is pressed
            }
            else
            {
                dxSearch.DisplayThis(mdiParent); // mdiParent == null if called from modal dialog
                return true;
            }
        }

        /// <summary>
        /// Instance handler for MdiModeSwitchRequested: replaces the sender with a new search of
        /// the same SearchContext and registers the new form.
        /// </summary>
        protected void SwitchMdiMode(object oldDxSearch, EventArgs a) =>
            searchForms.Add(SwitchMdiMode(this, oldDxSearch as Form, GetNewDXSearch(((IDXSearch)oldDxSearch).SearchContext)) as Form);
        /// <summary>
        /// Toggles a search form between MDI child and independent window. The parent is restored
        /// to Normal and the old form closed; a former MDI child is shown with a null parent, any
        /// other with parentForm.MdiParent.
        /// </summary>
        public static IDXSearch SwitchMdiMode(Form parentForm, Form switchFrom, IDXSearch switchTo)
        {
            parentForm.WindowState = FormWindowState.Normal;

            // Read before Close, while the old form still reports its mode.
            var isMDIChild = switchFrom.IsMdiChild;

            switchFrom.Close();

            switchTo.DisplayThis(isMDIChild ? null : parentForm.MdiParent);

            return switchTo;
        }
            

        protected int? ActiveEntityId
        {
            get
            {
                // Key of the current entity, or null when there is none.
                var key = CurrentEntity?.GetKeyValue();
                // A long key beyond the Int32 range makes Convert.ToInt32 throw an
                // OverflowException.
                return key != null ? Convert.ToInt32(key) : (int?)null;
            }
        }

        /// <summary>
        /// Hook to adjust a search before it is returned; the base returns it unchanged.
        /// </summary>
        protected virtual IDXSearch CustomizeDXSearch(IDXSearch dxSearch) => dxSearch;

        /// <summary>
        /// Creates a search in Browse mode, preselected on ActiveEntityId and tied to this form's
        /// help context, and wires its events before CustomizeDXSearch runs.
        /// </summary>
        private IDXSearch GetNewDXSearch(SearchContext searchContext)
        {
            var dxSearch = DrabeRel.DxSearchLocator.Get(DXEntitySearchContextProvider.Instance.GetEntitySearchContext(searchContext)
                .SwitchTo(SearchMode.Browse)
                .WithValue(ActiveEntityId)
                .WithHelpContextId(WTHelp.GetHelpContextId(this)));

            // This pair leaves exactly one DataChanged and MdiModeSwitchRequested subscription,
            // plus a VisibleChanged hook that unsubscribes on hide; it also clears
            // CurrentEntitySelector.
            UnsubscribeFromDXSearchEvents(dxSearch);
            SubscribeToDXSearchEvents(dxSearch);

            return CustomizeDXSearch(dxSearch);
        }

        /// <summary>
        /// Re-arms the search's events when a hidden search form is shown again.
        /// </summary>
        private void SubscribeToDxSearchEventsWhenItBecomesVisible(object dxForm, EventArgs e)
        {
            if (((Form)dxForm).Visible)
                SubscribeToDXSearchEvents((IDXSearch)dxForm);
        }

        /// <summary>
        /// Subscribes to the search's data and mode-switch events and swaps the VisibleChanged hook
        /// from re-subscribe to unsubscribe.
        /// </summary>
        private void SubscribeToDXSearchEvents(IDXSearch dxF)
        {
            dxF.DataChanged += SearchDataChanged;
            dxF.MdiModeSwitchRequested += SwitchMdiMode;

            //Unsubscribe when the form gets hidden
            dxF.Form.VisibleChanged -= SubscribeToDxSearchEventsWhenItBecomesVisible;
            // Each form carries only one of the two VisibleChanged hooks at a time, so the events
            // toggle with visibility.
            dxF.Form.VisibleChanged += UnsubscribeFromDXForm;
        }

        /// <summary>
        /// Drops the search's events when its form becomes hidden.
        /// </summary>
        private void UnsubscribeFromDXForm(object dxForm, EventArgs _)
        {
            if (!((Form)dxForm).Visible)
                UnsubscribeFromDXSearchEvents((IDXSearch)dxForm);
        }
        /// <summary>
        /// Detaches the data and mode-switch handlers and arms re-subscription for when the form is
        /// shown again.
        /// </summary>
        private void UnsubscribeFromDXSearchEvents(IDXSearch dxF)
        {
            // Clearing the selector also hides the prev/next controls through the
            // CurrentEntitySelector setter.
            CurrentEntitySelector = null;

            dxF.DataChanged -= SearchDataChanged;
            dxF.MdiModeSwitchRequested -= SwitchMdiMode;

            // The reverse of SubscribeToDXSearchEvents, so hiding and showing alternate cleanly.
            dxF.Form.VisibleChanged += SubscribeToDxSearchEventsWhenItBecomesVisible;
            dxF.Form.VisibleChanged -= UnsubscribeFromDXForm;
        }

        #region Event handlers
        /// <summary>
        /// Saves the current record if it changed and is allowed, then loads the chosen id; an id
        /// that is not found clears the form.
        /// </summary>
        public virtual void SearchDataChanged(object sender, SearchValueEventArgs<object> e)
        {
            SaveData();
            LoadData(e.ValueAsInt);
            this.BringToFront();
        }

        /// <summary>
        /// Same flow as SearchDataChanged, but it also remembers the sending form for the
        /// switch-window button.
        /// </summary>
        protected void DataPrevNextItemChanged(object sender, SearchValueEventArgs<object> e)
        {
            LastUsedEntitySelectorForm = (sender as Form);
            SaveData();
            LoadData(e.ValueAsInt);
            this.BringToFront();
        }

        /// <summary>
        /// Last selector form that drove prev/next browsing; the switch-window button activates it.
        /// </summary>
        private Form LastUsedEntitySelectorForm;

        /// <summary>
        /// Does nothing until a prev/next selector has been used.
        /// </summary>
        private void wtMasterDataFooter_SWinButtonClick(object sender, EventArgs e)
        {
            // Визначаємо яке вікно таблиці відкрито останнім, та активуємо його -------------------------
            if (LastUsedEntitySelectorForm != null) // Приналежність формі
            {
                LastUsedEntitySelectorForm.Focus();
                LastUsedEntitySelectorForm.BringToFront();
            }
            //---------------------------------------------------------------------------------------------
            
        }

        /// <summary>
        /// A sender that is not an IPrevNextEntitySelector arrives as null.
        /// </summary>
        private void SearchForm_Hidden(object sender, EventArgs e) => ExitEntityBrowseMode(sender as IPrevNextEntitySelector);

        /// <summary>
        /// Saves the record if it changed and is allowed, for every close reason. A user close is
        /// cancelled and turned into a hide after closing search forms; other reasons let the close
        /// proceed.
        /// </summary>
        protected virtual void WTEntityForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            SaveData();
            if (CloseReason.UserClosing == e.CloseReason)
            {
                e.Cancel = true;
                CloseAllSearchForms();
                this.Hide();
            }
        }

        private void wtMasterDataFooter_NextButtonClick(object sender, EventArgs e)
            => HandleNextItem();

        private void wtMasterDataFooter_PrevButtonClick(object sender, EventArgs e)
            => HandlePrevItem();

        #endregion "Event handlers"
        #region Prev/Next browsing

        /// <summary>
        /// Selector that Prev/Next buttons and Ctrl+Left/Right move through; null hides the
        /// prev/next controls.
        /// </summary>
        public IPrevNextEntitySelector CurrentEntitySelector
        {
            get => _currentEntitySelector;
            set 
            {
                _currentEntitySelector = value;
                // Every assignment updates the controls' visibility, even when the value is the
                // same.
                ViewPrevNextControls(CurrentEntitySelector != null); 
            }
        }
        private IPrevNextEntitySelector _currentEntitySelector;
        
        /// <summary>
        /// When true, RefreshData returns at once, so controls are not rebound.
        /// </summary>
        protected bool SuppressDataRefresh;

        /// <summary>
        /// Detaches this form from the selector, and clears CurrentEntitySelector only if it is
        /// that same selector, so hiding an older selector keeps a newer one.
        /// </summary>
        public void ExitEntityBrowseMode(IPrevNextEntitySelector entitySelector)
        {
            entitySelector.PrevNextItemChanged -= DataPrevNextItemChanged;
            entitySelector.Hidden -= SearchForm_Hidden;
            
            if (CurrentEntitySelector == entitySelector)
                CurrentEntitySelector = null;
        }

        /// <summary>
        /// Makes the selector drive this form; a null selector skips the wiring, but the form can
        /// still be shown and activated.
        /// </summary>
        public void EnterEntityBrowseMode(IPrevNextEntitySelector entitySelector, bool bringBrowserToFront)
        {
            if (entitySelector != null)
            {
                LastUsedEntitySelectorForm = entitySelector as Form;

                // Removing before adding keeps repeated calls from stacking duplicate handlers.
                entitySelector.PrevNextItemChanged -= DataPrevNextItemChanged;
                entitySelector.Hidden -= SearchForm_Hidden;

                entitySelector.PrevNextItemChanged += DataPrevNextItemChanged;
                entitySelector.Hidden += SearchForm_Hidden;

                CurrentEntitySelector = entitySelector;
            }

            if (bringBrowserToFront)
            {
                Show();
                BringToFront();
                Activate();
            }
        }

        /// <summary>
        /// Does nothing when no selector is active.
        /// </summary>
        protected void HandleNextItem() => CurrentEntitySelector?.GoNext();

        protected void HandlePrevItem() => CurrentEntitySelector?.GoPrev();
            
        /// <summary>
        /// Moves the selector to the new current entity's key; long keys are narrowed to int (e.g.
        /// 42L becomes 42), and other keys, including null, are passed as they are.
        /// </summary>
        private void UpdateEntitySelector(WTDataBound entity)
        {
            var key = entity?.GetKeyValue();
            CurrentEntitySelector?.SelectByValue(key is long ? Convert.ToInt32(key) : key);
        }
        #endregion "Prev/Next browsing"

        /// <summary>
        /// Sets components properties
        /// </summary>
        private void InitializeComponent()
        {
            wtMasterDataHeader.SuspendLayout();
            SuspendLayout();
            //Set RBP's auto-size
            rbpDataset.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            rbpDataset.Size = new Size(127, 85);
            rbpNavigation.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            rbpNavigation.Size = new Size(75, 85);
            Titlebar.Help = true;

            AutoScaleDimensions = new SizeF(6F, 13F);
            BackColor = Color.White;
            ClientSize = new Size(647, 465);
            Name = "WTEntityForm";
            StartPosition = System.Windows.Forms.FormStartPosition.Manual; 
            VisibleChanged += (f, _) => 
            {
                if (((Control)f).Visible)
                    RestoreActiveTabs(); 
                else 
                    SaveActiveTabs(); 
            };
            FormClosing += WTEntityForm_FormClosing;

            wtMasterDataHeader.ResumeLayout(false);
            ResumeLayout(false);
        }

        /// <summary>
        /// Preinitializes form and components
        /// </summary>
        private void InitializeInstance()
        {
            // Builds the layout and hooks before any handler below exists.
            InitializeComponent();
            // Enables the title bar's print option.
            Titlebar.Print = true;
            // The backing field is already null, so this raises no event.
            CurrentEntity = null;

            wtMasterDataHeader.SaveButtonClick += (_, __) => HandleSaveButtonClick();
            wtMasterDataHeader.NewButtonClick += (_, __) => HandleNewButtonClick();
            wtMasterDataHeader.CopyButtonClick += wtMasterDataHeader_CopyButtonClick;
            wtMasterDataHeader.DeleteButtonClick += (_, __) => HandleDeleteButtonClick();
            wtMasterDataHeader.RCStatusButtonClick += wtMasterDataHeader_RCStatusButtonClick;

            // Each change of entity is logged as a view; entities that are not WTEntity are passed
            // as null.
            CurrentEntityChanged += (_, wtdbArgs) => EntityLog.Add(wtdbArgs.WTDB as WTEntity, LogStates.View);
            // Handlers run in the order added: log, custom data, selector sync, then the revision
            // hook from SetupAccess.
            CurrentEntityChanged += (_, wtdbArgs) => CurrentEntityChangedProc(wtdbArgs.WTDB);
            // Keeps an open selector's highlighted row on the entity shown here.
            CurrentEntityChanged += (_, wtdbArgs) => UpdateEntitySelector(wtdbArgs.WTDB);
            
            wtMasterDataHeader.PrevButtonClick += wtMasterDataFooter_PrevButtonClick;
            wtMasterDataHeader.NextButtonClick += wtMasterDataFooter_NextButtonClick;
            wtMasterDataHeader.SWinButtonClick += wtMasterDataFooter_SWinButtonClick;

            Text = "WTEntityForm";
            // A class parameter with id 0 auto-loads that entity id on the form's Load event.
            if (AttributedParameters.TryGetValue(0, out int autoLoadedEntityNr))
                Load += (sender, args) => LoadData(autoLoadedEntityNr);
        }

        /// <summary>
        /// Entry point for browsers: a null id is ignored, and otherwise the current record is
        /// saved if changed before the new id loads.
        /// </summary>
        public void LoadBrowseData(object entityId)
        {
            if (entityId != null)
            {
                SaveData();
                // Unboxing requires a boxed int; any other boxed type throws InvalidCastException.
                LoadData((int)entityId);
            }
        }

        /// <summary>
        /// Unloads current entity and loads the new one into the form
        /// </summary>
        public virtual void LoadData(int id) => LoadData(id, true);

        /// <summary>
        /// Fills a new instance for id and makes it current. A record that is not found clears the
        /// form only when unloadEntityIfNotFound is true; any other data error is rethrown and
        /// RefreshData is skipped.
        /// </summary>
        protected virtual void LoadData(int id, bool unloadEntityIfNotFound)
        {
            WTDataBound wtdb = GetEntityInstance(id);            
            try
            {
                // FillData runs before the assignment, so a failed load never becomes current.
                wtdb.FillData();
                CurrentEntity = wtdb;
            }
            catch (WTDataBoundException wtdbe)
            {
                if (wtdbe.InnerException is WTRecordNotFoundException)
                {
                    if (unloadEntityIfNotFound)
                        CurrentEntity = null;
                }
                else
                    throw;
            }
            // Also runs after a not-found error, rebinding whatever is current.
            RefreshData();
        }

        protected virtual bool NewCanExecute() { return true; }

        protected virtual void NewExecuted() { HandleNewButtonClick(); }

        /// <summary>
        /// Ctrl alone (not with Shift or Alt) plus Left/Right browses, and Ctrl+S forces a save.
        /// </summary>
        private void OnKeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.Modifiers == Keys.Control)
            {
                if (e.KeyCode == Keys.Left)
                {
                    // Suppressing the key press stops it from also reaching the focused control.
                    e.SuppressKeyPress = true;
                    HandlePrevItem();
                }
                else
                if (e.KeyCode == Keys.Right)
                {
                    e.SuppressKeyPress = true;
                    HandleNextItem();
                }
                else
                if (e.KeyCode == Keys.S)
                {
                    e.SuppressKeyPress = true;
                    // Forced save: BeforeUpdate is raised and the update runs even if nothing
                    // changed.
                    SaveData(true);
                }
            }
        }

        protected virtual bool RcStatusCanExecute() { return true; }

        protected virtual void RcStatusExecuted() { wtMasterDataHeader_RCStatusButtonClick(null, null); }

        protected virtual bool SaveCanExecute() { return true; }

        /// <summary>
        /// Unbinds all data-bount controls, unloads all combo-boxes and performs all additional operations
        /// </summary>
        protected void RefreshData()
        {
            if (IsDesignMode || SuppressDataRefresh) return;

            UnBindData();

            if (CurrentEntity != null)
            {
                BindData();
            }

            // The true argument repaints child controls as well.
            Invalidate(true);
        }

        public event EventHandler<CancelEventArgs> BeforeUpdate;

        /// <summary>
        /// Any BeforeUpdate handler can veto the save by setting Cancel; the args come back to the
        /// caller.
        /// </summary>
        protected CancelEventArgs NotifyBeforeUpdate()
        {
            var eventArgs = new CancelEventArgs();

            BeforeUpdate?.Invoke(this, eventArgs);

            return eventArgs;
        }

        public event EventHandler AfterUpdate;

        /// <summary>
        /// Raised only after an update that reported at least one affected row.
        /// </summary>
        protected void NotifyAfterUpdate() => AfterUpdate?.Invoke(this, EventArgs.Empty);

        /// <summary>Saves current record and returns true on success</summary>
        /// <param name="ignoreEntityChanged">true - save regardless of changes, false - only if changed</param>
        protected virtual bool SaveData(bool ignoreEntityChanged = false)
        {
            if (!IsAccessControlReady || !SaveOpEnabler.IsAllowed) return false;

            // BeforeUpdate is raised only for forced saves; change-driven saves skip it.
            if (ignoreEntityChanged && NotifyBeforeUpdate().Cancel)
                return false;

            bool result = false;

            try
            {
                // A null CurrentEntity makes this line throw, and the catch below shows the error.
                if (ignoreEntityChanged || CurrentEntity.Changed)
                {
                    log.Info($"Saving current entity {CurrentEntity}");
                    int upResult = CurrentEntity.DBUpdate();
                    log.Info($"                  ... {CurrentEntity}: {upResult} record(s) saved");
                    // For example, DBUpdate returning 0 yields false and AfterUpdate is not
                    // raised.
                    result = upResult > 0;

                    if (result)
                        NotifyAfterUpdate();
                }
                else
                {
                    log.Info("Skipping saving of the UNCHANGED current entity");
                }
            }
            catch (Exception x)
            {
                log.Warn($"An error has occured while saving the entity", x);
                // The exception message is appended after a tab so the user sees the cause.
                ShowErrorMessageBox(WTTechLang.GetMsgSafe(314, "An error while saving a record has occured") + ":\n\t" + x.Message);
            }
            return result;
        }

        protected virtual void SaveExecuted() { HandleSaveButtonClick(); }

        /// <summary>Common entity form closing</summary>
        protected void SimpleClosingProc()
        {
            // Forces a save, then closes the search forms this form opened.
            SaveData(true);
            CloseAllSearchForms();
        }

        protected virtual void UnBindCombos() { }

        /// <summary>
        /// Unbinds data-bound controls unloading all combos
        /// </summary>
        protected virtual void UnBindData()
        {
            log.Debug($">>>>>>>>>>>>> Unbinding data controls");
            WTForms.UnBindControls(BindingFormats);

            UnBindCombos();
        }

        /// <summary>
        /// A null entity clears the controls. A non-null one is handed to each matching custom-data
        /// control, but is not bound to the form controls; LoadData and AddNewEntity do that.
        /// </summary>
        private void CurrentEntityChangedProc(WTDataBound currentEntity)
        {
            log.Trace($"CurrentEntity changed to: {currentEntity?.ToString() ?? "null"}");
            if (currentEntity == null)
            {
                RefreshData();
            }
            else
            {
                foreach (ICustomDataControl customDataControl in customDataControls)
                    customDataControl.SetData((WTEntity)CurrentEntity);
            }
        }

        #region Main menu handling
        private void wtMasterDataHeader_CloseButtonClick() { Close(); }

        /// <summary>
        /// Executes copying of the current entity via WTEntityForm.CopyData
        /// </summary>
        private void wtMasterDataHeader_CopyButtonClick(object sender, EventArgs e)
        {
            if (CurrentEntity == null) return;
            if (MsgCopy == 0 || ShowResultMessageBox(WTLang.GetMsgSafe(MsgCopy == 0 ? 4 : MsgCopy, "Copy record?")) == DialogResult.OK)
            {
                // Saves the original's pending edits before the copy is made and inserted.
                SaveData();
                CopyData();
            }
        }
        /// <summary>
        /// Deletes after confirmation, and only when a record is shown; a MsgDelete of 0 skips the
        /// prompt.
        /// </summary>
        protected virtual void HandleDeleteButtonClick()
        {
            if (CurrentEntity != null)
            {
                if ((MsgDelete == 0) || (ShowResultMessageBox(WTTechLang.GetMsgSafe(7, "Delete this record?")) == DialogResult.OK))
                    DeleteData();
            }
        }

        /// <summary>
        /// With a MsgCreate of 0 no prompt appears. Otherwise the current record is saved if
        /// changed and a fresh instance is inserted and made current.
        /// </summary>
        protected virtual void HandleNewButtonClick()
        {
            if (MsgCreate == 0 || ShowResultMessageBox(2, "Create new record?") == DialogResult.OK)
            {
                SaveData();
                AddNewEntity(GetEntityInstance());
            }
        }

        private void HandlePrintButtonClick(object sender, EventArgs e) { Print(); }

        /// <summary>
        /// Prints the current entity if there is one
        /// </summary>
        protected override void Print()
        {
            // Nothing is printed without a current entity; the record is saved first and printed
            // by its key value.
            if (CurrentEntity != null)
            {
                SaveData();
                WTPrint.Print(WTDP, CurrentEntity.GetFieldOrPropertyValueByName(CurrentEntity.KeyName), ReportTreeLocation);
            }
        }

        /// <summary>
        /// Must be redefined if Revision tracing is supported
        /// </summary>
        protected virtual void wtMasterDataHeader_RCStatusButtonClick(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Explicit save from the toolbar: forced, so an unchanged record is written too.
        /// </summary>
        protected virtual void HandleSaveButtonClick()
        {
            if (CurrentEntity != null)
                SaveData(true);
        }
        #endregion Main menu handling

        #region Active tabs storage

        /// <summary>
        /// Tab controls whose selected tab is remembered; null by default, which turns the feature
        /// off.
        /// </summary>
        protected virtual TabControl[] TabControls => null;

        /// <summary>
        /// Runs when the form is hidden. Each index is stored under the product title,
        /// StorablePosAndSizeID and the array position, so the array order must stay the same
        /// between runs.
        /// </summary>
        private void SaveActiveTabs()
        {
            if (TabControls != null)
                for (int i = 0; i < TabControls.Length; i++)
                    AppUserSet.SetTabIndex(ApplicationProperties.ProductTitle, StorablePosAndSizeID, i, TabControls[i].SelectedIndex);
        }

        /// <summary>
        /// Runs when the form is shown; tab controls without a stored index keep their current tab.
        /// </summary>
        protected void RestoreActiveTabs()
        {
            if (TabControls != null)
                for (int i = 0; i < TabControls.Length; i++)
                    if (AppUserSet.TryGetTabIndex(ApplicationProperties.ProductTitle, StorablePosAndSizeID, i, out int selectedIndex))
                        TabControls[i].SelectedIndex = selectedIndex;
        }
        #endregion "Active tabs storage"

        #region CustomData
        /// <summary>
        /// Creates every plugin custom-data control and keeps those whose IsMatching accepts this
        /// form's EntityContext.
        /// </summary>
        private void LoadCustomDataControls()
        {
            // The EntityContext value is passed as its int value.
            customDataControls = AssemblyTypesLoader.GetInstances<ICustomDataControl>().Where(c => c.IsMatching((int) EntityContext)).ToArray();
        }

        /// <summary>
        /// Filled once in the constructor and reused when entities change and when the tab host is
        /// set.
        /// </summary>
        private ICustomDataControl[] customDataControls;
        private TabControl _pluginParentTabControl;

        /// <summary>
        /// Assigning the tab host adds one tab per custom-data control and subscribes to its
        /// property changes; with null, no tabs are added but the subscription still happens.
        /// </summary>
        protected TabControl PluginParentTabControl
        {
            get { return _pluginParentTabControl; }
            set
            {
                _pluginParentTabControl = value;
                foreach (var cdc in customDataControls)
                {
                    AddCustomDataControlToNewTab(cdc);
                    cdc.CustomDataPropertyChanged += HandleCustomDataPropertyChanged;
                }
            }
        }

        private void AddCustomDataControlToNewTab(ICustomDataControl cdc)
        {
            // Without a tab host the control is not placed anywhere.
            if (PluginParentTabControl == null) return;
            Control c = cdc.GetControl();

            // The tab is keyed by the control's unique key, which the next line uses to find it.
            PluginParentTabControl.TabPages.Add(cdc.GetUniqueKey(), cdc.GetCaption());
            TabPage tabPage = PluginParentTabControl.TabPages[cdc.GetUniqueKey()];
            tabPage.Controls.Add(c);

            // Fills the whole tab page.
            c.Dock = DockStyle.Fill;
            c.Location = new Point(3, 3);
            c.Name = cdc.GetUniqueKey();
            c.TabIndex = 0;
        }

        /// <summary>
        /// Writes a plugin's changed value into the current entity's custom data. The property name
        /// has the form "namespace.name", e.g. "Quality.Grade" gives namespace Quality and name
        /// Grade; a missing item is created and attached first.
        /// </summary>
        private void HandleCustomDataPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs args)
        {
            // A name without a dot leaves a single part, and reading the second part then throws
            // IndexOutOfRangeException; parts after the second are ignored.
            string[] propertyName = args.PropertyName.Split('.');
            string cNamespace = propertyName[0];
            string cName = propertyName[1];
            // The current entity must implement ICustomDataParent, or this cast throws.
            ICustomDataParent entity = (ICustomDataParent) CurrentEntity;
            // The sender holds the values, indexed by the name part only.
            log.Debug($"CustomData: {args.PropertyName} changed to {((IDictionaryItems<string, object>) sender)[cName]}");

            IEnumerable<ICustomData> customDataList = entity.GetCustomDataList();

            // Matching needs both namespace and name to be equal.
            ICustomData customData = customDataList.FirstOrDefault(cData => cData.CNamespace == cNamespace && cData.CName == cName);

            if (customData == null)
            {
                // A new item gets the current entity's key, as int, in its foreign key field
                // before it is added to the entity.
                customData = new CustomData() { CNamespace = cNamespace, CName = cName };
                ((WTDataBound) customData).SetFieldOrPropertyValueByName(entity.CustomDataForeignKeyName, Convert.ToInt32(CurrentEntity.GetKeyValue()));
                ((WTEntity) CurrentEntity).AddCustomDataItem(customData);
            }
            ((CustomData) customData).SetValue(((IDictionaryItems<string, object>) sender)[cName]);
            // Marking the entity changed lets the next change-driven SaveData persist the custom
            // data.
            CurrentEntity.Changed = true;
        }

        #endregion "Custom Data"
    }
}
