/*
 * Extends the stock, available and ordered counts of BookingInfoDataModel with plain order
 * figures: minimum, missing, order quantity and suggestion.
 */
namespace GalviDex.Models.DataModels
{
    public class ActionInfoDataModel : BookingInfoDataModel
    {
        public int OrderMin { get; set; }
        public int Missing { get; set; }
        public int OrderQuant { get; set; }
        public int Suggest { get; set; }
    }
}
