/*
 * Provides a deferred data source function per search context and key/value parameters;
 * ResetParameters returns a provider, which allows chained calls.
 */
using System;
using System.Collections.Generic;

namespace GalviDex.Base.UI.Search
{
    public interface ISearchDataSourceProvider
    {
        Func<object> GetDataSourceFunc(SearchContext searchContext, params KeyValuePair<string, object>[] parameters);

        ISearchDataSourceProvider ResetParameters();
    }
}
