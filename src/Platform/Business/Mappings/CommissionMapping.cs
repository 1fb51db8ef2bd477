/*
 * AutoMapper profile that converts commissions between the Commission entity and
 * CommissionDataModel in both directions. The entity's Nr becomes the model's CommissionID and
 * back, while the other seven members keep their names.
 */
using AutoMapper;
using GalviDex.Models.DataModels;
using GalviDex.Platform.WTEntities;

namespace GalviDex.Platform.Business.Mappings
{
	public class CommissionMapping : Profile
	{
		public CommissionMapping()
		{
			#region Entity To Model
			// Nr is mapped to CommissionID explicitly because the names differ; for example, an
			// entity with Nr 42 yields a model with CommissionID 42.
			CreateMap<Commission, CommissionDataModel>()
					.ForMember(o => o.CommissionID, y => y.MapFrom(source => source.Nr))
					.ForMember(o => o.Caption, y => y.MapFrom(source => source.Caption))
					.ForMember(o => o.Subject, y => y.MapFrom(source => source.Subject))
					.ForMember(o => o.AddressNr, y => y.MapFrom(source => source.AddressNr))
					.ForMember(o => o.Text, y => y.MapFrom(source => source.Text))
					.ForMember(o => o.DateStart, y => y.MapFrom(source => source.DateStart))
					.ForMember(o => o.DateEnd, y => y.MapFrom(source => source.DateEnd))
					.ForMember(o => o.StateNr, y => y.MapFrom(source => source.StateNr));
			#endregion

			#region Model To Entity
			// Reverses the key rename by writing CommissionID back into Nr, so an entity mapped to
			// a model and back keeps its original Nr.
			CreateMap<CommissionDataModel, Commission>()
					.ForMember(o => o.Nr, y => y.MapFrom(source => source.CommissionID))
					.ForMember(o => o.Caption, y => y.MapFrom(source => source.Caption))
					.ForMember(o => o.Subject, y => y.MapFrom(source => source.Subject))
					.ForMember(o => o.AddressNr, y => y.MapFrom(source => source.AddressNr))
					.ForMember(o => o.Text, y => y.MapFrom(source => source.Text))
					.ForMember(o => o.DateStart, y => y.MapFrom(source => source.DateStart))
					.ForMember(o => o.DateEnd, y => y.MapFrom(source => source.DateEnd))
					.ForMember(o => o.StateNr, y => y.MapFrom(source => source.StateNr));
			#endregion
		}
	}
}
