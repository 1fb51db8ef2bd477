/*
 * Holds the accounts and account types of a logistics view and tracks the current account.
 * CurrentAccountId looks the account up by number in Accounts. It raises SaveAccount before
 * switching, so handlers still see the outgoing account. Each Account records the first value
 * written to a property as its original, and AcceptChanges and ResetCaption work against those
 * originals.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using GalviDex.Base;

namespace GalviDex.Models
{
    public class LogisticsAccountModel : BaseModel
    {
        private Account _currentAccount;
        public Account CurrentAccount { get { return _currentAccount; } }
        public long? CurrentAccountId
        {
            get { return CurrentAccount?.Nr; }
            set
            {
                var newAccount = Accounts.FirstOrDefault(item => item.Nr == value);

                // The condition is (new differs from current and is not null) or (both are null),
                // since && binds tighter than ||. Picking another listed account switches. A
                // number matching the current account, or matching nothing while an account is
                // current, changes nothing. With no current account and no match, SaveAccount and
                // the notification still fire.
                if(newAccount != CurrentAccount && newAccount != null || CurrentAccount == null && newAccount == null)
                { 
                    SaveAccount?.Invoke(this, EventArgs.Empty);
                    _currentAccount = newAccount;
                    NotifyPropertyChanged();
                }
            }
        }

        public void SetCurrentAccountToNull()
        {
            // The field is cleared first, so the null lookup that follows takes the both-null
            // branch and raises SaveAccount and the notification. Setting only the id would leave
            // the current account in place.
            _currentAccount = null;
            CurrentAccountId = null;
        }

        public BindingList<Account> Accounts { get; set; }
        public BindingList<AccountTyp> AccountTypes { get; set; }

        public LogisticsAccountModel(List<Account> accounts, List<AccountTyp> accountTypes)
        {
            this.Accounts = new BindingList<Account>(accounts);
            this.AccountTypes = new BindingList<AccountTyp>(accountTypes);
        }

        /// <summary>
        /// Each property captures its original on its first write, and that original stays the
        /// baseline until AcceptChanges.
        /// </summary>
        public class Account : SelectListItem
        {
            #region Original Values
            private long? _nrOriginal = null;
            private long _nr = 0;

            private int? _accountTypOriginal = null;
            private int _accountTyp = 0;

            private string _captionOriginal = null;
            private string _caption;

            private int? _siteNrOriginal = null;
            private int _siteNr = 0;
            #endregion

            #region Properties with Logic
            public long Nr
            {
                get
                {
                    return _nr;
                }
                set
                {
                    // Nr also takes a new original while the stored original equals
                    // Int32.MinValue.
                    if (_nrOriginal == null || _nrOriginal == Int32.MinValue)
                    {
                        _nrOriginal = value;
                    }

                    _nr = value;
                }
            }

            public int AccountTyp
            {
                get
                {
                    return _accountTyp;
                }
                set
                {
                    if (_accountTypOriginal == null)
                    {
                        _accountTypOriginal = value;
                    }

                    _accountTyp = value;
                }
            }

            /// <summary>
            /// The new modifier hides SelectListItem's Caption, so access through a base reference
            /// gets the base member. Caption is the only Account property that raises a change
            /// notification. A first write of null leaves the original unset.
            /// </summary>
            public new string Caption
            {
                get
                {
                    return _caption;
                }
                set
                {
                    if (_captionOriginal == null)
                    {
                        _captionOriginal = value;
                    }

                    _caption = value;
                    NotifyPropertyChanged();
                }
            }

            public int SiteNr
            {
                get
                {
                    return _siteNr;
                }
                set
                {
                    if (_siteNrOriginal == null)
                    {
                        _siteNrOriginal = value;
                    }

                    _siteNr = value;
                }
            }
            #endregion

            public void AcceptChanges()
            {
                _nrOriginal = _nr;
                _accountTypOriginal = _accountTyp;
                _captionOriginal = _caption;
                _siteNrOriginal = _siteNr;
            }

            /// <summary>
            /// Writes the field directly, so no change notification is raised.
            /// </summary>
            public void ResetCaption()
            {
                _caption = _captionOriginal;
            }
        }

        public class AccountTyp
        {
            public int Nr { get; set; }
            public string Caption { get; set; }
        }

        public event EventHandler SaveAccount;
    }
}
