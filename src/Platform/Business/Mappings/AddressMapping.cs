/*
 * AutoMapper profile that converts addresses between the AddressType entity and AddressDataModel
 * in both directions, copying the same eight members each way so a round trip keeps those values.
 */
using AutoMapper;
using GalviDex.Models.DataModels;
using GalviDex.Platform.WTEntities;

namespace GalviDex.Platform.Business.Mappings
{
	public class AddressMapping : Profile
	{
		public AddressMapping()
		{
			// Each listed member is read from the source member with the same name, so no value is
			// renamed or converted here.
			CreateMap<AddressType, AddressDataModel>()
			   .ForMember(o => o.Nr, y => y.MapFrom(source => source.Nr))
			   .ForMember(o => o.Caption, y => y.MapFrom(source => source.Caption))
			   .ForMember(o => o.Address, y => y.MapFrom(source => source.Address))
			   .ForMember(o => o.Tel, y => y.MapFrom(source => source.Tel))
			   .ForMember(o => o.Fax, y => y.MapFrom(source => source.Fax))
			   .ForMember(o => o.EMail, y => y.MapFrom(source => source.EMail))
			   .ForMember(o => o.Text, y => y.MapFrom(source => source.Text))
			   .ForMember(o => o.Rem, y => y.MapFrom(source => source.Rem));
			
			// Mirrors the map above member for member, so the reverse copy returns the same eight
			// values.
			CreateMap<AddressDataModel, AddressType>()
			   .ForMember(o => o.Nr, y => y.MapFrom(source => source.Nr))
			   .ForMember(o => o.Caption, y => y.MapFrom(source => source.Caption))
			   .ForMember(o => o.Address, y => y.MapFrom(source => source.Address))
			   .ForMember(o => o.Tel, y => y.MapFrom(source => source.Tel))
			   .ForMember(o => o.Fax, y => y.MapFrom(source => source.Fax))
			   .ForMember(o => o.EMail, y => y.MapFrom(source => source.EMail))
			   .ForMember(o => o.Text, y => y.MapFrom(source => source.Text))
			   .ForMember(o => o.Rem, y => y.MapFrom(source => source.Rem));
		}
	}
}
