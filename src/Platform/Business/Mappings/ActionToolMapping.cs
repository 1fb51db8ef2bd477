using AutoMapper;
using GalviDex.Models.DataModels;
using GalviDex.Platform.WTEntities;

namespace GalviDex.Platform.Business.Mappings
{
    /// <summary>
    /// AutoMapper profile for the parts of a tool or tool list that are booked together.
    /// </summary>
    public class ActionToolMapping : Profile
    {
        public ActionToolMapping()
        {
            // Nbr, UNr, Descript and ActionToolPart match by name; ActionToolPart uses the map
            // below.
            CreateMap<ActionToolPartItem, ActionToolPartItemDataModel>()
                .ForMember(o => o.Id, y => y.MapFrom(source => source.ID));

            // The model's ID is the part id (TransEnd books PartID = ID); the other fields of the
            // site part and the part match by name.
            CreateMap<ActionToolPart, ActionToolPartDataModel>()
                .ForMember(o => o.ID, y => y.MapFrom(source => source.PartID))
                .ForMember(o => o.SiteId, y => y.MapFrom(source => source.SiteNr))
                .ForMember(o => o.Description, y => y.MapFrom(source => source.Descript));

            // The site part row is keyed by PartID and SiteNr. ID, UNr and UID write through to
            // the part record, and TableName to the table of every ActionPart, so they are not
            // mapped.
            CreateMap<ActionToolPartDataModel, ActionPart>()
                .ForMember(o => o.PartID, y => y.MapFrom(source => source.ID))
                .ForMember(o => o.SiteNr, y => y.MapFrom(source => source.SiteId))
                .ForMember(o => o.ID, y => y.Ignore())
                .ForMember(o => o.UNr, y => y.Ignore())
                .ForMember(o => o.UID, y => y.Ignore())
                .ForMember(o => o.TableName, y => y.Ignore());
        }
    }
}
