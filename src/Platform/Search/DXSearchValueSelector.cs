/*
 * Opens a search form in simple selection mode for a caller and forwards the chosen value to a
 * callback. SelectValue stores the caller form and callback, builds the form through
 * DxSearchLocator and shows it. The form's events then route back here to deliver the value,
 * report cancellation, or rebuild the form when it asks to switch MDI mode. The stored form and
 * callback are shared by every form this instance opens, so a second SelectValue replaces them.
 */
using System;
using System.Windows.Forms;
using GalviDex.Base;
using GalviDex.Base.UI.Search;
using static GalviDex.Base.DrabeRel;

namespace GalviDex.Platform.Search
{
    public sealed class DXSearchValueSelector : IDXSearchValueSelector
    {
        private WTForm ParentForm;
        private Action<object> SearchResultHandlerAction;

        public static DXSearchValueSelector Get()
        {
            return new DXSearchValueSelector();
        }

        public void SelectValue(SearchContext searchContext, Action<object> searchResultHandler, WTForm callerForm)
        {
            ParentForm = callerForm;
            SearchResultHandlerAction = searchResultHandler;
            var dxF = GetNewDXSearch(searchContext);
            dxF.DisplayThis(callerForm?.MdiParent);
        }

        public event EventHandler SearchFormCancelled;

        private IDXSearch GetNewDXSearch(SearchContext searchContext)
        {
            var dxF = DxSearchLocator.Get(DXEntitySearchContextProvider.Instance.GetEntitySearchContext(searchContext).
                SwitchTo(SearchMode.SimpleSelection).WithHelpContextId(WTHelp.GetHelpContextId(ParentForm?.WTLang ?? WTLanguage.GetDefaultInstance(), ParentForm?.Name ?? searchContext.ToString())));
            // Removing the handlers before adding them keeps each handler attached at most once.
            UnsubscribeFromDXSearchResult(dxF);
            SubscribeToDXSearchResult(dxF);
            return dxF;
        }


        private void SubscribeToDXSearchResult(IDXSearch dxF)
        {
            dxF.DataChanged += HandleDXPartSearchResult;
            dxF.MdiModeSwitchRequested += SwitchMdiMode;
            dxF.Cancelled += OnDXFormCancelled;
        }

        private void OnDXFormCancelled(object sender, EventArgs e)
        {
            SearchFormCancelled?.Invoke(sender, e);
        }

        private void UnsubscribeFromDXSearchResult(IDXSearch dxF)
        {
            dxF.Cancelled -= OnDXFormCancelled;
            dxF.DataChanged -= HandleDXPartSearchResult;
            dxF.MdiModeSwitchRequested -= SwitchMdiMode;
        }

        private void HandleDXPartSearchResult(object sender, SearchValueEventArgs<object> args)
        {
            // After one value is delivered, the form's handlers are detached, so later DataChanged
            // events from that form reach nothing here.
            SearchResultHandlerAction.Invoke(args.Value);

            //We want to pass the known noninitialzed search form object, 
            //that should be recreated after each request
            UnsubscribeFromDXSearchResult((IDXSearch)sender);
        }

        private void SwitchMdiMode(object oldDxSearch, EventArgs a)
        {
            // Without a caller form the switch request is ignored. Otherwise a freshly subscribed
            // form for the same context replaces the old one.
            if (ParentForm != null)
            {
                WTEntityForm.SwitchMdiMode(ParentForm, (Form)oldDxSearch, GetNewDXSearch(((IDXSearch)oldDxSearch).SearchContext));
            }
        }



    }
}
