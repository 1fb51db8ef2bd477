/*
 * Maps a row of the Accounts table to an entity with an account type, a caption and a site number,
 * with each stored property written through SetField. The parameterized constructor defaults the
 * site to int.MaxValue, and DBInsert replaces that value with the current site before saving.
 * Static helpers query the default data provider to propose the next free default caption and to
 * read an account's site.
 */
using System;
using System.Data;
using GalviDex.Base;

namespace GalviDex.Platform.WTEntities
{
    [DBTable("", ID_NAME, TableName = "Accounts", KeyName = "Nr")]
    public class Account : WTAutoNrEntity, IAppUserSelectionBound
    {
        private int _accountTypeNr;
        [DBFieldInt]
        public int AccountTypeNr { get { return _accountTypeNr; } set { SetField(ref _accountTypeNr, value, nameof(AccountTypeNr)); } }
        /// <summary>
        /// Typed view of AccountTypeNr with no storage of its own, so setting it goes through
        /// AccountTypeNr's SetField.
        /// </summary>
        public WTAccountTypes AccountType { get { return (WTAccountTypes)AccountTypeNr; } set { AccountTypeNr = (int)value; } }

        private string _caption;
        [DBFieldString]
        public string Caption { get { return _caption; } set { SetField(ref _caption, value, nameof(Caption)); } }

        private int _siteNr;
        [DBFieldInt]
        public int SiteNr { get { return _siteNr; } set { SetField(ref _siteNr, value, nameof(SiteNr)); } }

        /// <summary>
        /// StandardConstructor
        /// </summary>
        public Account() : base()
        { }

        /// <summary>
        /// Constructor
        /// </summary>
        public Account(WTDataProvider wtdp = null, int siteNr = int.MaxValue) : base(wtdp)
        {
            // int.MaxValue means no site was chosen; DBInsert swaps it for Site.CurrentNr.
            SiteNr = siteNr;
        }

        public static string NewDefaultCaption()
        {
            string def = DrabeRel.WTLang.GetMsg(Msg.WT.NewEntry);
            WTDataProvider wtdp = WTDataProvider.GetDefaultInstance();
            // Rows come sorted by caption, so the last row holds the greatest caption in sort
            // order that starts with the localized new-entry text.
            var rows = wtdp.FillDataTable($"SELECT Caption FROM Accounts WHERE Caption LIKE '{ def }%' ORDER BY Caption").Rows;
            if(rows.Count == 0)
                return def;
            string maxCaption = rows[rows.Count - 1].Field<string>("Caption");

            // Example: with def "New" and captions "New" and "New 03", the last row is "New 03",
            // its last two characters parse to 3, and the result is "New 04"; if only "New"
            // exists, the result is "New 01".
            if(maxCaption == def)
                return def + " 01";

            int i;
            if(int.TryParse(maxCaption.Length >= 2 ? maxCaption.Substring(maxCaption.Length - 2) : "", out i))
                return def + " " + (i + 1).ToString("00");

            // When the last two characters are not a number, the suffix is the highest Nr in
            // Accounts plus one.
            return def + " " + (Convert.ToInt32(wtdp.ExecuteScalar("SELECT MAX(Nr) FROM Accounts"))+1).ToString();
        }

        public static int GetSiteNr(int accountNr) =>
			(int)DrabeRel.WTDP.ExecuteScalar("SELECT SiteNr FROM Accounts WHERE Nr=@nr", new[]{"@nr"}, new object[] { accountNr});

		public override int DBInsert()
		{
            if(SiteNr == int.MaxValue)
                SiteNr = Site.CurrentNr;
			return base.DBInsert();
		}


		public override string ToString()
        {
            return string.Format("{0}, SiteNr={1}, AccountTypeNr={2}({3}), Caption='{4}'", base.ToString(), SiteNr, AccountType, AccountTypeNr, Caption);
        }

        public string SelectionName()
        {
            return SELECTION;
        }
        public const string SELECTION = "SelAccountNr";

		public bool IsCaptionUnique(string caption= null) =>
			WTDP.ExecuteScalar($"SELECT TOP 1 1 FROM Accounts WHERE Caption=@caption AND NOT Nr=@nr", new[] { "@caption", "@nr" }, new object[] { caption ?? Caption, Nr}) == null;
    }
}
