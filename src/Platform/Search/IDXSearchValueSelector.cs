using System;
using GalviDex.Base;
using GalviDex.Base.UI.Search;

namespace GalviDex.Platform.Search
{
    /// <summary>
    /// Opens a search form for a context and hands the chosen value to a callback.
    /// </summary>
    public interface IDXSearchValueSelector
    {
        void SelectValue(SearchContext searchContext, Action<object> searchResultHandler, WTForm callerForm);

        event EventHandler SearchFormCancelled;
    }
}
