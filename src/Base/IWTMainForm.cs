using System.Windows.Forms;

namespace GalviDex.Base
{
	/// <summary>
	/// Main form contract; the except form stays open when all subforms are closed.
	/// </summary>
	public interface IWTMainForm			//BaseForm.Main interface
	{
		void CloseAllSubforms(Form except);

		/// <summary>
		/// Setting this restricts the menus the user can pick from.
		/// </summary>
		bool MenuLocked { get; set; }			//Einschränkung von Menueauswahl bei einigen Types
		bool CanBeClosed { get; set; }			//für WiNC und WiTo - bei einigen Konstellationen
	}
}
