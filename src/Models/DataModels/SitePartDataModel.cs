/*
 * Bindable model of one SitePart row: every property writes its backing field through SetField,
 * and the table members are fixed overrides. Setters store any value, so no relation between
 * OrderMin, OrderMax and OrderQuantity, or between Stock and Available, is checked here.
 */
using System.ComponentModel.DataAnnotations.Schema;
using GalviDex.Base.UI.Results;

namespace GalviDex.Models.DataModels
{
    public class SitePartDataModel : BaseDataModel
    {

        #region Table

        /// <summary>
        /// Unlike PartSearchModel, these table members carry no NotMapped or Browsable attributes.
        /// </summary>
        public override string TableName
        {
            get { return "SitePart"; }
        }

        public override Message TableNameMessage => null;

        #endregion // Table

        #region Fields


        private int _siteId;
        private string _siteName;
        /// <summary>
        /// Available is int?, so an unset value stays null, while Stock and the order fields read 0
        /// when unset.
        /// </summary>
        private int? _available;
        private int _orderMin;
        private int _orderMax;
        private int _orderQuantity;
        private int _stock;
        private string _place;
        /// <summary>
        /// Price is a float, so amounts keep only about seven significant digits.
        /// </summary>
        private float _price;
        private int _dSpan;
        private bool _preferred;
        private bool _psUsed;

        /// <summary>
        /// The public name SiteID differs in case from its field _siteId; bindings and any
        /// name-based mapping see SiteID.
        /// </summary>
        public int SiteID
        {
            get => _siteId;
            set => SetField(ref _siteId, value);
        }

        public string SiteName
        {
            get => _siteName;
            set => SetField(ref _siteName, value);
        }

        public int? Available
        {
            get => _available;
            set => SetField(ref _available, value);
        }

        public int OrderMin
        {
            get => _orderMin;
            set => SetField(ref _orderMin, value);
        }

        public int OrderMax
        {
            get => _orderMax;
            set => SetField(ref _orderMax, value);
        }

        public int OrderQuantity
        {
            get => _orderQuantity;
            set => SetField(ref _orderQuantity, value);
        }

        public int Stock
        {
            get => _stock;
            set => SetField(ref _stock, value);
        }

        public string Place
        {
            get => _place;
            set => SetField(ref _place, value);
        }

        public float Price
        {
            get => _price;
            set => SetField(ref _price, value);
        }

        public int DSpan
        {
            get => _dSpan;
            set => SetField(ref _dSpan, value);
        }

        public bool Preferred
        {
            get => _preferred;
            set => SetField(ref _preferred, value);
        }

        public bool PSUsed
        {
            get => _psUsed;
            set => SetField(ref _psUsed, value);
        }

        #endregion // Fields

    }
}
