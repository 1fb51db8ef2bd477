/*
 * Defines a criteria set for NC tool lists that switches between two query templates, plus a
 * family of combo boxes. Each combo box sets DisplayMember, ValueMember and DataSource in
 * LoadData, mostly from SQL run through WTDataProvider.FillDataTable. Several queries are
 * formatted with the current application user id, so the lists only show what that user's roles
 * allow. Subclasses of MachinesComboBox change only the overridable MachinesQuery. Five of the
 * nine LoadData overrides also enable AppUserSelectionOperationsEnabled after binding.
 */
using System.Linq;
using System.Windows.Forms;
using GalviDex.Base;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using GalviDex.Base.Extensions;
using GalviDex.Base.UI.Search;
using GalviDex.Platform.Search;
using GalviDex.Platform.WTEntities;

namespace GalviDex.Platform.Controls
{
	/// <summary>
	/// can be used to select rows in the NCToolLists DataGridView _controls or items via criteria fields and selection criteria
	/// </summary>
	public class NCToolListsCriteriaSet : DGVQueryCriteriaSet
	{
		public NCToolListsCriteriaSet(bool CombineWithOr = false) : base(CombineWithOr)
		{
			// Starts on the plain tool-list template. UseMachineType can swap it later.
			QueryTemplate = SQLQueries.NCToolLists;
		}
        public bool UseMachineType 
        {
            // True only while the machine-type template is in use. Any other template, including
            // one assigned directly, reads as false.
            get => QueryTemplate == SQLQueries.NCToolListsForMachineType;
            set => QueryTemplate = value ? SQLQueries.NCToolListsForMachineType : SQLQueries.NCToolLists;
        }
	}

	#region Various ComboBoxes

	public class MachinesComboBox : CriterionComboBox
	{
        /// <summary>
        /// Default lists every machine. The subclasses below narrow it with DisableTools = 0 or
        /// DisableToolLists = 0.
        /// </summary>
        protected virtual string MachinesQuery => "SELECT Nr, Name FROM Machines ORDER BY Name;";

		public MachinesComboBox() : base()
		{ }

		public override void LoadData(WTDataProvider wtdp)
		{
			DisplayMember = "Name";
			ValueMember = "Nr";
			DataSource = wtdp.FillDataTable(MachinesQuery);
			AppUserSelectionOperationsEnabled = true;
		}
	}

	public class ToolsMachinesComboBox : MachinesComboBox
	{
        protected override string MachinesQuery => "SELECT Nr, Name FROM Machines WHERE (DisableTools = 0) ORDER BY Name;";

		public ToolsMachinesComboBox() : base()
		{ }
	}

	public class ToolListsMachinesComboBox : MachinesComboBox
	{
        protected override string MachinesQuery => "SELECT Nr, Name FROM Machines WHERE (DisableToolLists = 0) ORDER BY Name;";

		public ToolListsMachinesComboBox() : base()
		{ }
	}

	public class StatesComboBox : CriterionComboBox
	{
		public override void LoadData(WTDataProvider wtdp)
		{
			DisplayMember = "Name";
			ValueMember = "ID";
			// Binds to the in-memory RCStates.AllRCStates list. The wtdp argument is not used.
			DataSource = RCStates.AllRCStates;
			AppUserSelectionOperationsEnabled = true;
		}
	}

    public class NCFolderStatesForUserComboBox : CriterionComboBox
    {
        /// <summary>
        /// Stays 0 until the two-argument LoadData sets it. Calling LoadData(wtdp) alone queries
        /// for user id 0.
        /// </summary>
        private int AppUserId = 0;

        /// <summary>
        /// Joins the states to the role links of the user's roles. GROUP BY keeps one row per state
        /// when several roles grant the same state. Rows are ordered by the state's Pos.
        /// </summary>
        private string NCFolderStatesQuery => string.Format(@"SELECT NCFolderStati.Nr, NCFolderStati.Descript
FROM   ((NCFolderStati
         INNER JOIN NCRoleFolderStati
                 ON NCFolderStati.Nr = NCRoleFolderStati.NCFolderStatusNr)
        INNER JOIN AppUserRoleLinks
                ON NCRoleFolderStati.UserRoleId = AppUserRoleLinks.UserRoleId)
WHERE  AppUserRoleLinks.AppUserId = {0} 
GROUP  BY NCFolderStati.Nr,NCFolderStati.Descript,NCFolderStati.Pos
ORDER  BY NCFolderStati.Pos;", AppUserId);

        public NCFolderStatesForUserComboBox() : base()
        { }

        public override void LoadData(WTDataProvider wtdp)
        {
            DisplayMember = "Descript";
            ValueMember = "Nr";
            DataSource = wtdp.FillDataTable(NCFolderStatesQuery);
            AppUserSelectionOperationsEnabled = true;
        }
        /// <summary>
        /// The id is stored before delegating, because the query property reads it at the moment
        /// LoadData builds the table.
        /// </summary>
        public void LoadData(WTDataProvider wtdp, int appUserId)
        {
            this.AppUserId = appUserId;
            LoadData(wtdp);
        }
    }

    public class NCMachinesComboBox : CriterionComboBox
	{
		public NCMachinesComboBox() : base()
		{ }

		public override void LoadData(WTDataProvider wtdp)
		{
			DisplayMember = "MachineName";
			ValueMember = "Nr";
			// The machine list comes from the provider query formatted with the current user's id.
			DataSource = wtdp.FillDataTable(string.Format(wtdp.GetQuery.S_NCMachines(), WTTechApplication.appUser.AppUserId));
			AppUserSelectionOperationsEnabled = true;
		}
	}

	public class NCObjectTypesComboBox : CriterionComboBox
	{
		public NCObjectTypesComboBox() : base()
		{ }

		/// <summary>
		/// Maps each NCObjectTypesNr to its InternalServerType. It stays null until LoadData runs.
		/// </summary>
		private Dictionary<int, short> InternalType;

		public override void LoadData(WTDataProvider wtdp)
		{
			DisplayMember = "TypeName";
			ValueMember = "NCObjectTypesNr";
			DataSource = wtdp.FillDataTable(string.Format(wtdp.GetQuery.S_NCObjectTypes(), WTTechApplication.appUser.AppUserId));
			// ToDictionary throws on a duplicate NCObjectTypesNr. Field<int> and Field<short>
			// require the columns to hold exactly those types.
			InternalType = ((DataTable)DataSource).AsEnumerable().ToDictionary(row => row.Field<int>("NCObjectTypesNr"), row => row.Field<short>("InternalServerType"));
		}

		/// <summary>
		/// False before LoadData or with no selection. Otherwise true only when the selected type's
		/// internal server type is WZL.
		/// </summary>
		public bool ToolListTypeIsSelected => (SelectedValue != null && InternalType != null) ? (InternalType[(int)SelectedValue] == (int)INTERNAL_SERVER_TYPE.WZL) : false;
	}

	/// <summary>
	/// Κλάσεις Υλικών
	/// </summary>
	public class ClassesComboBox : CriterionComboBox
	{
		private const string ClassesQuery = "SELECT Nr, Name FROM Classes ORDER BY Name;";
		public override void LoadData(WTDataProvider wtdp)
		{
			DisplayMember = "Name";
			ValueMember = "Nr";
			DataSource = wtdp.FillDataTable(ClassesQuery);
			AppUserSelectionOperationsEnabled = true;
		}
	}

	/// <summary>
	/// Κατάλογοι εξαρτημάτων 
	/// </summary>
	public class CatalogsComboBox : CriterionComboBox
	{
		/// <summary>
		/// Owner 0 gets a leading space on its name, so the ascending sort by Name normally lists
		/// it ahead of names starting with letters or digits.
		/// </summary>
		private const string CatalogsQuery = "SELECT OwnerNr, Name FROM (SELECT Nr AS OwnerNr, ' ' + OName AS Name FROM Owner WHERE Nr = 0 UNION SELECT Nr AS OwnerNr, OName AS Name FROM Owner WHERE Nr <> 0) AS OwnerList ORDER BY Name ASC";
		public override void LoadData(WTDataProvider wtdp)
		{
			DisplayMember = "Name";
			ValueMember = "OwnerNr";
			DataSource = wtdp.FillDataTable(CatalogsQuery);
		}
	}

	/// <summary>
	/// Λογαριασμοί 
	/// </summary>
	public class AccountsComboBox : CriterionComboBox
	{
		private const string AccountsQuery = "SELECT Nr, Caption, AccountTypeNr FROM Accounts ORDER BY Caption;";
		public override void LoadData(WTDataProvider wtdp)
		{
			DisplayMember = "Caption";
			ValueMember = "Nr";
			DataSource = wtdp.FillDataTable(AccountsQuery);
		}
	}

	public class SitesComboBox : CriterionComboBox
    {
        public override void LoadData(WTDataProvider wtdp)
        {
            DisplayMember = "Name";
            ValueMember = "Nr";
            var resul = false;
            // Sites come from GetAllLicensedSites through the default provider instance, not the
            // wtdp argument.
            DataSource = WTEntities.Site.GetAllLicensedSites(WTDataProvider.GetDefaultInstance(), out resul, false);
        }
	}
    #endregion Various ComboBoxes
}
