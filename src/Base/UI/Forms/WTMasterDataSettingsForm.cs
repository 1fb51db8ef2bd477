namespace GalviDex.Base.UI.Forms
{
	/// <summary>
	/// Base of the master-data forms: a child form with its own title bar (Titlebar, Print,
	/// ReportTreeLocation) and view container, as WTChildForm provides them.
	/// </summary>
	public class WTMasterDataSettingsForm : WTChildForm
	{
	}
}
