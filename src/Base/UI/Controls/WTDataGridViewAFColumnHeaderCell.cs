using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace GalviDex.Base.UI.Controls
{
	/// <summary>
	/// Column header with a drop-down button that filters the grid's rows by one value of the
	/// column. The filters of all columns are combined with AND and set on the bound list, which
	/// must support filtering (a BindingSource, DataView or DataTable).
	/// </summary>
	public class WTDataGridViewAFColumnHeaderCell : DataGridViewColumnHeaderCell
	{
		private const int ButtonWidth = 14;

		/// <summary>Row filter of this column, null when the column is not filtered.</summary>
		private string _filter;

		public WTDataGridViewAFColumnHeaderCell(DataGridViewColumnHeaderCell oldHeaderCell)
		{
			ContextMenuStrip = oldHeaderCell.ContextMenuStrip;
			ErrorText = oldHeaderCell.ErrorText;
			Tag = oldHeaderCell.Tag;
			ToolTipText = oldHeaderCell.ToolTipText;
			Value = oldHeaderCell.Value;
			ValueType = oldHeaderCell.ValueType;
			if (oldHeaderCell.HasStyle)
				Style = oldHeaderCell.Style;
			// The right padding grows by ButtonWidth so the header text stops short of the
			// drop-down button.
			Style.Padding = new Padding(Style.Padding.Left, Style.Padding.Top, Style.Padding.Right + ButtonWidth, Style.Padding.Bottom);
		}

		/// <summary>
		/// Accepts a filterable list bound directly (BindingSource, DataView) or an IListSource
		/// such as a DataTable, whose list is its default view.
		/// </summary>
		private static IBindingListView GetList(DataGridView grid) =>
			grid?.DataSource as IBindingListView ?? (grid?.DataSource as IListSource)?.GetList() as IBindingListView;

		public static string GetFilter(DataGridView grid) => GetList(grid)?.Filter ?? "";

		public static void RemoveFilter(DataGridView grid)
		{
			// The filters kept by the cells are cleared too, so the next ApplyFilter does not
			// bring them back.
			foreach (var cell in grid.Columns.Cast<DataGridViewColumn>().Select(c => c.HeaderCell).OfType<WTDataGridViewAFColumnHeaderCell>())
				cell._filter = null;
			GetList(grid)?.RemoveFilter();
		}

		private Rectangle ButtonBounds(Rectangle cellBounds) =>
			new Rectangle(cellBounds.Right - ButtonWidth - 2, cellBounds.Top + (cellBounds.Height - ButtonWidth) / 2, ButtonWidth, ButtonWidth);

		protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex,
			DataGridViewElementStates dataGridViewElementState, object value, object formattedValue, string errorText,
			DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
		{
			base.Paint(graphics, clipBounds, cellBounds, rowIndex, dataGridViewElementState, value, formattedValue, errorText, cellStyle, advancedBorderStyle, paintParts);
			if ((paintParts & DataGridViewPaintParts.ContentBackground) != 0)
				ControlPaint.DrawComboButton(graphics, ButtonBounds(cellBounds), _filter == null ? ButtonState.Flat : ButtonState.Checked);
		}

		protected override void OnMouseDown(DataGridViewCellMouseEventArgs e)
		{
			var cellBounds = DataGridView.GetCellDisplayRectangle(ColumnIndex, -1, false);
			// e.X is relative to the cell, and the hit area matches ButtonBounds: in a 100 px wide
			// header, X from 84 up opens the drop-down.
			if (e.Button == MouseButtons.Left && e.X >= cellBounds.Width - ButtonWidth - 2)
				ShowDropDown(cellBounds);
			else
				base.OnMouseDown(e);
		}

		/// <summary>
		/// Offers "(All)" and the distinct values of the column's visible rows.
		/// </summary>
		private void ShowDropDown(Rectangle cellBounds)
		{
			var list = GetList(DataGridView);
			string field = OwningColumn.DataPropertyName;
			if (list == null || !list.SupportsFiltering || string.IsNullOrEmpty(field))
				return;

			var menu = new ContextMenuStrip();
			menu.Items.Add("(All)", null, (_, __) => ApplyFilter(list, null));
			// Only visible rows are offered, so filters on other columns narrow the choices.
			var values = DataGridView.Rows.Cast<DataGridViewRow>()
				.Where(r => r.Visible)
				.Select(r => r.Cells[ColumnIndex])
				.GroupBy(c => c.Value?.ToString() ?? "")
				.OrderBy(g => g.Key);
			foreach (var g in values)
			{
				// Compares the text form of the column so it matches the group key; single quotes
				// are doubled for the filter syntax. The empty group matches both NULL and empty
				// text.
				string filter = g.Key == "" ? $"[{field}] IS NULL OR Convert([{field}], 'System.String') = ''"
					: $"Convert([{field}], 'System.String') = '{g.Key.Replace("'", "''")}'";
				// The item shows the formatted value of the group's first row, else its raw text.
				menu.Items.Add(g.First().FormattedValue?.ToString() ?? g.Key, null, (_, __) => ApplyFilter(list, filter));
			}
			menu.Show(DataGridView, cellBounds.Left, cellBounds.Bottom);
		}

		private void ApplyFilter(IBindingListView list, string filter)
		{
			_filter = filter;
			// Each filter is wrapped in parentheses so the OR of the empty group stays inside it:
			// "([A] IS NULL OR ...) AND (...)".
			var filters = DataGridView.Columns.Cast<DataGridViewColumn>().Select(c => c.HeaderCell)
				.OfType<WTDataGridViewAFColumnHeaderCell>()
				.Where(c => c._filter != null)
				.Select(c => "(" + c._filter + ")")
				.ToList();
			if (filters.Count == 0)
				list.RemoveFilter();
			else
				list.Filter = string.Join(" AND ", filters);
			// Repaints the button so its Checked state follows _filter.
			DataGridView.InvalidateCell(this);
		}
	}
}
