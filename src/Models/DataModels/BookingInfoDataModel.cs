/*
 * Carries stock, available and ordered counts as plain auto-properties without change
 * notification. Available may be null, which ToString prints as empty text.
 */
namespace GalviDex.Models.DataModels
{
    public class BookingInfoDataModel : BaseModel
    {
        public int Stock { get; set; }
        public int? Available { get; set; }
        public int Ordered { get; set; }

        public override string ToString()
        {
            return $"{GetType().Name}: Stock={Stock}, Available={Available}, Ordered={Ordered}";
        }

    }
}
