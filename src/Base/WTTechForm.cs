namespace GalviDex.Base
{
	/// <summary>
	/// Base of the administration dialogs (users, roles, rights): a child form whose model is set
	/// up in InitModel and bound in DataBinding when it loads, as WTChildForm does.
	/// </summary>
	public class WTTechForm : WTChildForm
	{
	}
}
