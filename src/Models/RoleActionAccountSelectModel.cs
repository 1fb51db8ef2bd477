/*
 * Holds the state of a filterable action selection list: a filter text, the list items shown, a
 * list of error codes and the current action type numbers. The constructor creates the error code
 * list and the item list. CurrentActionTypes has no initializer, so it stays null until set.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using GalviDex.Base;

namespace GalviDex.Models
{
    public class RoleActionAccountSelectModel : BaseModel
    {
        public RoleActionAccountSelectModel()
        {
            ErrorCodes = new List<int>();
            TableItems = new BindingList<ActionSelectListItem>();
        }

        private string _txtFilter;
        public string TxtFilter
        {
            get { return _txtFilter; }
            set { SetField(ref _txtFilter, value); }
        }
        public List<int> ErrorCodes { get; set; }
        public BindingList<ActionSelectListItem> TableItems { get; set;}

        public int[] CurrentActionTypes { get; set; }
    }

    /// <summary>
    /// A selection list item with an extra colour value and the number of its action type.
    /// </summary>
    public class ActionSelectListItem : SelectListItem
    {
        public int OleCaptionColor { get; set; }
        public int ActionTypeNr { get; set; }
    }
}
