/*
 * Serves as the shared base of the business services, providing a static logger, the default data
 * provider and an AutoMapper instance that is built on first use by AutoMapperHelper.GetMapper and
 * then reused by every service. QueryToList runs a query and maps each result row to a model;
 * MapList maps a collection item by item, keeping its order.
 */
using AutoMapper;
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using GalviDex.Base;
using GalviDex.Platform;

namespace GalviDex.Platform.Business.BusinessService
{
    public class BaseBusinessService
    {
        protected static readonly Logger log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Calls GetDefaultInstance on every access; the provider is not stored here.
        /// </summary>
        protected static WTDataProvider WTDP => WTDataProvider.GetDefaultInstance();

        /// <summary>
        /// Lazy&lt;T&gt; with its default thread-safety mode builds the mapper once, even when
        /// several threads ask for it at the same time.
        /// </summary>
        static Lazy<IMapper> _autoMapperLazy = new Lazy<IMapper>(AutoMapperHelper.GetMapper);
        protected static IMapper Mapper => _autoMapperLazy.Value;

        public static List<T> QueryToList<T>(string query, string[] fields = null, object[] values = null)
        {
            if (string.IsNullOrWhiteSpace(query)) throw new ArgumentException("Argument query cannot be empty.");
            // fields and values must both be null or have the same length; for example, two fields
            // with null values throws, because 2 and null are not equal.
            if (fields?.Length != values?.Length) throw new ArgumentException("Arguments fields and values must have the same number of elements.");

            var list = new List<T>();

            try
            {
                // Uses the parameterized FillDataTable only when fields are given.
                var fillTable = fields != null
                    ? WTDP.FillDataTable(query, fields, values)
                    : WTDP.FillDataTable(query);

                foreach (DataRow row in fillTable.Rows)
                {
                    list.Add(Mapper.Map<DataRow, T>(row));
                }
            }
            catch (WTDataProviderException wtErr)
            {
                // Only data provider errors are logged and written to the console. The bare throw
                // rethrows them with their original stack, and other exceptions pass through
                // unlogged.
                log.Debug($"Query failed for {typeof(T).Name}:", wtErr);
                WTDebug.Exception2Console(wtErr);
                throw;
            }

            return list;
        }

        public static List<TDestination> MapList<TSource, TDestination>(ICollection<TSource> source)
        {
            var newArray = new List<TDestination>();
            foreach (var item in source)
            {
                newArray.Add(Mapper.Map<TSource, TDestination>(item));
            }
            return newArray;
        }

        /// <summary>
        /// Looks the message up by key in the default language instance.
        /// </summary>
        public String DBMessage(int MessageKey)    // Retrieve caption from DB
        {
            WTLanguage currLang = WTLanguage.GetDefaultInstance();
            return currLang.GetMsg(MessageKey);
        }
    }
}
