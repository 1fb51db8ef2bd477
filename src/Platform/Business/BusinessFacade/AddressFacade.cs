/*
 * Backs the address form. It loads addresses into a LogisticsAddressModel, validates and saves the
 * current address, and deletes it after a reference check. It also keeps the last selected address
 * number in the registry value exposed by AddressService. Saving passes through AddressIsOkToSave,
 * which requires a current address whose caption is non-empty and unique. A failed check shows a
 * message box and resets the caption. After a successful delete or a rejected save, RefreshData
 * rebuilds the bound Addresses list.
 */
using System;
using System.Collections.Generic;
using GalviDex.Business.Interfaces;
using GalviDex.Base;
using GalviDex.Base.UI.Messages;
using GalviDex.Platform.Business.BusinessService;
using GalviDex.Models;
using GalviDex.Platform.WTEntities;
using GalviDex.Models.DataModels;
using GalviDex.Base.UI.Results;

namespace GalviDex.Platform.Business.BusinessFacade
{

    /// <summary>
    /// This class provides access to the business layer for the form WTLogistics.GUI.winFrmAddress.xaml.
    /// </summary>
    public class AddressFacade : BaseBusinessFacade, IAddressService
    {

        private AddressService _addressService;
        private EntityService _entityService;

        #region Constructors

        public AddressFacade(AddressService dataService, EntityService entityService)
        {
            _addressService = dataService;
            _entityService = entityService;
        }

        #endregion

        #region IDataAccessService<Address> Members

        public List<AddressDataModel> GetAddresses()
        {
            return _addressService.GetAddresses();
        }

        public bool CheckCaption(LogisticsAddressModel model)
        {
            bool result = true;
            // With no current address there is nothing to check and the result stays true;
            // AddressIsOkToSave rejects that case before it gets here.
            if (model.CurrentAddress != null)
            {
                // The empty check runs first, so an empty caption shows only the not-found
                // message; the uniqueness check passes the address's own Nr along with the
                // caption.
                if (String.IsNullOrEmpty(model.CurrentAddress.Caption))
                {
                    EntityMessages.CaptionNotFound.ShowDefaultMessageBox();
                    result = false;
                }
                else if (!_addressService.IsCaptionUnique(model.CurrentAddress.Caption, model.CurrentAddress.Nr))
                {
                    AddressMessages.AddressCaptionIsInUse.ShowDefaultMessageBox();
                    result = false;
                }

                if (!result)
                {
                    model.CurrentAddress.ResetCaption();
                }
            }
            return result;
        }

        public long CreateNewAddress(LogisticsAddressModel addressModel)
        {
            return _addressService.NewAddress();
        }

        #endregion

        #region IAddressService Members

        public LogisticsAddressModel GetModel()
        {
            var model = new LogisticsAddressModel(_addressService.GetAddresses());

            LoadLastAddressFromRegistry(model);
            return model;
        }

        public bool IsAddressSelected (LogisticsAddressModel model)
        {
            return model.CurrentAddress != null;
        }

        public Result IsAddressRemovable (LogisticsAddressModel addressModel)
        {
            // The result reports whether any ActionDataModel record refers to this address through
            // its AddressNr column.
            var result = _entityService.CheckIfEntityHasNoReferences<ActionDataModel>("AddressNr", addressModel.CurrentAddress.Nr,
                "MID");
            return result;
        }

        /// <summary>
        /// Explicit interface implementation, so it is reachable only through an IAddressService
        /// reference; the list is reloaded only when the delete returns a count above zero.
        /// </summary>
        void IAddressService.DeleteCurrentAddress(LogisticsAddressModel addressModel)
        {
            if (_addressService.DeleteAddress(addressModel.CurrentAddress.Nr) > 0)
            {
                RefreshData(addressModel);
            }
        }

        public void RefreshData(LogisticsAddressModel addressModel)
        {
            // Change notifications are paused during the clear and refill, so bound controls get a
            // single ResetBindings at the end instead of one event per item.
            addressModel.Addresses.RaiseListChangedEvents = false;
            addressModel.Addresses.Clear();
            foreach (var address in _addressService.GetAddresses())
            {
                addressModel.Addresses.Add(address);
            }
            
            addressModel.Addresses.RaiseListChangedEvents = true;
            addressModel.Addresses.ResetBindings();
        }


        public bool SaveCurrentAddress(LogisticsAddressModel addressModel)
        {
            if (AddressIsOkToSave(addressModel))
            {
                AddressDataModel address = addressModel.CurrentAddress;

                // SaveAddress returns a count; any value above zero counts as saved, and only then
                // is AcceptCaption called on the address.
                bool saved = _addressService.SaveAddress(
                    address.Nr, 
                    address.Caption,
                    address.Address,
                    address.Tel,
                    address.Fax,
                    address.EMail,
                    address.Text,
                    address.Rem) > 0;
                if (saved) address.AcceptCaption();
                return saved;
            }
            // A rejected address leaves the model with a freshly reloaded list and returns false.
            RefreshData(addressModel);
            return false;
        }

        public bool AddressIsOkToSave(LogisticsAddressModel addressModel)
        {
            return addressModel.CurrentAddress != null && CheckCaption(addressModel);
        }

        public void LoadLastAddressFromRegistry(LogisticsAddressModel addressModel)
        {
            addressModel.CurrentAddressId = _addressService.RegisterAddressNr;
        }

        public void SaveCurrentAddressNrToRegister(LogisticsAddressModel addressModel)
        {
            // Stores null when no address is selected.
            _addressService.RegisterAddressNr = addressModel.CurrentAddress?.Nr;
        }

        public void Print()
        {
            _addressService.Print();
        }
        #endregion
    }
}
