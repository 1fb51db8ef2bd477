/*
 * Registers AutoMapper conversions between the platform's action, part and role-account entities
 * and the models built from them. The constructor sets up six maps: a two-way pair between Action
 * and ActionModel, and one-way maps for current-action parts, role action accounts, ActionBase
 * records and available parts. Members named in a ForMember call are renamed, cast, defaulted,
 * computed or skipped. Destination members not named in a map are left to AutoMapper's usual
 * matching by name. The maps only take effect once this profile is added to a mapper
 * configuration.
 */
using AutoMapper;
using GalviDex.Models;
using GalviDex.Models.DataModels;
using GalviDex.Base;
using GalviDex.Platform.WTEntities;

namespace GalviDex.Platform.Business.Mappings
{
    /// <summary>
    /// Holds no state of its own, since AutoMapper keeps the maps this profile registers.
    /// </summary>
    public class ActionMapping : Profile
    {
        /// <summary>
        /// Map order does not matter here, because no map refers to another and each pair of types
        /// is registered once.
        /// </summary>
        public ActionMapping()
        {
            // Entity to model. CaptionColor, CaptionText and Addresses are skipped, so the caller
            // must fill them after mapping. The action type and state enums become plain ints. A
            // missing address number becomes 0, so AddressNr null gives 0 and 5 gives 5.
            CreateMap<Action, ActionModel>()
                .ForMember(o => o.Nr, y => y.MapFrom(source => source.Nr))
                .ForMember(o => o.CaptionColor, y => y.Ignore())
                .ForMember(o => o.CaptionText, y => y.Ignore())
                .ForMember(o => o.WTActionType, y => y.MapFrom(source => (int)source.ActionType))
                .ForMember(o => o.WTActionState, y => y.MapFrom(source => (int)source.ActionState))
                .ForMember(o => o.Addresses, y => y.Ignore())
                .ForMember(o => o.AddressNr, y => y.MapFrom(source => source.AddressNr ?? 0))
                .ForMember(o => o.DateEnd, y => y.MapFrom(source => source.DateEnd))
                .ForMember(o => o.DateStart, y => y.MapFrom(source => source.DateStart))
                .ForMember(o => o.Debit, y => y.MapFrom(source => source.Debit))
                .ForMember(o => o.Price, y => y.MapFrom(source => source.Price))
                .ForMember(o => o.Text, y => y.MapFrom(source => source.Text))
                .ForMember(o => o.MID, y => y.MapFrom(source => source.MID))
                .ForMember(o => o.TID, y => y.MapFrom(source => source.TID))
                .ForMember(o => o.UNr, y => y.MapFrom(source => source.UNr))
                .ForMember(o => o.UserName, y => y.MapFrom(source => source.UserName))
                .ForMember(o => o.Value, y => y.MapFrom(source => source.Value));

            // Model to entity. Ignored members such as DBMeta, TableName and StateNr are never
            // written by the mapper, so a new Action keeps its defaults and an existing one keeps
            // its values. The int-to-enum casts do not check the range, so an undefined number
            // still becomes an enum value. CaptionText flows into Caption here, though the forward
            // map never fills it. An address that was null on the way out arrives back as 0, not
            // null.
            CreateMap<ActionModel, Action>()
                .ForMember(o => o.AccountNrFrom, y => y.Ignore())
                .ForMember(o => o.AccountNrTo, y => y.Ignore())
                .ForMember(o => o.ActionState, y => y.MapFrom(source => (WTActionStates)source.WTActionState))
                .ForMember(o => o.ActionType, y => y.MapFrom(source => (WTActionTypes)source.WTActionType))
                .ForMember(o => o.ActionTypeNr, y => y.Ignore())
                .ForMember(o => o.AddressNr, y => y.MapFrom(source => source.AddressNr))
                .ForMember(o => o.BLOBDescriptionName1, y => y.Ignore())
                .ForMember(o => o.BLOBDescriptionName2, y => y.Ignore())
                .ForMember(o => o.Caption, y => y.MapFrom(source => source.CaptionText))
                .ForMember(o => o.Changed, y => y.Ignore())
                .ForMember(o => o.CommissionNr, y => y.Ignore())
                .ForMember(o => o.DateEnd, y => y.MapFrom(source => source.DateEnd))
                .ForMember(o => o.DateStart, y => y.MapFrom(source => source.DateStart))
                .ForMember(o => o.DBMeta, y => y.Ignore())
                .ForMember(o => o.Debit, y => y.MapFrom(source => source.Debit))
                .ForMember(o => o.EntityName, y => y.Ignore())
                .ForMember(o => o.KeyName, y => y.Ignore())
                .ForMember(o => o.MID, y => y.MapFrom(source => source.MID))
                .ForMember(o => o.Nr, y => y.MapFrom(source => source.Nr))
                .ForMember(o => o.NrAsInt, y => y.Ignore())
                .ForMember(o => o.PartID, y => y.Ignore())
                .ForMember(o => o.Price, y => y.MapFrom(source => source.Price))
                .ForMember(o => o.StateNr, y => y.Ignore())
                .ForMember(o => o.TableName, y => y.Ignore())
                .ForMember(o => o.Text, y => y.MapFrom(source => source.Text))
                .ForMember(o => o.TID, y => y.MapFrom(source => source.TID))
                .ForMember(o => o.UNr, y => y.MapFrom(source => source.UNr))
                .ForMember(o => o.UserName, y => y.MapFrom(source => source.UserName))
                .ForMember(o => o.Value, y => y.MapFrom(source => source.Value))
                .ForMember(o => o.WTDP, y => y.Ignore());

            // Renames several part fields: ID becomes PartID, Description becomes Caption, and
            // OPrice becomes Price. The design, type, adaptation, keyword and U1 to U4 fields copy
            // across unchanged.
            CreateMap<PartDataModel, CurrentActionModel>()
                .ForMember(o => o.PartID, y => y.MapFrom(source => source.ID))
                .ForMember(o => o.UNr, y => y.MapFrom(source => source.UNr))
                .ForMember(o => o.UID, y => y.MapFrom(source => source.UID))
                .ForMember(o => o.MID, y => y.MapFrom(source => source.MID))
                .ForMember(o => o.Caption, y => y.MapFrom(source => source.Description))
                .ForMember(o => o.Design, y => y.MapFrom(source => source.Design))
                .ForMember(o => o.Type, y => y.MapFrom(source => source.Type))
                .ForMember(o => o.Adaptation, y => y.MapFrom(source => source.Adaptation))
                .ForMember(o => o.Keyword, y => y.MapFrom(source => source.Keyword))
                .ForMember(o => o.Price, y => y.MapFrom(source => source.OPrice))
                .ForMember(o => o.U1, y => y.MapFrom(source => source.U1))
                .ForMember(o => o.U2, y => y.MapFrom(source => source.U2))
                .ForMember(o => o.U3, y => y.MapFrom(source => source.U3))
                .ForMember(o => o.U4, y => y.MapFrom(source => source.U4))
                ;

            // NrAsInt supplies the model ID. ActionTypeColor is looked up through
            // ActionType.GetColor from the type number each time an object is mapped. Because of
            // this, the color reflects whatever that lookup returns at mapping time.
            CreateMap<RoleActionAccount, RoleActionAccountDataModel>()
                .ForMember(o => o.ID, y => y.MapFrom(source => source.NrAsInt))
                .ForMember(o => o.ActionTypeId, y => y.MapFrom(source => source.ActionTypeNr))
                .ForMember(o => o.ActionTypeColor, y => y.MapFrom(source => ActionType.GetColor(source.ActionTypeNr)))
                .ForMember(o => o.UserRoleId, y => y.MapFrom(source => source.UserRoleId))
                .ForMember(o => o.AccountIdFrom, y => y.MapFrom(source => source.AccountNrFrom))
                .ForMember(o => o.AccountIdTo, y => y.MapFrom(source => source.AccountNrTo))
                .ForMember(o => o.Caption, y => y.MapFrom(source => source.Caption));

            // Flattens an action record into a data model. Nr becomes ID, the Nr suffixes become
            // ID or Id names, and Value becomes Quantity. ActionState goes from enum to int the
            // same way as in the ActionModel map. The address number maps without the 0 default
            // used for ActionModel.
            CreateMap<ActionBase, ActionDataModel>()
                .ForMember(o => o.ID, y => y.MapFrom(source => source.Nr))
                .ForMember(o => o.TID, y => y.MapFrom(source => source.TID))
                .ForMember(o => o.ActionTypeID, y => y.MapFrom(source => source.ActionTypeNr))
                .ForMember(o => o.AccountIdFrom, y => y.MapFrom(source => source.AccountNrFrom))
                .ForMember(o => o.AccountIdTo, y => y.MapFrom(source => source.AccountNrTo))
                .ForMember(o => o.PartID, y => y.MapFrom(source => source.PartID))
                .ForMember(o => o.Quantity, y => y.MapFrom(source => source.Value))
                .ForMember(o => o.Debit, y => y.MapFrom(source => source.Debit))
                .ForMember(o => o.DateStart, y => y.MapFrom(source => source.DateStart))
                .ForMember(o => o.DateEnd, y => y.MapFrom(source => source.DateEnd))
                .ForMember(o => o.UserName, y => y.MapFrom(source => source.UserName))
                .ForMember(o => o.ActionState, y => y.MapFrom(source => (int)source.ActionState))
                .ForMember(o => o.Text, y => y.MapFrom(source => source.Text))
                .ForMember(o => o.AddressID, y => y.MapFrom(source => source.AddressNr))
                .ForMember(o => o.CommissionID, y => y.MapFrom(source => source.CommissionNr))
                .ForMember(o => o.MID, y => y.MapFrom(source => source.MID))
                .ForMember(o => o.Price, y => y.MapFrom(source => source.Price));

            // Only the name of the amount field changes: Amount becomes Quantity, while UNr and
            // Caption copy across unchanged.
            CreateMap<AvailablePart, AvailablePartModel>()
                .ForMember(o => o.UNr, y => y.MapFrom(source => source.UNr))
                .ForMember(o => o.Caption, y => y.MapFrom(source => source.Caption))
                .ForMember(o => o.Quantity, y => y.MapFrom(source => source.Amount));
        }
    }
}
