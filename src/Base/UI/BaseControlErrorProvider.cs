/*
 * Base for error providers that report validation results on one stored control.
 */
using System.Windows.Forms;

namespace GalviDex.Base.UI
{
	public class BaseControlErrorProvider : BaseErrorProvider
	{
		protected readonly Control Ctrl;

		protected BaseControlErrorProvider(Control ctrl)
		{
			Ctrl = ctrl;
		}
	}
}
