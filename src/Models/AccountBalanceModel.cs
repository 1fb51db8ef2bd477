/*
 * Holds the state of an account balance view: the accounts offered for choice, the chosen account
 * and the inventory rows shown for it. The lists are BindingLists, so grids follow rows being
 * added and removed.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using GalviDex.Models;

namespace GalviDex.Models
{
    public class AccountBalanceModel : BaseModel
    {
        private int? _selectedAccount;

        /// <summary>
        /// Filtered inventory
        /// </summary>
        public BindingList<InventoryItem> InventoryItems { get; set; }

        public BindingList<SelectListItem> AccountItems { get; set; }

        public int? SelectedAccount
        {
            get
            {
                return _selectedAccount;
            }
            set
            {
                // Assigns and notifies directly, so a change is raised on every set, even when the
                // same account is set again.
                _selectedAccount = value;
                NotifyPropertyChanged(nameof(SelectedAccount));
            }
        }

        /// <summary>
        /// Both lists start empty rather than null, so they can be bound before loading.
        /// </summary>
        public AccountBalanceModel()
        {
            AccountItems = new BindingList<SelectListItem>();
            InventoryItems = new BindingList<InventoryItem>();
        }

        /// <summary>
        /// Can be used for inventory and also for all-account-balance-book
        /// </summary>
        public class InventoryItem
        {
            public int PartID { get; set; }

            public double TotAccountValue { get; set; }

            public int UNr { get; set; }

            public string Descript { get; set; }
            public string Design { get; set; }
            public string KeyWord { get; set; }
        }
    }
}
