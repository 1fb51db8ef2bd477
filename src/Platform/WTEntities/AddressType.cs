/*
 * Maps one row of the Addresses table, keyed by Nr, to change-tracked string properties whose
 * setters all go through SetField. Beyond the fields, it builds an unused default caption by
 * querying the existing ones, and checks whether another row already has a given caption.
 */
using System;
using System.Data;
using System.Windows.Forms;
using GalviDex.Base;
using static GalviDex.Base.WTDataBoundMetaDescriptor;

namespace GalviDex.Platform.WTEntities
{
    [DBTable("Addresses", KeyName = nameof(Nr))]
    [EntityContext(EntityContext.Address)]
    public class AddressType : WTAutoNrEntity, IAppUserSelectionBound, ISettingBound
    {
        /// <summary>
        /// Sets Nr after the base constructor has taken the data provider, so the instance refers
        /// to the given record number; zero is the default.
        /// </summary>
        public AddressType(WTDataProvider _wtdp = null, int _activeNr = 0) : base(_wtdp) => Nr = _activeNr;

        public AddressType() : base() { }

        #region DB fields - public
        private string _Caption = null;
        [DBFieldString]
        public string Caption { get => _Caption; set => SetField(ref _Caption, value); }

        private string _Address = null;
        [DBFieldString]
        public string Address { get => _Address; set => SetField(ref _Address, value); }

        private string _Tel = null;
        [DBFieldString]
        public string Tel { get => _Tel; set => SetField(ref _Tel, value); }

        private string _Fax = null;
        [DBFieldString]
        public string Fax { get => _Fax; set => SetField(ref _Fax, value); }

        private string _EMail = null;
        [DBFieldString]
        public string EMail { get => _EMail; set => SetField(ref _EMail, value); }

        private string _Text = null;
        /// <summary>
        /// The brackets quote the column name, since Text is also an SQL type keyword.
        /// </summary>
        [DBFieldString(DBFieldName = "[Text]")]
        public string Text { get => _Text; set => SetField(ref _Text, value); }

        private string _Rem = null;
        [DBFieldString]
        public string Rem { get => _Rem; set => SetField(ref _Rem, value); }

        #endregion

        public override string ToString()
        {
            return $"{nameof(AddressType)} instance: Nr={Nr}, Caption='{Caption}', Address='{Address}', Tel={Tel}, Fax={Fax}...";
        }

        public string SelectionName() => nameof(AppUserSelections.SelAddressNr);

        /// <summary>
        /// Builds the next free caption from the message text. If no caption starts with it, the
        /// bare text is returned; otherwise the last two characters of the alphabetically last
        /// match seed a counter. Example: a last match of "Base 07" gives k=7, then "Base 08" is
        /// tried and returned if no row has it.
        /// </summary>
        public string NewDefaultCaption()
        {
            string baseName = DrabeRel.WTLang.GetMsg(187);
            // Doubling single quotes keeps an apostrophe in the text from ending the SQL string
            // literal.
            string sqlBaseName = baseName?.Replace("'", "''");
            DataTable dt = WTDP.FillDataTable($"SELECT Caption FROM Addresses WHERE Caption LIKE '{sqlBaseName}%' ORDER BY Caption");
            if (dt.Rows.Count == 0)                         // first customer
                return baseName;
            string lastInList = dt.Rows[dt.Rows.Count - 1].Field<string>(nameof(Caption));
            // When those characters are not a number, as with the bare base text, k stays 0 and
            // the first candidate ends in "01".
            int.TryParse(lastInList.Length >= 2 ? lastInList.Substring(lastInList.Length - 2) : "", out int k);
            string newCustomer;
            // The loop keeps incrementing until no row has exactly the candidate caption.
            do
            {
                k++;
                newCustomer = $"{baseName} {k:00}";
            }
            while (WTDP.ScalarExists($"SELECT Nr FROM Addresses WHERE Caption = '{newCustomer.Replace("'", "''")}'"));
            return newCustomer;
        }

        /// <summary>
        /// Excludes the record's own Nr, so a record that keeps its saved caption does not count as
        /// a duplicate of itself.
        /// </summary>
        public static bool CaptionExists(WTDataProvider wtdp, AddressType caption)
            => wtdp.ScalarExists($"SELECT Nr FROM Addresses WHERE {nameof(Caption)}='{caption.Caption?.Replace("'", "''")}' AND Not {nameof(Nr)}={caption.Nr}");

        public const int NoSupplierAddressNr = 1;
    }
}
