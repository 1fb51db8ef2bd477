using System.Windows.Forms;

namespace GalviDex.Base
{
	/// <summary>
	/// Supplies an id under which a form's position and size are stored.
	/// </summary>
	public interface IStorableWindow
	{
		string StorablePosAndSizeID { get; }
		bool IsFormResizable { get; }		//für vertikale Trennung im DXSearch
		Form StorableForm { get; }
	}
}
