using AutoMapper;

using GalviDex.Models.DataModels;
using GalviDex.Platform.WTEntities;

namespace GalviDex.Platform.Business.Mappings
{
    public class EntityMapping : Profile
    {
        public EntityMapping()
        {
            // The model's ID comes from NrAsInt; on the way back ID is ignored so NrAsInt is set
            // from the model ID instead, and JobType is cast between the enum and its int value; a
            // modified model gives a changed entity, which DBUpdate then writes.
            this.CreateMap<JobMaster, JobMasterDataModel>()
                .ForMember(o => o.ID, y => y.MapFrom(source => source.NrAsInt))
                .ForMember(o => o.JobType, y => y.MapFrom(source => (int)source.JobType))
                .ReverseMap()
                .ForMember(o => o.ID, y => y.Ignore())
                .ForMember(o => o.NrAsInt, y => y.MapFrom(source => source.ID))
                .ForMember(o => o.JobType, y => y.MapFrom(source => (JobTypes)source.JobType))
                .ForMember(o => o.Changed, y => y.MapFrom(source => source.IsModified));

            // Nr and ID, and Changed and IsModified, are mapped both ways so a round trip keeps
            // the record number and the modified flag.
            this.CreateMap<SimplestJobStepType, JobStepDataModel>()
                .ForMember(o => o.ID, y=>y.MapFrom(source=>source.Nr))
                .ForMember(o => o.IsModified, y => y.MapFrom(source => source.Changed))
                .ForMember(o => o.JobStep, y => y.MapFrom(source => source.JobStep))
                .ReverseMap()
                .ForMember(o => o.Nr, y => y.MapFrom(source => source.ID))
                .ForMember(o => o.Changed, y => y.MapFrom(source => source.IsModified))
                .ForMember(o => o.JobStep, y => y.MapFrom(source => source.JobStep));
        }
    }
}
