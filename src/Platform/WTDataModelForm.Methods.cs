/*
 * Holds the form's constructors, the current-selector property, search-form bookkeeping and small
 * helpers. The service constructor takes the model from the service before building the UI,
 * because InitializeInstance subscribes to that model. Search forms opened through CallSearchForm
 * are kept in _searchForms so CloseAllSearchForms can close them together. Their data changes save
 * pending edits and load the chosen record here.
 */
using System;
using System.Windows.Forms;
using GalviDex.Base;
using GalviDex.Base.UI.Forms;
using GalviDex.Base.UI.Messages;
using GalviDex.Base.UI.Results;
using GalviDex.Base.UI.Search;

namespace GalviDex.Platform
{
    public partial class WTDataModelForm : WTMasterDataForm, GalviDex.Base.UI.Search.IEntityBrowser
    {
        #region Methods

        protected override void SetupAccess()
        {
            // The access rule is built from _model before the base setup runs, then applied to the
            // revision-status button.
            CurrentEntityNotNull = new UserAccess.CurrentDataModelNotNull(_model);
            base.SetupAccess();
            SetupAccessForControls(CurrentEntityNotNull, btnRCStatus);
        }

        public IPrevNextEntitySelector CurrentEntitySelector
        {
            get
            {
                return _currentEntitySelector;
            }
            set
            {
                _currentEntitySelector = value;
                // The prev/next controls follow the property: a non-null selector shows them and
                // null hides them.
                ViewPrevNextControls(CurrentEntitySelector != null);
            }
        }

        protected virtual bool IsNCForm => false;
        protected virtual bool TrackSettings => true;

        #endregion

        /// <summary>
        /// Leaves _service and _model unset and does not call InitializeInstance.
        /// </summary>
        protected WTDataModelForm()
            : base()
        {

        }

        protected WTDataModelForm(GalviDex.Business.Interfaces.IEntityService service)
            : base()
        {
            HideOnClose = true;
            _service = service;
            _model = service.GetModel();
            InitializeInstance();
        }

        #region Search & Print

        /// <summary>
        /// Search forms this form opened or browsed through; an entry leaves when its form hides or
        /// when all are closed at once.
        /// </summary>
        protected readonly System.Collections.Generic.List<WTSearchForm> _searchForms = new System.Collections.Generic.List<WTSearchForm>();

        protected WTSearchForm CallSearchForm(WTSearchForm f)
        {
            if (!_searchForms.Contains(f))
            {
                _searchForms.Add(f);
            }

            // to prevent multiple handlers from being binded
            f.DataChanged -= SearchDataChanged;
            f.Hidden -= SearchForm_Hidden;
            // Re-adding after the removals above keeps one handler each when the same form is
            // called again.
            f.DataChanged += SearchDataChanged;
            f.Hidden += SearchForm_Hidden;
            f.ShowAndBringToFront();
            f.Activate();

            return f;
        }

        public virtual void SearchDataChanged(object sender, SearchValueEventArgs<object> e)
        {
            SaveDataIfChanged();

            LoadData(e.ValueAsInt);
            this.BringToFront();
        }

        #endregion
        #region References

        public DialogResult ShowReferencesDialog(Result result)
        {
            // A result without a message is rejected with ArgumentException.
            if (!result.ContainsMessage)
            {
                throw new ArgumentException("Passed Result contains no Message.");
            }

            DialogResult dialogResult = result.Message.ShowInfoConfirmationBox();

            // On OK a second box built from result.Data is shown and its answer is returned; any
            // other answer, such as Cancel, is returned unchanged.
            if (dialogResult == DialogResult.OK)
            {
                return MessageBuilder.From(result.Data).ShowInfoMessageBox();
            }

            return dialogResult;
        }

        #endregion

        protected override void DebugProc()
        {

        }

        protected virtual void DisplayNotePresence(bool presented, Control noteControl)
        {
            noteControl.BackColor = presented ? GalviDex.Shared.UIConstants.Colors.Forms.NotEmptyContentColor : System.Drawing.Color.Transparent;
        }

        protected void CloseAllSearchForms()
        {
            for (int i = 0; i < _searchForms.Count; i++)
            {
                Form item = _searchForms[i];

                // Forms that are already disposing or disposed are skipped, and the list is
                // emptied afterwards whichever forms were closed.
                if (item != null && !item.Disposing && !item.IsDisposed)
                {
                    item.Close();
                }
            }

            _searchForms.Clear();
        }
    }
}
