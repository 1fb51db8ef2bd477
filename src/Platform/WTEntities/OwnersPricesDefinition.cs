/*
 * OwnersPricesDefinition maps price-definition rows, with Nr, PriceDate, Currency and Description,
 * from the OwnerPrices table. GetSelectCommand loads every row of that table. FillDataFromCatalog
 * sets the key and then hands the rest to ReplaceDataFromCatalog. OwnersPricesDefinitionExt keeps
 * the same four fields but maps them to the Owner table, which also holds PriceDate, Currency and
 * Description. It adds the keyed factory for IUpdatableFromCat.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Linq;
using GalviDex.Base;

namespace GalviDex.Platform.WTEntities 
{
    #region OwnersPricesDefinition
    [DBTable("OwnerPrices", "ID", 
             KeyName="Nr")]
    public class OwnersPricesDefinition : WTDataBound
    {

		#region DBFields
		private int _Nr;
		
		[DBFieldInt]
		public int Nr
        {
			get { return _Nr; }
			set { SetField(ref _Nr, value, nameof(Nr)); }
		}
    
		private DateTime _PriceDate;
		
		[DBFieldDateTime]
		public DateTime PriceDate
        {
			get { return _PriceDate; }
			set { SetField(ref _PriceDate, value, nameof(PriceDate)); }
		}
    
		private string _Currency;
		
		/// <summary>
		/// The brackets quote the name in generated SQL, while ReplaceDataFromCatalog reads the
		/// plain "Currency" column from the DataRow.
		/// </summary>
		[DBFieldString(DBFieldName = "[Currency]")] // "Currency"
		public string Currency
        {
			get { return _Currency; }
			set { SetField(ref _Currency, value, nameof(Currency)); }
		}

		private string _Description;
		
		[DBFieldString]
		public string Description
        {
			get { return _Description; }
			set { SetField(ref _Description, value, nameof(Description)); }
		}
		#endregion

        public OwnersPricesDefinition(WTDataProvider _wtdp = null, int _activeNr = 0) 
            : base(_wtdp) 
        {
            Nr = _activeNr;
        }

        protected override DbCommand GetSelectCommand()
        {
            // The command has no WHERE clause or parameters, so it returns every row of the mapped
            // table whatever this instance's Nr is.
            return WTDP.GetCommand("SELECT * FROM " + TableName + ";", null, null);
        }

        public virtual void FillDataFromCatalog(DataRow dr)
        {
            // Nr is set here and not in ReplaceDataFromCatalog, so a replace keeps the entity's
            // current key. Neither method catches exceptions, so a missing column reaches the
            // caller, unlike the catches in Owner.
            Nr = WTDataProvider.GetFieldValue<int>(dr, "Nr");
            ReplaceDataFromCatalog(dr);
        }

        /// <summary>
        /// This one is tailored for data from the core Owners catalog
        /// </summary>
        /// <param name="dr"></param>
        public virtual void ReplaceDataFromCatalog(DataRow dr)
        {
            PriceDate = WTDataProvider.GetFieldValue<DateTime>(dr, "PriceDate");
            Currency = WTDataProvider.GetFieldValue<string>(dr, "Currency");
            Description = WTDataProvider.GetFieldValue<string>(dr, "Description");
        }

        public override string ToString()
        {
            return $"{base.ToString()}, PriceDate={PriceDate}, Currency='{Currency}', Description='{Description}'";
        }
    }

    /// <summary>
    /// Reusing the price fields against the Owner table lets catalog updates read and write just
    /// the price subset of Owner rows, keyed by Nr.
    /// </summary>
    [DBTable("Owner", "ID", 
             KeyName="Nr")]
    public class OwnersPricesDefinitionExt : OwnersPricesDefinition, IUpdatableFromCat
    {
        public OwnersPricesDefinitionExt(WTDataProvider _wtdp = null, int _activeNr = 0) 
            : base(_wtdp, _activeNr) 
        {}

        public WTDataBound GetWTDataBoundInstance(WTDataProvider wtdp, int keyvalue)
        {
            // Returns a new instance with only Nr set through the base constructor; no row is
            // loaded.
            return new OwnersPricesDefinitionExt(wtdp, keyvalue);
        }
    }
    #endregion
}
