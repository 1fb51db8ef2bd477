/*
 * Internal contract for a grid cell that spans columns and rows under an owner cell.
 */
using System.Windows.Forms;

namespace GalviDex.Base.UI.Controls
{
	internal interface ISpannedCell
	{
		int ColumnSpan { get; }
		int RowSpan { get; }
		DataGridViewCell OwnerCell { get; }
	}
}
