/*
 * Declares a grid column whose cell template is a WTDataGridViewTextBoxSpanCell, so cells added
 * for new rows use that type.
 */
using System.Windows.Forms;

namespace GalviDex.Base.UI.Controls
{
	public class WTDataGridViewTextBoxSpanColumn : DataGridViewColumn
	{

		public WTDataGridViewTextBoxSpanColumn() : base(new WTDataGridViewTextBoxSpanCell())
        {
		}
	}
}
