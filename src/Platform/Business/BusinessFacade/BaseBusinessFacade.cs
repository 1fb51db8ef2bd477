using System;
using System.Linq;
using System.Reflection;

using GalviDex.Base;

namespace GalviDex.Platform.Business.BusinessFacade
{
    public class BaseBusinessFacade
    {
        #region Properties

        /// <summary>
        /// Gets the default <see cref="WTDataProvider"/> instance.
        /// </summary>
        protected static WTDataProvider WTDP => WTDataProvider.GetDefaultInstance();

        protected static RegistryWrapper Registry => new RegistryWrapper();

        #endregion
        /// <summary>
        /// The mapper is built once, on first use, and shared by all facades; Lazy makes that first
        /// creation thread-safe.
        /// </summary>
        private static readonly Lazy<AutoMapper.IMapper> _autoMapperLazy = new Lazy<AutoMapper.IMapper>(AutoMapperHelper.GetMapper);

        protected static AutoMapper.IMapper Mapper => _autoMapperLazy.Value;
        
        /// <summary>
        /// Helperfunktion für ähnliche Klasse. Kopiert alle properties von der quellklasse mit public get und public set
        /// in die zielklasse
        /// </summary>
        /// <param name="source"></param>
        /// <param name="destination"></param>
        protected void CopyTo(Object source, Object destination)
        {
            Type sourceType = source.GetType();
            Type destinationType = destination.GetType();
            // Both objects must have equivalent runtime types; base and derived types are
            // rejected.
            if (!sourceType.IsEquivalentTo(destinationType))
            {
                throw new InvalidOperationException("The specified source and destination are not of the same type.");
            }
            // Only public instance properties with both a getter and a setter are copied; indexers
            // would fail here because no index is passed.
            var properties = sourceType.GetProperties().Where(x => x.CanRead && x.CanWrite).ToList();
            foreach (PropertyInfo prop in properties)
            {
                var value = prop.GetValue(source);
                // This compares references with !=, so boxed value types always count as different
                // and are written again.
                if (value != prop.GetValue(destination))
                {
                    prop.SetValue(destination, value);
                }
            }
        }
    }
}
