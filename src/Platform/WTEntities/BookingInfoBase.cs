/*
 * Plain data holders for stock figures. The base class carries stock, an optional available count
 * and an ordered count, and formats them. BookingInfo adds caption, site and a greyed flag, and
 * ActionInfo adds ordering figures. No members hold logic beyond ToString.
 */
using GalviDex.Base;

namespace GalviDex.Platform.WTEntities
{
    public class BookingInfoBase
    {
        public int Stock { get; set; }
        /// <summary>
        /// May be null for actions
        /// </summary>
        public int? Available { get; set; }
        public int Ordered { get; set; }

        public override string ToString()
        {
            // Uses the runtime type name, so derived classes print their own name; a null
            // Available prints as empty.
            return string.Format("{0}: Stock={1}, Available={2}, Ordered={3}", GetType().Name, Stock, Available, Ordered);
        }
    }

    public class BookingInfo : BookingInfoBase
    {
        public string Caption { get; set; }
        public int SiteNr { get; set; }
        public bool IsGreyed { get; set; }
        public override string ToString()
        {
            return string.Format("{0}, Caption='{1}', Site={2}", base.ToString(), Caption, SiteNr);
        }
    }

    public class ActionInfo : BookingInfoBase
    {
        public int OrderMin { get; set; }
        public int Missing { get; set; }
        public int OrderQuant { get; set; }
        public int Suggest { get; set; }
    }
}
