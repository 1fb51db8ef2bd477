using GalviDex.Platform.Controls.Search;

namespace GalviDex.Platform
{
    /// <summary>
    /// Hands out the forms that other modules provide (WTTechApplication.WTFormLocator).
    /// </summary>
    public interface IWTFormLocator
    {
        /// <summary>
        /// The group tree form; with enableGroupSelectionOnAnyLevel a group that has subgroups can
        /// be chosen too, otherwise only leaves.
        /// </summary>
        IGroupSelectorForm GetGroupSelectorForm(bool enableGroupSelectionOnAnyLevel);
    }
}
