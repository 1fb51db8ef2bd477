/*
 * A tool grid whose CurrentToolNr returns the selected row's colNr as an int, or 0 without a
 * selection.
 */
using System;
using GalviDex.Base.UI.Search;

namespace GalviDex.Platform.Controls
{
    public class WTToolsDataGridView : WTDGVMultiQueryDataGridView
    {
        public int CurrentToolNr
        { 
            get { return !IsItemSelected ? 0 : Convert.ToInt32(CurrentRow.Cells["colNr"].Value); }
        }
   }
}
