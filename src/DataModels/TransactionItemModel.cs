/*
 * Holds one candidate inventory movement as bindable properties, each stored through the inherited
 * SetField so views bound to it see changes. Value is the amount, and PriceLine is derived as the
 * inherited Price times Value, which is why the Value setter also raises a change for PriceLine.
 * Checked starts true, and ToString extends the base text with it.
 */
using GalviDex.Models.DataModels;

namespace GalviDex.DataModels
{
    /// <summary>
    /// This model holds information about a potential item given to a stockview
    /// application as potential new inventory movement. It is only used when copying
    /// with the stock application. It holds information, not available for the normal
    /// database transaction entry, like prices or UIDs.
    /// </summary>
    public class TransactionItemModel : ActionDataModel
    {
        private string _addressCaption;

        private string _caption;

        /// <summary>
        /// New items start checked, so each item created is selected until the user clears it.
        /// </summary>
        private bool _checked = true;

        private string _descript;

        private string _design;

        private string _keyWord;

        private string _sort;

        private string _uID;

        private int? _uNr;

        private int _value;

        public string AddressesCaption
        {
            get
            {
                return _addressCaption;
            }
            set
            {
                SetField(ref _addressCaption, value);
            }
        }

        /// <summary>
        /// Will be displayed in dgvTransactionItems
        /// </summary>
        public string Caption
        {
            get
            {
                return _caption;
            }
            set
            {
                SetField(ref _caption, value);
            }
        }

        public bool Checked
        {
            get
            {
                return _checked;
            }
            set
            {
                SetField(ref _checked, value);
            }
        }

        public string Descript
        {
            get
            {
                return _descript;
            }
            set
            {
                SetField(ref _descript, value);
            }
        }

        public string Design
        {
            get
            {
                return _design;
            }
            set
            {
                SetField(ref _design, value);
            }
        }

        public string KeyWord
        {
            get
            {
                return _keyWord;
            }
            set
            {
                SetField(ref _keyWord, value);
            }
        }

        public string Sort
        {
            get
            {
                return _sort;
            }
            set
            {
                SetField(ref _sort, value);
            }
        }

        /// <summary>
        /// Computed on every read and stored nowhere, so it raises no change of its own; bound
        /// views learn of a new total from the notification in the Value setter. For example, Price
        /// 2.5 and Value 4 give 10.
        /// </summary>
        public float? PriceLine
        {
            get
            {
                return Price * Value;
            }
        }

        public string UID
        {
            get
            {
                return _uID;
            }
            set
            {
                SetField(ref _uID, value);
            }
        }

        public int? UNr
        {
            get
            {
                return _uNr;
            }
            set
            {
                SetField(ref _uNr, value);
            }
        }

        /// <summary>
        /// Amount
        /// </summary>
        public int Value
        {
            get
            {
                return _value;
            }
            set
            {
                SetField(ref _value, value);
                // Needed because PriceLine has no setter: without this a grid column bound to
                // PriceLine would keep showing the old line total after the amount changes.
                NotifyPropertyChanged(nameof(PriceLine));
            }
        }

        /// <summary>
        /// Appends the Checked state to whatever the base ToString returns, for example ",
        /// Checked=True".
        /// </summary>
        public override string ToString()
        {
            return $"{base.ToString()}, Checked={Checked}";
        }
    }
}
