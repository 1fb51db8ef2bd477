using GalviDex.Base.UI.Results;
using GalviDex.Models;

namespace GalviDex.Business.Interfaces
{
    /// <summary>
    /// Supplier addresses: select, check, save and delete the current address.
    /// </summary>
    public interface IAddressService
    {
        LogisticsAddressModel GetModel();
        bool IsAddressSelected(LogisticsAddressModel model);
        long CreateNewAddress(LogisticsAddressModel addressModel);
        /// <summary>
        /// Fails when an action still references the address.
        /// </summary>
        Result IsAddressRemovable(LogisticsAddressModel addressModel);
        void DeleteCurrentAddress(LogisticsAddressModel addressModel);
        void RefreshData(LogisticsAddressModel addressModel);
        bool SaveCurrentAddress(LogisticsAddressModel addressModel);
        bool AddressIsOkToSave(LogisticsAddressModel addressModel);
        void LoadLastAddressFromRegistry(LogisticsAddressModel addressModel);
        void SaveCurrentAddressNrToRegister(LogisticsAddressModel addressModel);
        void Print();
    }
}
