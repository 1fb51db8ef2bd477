/*
 * Owner extends OwnerBase with the remaining columns of the Owner table: O and D address lines,
 * phones, faxes, conditions, price date, currency, expert flag, URL and email. Rows are read in
 * two ways. Both FillDataFromSource and ReplaceDataFromCatalog first call
 * OwnerBase.FillDataFromSource, which sets Nr, OName, Description and ODate, plus GroupsCount when
 * present. Each then reads its own columns inside a try that stops quietly at the first missing
 * column. GetWTDataBoundInstance and SelectionName return a fresh keyed instance and a fixed
 * selection key.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Linq;
using GalviDex.Base;
using GalviDex.Platform.Utility;

namespace GalviDex.Platform.WTEntities 
{
	#region Owner
	[DBTable("Owner", "ID", 
             KeyName="Nr")]
    public class Owner : OwnerBase, IUpdatableFromCat, IAppUserSelectionBound, ISettingBound
    {
        // Owner-unique DBFields
        #region DBFields
        private string _DName;

        [DBFieldString]
        public string DName
        {
            get { return _DName; }
            set { SetField(ref _DName, value, nameof(DName)); }
        }

        private string _OAddr1;

        [DBFieldString]
        public string OAddr1
        {
            get { return _OAddr1; }
            set { SetField(ref _OAddr1, value, nameof(OAddr1)); }
        }

        private string _OAddr2;

        [DBFieldString]
        public string OAddr2
        {
            get { return _OAddr2; }
            set { SetField(ref _OAddr2, value, nameof(OAddr2)); }
        }

        private string _OAddr3;

        [DBFieldString]
        public string OAddr3
        {
            get { return _OAddr3; }
            set { SetField(ref _OAddr3, value, nameof(OAddr3)); }
        }

        private string _OAddr4;

        [DBFieldString]
        public string OAddr4
        {
            get { return _OAddr4; }
            set { SetField(ref _OAddr4, value, nameof(OAddr4)); }
        }

        private string _OTel;

        [DBFieldString]
        public string OTel
        {
            get { return _OTel; }
            set { SetField(ref _OTel, value, nameof(OTel)); }
        }

        private string _OFax;

        [DBFieldString]
        public string OFax
        {
            get { return _OFax; }
            set { SetField(ref _OFax, value, nameof(OFax)); }
        }

        private string _DAddr1;

        [DBFieldString]
        public string DAddr1
        {
            get { return _DAddr1; }
            set { SetField(ref _DAddr1, value, nameof(DAddr1)); }
        }

        private string _DAddr2;

        [DBFieldString]
        public string DAddr2
        {
            get { return _DAddr2; }
            set { SetField(ref _DAddr2, value, nameof(DAddr2)); }
        }

        private string _DAddr3;

        [DBFieldString]
        public string DAddr3
        {
            get { return _DAddr3; }
            set { SetField(ref _DAddr3, value, nameof(DAddr3)); }
        }

        private string _DAddr4;

        [DBFieldString]
        public string DAddr4
        {
            get { return _DAddr4; }
            set { SetField(ref _DAddr4, value, nameof(DAddr4)); }
        }

        private string _DTel;

        [DBFieldString]
        public string DTel
        {
            get { return _DTel; }
            set { SetField(ref _DTel, value, nameof(DTel)); }
        }

        private string _DFax;

        [DBFieldString]
        public string DFax
        {
            get { return _DFax; }
            set { SetField(ref _DFax, value, nameof(DFax)); }
        }

        private string _DCond;

        [DBFieldString]
        public string DCond
        {
            get { return _DCond; }
            set { SetField(ref _DCond, value, nameof(DCond)); }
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
        /// The brackets quote the column name in SQL generated from this attribute. The DataRow
        /// reads below use the plain name "Currency".
        /// </summary>
        [DBFieldString(DBFieldName = "[Currency]")]
        public string Currency
        {
            get { return _Currency; }
            set { SetField(ref _Currency, value, nameof(Currency)); }
        }

        
        
        private bool _Expert;

        [DBFieldBool]
        public bool Expert
        {
            get { return _Expert; }
            set { SetField(ref _Expert, value, nameof(Expert)); }
        }

        private string _URL;

        [DBFieldString]
        public string URL
        {
            get { return _URL; }
            set { SetField(ref _URL, value, nameof(URL)); }
        }

        private string _OEmail;

        [DBFieldString]
        public string OEmail
        {
            get { return _OEmail; }
            set { SetField(ref _OEmail, value, nameof(OEmail)); }
        }
        #endregion

        // Entity Members
        public Owner() {}
		/// <summary>
		/// OwnerBase stores _activeNr as Nr. A call with no arguments binds to Owner(), which
		/// implicitly chains to OwnerBase(), so Nr stays 0 and _ReleaseDescription starts as "".
		/// </summary>
		public Owner(WTDataProvider _wtdp = null, int _activeNr = 0) 
			: base (_wtdp, _activeNr) { }

		public override string ToString()
        {
            // Extends OwnerBase's text. For example, Nr 5 gives "Owner instance: Nr=5, OName='…',
            // Description='…', ODate=…, DName=…...", because GetType().Name yields the runtime
            // type.
            return $"{base.ToString()}, DName={DName}...";
        }

        public string SelectionName()
        {
            // Every instance returns the same key, independent of its data.
            return "SelOwnerNr";
        }

		/// <summary>
		/// The base call sits outside the try, so a failure while reading Nr, OName, Description or
		/// ODate reaches the caller.
		/// </summary>
		public override void FillDataFromSource(DataRow dr)
        {
			base.FillDataFromSource (dr);
            
			// Assignments run in order and the ArgumentException catch ends them. For example, if
			// the row lacks OTel, then DName through OAddr4 are set, while OTel and every later
			// property keep their previous values.
			try {
                DName = WTDataProvider.GetFieldValue<string>(dr, "DName");
				OAddr1 = WTDataProvider.GetFieldValue<string>(dr, "OAddr1");
                OAddr2 = WTDataProvider.GetFieldValue<string>(dr, "OAddr2");
                OAddr3 = WTDataProvider.GetFieldValue<string>(dr, "OAddr3");
                OAddr4 = WTDataProvider.GetFieldValue<string>(dr, "OAddr4");
                OTel = WTDataProvider.GetFieldValue<string>(dr, "OTel");
                OFax = WTDataProvider.GetFieldValue<string>(dr, "OFax");
                DAddr1 = WTDataProvider.GetFieldValue<string>(dr, "DAddr1");
                DAddr2 = WTDataProvider.GetFieldValue<string>(dr, "DAddr2");
                DAddr3 = WTDataProvider.GetFieldValue<string>(dr, "DAddr3");
                DAddr4 = WTDataProvider.GetFieldValue<string>(dr, "DAddr4");
                DTel = WTDataProvider.GetFieldValue<string>(dr, "DTel");
                DFax = WTDataProvider.GetFieldValue<string>(dr, "DFax");
                // PriceDate is a non-nullable DateTime, so it always receives whatever
                // GetFieldValue<DateTime> returns.
                PriceDate = WTDataProvider.GetFieldValue<DateTime>(dr, "PriceDate");
                Currency = WTDataProvider.GetFieldValue<string>(dr, "Currency");
                Expert = WTDataProvider.GetFieldValue<bool>(dr, "Expert");
                URL = WTDataProvider.GetFieldValue<string>(dr, "URL");
                OEmail = WTDataProvider.GetFieldValue<string>(dr, "OEmail");
                // DCond is read last, so any missing column earlier in this list leaves it unread.
                DCond = WTDataProvider.GetFieldValue<string>(dr, "DCond");
			} catch (ArgumentException) {/* nothing to do, a field is missing in the query result fields*/}
        }

        /// <summary>
        /// Runtime-type based factory method that creates a new instance of the class itself.
        /// Used with GenericLists.
        /// </summary>
        /// <param name="wtdp"></param>
        /// <returns></returns>
        public WTDataBound GetWTDataBoundInstance(WTDataProvider wtdp, int keyvalue)
        {
            // Only the key is set here, through the OwnerBase constructor. No row is read until
            // one of the fill methods is called.
            return new Owner(wtdp, keyvalue);
        }

        public void FillDataFromCatalog(DataRow dr)
        {
            // A catalog fill behaves exactly like a normal source fill, including the early stop
            // on a missing column.
            FillDataFromSource(dr);
        }

        /// <summary>
        /// This one is tailored for data from the core Owners catalog
        /// </summary>
        /// <param name="dr"></param>
        public void ReplaceDataFromCatalog(DataRow dr)
        {
			// The base call sets Nr, OName, Description and ODate, and the try block then reads
			// OName, Description and ODate again from the same row. DName, the D-prefixed address,
			// phone and fax fields, DCond and OEmail are never assigned here, so a catalog replace
			// keeps their current values.
			base.FillDataFromSource (dr);
            try {
                OName = WTDataProvider.GetFieldValue<string>(dr, "OName");
                Description = WTDataProvider.GetFieldValue<string>(dr, "Description");
                OAddr1 = WTDataProvider.GetFieldValue<string>(dr, "OAddr1");
                OAddr2 = WTDataProvider.GetFieldValue<string>(dr, "OAddr2");
                OAddr3 = WTDataProvider.GetFieldValue<string>(dr, "OAddr3");
                OAddr4 = WTDataProvider.GetFieldValue<string>(dr, "OAddr4");
                // ODate is a DateTime? in OwnerBase. Assigning a DateTime always produces a value,
                // so this line never sets ODate to null.
                ODate = WTDataProvider.GetFieldValue<DateTime>(dr, "ODate");
                OTel = WTDataProvider.GetFieldValue<string>(dr, "OTel");
                OFax = WTDataProvider.GetFieldValue<string>(dr, "OFax");
                PriceDate = WTDataProvider.GetFieldValue<DateTime>(dr, "PriceDate");
                Currency = WTDataProvider.GetFieldValue<string>(dr, "Currency");
                Expert = WTDataProvider.GetFieldValue<bool>(dr, "Expert");
                URL = WTDataProvider.GetFieldValue<string>(dr, "URL");
            } catch (ArgumentException) {/* nothing to do, a field is missing in the query result fields*/}
        }


    }
    #endregion
}
