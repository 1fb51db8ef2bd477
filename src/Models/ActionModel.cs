/*
 * Holds the editable state of one action as bindable properties: the action's data, a list of
 * selectable addresses, and flags that lock or show parts of a form. Most setters go through
 * BaseModel.SetField, so PropertyChanged fires only when the new value differs from the stored
 * one, and it uses the property's own name. WTActionType, WTActionState, CaptionColor and
 * Addresses are plain auto-properties and raise no event when set. Nothing here checks values: a
 * caller sets them and a bound view reads them back.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using GalviDex.Models.DataModels;

namespace GalviDex.Models
{
    public class ActionModel : BaseModel
    {
        private int _addressNr;
        private string _captionText;
        private int _debit;
        /// <summary>
        /// A null start or end means no date has been set, and the model enforces no order between
        /// the two dates.
        /// </summary>
        private DateTime? _dateStart;
        private DateTime? _dateEnd;
        private string _mid;
        private long _nr;
        private float _price;
        private string _text;
        private int _tid;
        private int? _unr;
        private string _userName;
        private int _value;
        private string _commissionCaption;

        /// <summary>
        /// All lock and visibility flags start false until a caller sets them.
        /// </summary>
        private bool _activeVisiblity;
        private bool _addressLock;
        private bool _commissionDataVisiblity;
        private bool _doneVisibility;
        private bool _midLock;
        private bool _plannedVisibility;
        private bool _priceLock;
        private bool _textLock;
        private bool _valueLock;

        public ActionModel()
        {
            // Created here so a view can bind and add items at once. Adding items raises
            // BindingList's ListChanged, not this model's PropertyChanged, and the setter replaces
            // the list without any event.
            Addresses = new BindingList<SelectListItem>();
        }

        public int AddressNr
        {
            get => _addressNr;
            set => SetField(ref _addressNr, value);
        }

        public string CaptionText
        {
            get => _captionText;
            set => SetField(ref _captionText, value);
        }

        public int Debit
        {
            get => _debit;
            set => SetField(ref _debit, value);
        }
        
        public DateTime? DateStart
        {
            get => _dateStart;
            set => SetField(ref _dateStart, value);
        }
        
        public DateTime? DateEnd
        {
            get => _dateEnd;
            set => SetField(ref _dateEnd, value);
        }

        public string MID
        {
            get => _mid;
            set => SetField(ref _mid, value);
        }
        
        public long Nr
        {
            get => _nr;
            set => SetField(ref _nr, value);
        }
        
        public float Price
        {
            get => _price;
            set => SetField(ref _price, value);
        }

        public string Text
        {
            get => _text;
            set => SetField(ref _text, value);
        }

        public int TID
        {
            get => _tid;
            set => SetField(ref _tid, value);
        }

        public int? UNr
        {
            get => _unr;
            set => SetField(ref _unr, value);
        }

        public string UserName
        {
            get => _userName;
            set => SetField(ref _userName, value);
        }

        public int Value
        {
            get => _value;
            set => SetField(ref _value, value);
        }

        /// <summary>
        /// Auto-property: assigning it raises no PropertyChanged, so listeners are not told about
        /// the new value.
        /// </summary>
        public int WTActionType { get; set; }

        public int WTActionState { get; set; }

        public string CommissionCaption
        {
            get => _commissionCaption;
            set => SetField(ref _commissionCaption, value);
        }

        public BindingList<SelectListItem> Addresses { get; set; }

        #region Visibilities

        public bool ActiveVisibility
        {
            get => _activeVisiblity;
            set => SetField(ref _activeVisiblity, value);
        }

        public bool AddressLock
        {
            get => _addressLock;
            set => SetField(ref _addressLock, value);
        }

        /// <summary>
        /// Read-only inverse of AddressLock, computed on each read. No event is raised under this
        /// name, so listeners see the change only as AddressLock.
        /// </summary>
        public bool AddressEnabled => !_addressLock;

        /// <summary>
        /// Plain auto-property with no change event.
        /// </summary>
        public Color CaptionColor { get; set; }

        public bool CommissionDataVisibility
        {
            get => _commissionDataVisiblity;
            set => SetField(ref _commissionDataVisiblity, value);
        }

        public bool DoneVisibility
        {
            get => _doneVisibility;
            set => SetField(ref _doneVisibility, value);
        }

        public bool MIDLock
        {
            get => _midLock;
            set => SetField(ref _midLock, value);
        }

        public bool PlannedVisibility
        {
            get => _plannedVisibility;
            set => SetField(ref _plannedVisibility, value);
        }

        public bool PriceLock
        {
            get => _priceLock;
            set => SetField(ref _priceLock, value);
        }

        public bool TextLock
        {
            get => _textLock;
            set => SetField(ref _textLock, value);
        }

        public bool ValueLock
        {
            get => _valueLock;
            set => SetField(ref _valueLock, value);
        }

        #endregion Visibilities
    }
}
