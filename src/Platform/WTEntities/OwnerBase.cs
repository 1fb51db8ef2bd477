using System;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Linq;
using GalviDex.Base;
using GalviDex.Platform.Utility;

namespace GalviDex.Platform.WTEntities 
{
    #region OwnerBase : WTDataBoundWithNoAutoKey
    /// <summary>
    /// Holds only the owner columns shared by every owner list; Owner adds the address and price
    /// fields.
    /// </summary>
    [EntityContext(EntityContext.Owner)]
    [DBTable("Owner", "ID", 
             KeyName="Nr")]
    public class OwnerBase : WTDataBoundWithNoAutoKey
    {
        #region OwnerBase-specific members
        /// <summary>
        /// This constant has been introduced to avoid declaring OwnerNr equal to 0 as a literal.
        /// </summary>
        public const int LanriNorUser_OWNERNR = 0;
        /// <summary>
        /// Owner number reserved for GalviDex's own data; IsGalviDex and AllOwners.RemoveGalviDex
        /// test against it.
        /// </summary>
        public const int GalviDex_OWNERNR = 1;

        #endregion

        #region DBFields
        private int _Nr;

        [DBFieldInt(Autonumber = true)]
        public int Nr // sirve también como fieldvalue, por eso no lleva WT...
        {
            get { return _Nr; }
            set
            {
                SetField(ref _Nr, value);
            }
        }

        private string _Description;

        [DBFieldString]
        public string Description
        {
            get { return _Description; }
            set { SetField(ref _Description, value); }
        }

        private string _OName;

        [DBFieldString]
        public string OName
        {
            get { return _OName; }
            set { SetField(ref _OName, value); }
        }

        private DateTime? _ODate;

        [DBFieldDateTime(DefaultValue=null)]
        public DateTime? ODate
        {
            get { return _ODate; }
            set { SetField(ref _ODate, value); }
        }

        /// <summary>
        /// Should be populated only when reading a catalog.
        /// </summary>
        public int GroupsCount { get; set; }

        private string _ReleaseDescription;

        private string _ReleaseDescriptionSymbolOnly
        {
            get => wtLangLazy.Value.GetMsgSafe(140, "Symbol Only");
            // The underlying lazy WT language loader is declared further down in the class
        }
        private string _ReleaseDescriptionRelease
        {
            get => wtLangLazy.Value.GetMsgSafe(141, "Release");
        }
        /// <summary>
        /// This field computes at its first accession which of the 2 possible texts to store in itself,
        /// so it's supposed to be NON - persistent. In fact it has no DBField attribute, so the
        /// PersistChanges() method won't find anything to work with.
        /// </summary>
        public string ReleaseDescription
        {
            get
            {
                // An empty string marks the value as not yet computed. Every constructor seeds it
                // with "" so the first read computes it.
                if (_ReleaseDescription == "")
                { // beware! string comparison, not primitive var comparison
                    // With fewer than 3 groups the text is the symbol-only caption; otherwise it
                    // is the release caption plus ODate, e.g. 5 groups gives "Release" followed by
                    // the date.
                    if (GroupsCount < 3)
                    {
                        _ReleaseDescription = _ReleaseDescriptionSymbolOnly;
                    }
                    else
                    {
                        // The result is cached, so a later change to GroupsCount or ODate does not
                        // refresh it.
                        _ReleaseDescription = $"{_ReleaseDescriptionRelease} {ODate}";
                    }
                }
                return _ReleaseDescription;
            }
        }
        #endregion

        /// <summary>
        /// Lazy so the language lookup runs only when a release caption is first needed.
        /// </summary>
        private readonly Lazy<WTLanguage> wtLangLazy = new Lazy<WTLanguage>(() => WTLanguage.GetInstance("WTT"));

        // Entity Members
        public OwnerBase() : base(null) { _ReleaseDescription = ""; }
		public OwnerBase(WTDataProvider _wtdp, int _activeNr) : base(_wtdp) 
		{
			Nr = _activeNr;
            _ReleaseDescription = "";
        }

        public override void FillDataFromSource(DataRow dr)
        {
            Nr = WTDataProvider.GetFieldValue<int>(dr, "Nr");
            OName = WTDataProvider.GetFieldValue<string>(dr, "OName");
            Description = WTDataProvider.GetFieldValue<string>(dr, "Description");
            // ODate is read as a plain DateTime, so a null database value cannot reach the
            // nullable property through this line.
            ODate = WTDataProvider.GetFieldValue<DateTime>(dr, "ODate");
            // GroupsCount exists only in grouped catalogue queries such as OwnersForCatalogs; for
            // other sources the field stays 0.
            try {
                GroupsCount = WTDataProvider.GetFieldValue<int>(dr, "GroupsCount");
            } catch (ArgumentException) { /* nothing to do, a field is missing in the query result fields*/ }
        }

        public override string ToString()
        {
            return $"{GetType().Name} instance: Nr={Nr}, OName='{OName}', Description='{Description}', ODate={ODate}";
        }

		
		/// <summary>
        /// Static method dedicated to test the instance we're using against the fixed instance that has been
        /// intended for GalviDex. Built as a <see cref="Predicate{T}"/> suitable to use with the GenericList
        /// RemoveAll method.
        /// </summary>
        /// <param name="owner">the owner to test</param>
        /// <returns>whether the instance were using is to save data for GalviDex (could be the hardcoded one,
        /// or a data read from database)</returns>
        public static bool IsGalviDex(OwnerBase owner)
        {
            // Throws on a null owner.
            return owner.Nr == GalviDex_OWNERNR;
        }
	} 
    #endregion
}
