/*
 * Combines an action with stock-site and part details for one tool part. It inherits every action
 * field and keeps Available in its own field. It forwards the site properties to a private
 * SitePartDataModel and the part properties to a private PartDataModel, and both are created
 * together with the object.
 */
namespace GalviDex.Models.DataModels
{
    public class ActionToolPartDataModel : ActionDataModel, IStockPart
    {
        /// <summary>
        /// Each instance owns its own pair of inner models, which are never exposed or replaced, so
        /// the forwarded values live only there.
        /// </summary>
        readonly SitePartDataModel _baseSitePart = new SitePartDataModel();
        readonly PartDataModel _basePart = new PartDataModel();
        private int _available;

        public int Available
        {
            get => _available;
            set => SetField(ref _available, value);
        }

        /// <summary>
        /// Forwarded setters call the inner object's setter, so any change handling happens on that
        /// inner object rather than on this action.
        /// </summary>
        public int Stock { get => _baseSitePart.Stock; set => _baseSitePart.Stock = value; }
        public string SiteName { get => _baseSitePart.SiteName; set => _baseSitePart.SiteName = value; }
        public int SiteId { get => _baseSitePart.SiteID; set => _baseSitePart.SiteID = value; }
        public string Place { get => _baseSitePart.Place; set => _baseSitePart.Place = value; }
        public bool PSUsed { get => _baseSitePart.PSUsed; set => _baseSitePart.PSUsed = value; }
        public bool Preferred { get => _baseSitePart.Preferred; set => _baseSitePart.Preferred = value; }
        public int OrderMin { get => _baseSitePart.OrderMin; set => _baseSitePart.OrderMin = value; }
        public int OrderQuant { get => _baseSitePart.OrderQuantity; set => _baseSitePart.OrderQuantity = value; }
        public int OrderMax { get => _baseSitePart.OrderMax; set => _baseSitePart.OrderMax = value; }

        /// <summary>
        /// Only some PartDataModel members are forwarded; MID here is the action's own field, not
        /// the part's.
        /// </summary>
        public string U1 { get => _basePart.U1; set => _basePart.U1 = value; }
        public string U2 { get => _basePart.U2; set => _basePart.U2 = value; }
        public string U3 { get => _basePart.U3; set => _basePart.U3 = value; }
        public string U4 { get => _basePart.U4; set => _basePart.U4 = value; }
        public int? UNr { get => _basePart.UNr; set => _basePart.UNr = value; }
        public string UID { get => _basePart.UID; set => _basePart.UID = value; }
        public float OPrice { get => _basePart.OPrice; set => _basePart.OPrice = value; }
        public string Design { get => _basePart.Design; set => _basePart.Design = value; }
        public string Description { get => _basePart.Description; set => _basePart.Description = value; }
        public string Adapt { get => _basePart.Adaptation; set => _basePart.Adaptation = value; }
    }
}
