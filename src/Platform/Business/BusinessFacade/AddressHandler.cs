/*
 * Reloads an ActionModel's address dropdown from AddressService as id/caption items, keeping the
 * selected address number.
 */
using System.Collections.Generic;
using System.Linq;
using GalviDex.Platform.Business.BusinessService;
using GalviDex.Models;
using GalviDex.Models.DataModels;

namespace GalviDex.Platform.Business.BusinessFacade
{
    public class AddressHandler
    {
        private readonly AddressService _addressService;

        public AddressHandler(AddressService addressService)
        {
            _addressService = addressService;
        }
        List<SelectListItem> LoadAddresses()
        {
            // Each address Nr is cast to int for the item Id, and its caption becomes the item
            // text.
            return _addressService.GetAddresses().Select(r => new SelectListItem { Id = (int)r.Nr, Text = r.Caption }).ToList();
        }
        public void ReloadAddresses(ActionModel actionModel)
        {
            // The selection is captured first and written back after the refill so it survives the
            // clear.
            var addressNr = actionModel.AddressNr;
            actionModel.Addresses.RaiseListChangedEvents = false;
            actionModel.Addresses.Clear();
            // Events are switched back on before the adds, so each Add raises its own change
            // notification.
            actionModel.Addresses.RaiseListChangedEvents = true;
            actionModel.Addresses.ResetBindings();
            foreach (var address in LoadAddresses())
            {
                actionModel.Addresses.Add(address);
            }
            actionModel.AddressNr = addressNr;
        }
    }
}
