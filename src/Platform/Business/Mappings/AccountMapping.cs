/*
 * Defines how an Account maps onto an AccountBalancePartItemModel.
 */
using AutoMapper;
using GalviDex.Models;
using GalviDex.Platform.WTEntities;

namespace GalviDex.Platform.Business.Mappings
{
    public class AccountMapping : Profile
    {
        public AccountMapping()
        {
            // AccountCaption comes from Caption and AccountNo from Nr. AccountBalance is skipped
            // and keeps its default value.
            CreateMap<Account, AccountBalancePartItemModel>()
                .ForMember(o => o.AccountBalance, y => { y.Ignore(); })
                .ForMember(o => o.AccountCaption, y => { y.MapFrom(source => source.Caption); })
                .ForMember(o => o.AccountNo, y => { y.MapFrom(source => source.Nr); });
        }
    }
}
