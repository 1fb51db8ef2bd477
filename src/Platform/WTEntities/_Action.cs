/*
 * Provides entity and list types for actions that carry extra display columns, read through custom
 * select queries. Action loads one action with its commission caption and part UNr, and updates
 * only a fixed set of columns. TransactionItem extends Action with part and address columns read
 * through LogisticsQueries.Transactions, and also writes CommissionNr and State. ActionList loads
 * ActionBase rows with whatever SQL its Select field holds.
 */
using System;
using System.Collections.Generic;
using GalviDex.Base;
using GalviDex.Platform.Logistics;

namespace GalviDex.Platform.WTEntities
{
    #region Action

    [DBMetaDescriptor(typeof(ActionMetaDescriptor))]
    public class Action : ActionBase, ITempSettingBound, ISettingBound
    {
        private string _Caption;
        private int? _UNr;

        public Action() { }
        public Action(WTDataProvider wtdp = null, int nr = 0)
            : base(wtdp, nr) { }

        [DBFieldString(DefaultValue = null)]
        public string Caption
        {
            get { return _Caption; }
            set { SetField(ref _Caption, value); }
        }

        [DBFieldInt(DefaultValue = null)]
        public int? UNr
        {
            get { return _UNr; }
            set { SetField(ref _UNr, value); }
        }

        public string SettingName() { return "ActiveActionNr"; }

        /// <summary>
        /// Replaces the generated select and update for Action. Reads join extra tables, and writes
        /// touch only the columns GetUpdateFields names.
        /// </summary>
        protected class ActionMetaDescriptor : WTDataBoundMetaDescriptor
        {
            public ActionMetaDescriptor(WTDataProvider wtdp = null) : base(wtdp) { }
            protected override string GetSelectQuery()
            {
                // Commissions and Addresses are right-joined, so an action without them still
                // loads with nulls. Parts, both accounts and ActionTypes are inner-joined, so an
                // action missing any of them yields no row.
                return $@"
                    SELECT Actions.Nr AS Nr, Commissions.Caption,Parts.UNr,Actions.TID,Actions.ActionTypeNr,Actions.AccountNrTo,Actions.AccountNrFrom,Actions.PartID,Actions.Value,Actions.Debit,
                           Actions.DateStart,Actions.DateEnd,Actions.UserName,Actions.State,Actions.Text,Actions.AddressNr,Actions.CommissionNr,Actions.MID,Actions.Price
                    FROM   (Commissions 
                            RIGHT JOIN (Addresses 
                                        RIGHT JOIN (ActionTypes 
                                                    INNER JOIN (Accounts AS Accounts_From 
                                                                INNER JOIN (Accounts AS Accounts_To 
                                                                            INNER JOIN (Parts 
                                                                                        INNER JOIN Actions 
                                                                                                ON Parts.ID = Actions.PartID)
                                                                                    ON Accounts_To.Nr = Actions.AccountNrTo)
                                                                        ON Accounts_From.Nr = Actions.AccountNrFrom)
                                                            ON ActionTypes.Nr = Actions.ActionTypeNr) 
                                                ON Addresses.Nr = Actions.AddressNr) 
                                    ON Commissions.Nr = Actions.CommissionNr) 
                    WHERE  Actions.Nr = @Nr";
            }

            protected override string[] GetSelectParamNames()
            {
                // The single name matches the @Nr placeholder in the select query.
                return new string[] { "Nr" };
            }

            /// <summary>
            /// Only these six columns are written on update. Changes to state, accounts, part or
            /// dates on an Action are not saved this way.
            /// </summary>
            protected override IEnumerable<string> GetUpdateFields(string[] updateProps = null)
            {
                return new string[] { "[Value]", "Debit", "[Text]", "AddressNr", "[MID]", "Price" };
            }
        }
    }

    public class ActionList : EntitiesList<ActionBase>
    {
        /// <summary>
        /// Raw SQL returned by GetQuery. It must be set before the list loads.
        /// </summary>
        public string Select;
        public bool Loaded;

        public ActionList(WTDataProvider wtdp) : base(wtdp)
        {
            // Loaded turns true when data arrives and this class never resets it.
            DataLoaded += (a, b) => { Loaded = true; };
        }

        protected override string GetQuery()
        {
            return Select;
        }
    }

    [DBMetaDescriptor(typeof(TransactionItemMetaDescriptor))]
    public class TransactionItem : Action
    {
        private bool _isSelected = true;
        private string _Descript;
        private string _Design;
        private string _UID;
        private string _Sort;
        private string _Keyword;
        private string _AddressesCaption;
        private int? _AddressesNr;

        /// <summary>
        /// Chains to the main constructor with no data provider and number 0.
        /// </summary>
        public TransactionItem() : this(null) { }
        public TransactionItem(WTDataProvider wtdp = null, int nr = 0) : base(wtdp, nr) { }

        /// <summary>
        /// Has no DB field attribute, so it is neither read nor written, and it starts as true.
        /// </summary>
        public bool IsSelected
        {
            get { return _isSelected; }
            set { SetField(ref _isSelected, value); }
        }

        [DBFieldString]
        public string Descript
        {
            get { return _Descript; }
            set { SetField(ref _Descript, value); }
        }

        [DBFieldString]
        public string Design
        {
            get { return _Design; }
            set { SetField(ref _Design, value); }
        }

        [DBFieldString]
        public string UID
        {
            get { return _UID; }
            set { SetField(ref _UID, value); }
        }

        [DBFieldString]
        public string Sort
        {
            get { return _Sort; }
            set { SetField(ref _Sort, value); }
        }

        [DBFieldString]
        public string Keyword
        {
            get { return _Keyword; }
            set { SetField(ref _Keyword, value); }
        }

        [DBFieldString]
        public string AddressesCaption
        {
            get { return _AddressesCaption; }
            set { SetField(ref _AddressesCaption, value); }
        }

        [DBFieldInt(DefaultValue = null)]
        public int? AddressesNr
        {
            get { return _AddressesNr; }
            set { SetField(ref _AddressesNr, value); }
        }

        /// <summary>
        /// Compares the nullable numbers. Both null gives false, and exactly one null gives true.
        /// </summary>
        public bool AddressMismatch => AddressesNr != AddressNr;

        /// <summary>
        /// Line total, for example Value 3 at Price 2.5 gives 7.5.
        /// </summary>
        public float PriceLine => (float)(Value * Price);

        public override string ToString()
        {
            return string.Format("{0}, Part({1}, {2}, '{3}', '{4}')", base.ToString(), PartID, UNr, Keyword, Descript);
        }

        private class TransactionItemMetaDescriptor : ActionMetaDescriptor
        {
            public TransactionItemMetaDescriptor(WTDataProvider wtdp = null) : base(wtdp) { }
            protected override string GetSelectQuery()
            {
                // Inserts the single-row filter into the shared transactions query at its {0}
                // placeholder.
                return string.Format(LogisticsQueries.Transactions, " WHERE Actions.Nr = @Nr\n");
            }
            protected override IEnumerable<string> GetUpdateFields(string[] updateProps = null)
            {
                // we need this to keep the foreign keys intact after changing the state
                return new string[] { "[Value]", "Debit", "[Text]", "AddressNr", "[MID]", "Price", "CommissionNr", "State" };
            }
        }
    }
    #endregion
}
