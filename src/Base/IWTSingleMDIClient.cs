namespace GalviDex.Base
{
	/// <summary>
	/// Marks a form that is the only MDI client while it is visible: the main form closes its
	/// other subforms and locks its menu until this form is hidden or closed (see WTForm).
	/// </summary>
	public interface IWTSingleMDIClient
	{
	}
}
