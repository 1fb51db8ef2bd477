/*
 * Builds one AutoMapper mapper from a fixed set of mapping profiles and caches it. The mapper is
 * created lazily on the first read of AutoMapper.
 */
using AutoMapper;
using AutoMapper.Configuration;
using System;
using GalviDex.Platform.Business.Mappings;

namespace GalviDex.Platform.Business
{
    public class AutoMapperHelper
    {
        /// <summary>
        /// Lazy in its default thread-safe mode runs GetMapper at most once, even when the first
        /// reads happen concurrently. Every later read returns that same mapper.
        /// </summary>
        private static readonly Lazy<IMapper> _autoMapperLazy = new Lazy<IMapper>(GetMapper);

        public static IMapper AutoMapper => _autoMapperLazy.Value;

        /// <summary>
        /// A direct call builds a new configuration and a new mapper each time. The result is
        /// separate from the cached AutoMapper instance.
        /// </summary>
        public static IMapper GetMapper()
        {
            var loggerFactoryExpression = new MapperConfigurationExpression();

            loggerFactoryExpression.AddProfile<RoleMapping>();
            loggerFactoryExpression.AddProfile<UserMapping>();
            loggerFactoryExpression.AddProfile<AccountMapping>();
            loggerFactoryExpression.AddProfile<ActionPartMapping>();
            loggerFactoryExpression.AddProfile<DataRowMapping>();
            loggerFactoryExpression.AddProfile<TransactionMapping>();       
            loggerFactoryExpression.AddProfile<ActionMapping>();
            loggerFactoryExpression.AddProfile<EntityMapping>();
            loggerFactoryExpression.AddProfile<AddressMapping>();
            loggerFactoryExpression.AddProfile<CommissionMapping>();
            loggerFactoryExpression.AddProfile<ActionToolMapping>();
            loggerFactoryExpression.AddProfile<DXDashboardDataMappings>();

            // The configuration is built from the expression at this point, so all profiles must
            // be added before this line.
            var loggerFactoryMapperConfiguration = new MapperConfiguration(loggerFactoryExpression);

            var mapper = new Mapper(loggerFactoryMapperConfiguration);

            return mapper;
        }

        public static void ConfigureMappings()
        {
        }
    }
}
