/*
 * Provides a criteria set that starts from the tools-for-active-part query template, and a parts
 * grid exposing the selected part's id.
 */
using System.Windows.Forms;
using GalviDex.Platform.Search;
using GalviDex.Platform.WTEntities;
using GalviDex.Base;
using System;
using GalviDex.Platform.WTProcess;
using System.Data.SqlClient;
using GalviDex.Base.Extensions;
using GalviDex.Base.UI.Controls;
using GalviDex.Base.UI.Search;

namespace GalviDex.Platform.Controls
{
	public class ToolForActivePartCriteriaSet : DGVQueryCriteriaSet
	{
		public ToolForActivePartCriteriaSet() : base(false)
		{
			QueryTemplate = SQLQueries.ToolsForActivePart;
		}
	}

    public class WTPartsDataGridView : WTDGVMultiQueryDataGridView
    {
        /// <summary>
        /// Reads the selected row's colID cell, with 0 when nothing is selected. A null cell value
        /// also converts to 0.
        /// </summary>
        public int CurrentPartID
        {
            get
            {
                return IsItemSelected
                    ? Convert.ToInt32(CurrentRow.Cells["colID"].Value)
                    : 0;
            }
        }
    }
}
