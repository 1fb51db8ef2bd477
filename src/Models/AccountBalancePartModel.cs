/*
 * Holds the state of a per-part account balance view: one row per account with its number, caption
 * and balance, a filter text, and the part to select when the view opens.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace GalviDex.Models
{
    public class AccountBalancePartItemModel
    {
        public long AccountNo { get; set; }

        public string AccountCaption { get; set; }

        public int AccountBalance { get; set; }
    }

    public class AccountBalancePartModel : BaseModel
    {
        private string _filterText;
        private int? _initialPartId;

        public int UNr { get; set; }

        public int? UClass { get; set; }

        public string FilterText
        {
            get { return _filterText; }
            set
            {
                SetField(ref _filterText, value);
            }
        }

        public BindingList<AccountBalancePartItemModel> TableItems { get; set; }

        /// <summary>
        /// Collects message strings; it starts empty in the constructor, so callers can add without
        /// a null check.
        /// </summary>
        public List<string> ExMessages { get; set; }

        /// <summary>
        /// TableItems is a BindingList, so a grid bound to it follows rows added or removed later.
        /// </summary>
        public AccountBalancePartModel()
        {
            TableItems = new BindingList<AccountBalancePartItemModel>();
            ExMessages = new List<string>();
        }

        /// <summary>
        /// To initially deliver it to the view to select it right away
        /// </summary>
        public int? InitialPartId 
        { 
            get => _initialPartId; 
            set
            {
                SetField(ref _initialPartId, value);
            }
        }
    }    
}
