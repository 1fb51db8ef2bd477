/*
 * Registers an AutoMapper map from AppUserRole to RoleItemModel that copies the role and its id
 * member by member.
 */
using AutoMapper;
using GalviDex.Models;
using GalviDex.Platform.WTEntities;

namespace GalviDex.Platform.Business.Mappings
{
    public class RoleMapping : Profile
    {
        public RoleMapping()
        {
            CreateMap<AppUserRole, RoleItemModel>()
                .ForMember(x => x.UserRole, y => y.MapFrom(source => source.UserRole))
                .ForMember(x => x.UserRoleId, y => y.MapFrom(source => source.UserRoleId))
                ;
        }
    }
}
