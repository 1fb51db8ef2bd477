/*
 * Holds the addresses of a logistics view and tracks the current one. CurrentAddressId raises
 * SaveAddress before switching and follows the same switching rules as the account model's id
 * setter.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using GalviDex.Models.DataModels;

namespace GalviDex.Models
{
    public class LogisticsAddressModel : BaseModel
    {
        private AddressDataModel _currentAddress;
        public AddressDataModel CurrentAddress
        {
            get { return _currentAddress; }
            set { _currentAddress = value; }
        }
        public long? CurrentAddressId
        {
            get
            {
                if (CurrentAddress == null)
                {
                    return null;
                }

                return CurrentAddress.Nr;
            }
            set
            {
                var newAddress = Addresses.FirstOrDefault(item => item.Nr == value);

                // && binds tighter than ||. With no current address and no matching number,
                // SaveAddress and the notification still fire while the value stays null.
                if (newAddress != CurrentAddress && newAddress != null || CurrentAddress == null && newAddress == null)
                {
                    SaveAddress?.Invoke(this, new EventArgs());
                    CurrentAddress = newAddress;
                    NotifyPropertyChanged();
                }
            }
        }

        public void SetCurrentAddressToNull()
        {
            // Clearing first makes the null lookup take the both-null branch, so SaveAddress
            // fires.
            CurrentAddress = null;
            CurrentAddressId = null;
        }

        public LogisticsAddressModel(List<AddressDataModel> addresses)
        {
            _addresses = new BindingList<AddressDataModel>(addresses);
        }

        private BindingList<AddressDataModel> _addresses;
        /// <summary>
        /// If the list was set to null, the getter replaces it with an empty list, so readers never
        /// get null.
        /// </summary>
        public BindingList<AddressDataModel> Addresses
        {
            get
            {
                if (_addresses == null)
                {
                    _addresses = new BindingList<AddressDataModel>();
                }

                return _addresses;
            }
            set { _addresses = value; }
        }

        public event EventHandler SaveAddress;
    }
}
