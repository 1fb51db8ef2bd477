/*
 * Supplies search criteria sets and grid views for parts, machines for tools, part pictures,
 * material groups and duplo tool usage. Each criteria set builds its final SQL with string.Format,
 * putting filter text from its base class (base.Query or FilterString) into a query template. Each
 * template is therefore expected to hold a {0} slot. Grid views receive their SQL or criteria set
 * in the constructor. The usage grid also rewrites the Status column of every loaded row into
 * display text whenever its data source changes.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ADODB;
using GalviDex.Base;
using GalviDex.Base.Extensions;
using GalviDex.Base.UI.Controls;
using GalviDex.Base.UI.Search;
using GalviDex.Platform.Search;
using GalviDex.Platform.WTEntities;
using GalviDex.Platform.WTProcess;
using Parameter = System.Data.SqlClient.SqlParameter;
using ToolTip = System.Windows.Forms.ToolTip;
using Point = System.Drawing.Point;
using Int32 = System.Int32;

namespace GalviDex.Platform.Controls
{
	public class PartSelectionCriteriaSet : DGVQueryBaseCriteriaSet
	{
		public override string Query { get {
				// The base criteria text fills the {0} slot of SQLQueries.Parts.
				return string.Format(SQLQueries.Parts, base.Query);
			}}
		public PartSelectionCriteriaSet() : base(false)
		{ }
	}

	public class PartByGroupCriteriaSet : DGVQueryBaseCriteriaSet
	{
        private static readonly Logger log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
		/// <summary>
		/// Picks one of five templates from three inputs: whether RCState has a value, whether
		/// AccountNr has a value, and whether AccountTypeNr equals 1. For example, RCState set,
		/// AccountNr set and AccountTypeNr 2 give S_PartsOfGroupByRCAndNotOnStock.
		/// </summary>
		public override string Query
		{
			get
			{
				var isRC                 = Contains("RCState") && this["RCState"].HasValue;
				var isAccountNr          = Contains("AccountNr") && this["AccountNr"].HasValue;
				// When no AccountTypeNr criterion exists, 0 is used. With an account number
				// present, that falls into the not-on-stock branch.
				var accountTypeNr		 = Contains("AccountTypeNr") ? (this["AccountTypeNr"] as IntValueCriterion).Value : 0;
				log.Debug("isRC={0}, isAccountNr={1}, accountTypeNr={2}", isRC, isAccountNr, accountTypeNr);
				string queryToUse;
				if(isRC)
				{
					if(isAccountNr)
					{
						if(accountTypeNr == 1)
						{	// OnStock only
							queryToUse = WTDataProvider.GetDefaultInstance().GetQuery.S_PartsOfGroupByRCAndOnStock();
						}
						else
						{	// Not On Stock
							queryToUse = WTDataProvider.GetDefaultInstance().GetQuery.S_PartsOfGroupByRCAndNotOnStock();
                        }
					}
					else
					{
						queryToUse = WTDataProvider.GetDefaultInstance().GetQuery.S_PartsOfGroupByRCAndAllAccounts();
					}
                }
				else
				{
					// With neither an RC state nor an account number, the owner-wide query is used
					// and accountTypeNr plays no part.
					if (isAccountNr == false)
					{
						queryToUse = SQLQueries.PartsOfOwner;
					}
					else
					{
						if(accountTypeNr == 1)
						{
							queryToUse = SQLQueries.PartsOfGroupByNoRCAndOnStock;
						}
						else
						{
							queryToUse = SQLQueries.PartsOfGroupByNoRCAndNotOnStock;
						}
					}
					
				}
				// The chosen template gets the base criteria text in its {0} slot, as in the other
				// criteria sets.
				return string.Format(queryToUse, base.Query);
			}
		}

		public PartByGroupCriteriaSet() : base(false)
        { }
    }

    public class MachinesForToolsCriteriaSet : DGVQueryBaseCriteriaSet
	{
		public override string Query { get
			{
				// The filter is prefixed with " AND ", so it extends a condition already in the
				// template. An empty filter leaves the slot blank and returns the unfiltered
				// template.
				return string.Format
					(
						SQLQueries.MachinesForTools,
						FilterString.Length > 0 ? " AND " + FilterString : "" 
					);
			}
		}
		public MachinesForToolsCriteriaSet() : base(false)
		{ }
	}

	/// <summary>
	/// Φωτογραφίες εξαρτημάτων
	/// </summary>
	public class WTPartPicsDataGridView : WTDGVCriteriaSetDataGridViewSimple
	{
		/// <summary>
		/// Fixed query joining each picture to its owner's name, sorted by Name1.
		/// </summary>
		private const string GenericPartPicsQuery = "select PartPics.ID, PartPics.OwnerNr, PartPics.Name1, PartPics.Name2, Owner.OName from PartPics INNER JOIN Owner ON Owner.Nr=PartPics.OwnerNr ORDER BY Name1;";
		public int CurrentPartPicID => CurrentNr;
		public WTPartPicsDataGridView() : base()
		{
			SQL = GenericPartPicsQuery;
		}
	}

	/// <summary>
	/// Ομάδα υλικών
	/// </summary>
	public class WTMatchCodesDataGridView : WTDGVCriteriaSetDataGridViewSimple
	{
		public int CurrentMatchCodeID => CurrentNr;
		public WTMatchCodesDataGridView() : base()
		{
			SQL = MatchCodesData.AllMatchCodesQuery;
		}
	}

	/// <summary>
	/// Duplo Tool Usage  Log
	/// </summary>
	public class ToolDuploUsagesDataGridView : WTDGVMultiQueryDataGridView
	{
		public int CurrentJobId => CurrentNr;

		public string CurrentHow
		{
			// Returns "" when no row is selected. Setting the value while nothing is selected is
			// silently ignored.
			get => IsItemSelected ? CurrentRow.Cells["How"].Value.ToString() : "";
			set
			{
				if(IsItemSelected)
				{
					CurrentRow.Cells["How"].Value = value;
				}	
			}
		}

		/// <summary>
		/// Returns "" for any index outside 0..RowCount-1 and for a null cell. With RowCount 3,
		/// index 3 gives "".
		/// </summary>
		public string How(int index)
		{
			if (RowCount > 0 && index >= 0 && index < RowCount)
			{
				return Rows[index].Cells["How"].Value == null
					? ""
					: Rows[index].Cells["How"].Value.ToString();
			}

			return "";
		}

		public DGVQueryCriteriaSet DGVCriteriaSet => DVCriteriaSet as DGVQueryCriteriaSet; 

		public ToolDuploUsagesDataGridView() : base()
		{
			// The criteria set must be assigned before the next line, because DGVCriteriaSet reads
			// it back through a cast. The template is null when WTDataProvider.WTDP is null.
			DVCriteriaSet = new DGVQueryCriteriaSet(false);
			DGVCriteriaSet.QueryTemplate = WTDataProvider.WTDP?.GetQuery.S_ToolDuplosUsage();
			DataSourceChanged += OnDataSourceChanged;
		}

		/// <summary>
		/// For each row, takes the integer JobType, falling back to JobTypes.NC when it is not a
		/// defined enum value. It parses the second and third characters of the current Status text
		/// as a number and replaces Status with the text from GetStatusText for a completed job. A
		/// Status whose characters at positions 1–2 are "05" yields 5.
		/// </summary>
		private void OnDataSourceChanged(object sender, EventArgs eventArgs)
		{
			// With no table loaded there is nothing to convert.
			if (DT?.Rows == null)
			{
				return;
			}
			foreach (DataRow row in DT.Rows)
			{
				try
				{
					int jobType = row.GetFieldValue<int>("JobType");
					row["Status"] = GalviDex.Platform.WTProcess.Base.GetStatusText(
						Enum.IsDefined(typeof(JobTypes), jobType) ? (JobTypes)jobType : JobTypes.NC,
						Convert.ToInt32(row["Status"].ToString().Substring(1, 2)),
						COMPLETION.Done);
				}
				catch (Exception ex)
				{
					// A failing row is logged and skipped, and the loop continues with the next
					// row.
					WTDebug.Exception2Console(ex, true);
				}
			}
		}
	}
}
