/*
 * Grid controls built on DataGridView: a base grid with fixed styling, a count of visible rows,
 * custom header painting, Return acting as double-click, column widths kept in the registry and a
 * self-timed filtering pass; subclasses add data-bound row navigation and a DataView-backed layer.
 * Filter shows a waiting cursor, suspends layout and calls the overridable FilterRows, then raises
 * FilteringCompleted and, past a time threshold, LowPerformanceDetected. The base FilterRows shows
 * or hides rows one by one with a predicate. WTDVDataGridView instead binds a DataView and sets
 * its RowFilter from a criteria set. Suspend flags let callers skip filtering and loading.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using NLog;
using GalviDex.Base.UI.Search;
using Colors = GalviDex.Shared.UIConstants.Colors;

namespace GalviDex.Base.UI.Controls
{
	/// <summary>
	/// Default cell style for these grids: left-aligned, non-wrapping text on white with system
	/// selection colors and the general format G.
	/// </summary>
	public class WTDataGridViewCellStyle : DataGridViewCellStyle
	{
		public WTDataGridViewCellStyle()
		{
			this.Alignment = DataGridViewContentAlignment.MiddleLeft;
			this.BackColor = Color.White;
			this.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, (byte) 0);
			this.ForeColor = SystemColors.ControlText;
			this.SelectionBackColor = SystemColors.Highlight;
			this.SelectionForeColor = SystemColors.HighlightText;
			this.WrapMode = DataGridViewTriState.False;
			this.Format = "G";
		}
	}

	/// <summary>
	/// Same style on a light grey background; the base grid uses it for alternating rows.
	/// </summary>
	public class WTDataGridViewEvenRowsCellStyle : WTDataGridViewCellStyle
	{
		public WTDataGridViewEvenRowsCellStyle()
		{
			this.BackColor = Color.WhiteSmoke;
		}
	}
	
	[Designer(typeof(ControlDesigner))]
	public class WTDataGridView : DataGridView, IItemSelector
	{
		/// <summary>
		/// Row count from the last filtering or load; the setter raises CounterChanged only when
		/// the value actually changes.
		/// </summary>
		private int _Counter;
		public int Counter
		{
			get
			{
				return this._Counter;
			}
			set
			{
				if(this._Counter != value)
				{
					this._Counter = value;
					this.OnCounterChanged();
				}
			}
		}

		private bool _AutoFilter;
		/// <summary>
		/// Any assignment, even of the current value, reapplies the header cells at once if a data
		/// source is set.
		/// </summary>
		public bool AutoFilter
		{
			get
			{
				return _AutoFilter;
			}
			set
			{
				this._AutoFilter = value;
				ApplyAutoFilterIfDataSourceAssigned();
			}
		}
		
		/// <summary>
		/// With auto filter on, each visible header cell is wrapped in a
		/// WTDataGridViewAFColumnHeaderCell. With it off, each is replaced by a plain header cell
		/// that keeps the text, and an active filter is removed. Without a data source nothing
		/// changes.
		/// </summary>
		private void ApplyAutoFilterIfDataSourceAssigned()
		{
			if(this.DataSource == null)
			{
				return;
			}
			
			if(this._AutoFilter)
			{
				foreach (DataGridViewColumn col in Columns.Cast<DataGridViewColumn>().Where(col=>col.HeaderCell.Visible))
				{
					col.HeaderCell.Style.WrapMode = DataGridViewTriState.False;
					col.HeaderCell = new WTDataGridViewAFColumnHeaderCell(col.HeaderCell);
				}
			}
			else
			{
				foreach (DataGridViewColumn col in Columns.Cast<DataGridViewColumn>().Where(col=>col.HeaderCell.Visible))
				{
					// The text is saved first because it belongs to the header cell that the next
					// line replaces.
					string h = col.HeaderText;
					col.HeaderCell = new DataGridViewColumnHeaderCell();
					col.HeaderCell.Style.WrapMode = DataGridViewTriState.False;
					col.HeaderText = h;
				}
				
				if(this.DataFiltered)
				{
					WTDataGridViewAFColumnHeaderCell.RemoveFilter(this);
				}
			}
		}

		/// <summary>
		/// Set only when data binding completes: true when auto filter is on and GetFilter returns
		/// a non-empty string.
		/// </summary>
		private bool _DataFiltered;
		public bool DataFiltered => this._DataFiltered;

		public event EventHandler LowPerformanceDetected;
		/// <summary>
		/// Raises at most once while IsLowPerformanceMode is false, and only with a handler
		/// attached; the flag is set before raising. The field starts as true, so nothing is raised
		/// until it is set to false.
		/// </summary>
		protected virtual void OnLowPerformanceDetected()
		{
			if(!IsLowPerformanceMode && LowPerformanceDetected != null)
			{
				IsLowPerformanceMode = true;
				LowPerformanceDetected.Invoke(this, null);
			}
		}

		public event EventHandler FilteringCompleted;
		protected virtual void OnFilteringCompleted()
		{
			FilteringCompleted?.Invoke(this, null);
		}

		public event EventHandler CounterChanged;
		private void OnCounterChanged()
		{
			CounterChanged?.Invoke(this, null);
		}

		/// <summary>
		/// Limit compared with the value sw.StopWatch returns after a filtering pass.
		/// </summary>
		protected const long FILTERING_TIME_THRESHOLD = 1000;
		private WTStopWatch sw;

		public bool IsLowPerformanceMode = true;

		public bool SaveColumnWidthsOnDispose = false;
		private const string ColumnWidthRegistrySuffix = "_W";
		
		protected bool DataFilterSuspended = false;
		protected bool DataLoadSuspended = false;

		/// <summary>
		/// Kept so that the index and item events fire only when the first selected row changes; -1
		/// means no selection.
		/// </summary>
		private int lastSelectedRowIndex = -1;

		public WTDataGridView() : base()
		{
			this.Counter = 0;
			AllowUserToAddRows = false;
			AllowUserToDeleteRows = false;
			BackgroundColor = System.Drawing.SystemColors.Window;
			CellBorderStyle = DataGridViewCellBorderStyle.SingleHorizontal;
			ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			DefaultCellStyle = new WTDataGridViewCellStyle();
			RowHeadersVisible = false;
			RowsDefaultCellStyle = new WTDataGridViewCellStyle();
			RowTemplate.Height = 16;
			// A cell draws its text only in a row that holds the font's line and the cell's padding;
			// a lower height, also one that a designer sets later, is raised to that.
			RowTemplate.MinimumHeight = TextRenderer.MeasureText("X", DefaultCellStyle.Font).Height + 4;
			RowTemplate.Resizable = DataGridViewTriState.False;
			SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			ShowCellToolTips = false;
			AlternatingRowsDefaultCellStyle = new WTDataGridViewEvenRowsCellStyle();
			InitializeComponent();
			DataSourceChanged += WTDataGridView_DataSourceChanged;
			sw = WTStopWatch.Get(this.GetType(), "DataGridView.Filter performance measurment", NLogLevel.Trace);
			this.KeyDown += WTDataGridView_KeyDown;
			this.SelectionChanged += OnSelectionChanged;
		}
				
		public int CurrentRowIndex
		{
			get
			{
				return CurrentRow?.Index ?? -1;
			}
		}

		public int SelectedRowIndex
		{
			get
			{
				if(!IsItemSelected)
				{
					return -1;
				}
				// The first entry of SelectedRows is taken as the selected row.
				return SelectedRows[0].Index;
			}
		}

		private void OnSelectionChanged(object sender, EventArgs eventArgs)
		{
			// SelectionChanged also fires when the first selected row stays the same; this
			// comparison drops those. The index event fires before the item event.
			if(SelectedRowIndex != lastSelectedRowIndex)
			{
				lastSelectedRowIndex = SelectedRowIndex;
				OnSelectedRowIndexChanged();
				OnSelectedItemChanged();
			}
		}

		public event EventHandler SelectedItemChanged;
		private void OnSelectedItemChanged()
		{
			SelectedItemChanged?.Invoke(this, EventArgs.Empty);
		}

		public event EventHandler<ValueEventArgs<int>> SelectedRowIndexChanged;
		private void OnSelectedRowIndexChanged()
		{
			SelectedRowIndexChanged?.Invoke(this, new ValueEventArgs<int>(SelectedRowIndex));
		}

		private void WTDataGridView_KeyDown(object sender, KeyEventArgs e)
		{
			if(e.KeyCode == Keys.Return)
			{
				// The key press is suppressed so the grid's own Return handling does not also run.
				e.SuppressKeyPress = true;
				EnterPressed();
			}
		}
		
		protected override void OnCellPainting(DataGridViewCellPaintingEventArgs e)
		{
			base.OnCellPainting(e);

			// Row index -1 is the header row; column index -1 there is the top-left corner cell,
			// which keeps default painting.
			bool forHeading = e.RowIndex == -1 && e.ColumnIndex > -1;
			
			// Suppress Default Horizontal Line (Dotted Black) for the Columns Header
			if (forHeading)
			{
				// Handled makes the grid skip its own painting: the background is filled with the
				// cell style color, a solid line is drawn on the bottom pixel row, then only the
				// content is painted.
				e.Handled = true;
				
				using (Brush b = new SolidBrush(this.DefaultCellStyle.BackColor))
				{
					e.Graphics.FillRectangle(b, e.CellBounds);
				}
				
				using (Pen p = new Pen(Colors.Borders.DefaultBorderColor))
				{
					p.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
					e.Graphics.DrawLine(p, new Point(0, e.CellBounds.Bottom - 1), new Point(e.CellBounds.Right, e.CellBounds.Bottom - 1));
				}
				
				e.PaintContent(e.ClipBounds);
			}
			
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			// Repaints the whole grid after every resize so the custom header lines are redrawn at
			// the new size.
			this.Invalidate();
		}

		/// <summary>
		/// Return lands here; the default raises DoubleClick, so double-click handlers also serve
		/// Return. Subclasses can override.
		/// </summary>
		protected virtual void EnterPressed()
		{
			this.OnDoubleClick(EventArgs.Empty);
		}

		private void WTDataGridView_DataSourceChanged(object sender, EventArgs e)
		{
			// A new data source resets the count.
			this.Counter = 0;
		}

		private void InitializeComponent()
		{
			this.SuspendLayout();
			this.BindingContextChanged += WTDataGridView_BindingContextChanged;
			this.DataBindingComplete += WTDataGridView_DataBindingComplete;
			this.ResumeLayout(false);
		}

		protected virtual void ForceResize()
		{
			// Shrinking and restoring the height by one pixel makes the control go through two
			// resizes, each of which invalidates it.
			Height = Height - 1;
			Height = Height + 1;
		}

		public void LoadColumnWidths()
		{
			foreach (DataGridViewColumn item in Columns)
			{
				LoadColumnWidth(item);
			}
		}

		/// <summary>
		/// Only user-resizable columns are loaded; the stored value, with the current width as
		/// fallback, is cast to int, and any error leaves the width unchanged.
		/// </summary>
		protected void LoadColumnWidth(DataGridViewColumn c)
		{
			if(DataGridViewTriState.True == c.Resizable)
			{
				try
				{
					c.Width = (int)WTDataExchange.GetRegistry(GetColumnWidthRegistryKey(), GetColumnWidthRegistryValueName(c), c.Width);
				}
				catch {}
			}
		}

		public void SaveColumnWidths()
		{
			foreach (DataGridViewColumn item in Columns)
			{
				SaveColumnWidth(item);
			}
		}

		public void SaveColumnWidth(DataGridViewColumn c)
		{
			if(DataGridViewTriState.True == c.Resizable)
			{
				WTDataExchange.SetRegistry(GetColumnWidthRegistryKey(), GetColumnWidthRegistryValueName(c), c.Width);
			}
		}

		/// <summary>
		/// Key under HKEY_CURRENT_USER built from the product title and the grid's Name; value
		/// names add _W, so column colID of grid gridA is stored as colID_W under WindowPos\gridA.
		/// </summary>
		private string GetColumnWidthRegistryKey()
		{
			return "HKEY_CURRENT_USER\\Software\\LanriNor\\" + ApplicationProperties.ProductTitle + "\\WindowPos\\" + this.Name;
		}

		private static string GetColumnWidthRegistryValueName(DataGridViewColumn col)
		{
			return col.Name + ColumnWidthRegistrySuffix;
		}

		protected override void Dispose(bool disposing)
		{
			// Widths are saved before base disposal, while the columns still exist.
			if(this.SaveColumnWidthsOnDispose)
			{
				SaveColumnWidths();
			}
			base.Dispose(disposing);
		}
		
		private void WTDataGridView_BindingContextChanged(object sender, EventArgs e) 
		{
			ApplyAutoFilterIfDataSourceAssigned();
		}

		private void WTDataGridView_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e) 
		{
			// - set DataFiltered to true if autofilter is set and has any filters associated
			this._DataFiltered = AutoFilter && !string.IsNullOrEmpty(WTDataGridViewAFColumnHeaderCell.GetFilter(this));
		}

		public bool IsEmpty => Rows.Count == 0;
		
		public bool IsItemSelected
		{
			get
			{
				return SelectedRows.Count > 0;
			}
		}

		/// <summary>
		/// Predicate that shows every row; the public Filter uses it to unhide all rows and recount
		/// them.
		/// </summary>
		private static bool DummyRowCriteria(DataGridViewRow row)
		{
			return true;
		}

		protected int Filter(Predicate<DataGridViewRow> rowVisible)
		{
			using (var wc = new WaitingCursor(this))
			{
				try
				{
					SuspendLayout();

					sw.StartWatch();
					int result = FilterRows(rowVisible);
					OnFilteringCompleted();
					// The time checked includes the FilteringCompleted handlers, since they run
					// before the watch stops.
					if (sw.StopWatch("") > FILTERING_TIME_THRESHOLD)
					{
						OnLowPerformanceDetected();
					}

					return result;
				}
				catch (Exception e)
				{
					WTDebug.Exception2Console(e);
					return 0;
				}
				finally
				{
					ResumeLayout();
					ForceResize();
				}
			}
		}

		public void SuspendDataFilter()
		{
			DataFilterSuspended = true;
		}

		public void ResumeDataFilter()
		{
			DataFilterSuspended = false;
		}

		private void SuspendDataLoad()
		{
			DataLoadSuspended = true;
		}

		private void ResumeDataLoad()
		{
			DataLoadSuspended = false;
		}

		public void SuspendDataOperations()
		{
			SuspendDataLoad();
			SuspendDataFilter();
		}

		public void ResumeDataOperations()
		{
			ResumeDataLoad();
			ResumeDataFilter();
		}

		public int Filter()
		{
			Counter = Filter(DummyRowCriteria);
			return Counter;
		}

		public event EventHandler Filtering;
		protected void OnFiltering()
		{
			Filtering?.Invoke(this, new EventArgs());
		}

		/// <summary>
		/// With filtering suspended, row visibility is kept and only the visible rows are counted.
		/// Otherwise a selected current row that the predicate would hide is deselected first,
		/// Filtering is raised, and each row's Visible is set by the predicate.
		/// </summary>
		protected virtual int FilterRows(Predicate<DataGridViewRow> rowVisible)
		{
			int gridRows = 0;

			if(DataFilterSuspended)
			{
				gridRows = Rows.GetRowCount(DataGridViewElementStates.Visible);
			}
			else
			{
				if (IsItemSelected && !rowVisible(CurrentRow))
				{
					CurrentCell = null;
					ClearSelection();
				}
				OnFiltering();
				foreach (DataGridViewRow row in Rows)
				{
					row.Visible = rowVisible(row);
					if(row.Visible)
					{
						gridRows++;
					}
				}
			}
			return gridRows;
		}

		public int VisibleRowsCount
		{
			get
			{
				// Counts by walking every row.
				return Rows.Cast<DataGridViewRow>().Count(r=>r.Visible);
			}
		}

		public DataGridViewRow GetFirstRow(Predicate<DataGridViewRow> rowCriteria)
		{
			// Null when no row matches.
			return Rows.Cast<DataGridViewRow>().FirstOrDefault(row => rowCriteria(row));
		}
		
		public void MakeColumnsTranslatable()
		{
		    foreach (DataGridViewColumn item in Columns)
		    {
		    	if(item.Visible)
		    	{
		    		// Tags each visible column with /T; hidden columns keep their tag.
		    		item.Tag = "/T";
		    	}
		    }
		}

		/// <summary>
		/// First visible column in collection order, not display order; -1 when none is visible.
		/// </summary>
		public int FirstVisibleColIndex
		{
			get
			{
				foreach (DataGridViewColumn item in Columns)
				{
					if(item.Visible)
					{
						return item.Index;
					}
				}
				return -1;
			}
		}

		public DataGridViewCell GetFirstVisibleCell()
		{
			// Both lookups give -1 when nothing is visible, and then null is returned.
			int row = Rows.GetFirstRow(DataGridViewElementStates.Visible);
			int col = FirstVisibleColIndex;
			if(row > -1 && col > -1)
				return this[col, row];
			else
				return null;
		}

		/// <summary>
		/// Makes the first visible cell of the given row current, or that of the first selected row
		/// when none is given; returns if neither exists.
		/// </summary>
		protected void SetCurrentCellBySelection(DataGridViewRow selectedRow = null)
		{
			if(selectedRow == null && SelectedRows.Count == 0)
			{
				return;
			}
			CurrentCell = (selectedRow ?? SelectedRows[0]).Cells[FirstVisibleColIndex];
		}

		protected void SetSelectedByCurrentCell(DataGridViewCell currentCell = null)
		{
			if(currentCell == null && CurrentCell == null)
			{
				return;
			}
			
			currentCell = currentCell ?? CurrentCell;
			
			// Selection is cleared first so that only the owning row ends up selected.
			ClearSelection();
			currentCell.OwningRow.Selected = true;
			CurrentCell = currentCell;
		}

		public void SelectRow(int rowIndex)
		{
			// The cell is made current first, then only its row is selected.
			CurrentCell = Rows[rowIndex].Cells[FirstVisibleColIndex];
			SetSelectedByCurrentCell();
		}
		
		public void DisplayCurrentCell()
		{
			FirstDisplayedCell = CurrentCell;
		}
		
		/// <summary>
		/// Column name that SelectedValue reads and matches; while it is null, SelectedValue
		/// returns null and ignores assignment.
		/// </summary>
		public virtual string ValueMember
		{
			get;
			set;
		}
		
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual object SelectedValue
		{
			get
			{
				if(ValueMember != null && IsItemSelected)
				{
					return SelectedRows[0].Cells[ValueMember].Value;
				}
				return null;
			}
			set
			{
				// Assignment makes the first row whose ValueMember cell equals the value current;
				// with no rows nothing happens.
				if(ValueMember != null && RowCount > 0)
				{
					SetCurrentCellBySelection(GetFirstRow(
						row => row.Cells[ValueMember].Value.Equals(value))
					);
				}
			}
		}
	}


	public abstract class WTDataBoundDataGridViewBase : WTDataGridView
	{
		public override object SelectedValue
		{
			get
			{
				if(!IsItemSelected)
				{
					return null;
				}
				// Reads the ValueMember field from the bound DataRowView instead of a grid column,
				// so that field need not be shown as a column.
				return (SelectedRows[0].DataBoundItem as DataRowView)[ValueMember];
			}
			set
			{
				SetCurrentCellBySelection(GetFirstRow(row=>(row.DataBoundItem as DataRowView)[ValueMember].Equals(value)));
			}
		}
			
		public WTDataBoundDataGridViewBase() : base()
		{
			// Columns are defined by hand; binding a source adds none.
			AutoGenerateColumns = false;
		}

		public virtual void LoadData(WTDataProvider wtdp)
		{
		}

		/// <summary>
		/// Moves the selection to the next visible row and scrolls when it nears the bottom; with
		/// no selection the first row is selected, with no rows nothing happens.
		/// </summary>
		public void goNext()
		{
			int thisIndex = 0;
			if(Rows.Count > 0)
			{
				if(SelectedRows.Count > 0)
				{
					thisIndex=Rows.GetNextRow(SelectedRows[0].Index, DataGridViewElementStates.Visible);
					
					if(thisIndex > -1 && thisIndex < Rows.Count)
					{
						SelectedRows[0].Selected = false;
						Rows[thisIndex].Selected = true;
						SetCurrentCellBySelection(Rows[thisIndex]);
					}
					// Keeps one row below the selection in view: with 10 rows displayed and row 15
					// selected, the target is 15 - 10 + 2 = 7. The grid only scrolls forward here.
					int firstNextRowIndex = SelectedRows[0].Index - DisplayedRowCount(false) + 2;
					if(FirstDisplayedScrollingRowIndex < firstNextRowIndex && firstNextRowIndex >= 0 && firstNextRowIndex <= Rows.Count - 1)
					{
						FirstDisplayedScrollingRowIndex = firstNextRowIndex;
					}
				}
				else
				{
					this.Rows[0].Selected = true;
				}
			}
		}

		/// <summary>
		/// Moves to the previous visible row, or to prevRowIndex when one is given even without a
		/// selection; with no rows the current cell is cleared.
		/// </summary>
		public void goPrev(int prevRowIndex = -1)
		{
			if(Rows.Count > 0)
			{
				if(SelectedRows.Count > 0 || prevRowIndex > -1)
				{
					if(prevRowIndex == -1)
					{
						prevRowIndex = Rows.GetPreviousRow(this.SelectedRows[0].Index, DataGridViewElementStates.Visible);
					}
					
					if (prevRowIndex > -1 && prevRowIndex < Rows.Count)
					{
						if(SelectedRows.Count > 0)
						{	
							this.SelectedRows[0].Selected = false;
						}
						this.Rows[prevRowIndex].Selected = true;
						SetCurrentCellBySelection(Rows[prevRowIndex]);
					}
					// Keeps the row above in view: selected row 5 with first displayed row 5
					// scrolls to row 4; row 0 never scrolls.
					if(SelectedRows[0].Index - 1 < FirstDisplayedScrollingRowIndex && SelectedRows[0].Index > 0)
					{
						FirstDisplayedScrollingRowIndex = SelectedRows[0].Index - 1;
					}
				}
				else
				{
					this.Rows[0].Selected = true;
				}
			}
			else
			{
				CurrentCell = null;
			}
		}
	}

	
	public class WTDataBoundDataGridView : WTDataBoundDataGridViewBase
	{
		public WTDataBoundDataGridView() : base()
		{
			// Headers are hidden here; WTDVDataGridView turns them back on.
			this.ColumnHeadersVisible = false;
		}
		
		public virtual WTDataBound SelectedWTDataBoundEntity
		{
		    get
		    {
		    	if(SelectedRows.Count > 0)
		    	{
		    		// The bound item is cast directly, so it must be a WTDataBound.
		    		return (WTDataBound)SelectedRows[0].DataBoundItem;
		    	}
		    	return null;
		    }
		}
	}

	public class WTStringFilteredDataGridView : WTDataBoundDataGridView, IStringFiltered
	{
		public WTStringFilteredDataGridView() : base()
		{
			// Assigning through the setter changes the field from null, so construction already
			// runs one filtering pass.
			this.filter = "";
		}

		private string _filter;
		public virtual string filter
		{
			get
			{
				return this._filter;
			}
			set
			{
				if(this._filter != value)
				{
					this._filter = value;
					// A changed value reruns filtering with rowVisible, which subclasses override;
					// the default shows every row.
					this.Counter = Filter(rowVisible);
				}
			}
		}

		protected virtual bool rowVisible(DataGridViewRow dgr)
		{
			return true;
		}

	}

	public class WTDVDataGridView : WTDataBoundDataGridViewBase
	{
		private DataTable _DT;
		/// <summary>
		/// A new table also points DV at its DefaultView, or at null; the grid is bound only when
		/// DS is assigned, by FilterRows or LoadData.
		/// </summary>
		public virtual DataTable DT
		{
			get
			{
				return this._DT;
			}
			set
			{
				if(this._DT != value)
				{
					this._DT = value;
					if (null == value)
						this.DV = null;
					else
						this.DV = this._DT.DefaultView;
				}
			}
		}

		protected virtual DataView DV { get; set; }

		/// <summary>
		/// The grid's DataSource seen as a DataView; null when the source is anything else.
		/// </summary>
		protected virtual DataView DS
		{
			get
			{
				return this.DataSource as DataView;
			}
			set
			{
				this.DataSource = value;
			}
		}

		[Browsable(false)]
		public virtual FilterCriteriaSet CriteriaSet { get; set; }

		public virtual string SortBy { get; set; }

		public WTDVDataGridView() : base()
		{
			this.ColumnHeadersVisible = true;
			this.MultiSelect = false;
			SortBy = "";
		}

		protected void InitializeInstance(FilterCriteriaSet criteriaSet)
		{
			CriteriaSet = criteriaSet;
			CriteriaSet.FilteringRequested += CriteriaSet_FilteringRequested;
		}

		protected virtual void CriteriaSet_FilteringRequested(object sender, EventArgs e)
		{
			Counter = Filter(rowVisible);
		}

		protected virtual bool rowVisible(DataGridViewRow dgr)
		{
			return true;
		}

		/// <summary>
		/// Ignores the predicate: the DataView is bound, filtered with the criteria set's string
		/// and sorted by SortBy when that is not empty, and Counter becomes the view's count. With
		/// filtering suspended the last Counter is returned.
		/// </summary>
		protected override int FilterRows(Predicate<DataGridViewRow> rowVisible)
		{
			if(!DataFilterSuspended)
			{
				DS = DV;
				if(DS==null)
				{
					Counter = 0;
				}
				else
				{
					// Empty hooks around the filter and sort change, for subclasses to keep a
					// position across it.
					SaveDataListPosition();
					
					log.Debug("Filtering data using expression:'{0}'", CriteriaSet.FilterString);
					
					OnFiltering();
					SetRowFilter(CriteriaSet.FilterString);
					
					if (SortBy.Length > 0) DS.Sort = SortBy;
					
					RestoreDataListPosition();
					
					Counter = DS.Count;
					
					log.Debug("Filtered {0} rows", Counter);
				}
			}
			return Counter;
		}

		public void SetRowFilter(string rowFilter)
		{	
			try 
			{
				if(null != DS)
					DS.RowFilter = rowFilter;
			}
			catch (Exception e)
			{
				// A bad expression is rethrown wrapped, with the expression text in the message.
				throw new WTDataException(String.Format("Error while setting RowFilter for DataView: '{0}'", rowFilter), e);
			}
		}

		protected virtual void SaveDataListPosition() {}

		protected virtual void RestoreDataListPosition() {}

		/// <summary>
		/// Binds the table and counts its view's rows without applying the criteria filter.
		/// </summary>
		public virtual void LoadData(DataTable dt)
		{
			DT = dt;
			DS = DV;
			if(DS == null)
				Counter = 0;
			else
				Counter = DV.Count;
		}
		
		private static readonly Logger log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
	}

	public class WTDGVCriteriaSetDataGridView : WTDVDataGridView
	{
		public int CurrentNr
		{
			get
			{
				// Reads the ValueMemberColumnName cell of the current row and converts it to int;
				// 0 when nothing is selected.
				return IsItemSelected ? Convert.ToInt32(CurrentRow.Cells[ValueMemberColumnName].Value) : 0;
			}
		}
		
		public string SQL { get; set; } = "";

		[Browsable(false)]
		public DGVSelectionCriteriaSet DVCriteriaSet
		{
			get
			{
				return this.CriteriaSet as DGVSelectionCriteriaSet;
			}
			set
			{
				// Each non-null assignment subscribes the grid's filter handler to the set.
				this.CriteriaSet = value;
				if(value != null)
				{
					CriteriaSet.FilteringRequested += CriteriaSet_FilteringRequested;
				}
			}
		}

		public virtual string ValueMemberColumnName
		{
			get;
			set;
		} = "colID";

		public WTDGVCriteriaSetDataGridView() : base()
		{
			AllowUserToResizeColumns = false;
		}

		/// <summary>
		/// Runs SQL through the given provider, or WTDataProvider.WTDP, and binds the resulting
		/// table; skipped while data loading is suspended.
		/// </summary>
		public override void LoadData(WTDataProvider wtdp = null)
		{
			if(DataLoadSuspended)
			{
				log.Debug("Datasource loading skipped - data loading suspended");
				return;
			}
			LoadData((wtdp ?? WTDataProvider.WTDP).FillDataTable(SQL, null, null, null));
		}

		private static readonly Logger log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
	}

	public class WTDGVCriteriaSetDataGridViewSimple : WTDGVCriteriaSetDataGridView
	{
		public WTDGVCriteriaSetDataGridViewSimple() : base()
		{
			// Creates and wires its own criteria set at construction.
			DVCriteriaSet = new DGVSelectionCriteriaSet(false);
		}
	}
}
