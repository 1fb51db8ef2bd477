/*
 * Holds the state of an account statement view: the accounts to choose from, the chosen account,
 * filter and scope switches, and the transaction rows listed for that account. The row type
 * carries the amount and item number as strings, ready for display, beside a real DateTime for the
 * date.
 */
using System;
using System.ComponentModel;

namespace GalviDex.Models
{
    public class AccountStatementItemModel
    {
        public int ActionsNo { get; set; }

        public string Amount { get; set; }

        public string ItemNo { get; set; }

        public string Description { get; set; }

        public string From { get; set; }

        public string To { get; set; }

        public string Subject { get; set; }

        public DateTime Date { get; set; }
    }

    public class AccountStatementModel : BaseModel
    {
        private int _selectedAccount;
        private bool _selectAll;
        private string _selectFilter;
        private bool _onlyActive;

        /// <summary>
        /// Both lists start empty, so grids can bind before the first load.
        /// </summary>
        public AccountStatementModel()
        {
            Accounts = new BindingList<SelectListItem>();
            Transactions = new BindingList<AccountStatementItemModel>();
        }

        /// <summary>
        /// A plain int, so it reads 0 until an account is chosen.
        /// </summary>
        public int SelectedAccount
        {
            get
            {
                return _selectedAccount;
            }
            set
            {
                SetField(ref _selectedAccount, value);
            }
        }

        public BindingList<SelectListItem> Accounts { get; set; }

        public BindingList<AccountStatementItemModel> Transactions { get; set; }

        /// <summary>
        /// Whether to show All transactions (including those where it only passes through
        /// because of SubAccounts) or whether to only show transactions specific to this account
        /// </summary>
        public bool SelectAll
        {
            get
            {
                return _selectAll;
            }
            set
            {
                SetField(ref _selectAll, value);
            }
        }

        /// <summary>
        /// Null until first set, so readers must handle null as well as an empty filter.
        /// </summary>
        public string SelectFilter
        {
            get
            {
                return _selectFilter;
            }
            set
            {
                SetField(ref _selectFilter, value);
            }
        }

        /// <summary>
        /// Starts false, like SelectAll; both raise a change through SetField when set.
        /// </summary>
        public bool OnlyActive
        {
            get
            {
                return _onlyActive;
            }
            set
            {
                SetField(ref _onlyActive, value);
            }
        }
    }
}
