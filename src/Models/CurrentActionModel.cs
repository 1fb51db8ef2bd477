/*
 * Presents one action row as a single bindable object whose values live in three inner records:
 * the action, the part and the site part. Most properties forward straight to those records. The
 * constructor relays the records' PropertyChanged events onto this model, renaming them where
 * names differ, so a view bound here refreshes. Only DisplayedID and OrderSuggestInfo are stored
 * in this class itself. ClearData returns the row to empty values, and Missing is derived from
 * OrderMin and Stock each time it is read.
 */
using System;
using System.Diagnostics;
using GalviDex.Models.DataModels;

namespace GalviDex.Models
{
    /// <summary>
    /// The debugger shows the instance's UniqueID and current Price instead of the type name.
    /// </summary>
    [DebuggerDisplay("CurrentActionModel({UniqueID}): Price={" + nameof(Price) + "}")]
    public class CurrentActionModel : BaseModel, IStockPart
    {
        private string _orderSuggestInfo;
        private string _displayedId;

        /// <summary>
        /// Created with the instance and never replaced, so the handlers attached in the
        /// constructor stay bound for the model's lifetime.
        /// </summary>
        private readonly ActionDataModel _baseAction = new ActionDataModel();
        private readonly PartDataModel _basePart = new PartDataModel();
        private readonly SitePartDataModel _baseSitePart = new SitePartDataModel();

        public CurrentActionModel()
        {
            // Inner records raise events under their own property names. Those this model shows
            // under another name (the part's ID and OPrice, the site part's Price) are passed on
            // under this model's name; the others unchanged.
            _baseAction.PropertyChanged += (_, args) => NotifyPropertyChanged(args.PropertyName);
            _basePart.PropertyChanged += (_, args) =>
            {
                NotifyPropertyChanged(args.PropertyName == nameof(PartDataModel.ID) ? nameof(PartID)
                    : args.PropertyName == nameof(PartDataModel.OPrice) ? nameof(PartPrice) : args.PropertyName);
                // A Description change is announced twice: first as Description by the line above,
                // then as Caption, the name this model shows it under.
                if (args.PropertyName == nameof(PartDataModel.Description))
                {
                    NotifyPropertyChanged(nameof(Caption));
                }
            };
            _baseSitePart.PropertyChanged += (_, args) =>
            {
                NotifyPropertyChanged(args.PropertyName == nameof(SitePartDataModel.Price) ? nameof(SitePartPrice) : args.PropertyName);
                // Missing is computed from OrderMin and Stock.
                if (args.PropertyName == nameof(SitePartDataModel.OrderMin) || args.PropertyName == nameof(SitePartDataModel.Stock))
                {
                    // Missing is Math.Max(OrderMin - Stock, 0). OrderMin 10 with Stock 3 gives 7,
                    // while Stock 12 would give -2, which is clamped to 0.
                    NotifyPropertyChanged(nameof(Missing));
                }
            };
        }

        /// <summary>
        /// Resets the row for a new entry by writing through the forwarding setters, so each
        /// changed value is announced by the inner records' events. Strings become empty rather
        /// than null, numbers become 0, and UNr and Price become null; Text keeps its value.
        /// </summary>
        public void ClearData()
        {
            DisplayedID = string.Empty;
            ID = 0;
            // Quantity resets to 1 rather than 0, unlike the other numeric values.
            Quantity = 1;
            PartID = 0;
            UNr = null;
            UID = string.Empty;
            MID = string.Empty;
            Caption = string.Empty;
            Design = string.Empty;
            Type = string.Empty;
            Keyword = string.Empty;
            Adaptation = string.Empty;
            PartPrice = 0;
            SiteID = 0;
            OrderMin = 0;
            OrderMax = 0;
            OrderQuantity = 0;
            Stock = 0;
            SitePartPrice = 0;
            Place = string.Empty;
            Price = null;
            OrderSuggestInfo = string.Empty;
            U1 = string.Empty;
            U2 = string.Empty;
            U3 = string.Empty;
            U4 = string.Empty;
        }

        /// <summary>
        /// Stored here, not in an inner record, and set to an empty string by ClearData.
        /// </summary>
        public string DisplayedID
        {
            get => _displayedId;
            set => SetField(ref _displayedId, value);
        }

        // ActionDataModel properties
        public int ID
        {
            // Forwarding properties hold no state of their own; their change events come only from
            // the inner record through the constructor's handlers.
            get => _baseAction.ID;
            set => _baseAction.ID = value;
        }

        public int? Quantity
        {
            get => _baseAction.Quantity;
            set => _baseAction.Quantity = value;
        }

        public string Text
        {
            get => _baseAction.Text;
            set => _baseAction.Text = value;
        }

        // PartDataModel properties (and one from IStockPart)
        public int PartID
        {
            // The part record's ID is exposed as PartID so it does not clash with the action's ID,
            // and its events are renamed to match.
            get => _basePart.ID;
            set => _basePart.ID = value;
        }

        public int? UNr
        {
            get => _basePart.UNr;
            set => _basePart.UNr = value;
        }

        public string UID
        {
            get => _basePart.UID;
            set => _basePart.UID = value;
        }

        public string MID
        {
            get => _basePart.MID;
            set => _basePart.MID = value;
        }

        public string Caption
        {
            get => _basePart.Description;
            set => _basePart.Description = value;
        }

        public string Design
        {
            get => _basePart.Design;
            set => _basePart.Design = value;
        }

        public string Type
        {
            get => _basePart.Type;
            set => _basePart.Type = value;
        }

        public string Keyword
        {
            get => _basePart.Keyword;
            set => _basePart.Keyword = value;
        }

        public string Adaptation
        {
            get => _basePart.Adaptation;
            set => _basePart.Adaptation = value;
        }

        public float PartPrice
        {
            get => _basePart.OPrice;
            set => _basePart.OPrice = value;
        }

        // SitePartDataModel properties
        public int SiteID
        {
            get => _baseSitePart.SiteID;
            set => _baseSitePart.SiteID = value;
        }

        public int OrderMin
        {
            get => _baseSitePart.OrderMin;
            set => _baseSitePart.OrderMin = value;
        }

        public int OrderMax
        {
            get => _baseSitePart.OrderMax;
            set => _baseSitePart.OrderMax = value;
        }

        public int OrderQuantity
        {
            get => _baseSitePart.OrderQuantity;
            set => _baseSitePart.OrderQuantity = value;
        }

        public int Stock
        {
            get => _baseSitePart.Stock;
            set => _baseSitePart.Stock = value;
        }

        public float SitePartPrice
        {
            get => _baseSitePart.Price;
            set => _baseSitePart.Price = value;
        }

        public string Place
        {
            get => _baseSitePart.Place;
            set => _baseSitePart.Place = value;

        }

        // Further properties
        public int Missing => Math.Max(OrderMin - Stock, 0);

        /// <summary>
        /// Nullable on the action record; ClearData sets it to null rather than 0.
        /// </summary>
        public float? Price
        {
            get => _baseAction.Price;
            set => _baseAction.Price = value;
        }

        public string OrderSuggestInfo
        {
            get => _orderSuggestInfo;
            set => SetField(ref _orderSuggestInfo, value);
        }

        /// <summary>
        /// U1 to U4 forward to the part record and are cleared to empty strings by ClearData.
        /// </summary>
        public string U1
        {
            get => _basePart.U1;
            set => _basePart.U1 = value;
        }

        public string U2
        {
            get => _basePart.U2;
            set => _basePart.U2 = value;
        }

        public string U3
        {
            get => _basePart.U3;
            set => _basePart.U3 = value;
        }

        public string U4
        {
            get => _basePart.U4;
            set => _basePart.U4 = value;
        }
    }
}
