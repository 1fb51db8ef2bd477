/*
 * A tool-list grid whose CurrentToolListNr returns the selected row's colID as an int, or 0 when
 * no row is selected.
 */
using System;
using GalviDex.Base;
using GalviDex.Base.UI.Constants;
using GalviDex.Base.UI.Search;
using GalviDex.Platform.Search;

namespace GalviDex.Platform.Controls
{
    public class WTToolListsDataGridView : WTDGVMultiQueryDataGridView
    {
        public int CurrentToolListNr
        {
            get { return !IsItemSelected ? 0 : Convert.ToInt32(CurrentRow.Cells["colID"].Value); }
        }
    }
}
