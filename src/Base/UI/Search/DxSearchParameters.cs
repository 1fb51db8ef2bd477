/*
 * Defines small value types used by the search UI: filter-menu permissions, the entity keys a
 * search is scoped to, and the payload of a control command. Search keys come in two forms.
 * SimpleDXSearchParams holds plain settable values. DxSearchParameters holds, for each key, either
 * a value or a Func<object> that is called on every read, so a key can follow state that changes
 * after construction.
 */
namespace GalviDex.Base.UI.Search
{
    public struct DxFiltersMenuPermissions
    {
        public bool DefaultChangeAllowed { get; }
        public bool PublicChangeAllowed { get; }

        public DxFiltersMenuPermissions(bool defaultChangeAllowed, bool publicChangeAllowed)
        {
            DefaultChangeAllowed = defaultChangeAllowed;
            PublicChangeAllowed = publicChangeAllowed;
        }
    }

    public class SimpleDXSearchParams : IDxSearchParameters
    {
        /// <summary>
        /// Plain settable values; no delegate is evaluated here, unlike DxSearchParameters.
        /// </summary>
        public object MatClassNr { get; set; }
        public object ToolNr { get; set; }
        public object ToolPartToolNr { get; set; }
        public object AddOnToolNr { get; set; }
        public object ListNr { get; set; }
        public object PartId { get; set; }
        public object NCFolderNr { get; set; }
        public object SiteNr { get; set; }
        public object OwnerNr { get; set; }
    }

    public struct DxSearchParameters : IDxSearchParameters
    {
        /// <summary>
        /// This constructor has no parameter for ToolPartToolNr or AddOnToolNr, so they stay null;
        /// a default instance of the struct has every key null.
        /// </summary>
        public DxSearchParameters(object matClassNrOrFunc, object toolNrOrFunc, object listNrOrFunc, object partIdOrFunc, object ncFolderNrOrFunc, object siteNrOrFunc, object ownerNrOrFunc)
        {
            MatClassNrOrFunc = matClassNrOrFunc;
            ToolNrOrFunc = toolNrOrFunc;
            ToolPartToolNrOrFunc = null;
            AddOnToolNrOrFunc = null;
            ListNrOrFunc = listNrOrFunc;
            PartIdOrFunc = partIdOrFunc;
            NCFolderNrOrFunc = ncFolderNrOrFunc;
            SiteNrOrFunc = siteNrOrFunc;
            OwnerNrOrFunc = ownerNrOrFunc;
        }

        public object MatClassNrOrFunc { get; }
        public object ToolNrOrFunc { get; }
        public object ToolPartToolNrOrFunc { get; }
        public object AddOnToolNrOrFunc { get; }
        public object ListNrOrFunc { get; }
        public object PartIdOrFunc { get; }
        public object NCFolderNrOrFunc { get; }
        public object SiteNrOrFunc { get; }
        public object OwnerNrOrFunc { get; }

        /// <summary>
        /// A stored Func&lt;object&gt; is invoked on each read, so two reads may differ. Through
        /// delegate variance a Func&lt;string&gt; also passes the check, but a Func&lt;int&gt; does
        /// not and is returned as the delegate itself.
        /// </summary>
        public object MatClassNr => MatClassNrOrFunc is System.Func<object> ? (MatClassNrOrFunc as System.Func<object>)() : MatClassNrOrFunc;
        public object ToolNr => ToolNrOrFunc is System.Func<object> ? (ToolNrOrFunc as System.Func<object>)() : ToolNrOrFunc;
        public object ToolPartToolNr => ToolPartToolNrOrFunc is System.Func<object> ? (ToolPartToolNrOrFunc as System.Func<object>)() : ToolPartToolNrOrFunc;
        public object AddOnToolNr => AddOnToolNrOrFunc is System.Func<object> ? (AddOnToolNrOrFunc as System.Func<object>)() : AddOnToolNrOrFunc;
        public object ListNr => ListNrOrFunc is System.Func<object> ? (ListNrOrFunc as System.Func<object>)() : ListNrOrFunc;
        public object PartId => PartIdOrFunc is System.Func<object> ? (PartIdOrFunc as System.Func<object>)() : PartIdOrFunc;
        public object NCFolderNr => NCFolderNrOrFunc is System.Func<object> ? (NCFolderNrOrFunc as System.Func<object>)() : NCFolderNrOrFunc;
        public object SiteNr => SiteNrOrFunc is System.Func<object> ? (SiteNrOrFunc as System.Func<object>)() : SiteNrOrFunc;
        public object OwnerNr => OwnerNrOrFunc is System.Func<object> ? (OwnerNrOrFunc as System.Func<object>)() : OwnerNrOrFunc;

        /// <summary>
        /// Reading every key here runs each stored delegate once.
        /// </summary>
        public override string ToString() => $"{GetType().Name}: {nameof(MatClassNr)}:{MatClassNr}, {nameof(ToolNr)}:{ToolNr}, {nameof(ToolPartToolNr)}:{ToolPartToolNr}, {nameof(AddOnToolNr)}:{AddOnToolNr}, {nameof(ListNr)}:{ListNr}, {nameof(PartId)}:{PartId}, {nameof(NCFolderNr)}:{NCFolderNr}, {nameof(SiteNr)}:{SiteNr}, {nameof(OwnerNr)}:{OwnerNr}";
    }

    public class ControlCommandEventArgs : System.EventArgs
    {
        public string ControlName;
        public object SelectedId;

        /// <summary>
        /// Stored as given, so a lazy sequence is enumerated only when a handler reads it.
        /// </summary>
        public System.Collections.Generic.IEnumerable<object> DisplayedIds;

        public ControlCommandEventArgs(string controlName, object selectedId, System.Collections.Generic.IEnumerable<object> displayedIds)
        {
            ControlName = controlName;
            SelectedId = selectedId;
            DisplayedIds = displayedIds;
        }
    }
}
