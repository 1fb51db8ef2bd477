/*
 * Lets the form step through records picked in a separate selector window, such as a search form.
 * EnterEntityBrowseMode subscribes to the selector's item-change and hide events and makes it the
 * current selector. The header's prev and next buttons then ask that selector to move, and it
 * answers through DataPrevNextItemChanged, which saves pending edits and loads the chosen record.
 * When the selector hides, ExitEntityBrowseMode drops those subscriptions.
 */
using System;
using System.Windows.Forms;
using GalviDex.Base;
using GalviDex.Base.UI.Search;

namespace GalviDex.Platform
{
    public partial class WTDataModelForm
    {
        #region Entity browsing

        /// <summary>
        /// The window the header's switch-window button brings back; set on entering browse mode
        /// and again on each item change.
        /// </summary>
        private Form _lastUsedEntitySelectorForm;
        private IPrevNextEntitySelector _currentEntitySelector;

        private void wtMasterDataFooter_SWinButtonClick(object sender, EventArgs e)
        {
            if (_lastUsedEntitySelectorForm != null)
            {
                _lastUsedEntitySelectorForm.Focus();
                _lastUsedEntitySelectorForm.BringToFront();
            }
        }

        private void wtMasterDataFooter_NextButtonClick(object sender, EventArgs e)
        {
            HandleNextItem();
        }

        private void wtMasterDataFooter_PrevButtonClick(object sender, EventArgs e)
        {
            HandlePrevItem();
        }

        private void SearchForm_Hidden(object sender, EventArgs e)
        {
            ExitEntityBrowseMode(sender as IPrevNextEntitySelector);
        }

        protected virtual void WTEntityModelForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            SaveDataIfChanged();

            // Cancelling the close keeps the form alive for reuse: after saving, every registered
            // search form is closed and the form is only hidden.
            e.Cancel = true;
            CloseAllSearchForms();
            Hide();
        }
        #endregion

        public void EnterEntityBrowseMode(IPrevNextEntitySelector entitySelector, bool bringBrowserToFront)
        {
            if (entitySelector != null)
            {
                _lastUsedEntitySelectorForm = entitySelector as Form;

                WTSearchForm sForm = entitySelector as WTSearchForm;

                if (sForm != null && !_searchForms.Contains(sForm))
                {
                    _searchForms.Add(sForm);
                }

                // Removing before adding leaves exactly one subscription per handler even when the
                // same selector is entered twice, since removing an absent handler does nothing.
                entitySelector.PrevNextItemChanged -= DataPrevNextItemChanged;
                entitySelector.Hidden -= SearchForm_Hidden;
                entitySelector.PrevNextItemChanged += DataPrevNextItemChanged;
                entitySelector.Hidden += SearchForm_Hidden;
                CurrentEntitySelector = entitySelector;
            }

            if (bringBrowserToFront)
            {
                Show();
                this.BringToFront();
                Activate();
            }
        }

        protected void SimpleClosingProc()
        {
            SaveData();
            CloseAllSearchForms();
        }

        public void ExitEntityBrowseMode(IPrevNextEntitySelector entitySelector)
        {
            // The selector is dereferenced at once, so it must not be null.
            entitySelector.PrevNextItemChanged -= DataPrevNextItemChanged;
            entitySelector.Hidden -= SearchForm_Hidden;

            // The current selector is cleared only if it is this one, so hiding an older selector
            // leaves a newer one active.
            if (CurrentEntitySelector == entitySelector)
            {
                CurrentEntitySelector = null;
            }

            WTSearchForm sForm = entitySelector as WTSearchForm;

            if (sForm != null && _searchForms.Contains(sForm))
            {
                _searchForms.Remove(sForm);
            }
        }

        protected void DataPrevNextItemChanged(object sender, SearchValueEventArgs<object> e)
        {
            // The sender becomes the window the switch button returns to, and pending edits are
            // saved before the new record replaces them.
            _lastUsedEntitySelectorForm = sender as Form;
            SaveDataIfChanged();

            LoadData(e.ValueAsInt);
            this.BringToFront();
        }

        public void LoadBrowseData(object entityId)
        {
            if (entityId != null)
            {
                // The id is unboxed as int, so it must be a boxed int; a null id loads nothing.
                LoadData((int)entityId);
            }
        }

        protected void HandleNextItem()
        {
            //Move the next item in the navi
            CurrentEntitySelector?.GoNext();
        }

        protected void HandlePrevItem()
        {
            //Move the prev item in the navi
            CurrentEntitySelector?.GoPrev();
        }
    }
}
