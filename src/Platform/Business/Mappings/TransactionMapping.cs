/*
 * Defines two AutoMapper maps between the platform transaction entity and the data-model
 * transaction item, one for each direction. Most members copy straight across, and the maps mainly
 * bridge naming differences: the entity's "Nr" suffixes against the model's "ID" suffixes, Keyword
 * against KeyWord, and Changed against IsModified. The maps are registered in the profile
 * constructor, so they only take effect once this profile is added to an AutoMapper configuration
 * and a mapper is built from it. Any member listed in one map should be listed in the other too,
 * so that a value survives a round trip.
 */
using AutoMapper;
using GalviDex.DataModels;
using GalviDex.Platform.WTEntities;

namespace GalviDex.Platform.Business.Mappings
{
    /// <summary>
    /// Auto-Mapper to map POCO objecs
    /// </summary>
    public class TransactionMapping : Profile
    {
        /// <summary>
        /// The CreateMap calls here only record map definitions on the profile. Their order does
        /// not matter, because each call covers its own source and destination pair.
        /// </summary>
        public TransactionMapping()
        {
            // Entity to model. Nr is narrowed to int by an explicit cast to fill ActionID. The
            // entity's ActionState enum is cast to its underlying int. Destination members not
            // named here fall back to AutoMapper's matching of same-named members.
            this.CreateMap<TransactionItem, TransactionItemModel>()
                .ForMember(o => o.ActionID, y => y.MapFrom(source => (int)source.Nr))
                .ForMember(o => o.TID, y => y.MapFrom(source => source.TID))
                .ForMember(o => o.ActionTypeID, y => y.MapFrom(source => source.ActionTypeNr))
                .ForMember(o => o.AccountIdTo, y => y.MapFrom(source => source.AccountNrTo))
                .ForMember(o => o.AccountIdFrom, y => y.MapFrom(source => source.AccountNrFrom))
                .ForMember(o => o.PartID, y => y.MapFrom(source => source.PartID))
                .ForMember(o => o.Value, y => y.MapFrom(source => source.Value))
                .ForMember(o => o.Debit, y => y.MapFrom(source => source.Debit))
                .ForMember(o => o.DateStart, y => y.MapFrom(source => source.DateStart))
                .ForMember(o => o.DateEnd, y => y.MapFrom(source => source.DateEnd))
                .ForMember(o => o.UserName, y => y.MapFrom(source => source.UserName))
                .ForMember(o => o.ActionState, y => y.MapFrom(source => source.StateNr))
                .ForMember(o => o.Text, y => y.MapFrom(source => source.Text))
                .ForMember(o => o.AddressID, y => y.MapFrom(source => source.AddressNr))
                .ForMember(o => o.CommissionID, y => y.MapFrom(source => source.CommissionNr))
                .ForMember(o => o.MID, y => y.MapFrom(source => source.MID))
                .ForMember(o => o.Price, y => y.MapFrom(source => source.Price))
                .ForMember(o => o.UNr, y => y.MapFrom(source => source.UNr))
                .ForMember(o => o.Descript, y => y.MapFrom(source => source.Descript))
                .ForMember(o => o.Design, y => y.MapFrom(source => source.Design))
                .ForMember(o => o.UID, y => y.MapFrom(source => source.UID))
                .ForMember(o => o.Sort, y => y.MapFrom(source => source.Sort))
                .ForMember(o => o.KeyWord, y => y.MapFrom(source => source.Keyword))
                .ForMember(o => o.AddressesCaption, y => y.MapFrom(source => source.AddressesCaption))
                .ForMember(o => o.Caption, y => y.MapFrom(source => source.Caption))
                .ForMember(o => o.PriceLine, y => y.MapFrom(source => source.PriceLine))
                .ForMember(o => o.IsModified, y => y.MapFrom(source => source.Changed))
                .ForMember(o => o.ActionState, y => y.MapFrom(source => (int) source.ActionState));

            // Model to entity, mirroring the map above. A null model Price is stored as 0.0f, so a
            // model with no price yields an entity price of 0 rather than null. StateNr and the
            // ActionState enum are both filled from the model's single ActionState number, so the
            // two entity fields stay in step. The int-to-enum cast accepts any number, so a value
            // that matches no named WTActionStates member passes through as an unnamed enum value
            // instead of failing.
            this.CreateMap<TransactionItemModel, TransactionItem>()
                .ForMember(o => o.Nr, y => y.MapFrom(source => source.ActionID))
                .ForMember(o => o.TID, y => y.MapFrom(source => source.TID))
                .ForMember(o => o.ActionTypeNr, y => y.MapFrom(source => source.ActionTypeID))
                .ForMember(o => o.AccountNrTo, y => y.MapFrom(source => source.AccountIdTo))
                .ForMember(o => o.AccountNrFrom, y => y.MapFrom(source => source.AccountIdFrom))
                .ForMember(o => o.PartID, y => y.MapFrom(source => source.PartID))
                .ForMember(o => o.Value, y => y.MapFrom(source => source.Value))
                .ForMember(o => o.Debit, y => y.MapFrom(source => source.Debit))
                .ForMember(o => o.DateStart, y => y.MapFrom(source => source.DateStart))
                .ForMember(o => o.DateEnd, y => y.MapFrom(source => source.DateEnd))
                .ForMember(o => o.UserName, y => y.MapFrom(source => source.UserName))
                .ForMember(o => o.StateNr, y => y.MapFrom(source => source.ActionState))
                .ForMember(o => o.Text, y => y.MapFrom(source => source.Text))
                .ForMember(o => o.AddressNr, y => y.MapFrom(source => source.AddressID))
                .ForMember(o => o.CommissionNr, y => y.MapFrom(source => source.CommissionID))
                .ForMember(o => o.MID, y => y.MapFrom(source => source.MID))
                .ForMember(o => o.Price, y => y.MapFrom(source => source.Price ?? 0.0f))
                .ForMember(o => o.UNr, y => y.MapFrom(source => source.UNr))
                .ForMember(o => o.Descript, y => y.MapFrom(source => source.Descript))
                .ForMember(o => o.Design, y => y.MapFrom(source => source.Design))
                .ForMember(o => o.UID, y => y.MapFrom(source => source.UID))
                .ForMember(o => o.Sort, y => y.MapFrom(source => source.Sort))
                .ForMember(o => o.Keyword, y => y.MapFrom(source => source.KeyWord))
                .ForMember(o => o.AddressesCaption, y => y.MapFrom(source => source.AddressesCaption))
                .ForMember(o => o.Caption, y => y.MapFrom(source => source.Caption))
                .ForMember(o => o.PriceLine, y => y.MapFrom(source => source.PriceLine))
                .ForMember(o => o.Changed, y => y.MapFrom(source => source.IsModified))
                .ForMember(o => o.ActionState, y => y.MapFrom(source => (WTActionStates) source.ActionState));
        }
    }

}
