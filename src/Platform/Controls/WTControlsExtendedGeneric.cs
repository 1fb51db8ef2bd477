/*
 * Grid views for file groups, machines and material classes each load a fixed SQL query set in the
 * constructor. An NC folder grid takes its column headers from application settings. Two criteria
 * sets serve NC folder and NC file searches. When they are created, they format their provider
 * query with the current application user id and keep a literal "{0}". Reading Query later inserts
 * the filter into that slot.
 */
using System.Windows.Forms;
using GalviDex.Platform.WTEntities;
using GalviDex.Base;
using System;
using System.Data;
using System.Data.SqlClient;
using GalviDex.Base.Extensions;
using GalviDex.Base.UI.Controls;
using GalviDex.Base.UI.Search;

namespace GalviDex.Platform.Controls
{
    /// <summary>
    /// Ομάδες αρχείων 
    /// </summary>
    public class WTGroupsDataGridView : WTDGVCriteriaSetDataGridViewSimple
	{
		private const string GenericGroupsQuery = "SELECT Groups.ID, Groups.Name1, Groups.Name2, Groups.Rem1, Groups.Rem2, Groups.OwnerNr, Active, UpperGroup, Owner.Description AS OwnerDescription, Owner.OName AS OName FROM Owner INNER JOIN Groups ON Owner.Nr = Groups.OwnerNr ORDER BY Name1;";
		/// <summary>
		/// Reads the selected row's colID cell, or 0 when nothing is selected.
		/// </summary>
		public int CurrentGroupID => IsItemSelected ? Convert.ToInt32(CurrentRow.Cells["colID"].Value) : 0;
		public WTGroupsDataGridView() : base()
		{
			SQL = GenericGroupsQuery;
		}
	}

    /// <summary>
    /// Μηχανήματα 
    /// </summary>
    public class WTMachinesDataGridView : WTDGVCriteriaSetDataGridViewSimple
	{
		private const string GenericMachinesQuery = "SELECT Nr, Name, Rem, DisableTools, DisableToolLists FROM Machines ORDER BY Name;";
		public int CurrentMachineNr => IsItemSelected ? Convert.ToInt32(SelectedValue) : 0;
		public WTMachinesDataGridView() : base()
		{
			SQL = GenericMachinesQuery;
		}

		/// <summary>
		/// Scans every row, comparing the bound "Nr" value. A match moves the current cell to that
		/// row's first visible column. The loop does not stop, so the last match wins, and no match
		/// leaves the selection as it was.
		/// </summary>
		public void SelectMachineInList(int machineNr)
		{
			foreach (DataGridViewRow row in Rows)
			{
				if ((int)(row.DataBoundItem as DataRowView)["Nr"] == machineNr)
				{
					CurrentCell = row.Cells[FirstVisibleColIndex];
				}
			}
		}
	}
	/// <summary>
	/// Κλάσεις Υλικών 
	/// </summary>
	public class WTClassesDataGridView : WTDGVCriteriaSetDataGridViewSimple
	{
		private const string GenericClassesQuery = "SELECT Nr, Name, Comment, ClassGroup2Nr FROM Classes ORDER BY Name;";
		public int CurrentClassNr => CurrentNr;
        /// <summary>
        /// Classes are keyed by Nr, so the value column is colNr rather than the base default.
        /// </summary>
        public override string ValueMemberColumnName { get; set; } = "colNr";
        public WTClassesDataGridView() : base()
		{
			SQL = GenericClassesQuery;
		}
	}

	public class NCFoldersDataGridView : WTDGVMultiQueryDataGridView
	{
		public NCFoldersDataGridView() : base()
		{
		}

		/// <summary>
		/// Sets headers on columns 1–4 only, leaving column 0 untouched. The grid must already have
		/// at least five columns, or indexing throws.
		/// </summary>
		public void InitializeHeaderCaptions()
		{
			AppSettings appSettings = AppSettings.GetInstance();

			Columns[1].HeaderText = appSettings.NCFNameH;
			Columns[2].HeaderText = appSettings.NCFDescript1H;
			Columns[3].HeaderText = appSettings.NCFDescript2H;
			Columns[4].HeaderText = appSettings.NCFDescript3H;
        }

	}

	public class NCFolderSearchCriteriaSet : DGVQueryBaseCriteriaSet
    {
        public override string Query =>
            string.Format(preparedQuery, base.Query);

		/// <summary>
		/// Formatted once per instance: the user id fills slot {0} of the provider query, and slot
		/// {1} becomes a literal "{0}". Query then fills that with base.Query. The user id is fixed
		/// when the instance is created.
		/// </summary>
		private string preparedQuery = string.Format(WTDataProvider.GetDefaultInstance().GetQuery.S_NCFolderSearch(), WTTechApplication.appUser.AppUserId, "{0}");

		public NCFolderSearchCriteriaSet() : base(false)
		{ }
	}

	/// <summary>
	/// This class supplies a query that search and restrict the results specifically to Files. Additionally, it restricts results to only Public folders and those that the user has access to.
	/// </summary>
	public class NCFolderFileSearchCriteriaSet  : DGVQueryBaseCriteriaSet
    {
        /// <summary>
        /// Same two-step formatting as the folder search, but the filter is prefixed with " AND "
        /// and left empty when there is none.
        /// </summary>
        public override string Query =>
            string.Format(preparedQuery, FilterString.Length > 0 ? " AND " + FilterString : "" );

        private string preparedQuery = string.Format(WTDataProvider.GetDefaultInstance().GetQuery.S_NCObjectsFileSearch(), WTTechApplication.appUser.AppUserId, "{0}");

		public NCFolderFileSearchCriteriaSet() : base(false)
		{ }
	}
}
