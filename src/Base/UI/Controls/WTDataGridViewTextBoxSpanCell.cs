using System;
using System.Drawing;
using System.Windows.Forms;

namespace GalviDex.Base.UI.Controls
{
	/// <summary>
	/// Text cell that can span ColumnSpan columns and RowSpan rows to its right and below. The
	/// cells it covers get it as OwnerCell and paint their part of the owner's merged area.
	/// Spanned columns and rows are expected to be visible.
	/// </summary>
	public class WTDataGridViewTextBoxSpanCell : DataGridViewTextBoxCell, ISpannedCell
	{
		private int _columnSpan = 1;
		private int _rowSpan = 1;

		public int ColumnSpan
		{
			get => _columnSpan;
			set => SetSpan(value, _rowSpan);
		}

		public int RowSpan
		{
			get => _rowSpan;
			set => SetSpan(_columnSpan, value);
		}

		public DataGridViewCell OwnerCell { get; private set; }

		private void SetSpan(int columnSpan, int rowSpan)
		{
			ForEachCovered(cell => cell.OwnerCell = null);
			_columnSpan = Math.Max(1, columnSpan);
			_rowSpan = Math.Max(1, rowSpan);
			ForEachCovered(cell => cell.OwnerCell = this);
			DataGridView?.Invalidate();
		}

		private void ForEachCovered(Action<WTDataGridViewTextBoxSpanCell> action)
		{
			if (DataGridView == null || RowIndex < 0)
				return;
			for (int r = RowIndex; r < Math.Min(RowIndex + _rowSpan, DataGridView.RowCount); r++)
				for (int c = ColumnIndex; c < Math.Min(ColumnIndex + _columnSpan, DataGridView.ColumnCount); c++)
					if ((r != RowIndex || c != ColumnIndex) && DataGridView[c, r] is WTDataGridViewTextBoxSpanCell cell)
						action(cell);
		}

		/// <summary>
		/// The merged area of this (owner) cell, given the bounds of the cell at col/row inside it.
		/// </summary>
		private Rectangle SpanBounds(Rectangle cellBounds, int col, int row)
		{
			var grid = DataGridView;
			int x = cellBounds.X, y = cellBounds.Y, width = 0, height = 0;
			for (int c = ColumnIndex; c < col; c++) x -= grid.Columns[c].Width;
			for (int r = RowIndex; r < row; r++) y -= grid.Rows[r].Height;
			for (int c = ColumnIndex; c < Math.Min(ColumnIndex + _columnSpan, grid.ColumnCount); c++) width += grid.Columns[c].Width;
			for (int r = RowIndex; r < Math.Min(RowIndex + _rowSpan, grid.RowCount); r++) height += grid.Rows[r].Height;
			return new Rectangle(x, y, width, height);
		}

		protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex,
			DataGridViewElementStates cellState, object value, object formattedValue, string errorText,
			DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
		{
			var owner = OwnerCell as WTDataGridViewTextBoxSpanCell ?? this;
			if (owner._columnSpan == 1 && owner._rowSpan == 1)
			{
				base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState, value, formattedValue, errorText, cellStyle, advancedBorderStyle, paintParts);
				return;
			}

			var state = graphics.Save();
			graphics.SetClip(cellBounds);
			var span = owner.SpanBounds(cellBounds, ColumnIndex, rowIndex);
			owner.PaintSpan(graphics, span, cellState, errorText, advancedBorderStyle, paintParts);
			graphics.Restore(state);
		}

		private void PaintSpan(Graphics graphics, Rectangle span, DataGridViewElementStates cellState, string errorText,
			DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
		{
			base.Paint(graphics, span, span, RowIndex, cellState, Value, FormattedValue, errorText, InheritedStyle, advancedBorderStyle, paintParts);
		}
	}
}
