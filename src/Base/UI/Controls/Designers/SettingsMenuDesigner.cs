using System.Windows.Forms;

namespace GalviDex.Base.UI.Controls.Designers
{
    /// <summary>
    /// Null when the designed control is not a SettingsMenu. The name matches the SettingsMenu
    /// property the panel is read from.
    /// </summary>
    public class SettingsMenuDesigner : DragAndDropSupportDesigner
	{
		/// <summary>
		/// Represents the container into which ControlDesigner is activated in case of drag and drop support
		/// </summary>
		protected override FlowLayoutPanel ControlsContainer => (Control as SettingsMenu)?.ControlsContainer;
		/// <summary>
		/// Represents the container into which ControlDesigner is activated in case of drag and drop support
		/// </summary>
		protected override string ControlsContainerName => "ControlsContainer";

    }
}
