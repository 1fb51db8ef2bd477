/*
 * Defines how AutoMapper converts a stored action part into two view models, and how one of those
 * models is converted back. The edit model is mapped both ways with mirrored renames, so a part
 * can be loaded, edited and written back with the same field pairs. Members not named here fall
 * back to AutoMapper's rule of matching members with the same name.
 */
using AutoMapper;
using GalviDex.Models;
using GalviDex.Platform.WTEntities;

namespace GalviDex.Platform.Business.Mappings
{
    public class ActionPartMapping : Profile
    {
        /// <summary>
        /// The maps are registered in the constructor, so they exist once this profile is added to
        /// a mapper configuration.
        /// </summary>
        public ActionPartMapping()
        {
            // Ignored members stay at whatever the new model sets itself and are not counted as
            // unmapped when the configuration is validated; the account-balance view fills them
            // some other way.
            CreateMap<ActionPart, AccountBalancePartModel>()
                .ForMember(o => o.FilterText, y => { y.Ignore(); })
                .ForMember(o => o.TableItems, y => { y.Ignore(); })
                .ForMember(o => o.UClass, y => { y.MapFrom(source => source.UClass); })
                .ForMember(o => o.UNr, y => { y.MapFrom(source => source.UNr); })
                .ForMember(o => o.ExMessages, y => { y.Ignore(); });
            // Renamed pairs include OrderQuant to OrderQuantity, Descript to Caption, Sort to Type
            // and SiteNr to SiteID. ID is not listed, so it is copied only by same-name matching.
            CreateMap<ActionPart, CurrentActionModel>()
                .ForMember(o => o.DisplayedID, y => { y.MapFrom(source => source.DisplayedID); })
                .ForMember(o => o.UNr, y => { y.MapFrom(source => source.UNr); })
                .ForMember(o => o.UID, y => { y.MapFrom(source => source.UID); })
                .ForMember(o => o.Stock, y => { y.MapFrom(source => source.Stock); })
                .ForMember(o => o.OrderMin, y => { y.MapFrom(source => source.OrderMin); })
                .ForMember(o => o.OrderMax, y => { y.MapFrom(source => source.OrderMax); })
                .ForMember(o => o.OrderQuantity, y => { y.MapFrom(source => source.OrderQuant); })
                .ForMember(o => o.Caption, y => { y.MapFrom(source => source.Descript); })
                .ForMember(o => o.Design, y => { y.MapFrom(source => source.Design); })
                .ForMember(o => o.Type, y => { y.MapFrom(source => source.Sort); })
                .ForMember(o => o.Keyword, y => { y.MapFrom(source => source.KeyWord); })
                .ForMember(o => o.Adaptation, y => { y.MapFrom(source => source.Adapt); })
                .ForMember(o => o.Place, y => { y.MapFrom(source => source.Place); })
                .ForMember(o => o.MID, y => { y.MapFrom(source => source.MID); })
                .ForMember(o => o.SitePartPrice, y => { y.MapFrom(source => source.Price); })
                .ForMember(o => o.PartPrice, y => { y.MapFrom(source => source.OPrice); })
                .ForMember(o => o.PartID, y => { y.MapFrom(source => source.PartID); })
                .ForMember(o => o.SiteID, y => { y.MapFrom(source => source.SiteNr); })
            ;
            // This reverse map mirrors the one above pair for pair, so a round trip keeps every
            // listed value. Any rename added to one map must be added to the other.
            CreateMap<CurrentActionModel, ActionPart>()
                .ForMember(o => o.ID, y => { y.MapFrom(source => source.ID); })
                .ForMember(o => o.DisplayedID, y => { y.MapFrom(source => source.DisplayedID); })
                .ForMember(o => o.UNr, y => { y.MapFrom(source => source.UNr); })
                .ForMember(o => o.UID, y => { y.MapFrom(source => source.UID); })
                .ForMember(o => o.Stock, y => { y.MapFrom(source => source.Stock); })
                .ForMember(o => o.OrderMin, y => { y.MapFrom(source => source.OrderMin); })
                .ForMember(o => o.OrderMax, y => { y.MapFrom(source => source.OrderMax); })
                .ForMember(o => o.OrderQuant, y => { y.MapFrom(source => source.OrderQuantity); })
                .ForMember(o => o.Descript, y => { y.MapFrom(source => source.Caption); })
                .ForMember(o => o.Design, y => { y.MapFrom(source => source.Design); })
                .ForMember(o => o.Sort, y => { y.MapFrom(source => source.Type); })
                .ForMember(o => o.KeyWord, y => { y.MapFrom(source => source.Keyword); })
                .ForMember(o => o.Adapt, y => { y.MapFrom(source => source.Adaptation); })
                .ForMember(o => o.Place, y => { y.MapFrom(source => source.Place); })
                .ForMember(o => o.MID, y => { y.MapFrom(source => source.MID); })
                .ForMember(o => o.Price, y => { y.MapFrom(source => source.SitePartPrice); })
                .ForMember(o => o.OPrice, y => { y.MapFrom(source => source.PartPrice); })
                .ForMember(o => o.PartID, y => { y.MapFrom(source => source.PartID); })
                .ForMember(o => o.SiteNr, y => { y.MapFrom(source => source.SiteID); })
            ;
        }
    }
}
