/*
 * Describes one entity search: the context it runs in, how rows are keyed and printed, where data
 * comes from, and the current mode, selected value and persistent criteria. The constructor fills
 * unset options with fallbacks. The fluent With* and SwitchTo methods change this same instance
 * and return it for chaining. GetEntityContext maps search contexts onto entity contexts.
 */
using System.Collections.Generic;

namespace GalviDex.Base.UI.Search
{
    public class EntitySearchContext : BindableObject
    {
        public SearchContext Context { get; }
        public SearchContext BrowsingContext { get; }
        public ISearchDataSourceProvider DataSourceProvider { get; }
        public string KeyFieldName { get; }
        public string PrintKeyFieldName { get; }
        SearchMode _Mode;
        /// <summary>
        /// Mode and Value are assigned through the inherited SetField rather than directly.
        /// </summary>
        public SearchMode Mode { get => _Mode; private set => SetField(ref _Mode, value); }
        public EntitySearchContext SwitchTo(SearchMode mode) { Mode = mode; return this; }
        object _Value;
        public object Value { get => _Value; set => SetField(ref _Value, value); }
        public CustomColumnFormat[] CustomColumnFormats { get; }
        public string PersistentCriteria { get; private set; }
        public SearchContext DataSourceContext { get; }

        public EntitySearchContext WithValue(object value)
        {
            Value = value;
            return this;
        }

        public EntitySearchContext WithPersistentCriteria(string persistentCriteria)
        {
            PersistentCriteria = persistentCriteria;
            return this;
        }

        public EntitySearchContext WithHelpContextId(int helpContextId)
        {
            HelpContextId = helpContextId;
            return this;
        }

        public EntitySearchContext(
            SearchContext context,
            string keyFieldName,
            ISearchDataSourceProvider dataSourceProvider,
            string reportTreeLocation,
            string printKeyFieldName = null,
            IValueMapper idsToPrintIdsMapper = null,
            SearchContext browsingContext = SearchContext.DEFAULT,
            SearchContext dataSourceContext = SearchContext.DEFAULT,
            CustomColumnFormat[] customColumnFormats = null)
        {
            Context = context;
            // DEFAULT means not given, so the browsing and data-source contexts both fall back to
            // context.
            BrowsingContext = browsingContext == SearchContext.DEFAULT ? context : browsingContext;
            DataSourceContext = dataSourceContext == SearchContext.DEFAULT ? context : dataSourceContext;
            DataSourceProvider = dataSourceProvider;
            KeyFieldName = keyFieldName;
            // Without a print key, printing uses the key field; without a mapper, ids pass through
            // unchanged; without formats, an empty array is used so readers never see null.
            PrintKeyFieldName = printKeyFieldName ?? keyFieldName;
            ReportTreeLocation = reportTreeLocation;
            IdsToPrintIdsMapper = idsToPrintIdsMapper ?? DefaultIdsToPrintIdsMapper.Instance;
            CustomColumnFormats = customColumnFormats ?? new CustomColumnFormat[0];
        }

        public string ReportTreeLocation { get; }

        public IValueMapper IdsToPrintIdsMapper { get; }

        /// <summary>
        /// Stays 0 until WithHelpContextId is called.
        /// </summary>
        public int HelpContextId { get; private set; }

        private class DefaultIdsToPrintIdsMapper : IValueMapper
        {
            internal static readonly IValueMapper Instance = new DefaultIdsToPrintIdsMapper();

            public IEnumerable<object> Map(IEnumerable<object> srcValues) => srcValues;
        }

        public static EntityContext GetEntityContext(SearchContext entitySearchContext)
        {
            // Both matching-part contexts map to Part and both NC folder lookups map to NCFolder.
            // Every other value is cast by its number, so those SearchContext members must share
            // numeric values with the matching EntityContext members.
            if (entitySearchContext == SearchContext.MatchingPart || entitySearchContext == SearchContext.MatchingPartForTool)
            {
                return EntityContext.Part;
            }
            else if (entitySearchContext == SearchContext.NCFolderByFile || entitySearchContext == SearchContext.NCFolderByFolder)
            {
                return EntityContext.NCFolder;
            }
            else return (EntityContext)entitySearchContext;
        }
    }

    /// <summary>
    /// Pairs a column field name with the format string to apply to that column.
    /// </summary>
    public struct CustomColumnFormat
    {
        public string FieldName { get; }
        public string FormatString { get; }

        public CustomColumnFormat(string fieldName, string formatString)
        {
            FieldName = fieldName;
            FormatString = formatString;
        }
    }
}
