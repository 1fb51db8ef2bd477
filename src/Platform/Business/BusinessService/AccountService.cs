/*
 * Reads and edits account records. The finders run SQL queries through QueryToList. The editors
 * load a WTEntities.Account by number, change it, and write it back with DBUpdate, DBInsert or
 * DBDelete. A selected account number is kept in LocalSettings.
 */
using System.Collections.Generic;
using System.Data.SqlTypes;
using GalviDex.Base;
using GalviDex.Models.DataModels;

using static GalviDex.Models.LogisticsAccountModel;
using GalviDex.Platform.Logistics;
using GalviDex.Platform.WTEntities;
using Account = GalviDex.Models.LogisticsAccountModel.Account;

namespace GalviDex.Platform.Business.BusinessService
{
    public class AccountService : BaseBusinessService
    {
        private EntityService _entityService = new EntityService();
        private readonly LocalSettings ls = LocalSettings.GetInstance();
        private static string settingName = "AccountService";

        #region Finders

        /// <summary>
        /// Inserts Site.CurrentSiteSQLWhere(false) into the Accounts query template with
        /// string.Format before running it.
        /// </summary>
        public List<Account> GetAccounts()
        {
            var q = string.Format(LogisticsQueries.Accounts, Site.CurrentSiteSQLWhere(false));
            log.Debug("Loading Query " + q);
            return QueryToList<Account>(q);
        }

        public List<AccountTyp> GetAccountTypes()
        {
            log.Debug("Loading Query " + LogisticsQueries.AccountTypes);
            return QueryToList<AccountTyp>(LogisticsQueries.AccountTypes);
        }

        #endregion

        #region Editors
        /// <summary>
        /// Loads record nr first, then overwrites its number, type, caption and site and writes
        /// with DBUpdate. accountTypeNr is cast to WTAccountTypes without a range check.
        /// </summary>
        public void SaveAccount(long nr, int accountTypeNr, string caption, int siteNr)
        {
            var model = new WTEntities.Account(WTDP, int.MaxValue);
            model.FillData(nr);
            model.Nr = nr;
            model.AccountType = (WTAccountTypes)accountTypeNr;
            model.Caption = caption;
            model.SiteNr = siteNr;
            model.DBUpdate();
        }

        public int DeleteAccount(long nr)
        {
            var model = new WTEntities.Account(WTDP, int.MaxValue);
            model.FillData(nr);
            return model.DBDelete();
        }

        /// <summary>
        /// Loads record nr, where the default -1 means no existing record, sets the candidate
        /// caption, and lets the entity decide uniqueness.
        /// </summary>
        public bool IsCaptionUnique(string caption, long nr = -1)
        {
            var model = new WTEntities.Account(WTDP, int.MaxValue);
            model.FillData(nr);
            model.Caption = caption;
            return model.IsCaptionUnique(null);
        }

        /// <summary>
        /// Inserts a record with a default caption, InUse type and the current site, then returns
        /// its number after DBInsert.
        /// </summary>
        public long NewAccount()
        {
            var model = new WTEntities.Account(WTDP, int.MaxValue);
            model.Caption = WTEntities.Account.NewDefaultCaption();
            model.AccountType = WTAccountTypes.InUse;
            model.SiteNr = WTEntities.Site.CurrentNr;
            model.DBInsert();
            return model.Nr;
        }

        /// <summary>
        /// The getter reads an int? setting and widens it to long?.
        /// </summary>
        public long? RegisterAccountNr
        {
            get { return ls.GetSetting<int?>(settingName); }
            set { ls.SetSetting(settingName, value); }
        }
        #endregion
    }
}
