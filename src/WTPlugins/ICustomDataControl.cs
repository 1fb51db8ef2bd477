using System.ComponentModel;
using System.Windows.Forms;
using GalviDex.Platform.WTEntities;

namespace GalviDex.WTPlugins
{
    /// <summary>
    /// A plug-in control that edits the custom data of an entity; WTEntityForm shows each matching
    /// one on a tab of its own.
    /// </summary>
    public interface ICustomDataControl
    {
        /// <summary>
        /// Whether the control serves entities of this EntityContext.
        /// </summary>
        bool IsMatching(int entityContext);

        Control GetControl();

        /// <summary>
        /// Key of the control's tab, unique among the plug-ins.
        /// </summary>
        string GetUniqueKey();

        string GetCaption();

        /// <summary>
        /// Shows the custom data of the entity.
        /// </summary>
        void SetData(WTEntity entity);

        /// <summary>
        /// Raised with the control's values (an IDictionaryItems&lt;string, object&gt;) as sender
        /// when the user changes one; PropertyName is "namespace.name" of the property.
        /// </summary>
        event PropertyChangedEventHandler CustomDataPropertyChanged;
    }
}
