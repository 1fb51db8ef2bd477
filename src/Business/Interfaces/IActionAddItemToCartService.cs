/*
 * Cart insertion contract on an ActionInsertModel: fill it, update it from previous or changed
 * actions, check its validity into a Result, and insert it, getting a nullable int.
 */
using GalviDex.Base.UI.Results;
using GalviDex.Models;

namespace GalviDex.Business.Interfaces
{
    public interface IActionAddItemToCartService
    {
        void FillData(ActionInsertModel model);
        void UpdateModelFromPreviousActions(ActionInsertModel model, bool tryUpdateAddressFromLastUsed);
        void UpdateModelFromChangedAction(ActionInsertModel model, int partId, int? addressNr, string mId, float price);
        Result CheckModelValidity(ActionInsertModel model);
        int? InsertAction(ActionInsertModel model);
    }
}
