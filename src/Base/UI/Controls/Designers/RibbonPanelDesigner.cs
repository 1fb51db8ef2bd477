using System.Windows.Forms;

namespace GalviDex.Base.UI.Controls.Designers
{
    /// <summary>
    /// Null when the designed control is not a RibbonPanel. The name matches the RibbonPanel
    /// property the panel is read from.
    /// </summary>
    public class RibbonPanelDesigner : DragAndDropSupportDesigner
	{
        /// <summary>
        /// Represents the container into which ControlDesigner is activated in case of drag and drop support
        /// </summary>
        protected override FlowLayoutPanel ControlsContainer => (Control as RibbonPanel)?.ControlsContainer;
		/// <summary>
		/// Represents the container into which ControlDesigner is activated in case of drag and drop support
		/// </summary>
		protected override string ControlsContainerName => "ControlsContainer";

	}
}
