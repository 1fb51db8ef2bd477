/*
 * Registers an AutoMapper map that turns a data row into an ITimestampedAmount, reading the TS
 * column as DateTime and Amount as int.
 */
using AutoMapper;
using System;
using System.Data;
using GalviDex.Base;
using GalviDex.Base.Data;

namespace GalviDex.Platform.Business.Mappings
{
    public class DXDashboardDataMappings : Profile
    {
        public DXDashboardDataMappings()
        {
            this.CreateMap<DataRow, ITimestampedAmount>()
                .ForMember(o => o.TS, y => y.MapFrom(source => source.FValue<DateTime>("TS")))
                .ForMember(o => o.Amount, y => y.MapFrom(source => source.FValue<int>("Amount")))
                ;
        }
    }
}
