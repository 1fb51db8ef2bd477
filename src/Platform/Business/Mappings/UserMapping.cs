/*
 * Registers two AutoMapper maps from AppUser, one to UserToRoleItemModel and one to UserItemModel.
 * Each copies the same three members: the name with sign, the name and the user id.
 */
using AutoMapper;
using GalviDex.Models;
using GalviDex.Platform.WTEntities;

namespace GalviDex.Platform.Business.Mappings
{
    public class UserMapping : Profile
    {
        public UserMapping()
        {
            CreateMap<AppUser, UserToRoleItemModel>()
                .ForMember(x => x.NameWithSign, y => y.MapFrom(source => source.NameWithSign))
                .ForMember(x => x.Name, y => y.MapFrom(source => source.Name))
                .ForMember(x => x.AppUserId, y => y.MapFrom(source => source.AppUserId))
                ;

            // Uses the same member rules as the map above, for the other target model.
            CreateMap<AppUser, UserItemModel>()
                .ForMember(x => x.NameWithSign, y => y.MapFrom(source => source.NameWithSign))
                .ForMember(x => x.Name, y => y.MapFrom(source => source.Name))
                .ForMember(x => x.AppUserId, y => y.MapFrom(source => source.AppUserId))
                ;
        }
    }
}
