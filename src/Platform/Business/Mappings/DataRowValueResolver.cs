/*
 * Supplies AutoMapper destination members from a DataRow source by returning the row's FValue
 * result, converted to the destination member's type.
 */
using System.Data;
using AutoMapper;
using GalviDex.Base;

namespace GalviDex.Platform.Business.Mappings
{
    public class DataRowValueResolver<TDestination, TDestinationMember> : IValueResolver<DataRow, TDestination, TDestinationMember>
    {
        public TDestinationMember Resolve(DataRow source, TDestination destination, TDestinationMember destMember, ResolutionContext context)
        {
            // The destination, the member's current value and the context are ignored, so the
            // result depends only on the row and this empty argument.
            return source.FValue<TDestinationMember>("");
        }
    }

}//Namespace
