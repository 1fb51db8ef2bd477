/*
 * Translation contract: translate everything, or one control with optional children and a switch
 * flag.
 */
using System.Windows.Forms;

namespace GalviDex.Base
{
	public interface ITranslator
	{
		void Translate();
		void Translate(Control ctrl, bool translateChildren, bool useTSwitch);
	}
}
