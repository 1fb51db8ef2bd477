/*
 * Holds one row of the Actions table as a change-notifying object: a quantity or debit of a part
 * moved from one account to another, with an optional address, commission and price. Every
 * property except ActionID stores into its own field through SetField. ActionID reads and writes
 * the inherited ID instead. The Debit setter also keeps HasDebitForDelivery in step. The debugger
 * display and ToString render the same one-line summary.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.Diagnostics;
using GalviDex.Base.UI.Results;

namespace GalviDex.Models.DataModels
{
    /// <summary>
    /// Shows the same summary as ToString, but with the fixed name ActionDataModel rather than the
    /// runtime type name.
    /// </summary>
    [DebuggerDisplay("{nameof(ActionDataModel)}({UniqueID}): {ActionState}, Part={PartID}, From {AccountIdFrom} to {AccountIdTo}, V/D={Quantity}/{Debit}, Commission={CommissionID}, Transaction={TID}, Price={Price}")]
    public class ActionDataModel : BaseDataModel
    {
        private int _accountIdFrom;
        private int _accountIdTo;
        private int _actionTypeId;
        private int? _addressId;
        private int? _commissionId;
        private DateTime _dateEnd;
        private DateTime _dateStart;
        private int _debit;
        private bool hasDebitForDelivery;
        private string _mId;
        /// <summary>
        /// Quantity starts at 1 rather than null, so a new action counts one unit until it is set
        /// otherwise.
        /// </summary>
        private int? _quantity = 1;
        private int _partId;
        private float? _price;
        private int _actionState;
        private string _text;
        private int _tId;
        private string _userName;
        private int _actionTypeColor;

        public override string TableName => "Actions";

        public override Message TableNameMessage => null;

        public int AccountIdFrom
        {
            get => _accountIdFrom;
            set => SetField(ref _accountIdFrom, value);
        }

        public int AccountIdTo
        {
            get => _accountIdTo;
            set => SetField(ref _accountIdTo, value);
        }

        /// <summary>
        /// Alias for the inherited ID, so reading or setting ActionID is the same as reading or
        /// setting ID and goes through ID's SetField.
        /// </summary>
        public int ActionID
        {
            get => ID;
            set => ID = value;
        }

        public int ActionTypeID
        {
            get => _actionTypeId;
            set => SetField(ref _actionTypeId, value);
        }

        public int? AddressID
        {
            get => _addressId;
            set => SetField(ref _addressId, value);
        }

        public int? CommissionID
        {
            get => _commissionId;
            set => SetField(ref _commissionId, value);
        }

        public DateTime DateEnd
        {
            get => _dateEnd;
            set => SetField(ref _dateEnd, value);
        }

        public DateTime DateStart
        {
            get => _dateStart;
            set => SetField(ref _dateStart, value);
        }

        public int Debit
        {
            get => _debit;
            set
            {
                // HasDebitForDelivery is recomputed only when SetField returns true. Setting Debit
                // from 0 to 3 gives true, from 3 to 0 gives false, and a negative value also gives
                // false. Assigning the current debit again leaves a flag that was set directly
                // through HasDebitForDelivery untouched.
                if (SetField(ref _debit, value)) HasDebitForDelivery = _debit > 0;
            }
        }

        public bool HasDebitForDelivery
        {
            get => hasDebitForDelivery;
            set => SetField(ref hasDebitForDelivery, value);
        }

        public string MID
        {
            get => _mId;
            set => SetField(ref _mId, value);
        }

        public int? Quantity
        {
            get => _quantity;
            set => SetField(ref _quantity, value);
        }

        public int PartID
        {
            get => _partId;
            set => SetField(ref _partId, value);
        }

        public float? Price
        {
            get => _price;
            set => SetField(ref _price, value);
        }

        public int ActionState
        {
            get => _actionState;
            set => SetField(ref _actionState, value);
        }

        public string Text
        {
            get => _text;
            set => SetField(ref _text, value);
        }

        public int TID
        {
            get => _tId;
            set => SetField(ref _tId, value);
        }

        public string UserName
        {
            get => _userName;
            set => SetField(ref _userName, value);
        }

        public int ActionTypeColor
        {
            get => _actionTypeColor;
            set => SetField(ref _actionTypeColor, value);
        }

        public override string ToString()
        {
            // Uses GetType().Name, so a subclass such as ActionToolPartDataModel prints its own
            // type name. A null Quantity, CommissionID or Price prints as empty text.
            return $"{GetType().Name}({UniqueID}): {ActionState}, Part={PartID}, From {AccountIdFrom} to {AccountIdTo}, V/D={Quantity}/{Debit}, Commission={CommissionID}, Transaction={TID}, Price={Price}";
        }
    }
}
