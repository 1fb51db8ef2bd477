/*
 * Adds a settable WinForms ContainerControl to the ITranslator contract.
 */
using System.Windows.Forms;

namespace GalviDex.Base
{
	public interface IFormTranslator : ITranslator
	{
		ContainerControl _containerControl { get; set; }
	}
}
