/*
 * Maps SiteParts rows, keyed by the pair SiteNr and PartID, holding a part's per-site order
 * limits, stock, place, price and delivery span. DBInsert treats a failing insert as an existing
 * row and reloads it instead. SitePartAD keeps the same mapping but attaches its own metadata
 * descriptor whose update field list leaves out Stock and Available, so saves through it do not
 * write those columns. Two static members read part IDs from the Actions table.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using GalviDex.Base;
using GalviDex.Compatibility;

namespace GalviDex.Platform.WTEntities
{
    [DBTable("", "ID", TableName = "SiteParts", KeyName = "SiteNr, PartID")]
    [EntityContext(EntityContext.SitePart)]
    public class SitePart : WTDataBoundWithCompoundKey
    {
        #region Fields
        private int _PartID;
        private int _SiteNr;
        private int _OrderMin;
        private int _OrderMax;
        private int _OrderQuant;
        private int _Stock;
        private int _Available;
        private string _Place;
        private float _Price;
        private TimeSpan _DSpan;
        private bool _Preferred;
        private bool _PSUsed;
        #endregion //fields

        #region Constructors
        public SitePart()
            : base()
        {
        }

        /// <summary>
        /// Sets the key pair and PSUsed through their setters; psUsed defaults to true.
        /// </summary>
        public SitePart(WTDataProvider wtdp = null, int siteNr = 0, int partID = 0, bool psUsed = true)
            : base(wtdp)
        {
            SiteNr = siteNr;
            PartID = partID;
            PSUsed = psUsed;
        }
        #endregion //Constructors

        #region Fields
        /// <summary>
        /// Copyable = false is also set on SiteNr, Stock, Available, Place, Preferred and PSUsed,
        /// but not on the order limits, Price or DSpan.
        /// </summary>
        [DBFieldInt(Copyable = false)]
        public int PartID
        {
            get { return _PartID; }
            set { SetField(ref _PartID, value, "PartID"); }
        }
        
        /// <summary>
        /// Creates a Part for PartID on the same data provider; its data is read only when loadData
        /// is true.
        /// </summary>
        public Part GetPart(bool loadData = false)
        {
            var part = new Part(WTDP, PartID);
            if (loadData)
                part.FillData();
            return part;
        }

        [DBFieldInt(Copyable = false)]
        public int SiteNr
        {
            get { return _SiteNr; }
            set { SetField(ref _SiteNr, value, "SiteNr"); }
        }

        /// <summary>
        /// Carries no DB field attribute, unlike the other data properties here.
        /// </summary>
        public string SiteName { get; set; }

        [DBFieldInt]
        public int OrderMin
        {
            get { return _OrderMin; }
            set { SetField(ref _OrderMin, value, "OrderMin"); }
        }

        [DBFieldInt]
        public int OrderMax
        {
            get { return _OrderMax; }
            set { SetField(ref _OrderMax, value, "OrderMax"); }
        }

        [DBFieldInt]
        public int OrderQuant
        {
            get { return _OrderQuant; }
            set { SetField(ref _OrderQuant, value, "OrderQuant"); }
        }
        
        [DBFieldInt(Copyable = false)]
        public int Stock
        {
            get { return _Stock; }
            set { SetField(ref _Stock, value, "Stock"); }
        }
        
        [DBFieldInt(Copyable = false)]
        public int Available
        {
            get { return _Available; }
            set { SetField(ref _Available, value, "Available"); }
        }

        [DBFieldString(DefaultValue = null, Copyable = false)]
        public string Place
        {
            get { return _Place; }
            set { SetField(ref _Place, value, "Place"); }
        }
        [DBFieldFloat]
        public float Price
        {
            get { return _Price; }
            set { SetField(ref _Price, value, "Price"); }
        }

        [DBFieldTimeSpan(DefaultValue = null)]
        public TimeSpan DSpan
        {
            get { return _DSpan; }
            set { SetField(ref _DSpan, value, "DSpan"); }
        }

        /// <summary>
        /// Text view of DSpan in the 'd' format; text that fails to parse leaves DSpan unchanged.
        /// </summary>
        public string DDuration
        {
            get { return DSpan.ToDisplayString("d"); }
            set { if (WTTimeSpanFormatter.TryParse(value, "d", out TimeSpan newDSpan)) this.DSpan = newDSpan; }
        }

        [DBFieldBool(Copyable = false)]
        public bool Preferred
        {
            get { return _Preferred; }
            set { SetField(ref _Preferred, value, "Preferred"); }
        }

        [DBFieldBool(Copyable = false)]
        public bool PSUsed
        {
            get { return _PSUsed; }
            set { SetField(ref _PSUsed, value, "PSUsed"); }
        }
        #endregion //fields

        /// <summary>
        /// A WTDataBoundException is taken to mean the row exists: the object is refilled with
        /// FillData(false) and 0 is returned instead of the base result.
        /// </summary>
        public override int DBInsert()
        {
            try
            {
                return base.DBInsert();
            }
            catch (WTDataBoundException) //already exist
            {
                this.FillData(false);
                return 0;
            }
        }

        public override string ToString()
        {
            return string.Format("{0}: SiteNr={1}, PartId={2}, OrderMin={3}, OrderQuant={4}, Place={5}",
                this.GetType().Name, SiteNr, PartID, OrderMin, OrderQuant, Place)
                + string.Format(", Price={0}, Stock = {1}, Available={2}", 
                this.Price, Stock, Available);
        }

        /// <summary>
        /// Counts the distinct PartID values in Actions.
        /// </summary>
        public static int PartsCount
        {
            get
            {
                // Convert.ToInt32 accepts whichever numeric type the provider returns for COUNT.
                return Convert.ToInt32(WTDataProvider.GetDefaultInstance().ExecuteScalar("SELECT COUNT(*) FROM (SELECT DISTINCT PartID FROM Actions WHERE PartID IS NOT NULL) AS P"));
            }
        }

        public static IEnumerable<int> GetPartIDs
        {
            // Runs the query on each read and yields one ID per PartID group in ascending order.
            get { return WTDataProvider.GetDefaultInstance().FillDataTable("SELECT PartID FROM Actions GROUP BY PartID ORDER BY PartID").AsEnumerable().Select(dr => dr.Field<int>(0)); }
        }
    }

    [DBMetaDescriptor(typeof(SitePartAD.PartADMetaDescriptor))]
    public class SitePartAD : SitePart
    {
        public SitePartAD(WTDataProvider wtdp, int siteNr = 0, int partID = 0, bool psUsed = true)
            : base(wtdp, siteNr, partID, psUsed)
        {
        }

        /// <summary>
        /// Private descriptor attached through DBMetaDescriptor; it only changes which fields
        /// updates write.
        /// </summary>
        private class PartADMetaDescriptor : WTDataBoundWithCompoundKeyMetaDescriptor
        {
            public PartADMetaDescriptor(WTDataProvider wtdp)
                : base(wtdp)
            {
            }

            protected override IEnumerable<string> GetUpdateFields(string[] updateProps = null)
            {
                // Without a property list the default field selection is used, otherwise the given
                // list; either way Stock and Available are dropped, so updating Price and Stock
                // writes only Price.
                if (updateProps == null || updateProps.Length == 0)
                    return GetFields(null, false, true, true, false).Where(f => !f.IsOneOf("Stock", "Available"));
                else
                    return GetFields(updateProps).Where(f => !f.IsOneOf("Stock", "Available"));
            }

        }
    }
}
