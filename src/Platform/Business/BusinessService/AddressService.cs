/*
 * Lists, edits, deletes and prints address records. GetAddresses runs one full query. Each editor
 * builds an AddressType entity on WTDP and writes it with DBUpdate, DBInsert or DBDelete. Print
 * reuses GetAddresses, and a selected address number is kept in LocalSettings.
 */
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.Linq;
using GalviDex.Base;
using GalviDex.Base.Data.Connection;
using GalviDex.Models;
using GalviDex.Models.DataModels;
using GalviDex.Platform.Logistics;
using GalviDex.Platform.WTEntities;
using GalviDex.Shared;

namespace GalviDex.Platform.Business.BusinessService
{
    public class AddressService : BaseBusinessService
    {
        private readonly LocalSettings ls = LocalSettings.GetInstance();
        private const string settingName = "AddressService";

        #region Finders

        public List<AddressDataModel> GetAddresses()
        {
            log.Debug("Loading Query " + LogisticsQueries.AddressesFull);
            return QueryToList<AddressDataModel>(LogisticsQueries.AddressesFull);
        }

        #endregion

        #region Editors

        /// <summary>
        /// Loads record nr, overwrites every editable field, and returns DBUpdate's result.
        /// </summary>
        public int SaveAddress(long nr, string caption, string address, string tel, string fax, string email, string text, string rem)
        {
            var model = new AddressType(WTDP);
            model.FillData(nr);
            model.Nr = nr;
            model.Caption = caption;
            model.Address = address;
            model.Tel = tel;
            model.Fax = fax;
            model.EMail = email;
            model.Text = text;
            model.Rem = rem;
            return model.DBUpdate();
        }

        /// <summary>
        /// Builds the entity straight from the number, narrowed to int, without FillData, then
        /// deletes it.
        /// </summary>
        public int DeleteAddress(long nr)
        {
            var model = new AddressType(WTDP, (int)nr);
            return model.DBDelete();
        }

        public long NewAddress()
        {
            var model = new AddressType(WTDP);
            model.Caption = model.NewDefaultCaption();
            model.DBInsert();
            return model.Nr;
        }

        /// <summary>
        /// Uniqueness is the inverse of AddressType.CaptionExists for record nr (default -1)
        /// carrying the candidate caption.
        /// </summary>
        public bool IsCaptionUnique(string caption, long nr = -1)
        {
            var data = new AddressType(WTDP);
            data.FillData(nr);
            data.Caption = caption;
            return !AddressType.CaptionExists(WTDP, data);
        }

        /// <summary>
        /// Kept in LocalSettings under "AddressService", and the getter widens the stored int? to
        /// long?.
        /// </summary>
        public long? RegisterAddressNr
        {
            get { return ls.GetSetting<int?>(settingName); }
            set { ls.SetSetting(settingName, value); }
        }

        /// <summary>
        /// Collects the numbers of all addresses and passes that whole array as the single print
        /// value for the Addresses report.
        /// </summary>
        public void Print()
        {
            WTPrint.GetInstance(WTDP)
                .WithValues(new object[] {
                    GetAddresses().Select(addr => addr.Nr).ToArray()
                })
                .Print(ReportTreeLocations.Addresses);
        }

        #endregion
    }
}
