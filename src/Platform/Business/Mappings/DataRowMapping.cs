/*
 * Sets up AutoMapper conversions from ADO.NET DataRow results into the platform's view and data
 * models. Each map reads columns with the FValue extension, giving the column name (or, in one
 * case, the column position) and the target type as a generic argument. The column names often
 * differ from the member names, so every map lists its members explicitly. The using aliases and
 * static imports bring nested model types such as InventoryItem, CommissionItem, SiteModel and
 * DataPathModel into scope under short names, and keep the two SelectListItem-style shapes apart.
 * The profile does nothing until an AutoMapper configuration registers it; after that, callers map
 * rows with the configured mapper.
 */
using System;
using System.Data;
using AutoMapper;
using GalviDex.Base;
using GalviDex.DataModels;
using GalviDex.Models;
using GalviDex.Models.DataModels;
using static GalviDex.Models.LocationUtilModel;
using static GalviDex.Models.RoleActionAccountModel;
using static GalviDex.Models.LogisticsAccountModel;
using AccountBalanceInventoryItem = GalviDex.Models.AccountBalanceModel.InventoryItem;
using CommissionSelectItem = GalviDex.Models.CommissionSelectModel.CommissionItem;
using SiteModel = GalviDex.Models.SiteConfigurationModel.SiteModel;
using DataPathModel = GalviDex.Models.DataPathsConfigModel.DataPathModel;
using PartsInAccountInfo = GalviDex.Platform.WTEntities.PartsInAccountInfo;

namespace GalviDex.Platform.Business.Mappings
{
    /// <summary>
    /// An AutoMapper Profile: its maps are registered in the constructor and become part of
    /// whatever MapperConfiguration adds this profile.
    /// </summary>
    public class DataRowMapping : Profile
    {
        /// <summary>
        /// All maps must be declared here, because AutoMapper reads a profile's maps when the
        /// profile is constructed and added to a configuration. The order of the CreateMap calls
        /// below has no bearing on lookups except where the same source and destination pair is
        /// declared more than once.
        /// </summary>
        public DataRowMapping()
        {
            // Builds statement lines from a row. Amount and ItemNo are requested as strings even
            // though they come from value and number columns (VALUE, UNr), so the destination
            // holds text rather than numbers. The FromCaption and ToCaption columns fill From and
            // To. Date is the only typed value here, read from DateStart as DateTime.
            CreateMap<DataRow, AccountStatementItemModel>()
                .ForMember(o => o.ActionsNo, y => y.MapFrom(source => source.FValue<string>("ActionsNr")))
                .ForMember(o => o.Amount, y => y.MapFrom(source => source.FValue<string>("VALUE")))
                .ForMember(o => o.ItemNo, y => y.MapFrom(source => source.FValue<string>("UNr")))
                .ForMember(o => o.Description, y => y.MapFrom(source => source.FValue<string>("Descript")))
                .ForMember(o => o.From, y => y.MapFrom(source => source.FValue<string>("FromCaption")))
                .ForMember(o => o.To, y => y.MapFrom(source => source.FValue<string>("ToCaption")))
                .ForMember(o => o.Subject, y => y.MapFrom(source => source.FValue<string>("Text")))
                .ForMember(o => o.Date, y => y.MapFrom(source => source.FValue<DateTime>("DateStart")))
                ;


            // Builds balance inventory items. TotAccountValue is read as double, while PartID and
            // UNr are read as int, so a query feeding this map must supply those columns in types
            // FValue can return as requested.
            CreateMap<DataRow, AccountBalanceInventoryItem>()
                .ForMember(o => o.PartID, y => y.MapFrom(source => source.FValue<int>("PartID")))
                .ForMember(o => o.TotAccountValue,
                    y => y.MapFrom(source => source.FValue<double>("TotAccountValue")))
                .ForMember(o => o.UNr, y => y.MapFrom(source => source.FValue<int>("UNr")))
                .ForMember(o => o.Descript, y => y.MapFrom(source => source.FValue<string>("Descript")))
                .ForMember(o => o.Design, y => y.MapFrom(source => source.FValue<string>("Design")))
                .ForMember(o => o.KeyWord, y => y.MapFrom(source => source.FValue<string>("KeyWord")))
                ;

            // Builds commission choices. Nr is the numeric key and Caption, Subject, ComText and
            // AddressesCaption are copied as strings. The AddressesCaption column also appears in
            // the transaction map, so queries joining addresses can share that column name.
            CreateMap<DataRow, CommissionSelectItem>()
                .ForMember(o => o.Nr, y => y.MapFrom(source => source.FValue<int>("Nr")))
                .ForMember(o => o.Caption, y => y.MapFrom(source => source.FValue<string>("Caption")))
                .ForMember(o => o.Subject, y => y.MapFrom(source => source.FValue<string>("Subject")))
                .ForMember(o => o.ComText, y => y.MapFrom(source => source.FValue<string>("ComText")))
                .ForMember(o => o.AddressesCaption,
                    y => y.MapFrom(source => source.FValue<string>("AddressesCaption"))
                );

            // Builds a select list entry by column name: Id from Nr and Text from Caption. Any row
            // with Nr and Caption columns, for example one from the account type or movement
            // queries below, can be mapped this way.
            CreateMap<DataRow, SelectListItem>()
                .ForMember(o => o.Id, y => y.MapFrom(source => source.FValue<int>("Nr")))
                .ForMember(o => o.Text, y => y.MapFrom(source => source.FValue<string>("Caption"))
                );

            // Builds a site entry for site configuration. It uses the Name column for Text, not
            // Caption as the plain select list map does.
            CreateMap<DataRow, SiteModel>()
                .ForMember(o => o.Id, y => y.MapFrom(source => source.FValue<int>("Nr")))
                .ForMember(o => o.Text, y => y.MapFrom(source => source.FValue<string>("Name")))
                ;

            // Builds an address record. Apart from the int key Nr, every member (Caption, Address,
            // Tel, Fax, EMail, Text, Rem) is read as a string from a column of the same name.
            CreateMap<DataRow, AddressDataModel>()
                .ForMember(o => o.Nr, y => y.MapFrom(source => source.FValue<int>("Nr")))
                .ForMember(o => o.Caption, y => y.MapFrom(source => source.FValue<string>("Caption")))
                .ForMember(o => o.Address, y => y.MapFrom(source => source.FValue<string>("Address")))
                .ForMember(o => o.Tel, y => y.MapFrom(source => source.FValue<string>("Tel")))
                .ForMember(o => o.Fax, y => y.MapFrom(source => source.FValue<string>("Fax")))
                .ForMember(o => o.EMail, y => y.MapFrom(source => source.FValue<string>("EMail")))
                .ForMember(o => o.Text, y => y.MapFrom(source => source.FValue<string>("Text")))
                .ForMember(o => o.Rem, y => y.MapFrom(source => source.FValue<string>("Rem")))
                ;

            // Builds a movement definition. The three Selected ids come from the ActionTypeNr,
            // AccountNrFrom and AccountNrTo columns, the same columns the role action account map
            // reads. One row shape can therefore feed both maps.
            CreateMap<DataRow, Movement>()
                .ForMember(o => o.Id, y => y.MapFrom(source => source.FValue<int>("Nr")))
                .ForMember(o => o.Caption, y => y.MapFrom(source => source.FValue<string>("Caption")))
                .ForMember(o => o.SelectedActionTypeId,
                    y => y.MapFrom(source => source.FValue<int>("ActionTypeNr")))
                .ForMember(o => o.SelectedMovementFromId,
                    y => y.MapFrom(source => source.FValue<int>("AccountNrFrom")))
                .ForMember(o => o.SelectedMovementToId,
                    y => y.MapFrom(source => source.FValue<int>("AccountNrTo")))
                ;

            // Builds an account. AccountTyp is filled from the AccountTypeNr column as an int, so
            // it holds the type's number, which matches the Nr of an AccountTyp row mapped below.
            // SiteNr links the account to a site row with the same Nr.
            CreateMap<DataRow, Account>()
                .ForMember(o => o.Nr, y => y.MapFrom(source => source.FValue<int>("Nr")))
                .ForMember(o => o.AccountTyp, y => y.MapFrom(source => source.FValue<int>("AccountTypeNr")))
                .ForMember(o => o.Caption, y => y.MapFrom(source => source.FValue<string>("Caption")))
                .ForMember(o => o.SiteNr, y => y.MapFrom(source => source.FValue<int>("SiteNr")))
                ;

            // Builds an account type from its number and caption only.
            CreateMap<DataRow, AccountTyp>()
                .ForMember(o => o.Nr, y => y.MapFrom(source => source.FValue<int>("Nr")))
                .ForMember(o => o.Caption, y => y.MapFrom(source => source.FValue<string>("Caption")))
                ;

            // Builds an inserted action part. ActionID is taken from the row's Nr column. Quantity
            // (from Value) and UNr are requested as int?, so the destination receives a nullable
            // value rather than a plain int for these two members.
            CreateMap<DataRow, InsertedActionPart>()
                .ForMember(o => o.ActionID, y => y.MapFrom(source => source.FValue<int>("Nr")))
                .ForMember(o => o.Quantity, y => y.MapFrom(source => source.FValue<int?>("Value")))
                .ForMember(o => o.UNr, y => y.MapFrom(source => source.FValue<int?>("UNr")))
                .ForMember(o => o.Description, y => y.MapFrom(source => source.FValue<string>("Descript")))
                .ForMember(o => o.Design, y => y.MapFrom(source => source.FValue<string>("Design")))
                .ForMember(o => o.Type, y => y.MapFrom(source => source.FValue<string>("Sort")))
                .ForMember(o => o.Adaptation, y => y.MapFrom(source => source.FValue<string>("Sort")))
                .ForMember(o => o.Keyword, y => y.MapFrom(source => source.FValue<string>("KeyWord")))
                .ForMember(o => o.Text, y => y.MapFrom(source => source.FValue<string>("Text")))
                ;

            // Builds a role action account entry. It links a user role (UserRoleId) to an action
            // type and a from/to account pair, all read as int, and adds a Caption.
            CreateMap<DataRow, RoleActionAccountDataModel>()
                .ForMember(o => o.ID, y => y.MapFrom(source => source.FValue<int>("Nr")))
                .ForMember(o => o.ActionTypeId, y => y.MapFrom(source => source.FValue<int>("ActionTypeNr")))
                .ForMember(o => o.UserRoleId, y => y.MapFrom(source => source.FValue<int>("UserRoleId")))
                .ForMember(o => o.AccountIdTo, y => y.MapFrom(source => source.FValue<int>("AccountNrTo")))
                .ForMember(o => o.AccountIdFrom, y => y.MapFrom(source => source.FValue<int>("AccountNrFrom")))
                .ForMember(o => o.Caption, y => y.MapFrom(source => source.FValue<string>("Caption")))
                ;

            // Builds a data path configuration entry. Name comes from DPName and OriginalPath from
            // OrgPath. IsDataPath is read as bool and DataPath and DisplayName as strings.
            CreateMap<DataRow, DataPathModel>()
                .ForMember(o => o.ID, y => y.MapFrom(source => source.FValue<int>("Nr")))
                .ForMember(o => o.Name, y => y.MapFrom(source => source.FValue<string>("DPName")))
                .ForMember(o => o.IsDataPath, y => y.MapFrom(source => source.FValue<bool>("IsDataPath")))
                .ForMember(o => o.DisplayName, y => y.MapFrom(source => source.FValue<string>("DisplayName")))
                .ForMember(o => o.DataPath, y => y.MapFrom(source => source.FValue<string>("DataPath")))
                .ForMember(o => o.OriginalPath, y => y.MapFrom(source => source.FValue<string>("OrgPath")))
                ;

            // Builds a location/tool row from short column aliases: LocationID from LId, SectionID
            // from SId, PlaceID from PlaceId, ToolDuploID from DId, and the three names from
            // LName, SName and PName. DuploToolID and DuploID come from DTNr and DDNr, and
            // JobCount is read as int. Every id here is requested as non-nullable int.
            CreateMap<DataRow, LocationToolDuploModel>()
                .ForMember(o => o.LocationID, y => y.MapFrom(source => source.FValue<int>("LId")))
                .ForMember(o => o.SectionID, y => y.MapFrom(source => source.FValue<int>("SId")))
                .ForMember(o => o.PlaceID, y => y.MapFrom(source => source.FValue<int>("PlaceId")))
                .ForMember(o => o.ToolDuploID, y => y.MapFrom(source => source.FValue<int>("DId")))
                .ForMember(o => o.LocationName, y => y.MapFrom(source => source.FValue<string>("LName")))
                .ForMember(o => o.SectionName, y => y.MapFrom(source => source.FValue<string>("SName")))
                .ForMember(o => o.D1, y => y.MapFrom(source => source.FValue<int>("D1")))
                .ForMember(o => o.D2, y => y.MapFrom(source => source.FValue<int>("D2")))
                .ForMember(o => o.D3, y => y.MapFrom(source => source.FValue<int>("D3")))
                .ForMember(o => o.PlaceName, y => y.MapFrom(source => source.FValue<string>("PName")))
                .ForMember(o => o.DuploToolID, y => y.MapFrom(source => source.FValue<int>("DTNr")))
                .ForMember(o => o.DuploID, y => y.MapFrom(source => source.FValue<int>("DDNr")))
                .ForMember(o => o.DuploT, y => y.MapFrom(source => source.FValue<int>("DT")))
                .ForMember(o => o.JobCount, y => y.MapFrom(source => source.FValue<int>("JobCount")))
                ;

            // Only ID is configured, taken from SId, the same column the location/tool map uses
            // for SectionID.
            CreateMap<DataRow, LocationDataModel>()
                .ForMember(o => o.ID, y => y.MapFrom(source => source.FValue<int>("SId")))
                ;

            // Builds a select list entry by column position rather than by name: Id from the first
            // column and Text from the second. This depends only on the column order of the query,
            // not on its column names.
            CreateMap<DataRow, SelectListItem>()
                .ForMember(o => o.Id,
                    y => y.MapFrom(source => source.FValue<int>(0)))
                .ForMember(o => o.Text,
                    y => y.MapFrom(source => source.FValue<string>(1)))
                ;

            // Builds a full transaction line from a joined action, part and address row.
            // AddressID, CommissionID, Price (decimal?) and PriceLine (float?) are requested as
            // nullable types, while Value, Debit and State are read as int and both dates as
            // DateTime. IsModified is ignored, so no column is read for it and it keeps whatever
            // value the destination object has when created. This also keeps AutoMapper's
            // configuration check from reporting it as unmapped.
            CreateMap<DataRow, TransactionItemModel>()
                .ForMember(o => o.ActionID, y => y.MapFrom(source => source.FValue<int>("Nr")))
                .ForMember(o => o.TID, y => y.MapFrom(source => source.FValue<int>("TID")))
                .ForMember(o => o.ActionTypeID,
                    y => y.MapFrom(source => source.FValue<int>("ActionTypeNr")))
                .ForMember(o => o.AccountIdTo,
                    y => y.MapFrom(source => source.FValue<int>("AccountNrTo")))
                .ForMember(o => o.AccountIdFrom,
                    y => y.MapFrom(source => source.FValue<int>("AccountNrFrom")))
                .ForMember(o => o.PartID, y => y.MapFrom(source => source.FValue<int>("PartId")))
                .ForMember(o => o.Value, y => y.MapFrom(source => source.FValue<int>("Value")))
                .ForMember(o => o.Debit, y => y.MapFrom(source => source.FValue<int>("Debit")))
                .ForMember(o => o.DateStart, y => y.MapFrom(source => source.FValue<DateTime>("DateStart")))
                .ForMember(o => o.DateEnd, y => y.MapFrom(source => source.FValue<DateTime>("DateEnd")))
                .ForMember(o => o.UserName, y => y.MapFrom(source => source.FValue<string>("UserName")))
                .ForMember(o => o.ActionState, y => y.MapFrom(source => source.FValue<int>("State")))
                .ForMember(o => o.Text, y => y.MapFrom(source => source.FValue<string>("Text")))
                .ForMember(o => o.AddressID, y => y.MapFrom(source => source.FValue<int?>("AddressNr")))
                .ForMember(o => o.CommissionID, y => y.MapFrom(source => source.FValue<int?>("CommissionNr")))
                .ForMember(o => o.MID, y => y.MapFrom(source => source.FValue<string>("MID")))
                .ForMember(o => o.Price, y => y.MapFrom(source => source.FValue<decimal?>("Price")))
                .ForMember(o => o.PartID, y => y.MapFrom(source => source.FValue<int>("ID")))
                .ForMember(o => o.UNr, y => y.MapFrom(source => source.FValue<int>("UNr")))
                .ForMember(o => o.Descript, y => y.MapFrom(source => source.FValue<string>("Descript")))
                .ForMember(o => o.Design, y => y.MapFrom(source => source.FValue<string>("Design")))
                .ForMember(o => o.UID, y => y.MapFrom(source => source.FValue<string>("UID")))
                .ForMember(o => o.Sort, y => y.MapFrom(source => source.FValue<string>("Sort")))
                .ForMember(o => o.KeyWord, y => y.MapFrom(source => source.FValue<string>("KeyWord")))
                .ForMember(o => o.AddressesCaption,
                    y => y.MapFrom(source => source.FValue<string>("AddressesCaption")))
                .ForMember(o => o.Caption, y => y.MapFrom(source => source.FValue<string>("Caption")))
                .ForMember(o => o.PriceLine, y => y.MapFrom(source => source.FValue<float?>("PriceLine")))
                .ForMember(o => o.IsModified, y => y.Ignore());

            // Builds per-account part holdings for the PartsInAccountInfo type from the WTEntities
            // namespace. HasCommission is read as bool and Amount as int, together with the
            // account's name, the name of its source account, its type name, and the AccountNr,
            // SiteNr and AccountTypeNr ids.
            CreateMap<DataRow, PartsInAccountInfo>()
                .ForMember(o => o.HasCommission,
                    y => y.MapFrom(source => source.FValue<bool>("HasCommission")))
                .ForMember(o => o.Amount,
                    y => y.MapFrom(source => source.FValue<int>("Amount")))
                .ForMember(o => o.AccountName,
                    m => m.MapFrom(s => s.FValue<string>("AccountName")))
                .ForMember(o => o.FromAccountName,
                    m => m.MapFrom(s => s.FValue<string>("FromAccountName")))
                .ForMember(o => o.AccountTypeName,
                    m => m.MapFrom(s => s.FValue<string>("AccountTypeName")))
                .ForMember(o => o.AccountNr,
                    m => m.MapFrom(s => s.FValue<int>("AccountNr")))
                .ForMember(o => o.SiteNr,
                    m => m.MapFrom(s => s.FValue<int>("SiteNr")))
                .ForMember(o => o.AccountTypeNr,
                    m => m.MapFrom(s => s.FValue<int>("AccountTypeNr")))
                ;
        }
    }
}
