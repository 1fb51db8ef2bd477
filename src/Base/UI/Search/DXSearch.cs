using System;
using System.Windows.Forms;

namespace GalviDex.Base.UI.Search
{
    /// <summary>
    /// Search dialog usable both modal and as an MDI child.
    /// </summary>
    public interface IDXSearch : IDataSelectorDialog, IMdiDualistic
    {
        SearchContext SearchContext { get; }

        /// <summary>
        /// Nutzung dieser Funktion wird erwartet  - wenn das Control Value-Changes produzieren kann bzw. soll und / oder außerhalb des
        /// DXSearch einen Bezug / einen Context benötigt. Optional. Wenn der Parameter für den Methodenaufruf nicht
        /// eingetragen wird, wird der Prozess zum Datenabgriff beim Control des PluginControls (des AufrufMenüs => es geht nur für ein Ziel)
        /// angestoßen. Alle xteren Controls werden als STATIC_PCONTROL behandelt.
        /// </summary>
        /// <returns></returns>
        IDXSearch SetupPluginControlSources(params Func<Control[]>[] pluginControlSources);

        /// <summary>
        /// Returns the dialog for chaining.
        /// </summary>
        IDXSearch SetPluginControlValue(string pluginControlName, object value);
        bool ModalView { get; set; }
        string InitialSearchText { get; set; }
        void SetupPreviewPanel(IDXSearchPreviewPanel previewPanel);
        /// <summary>
        /// Each tuple pairs a filter with the name of the column it applies to.
        /// </summary>
        void SetExplicitColumnFilters(params (string filterToApply, string columnName)[] columnFilterSources);
    }

    /// <summary>
    /// Panel plus a callback run when a new search value may need a redraw.
    /// </summary>
    public interface IDXSearchPreviewPanel
    {
        Control Panel { get; }
        /// <summary>
        /// Receives the selection that may require the panel to redraw.
        /// </summary>
        Action<SearchValueEventArgs<object>> PossibleNeedRedraw { get; }
    }
}
