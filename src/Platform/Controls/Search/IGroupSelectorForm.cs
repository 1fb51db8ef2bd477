using GalviDex.Base;
using GalviDex.Platform.WTEntities;

namespace GalviDex.Platform.Controls.Search
{
    /// <summary>
    /// The group tree form: shows the groups from TempSettings.ActiveGroupTreeID and reports the
    /// chosen group id through DataChanged.
    /// </summary>
    public interface IGroupSelectorForm : IDataSelectorDialog
    {
        /// <summary>Selects the given group in the tree.</summary>
        void LoadData(Group group);
    }
}
