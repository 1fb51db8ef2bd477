/*
 * Maps string keys to factories for result providers. Only the key CName is registered, and it
 * creates a ClassNameValueProvider; any unknown key yields null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalviDex.Base;

namespace GalviDex.Platform.Search
{
    public class SearchValueProviderLocator<T> : IWTXResultProviderLocator<T>
    {
        readonly Dictionary<string, Func<IWTXResultProvider<T>>> AvailableProviders = new Dictionary<string, Func<IWTXResultProvider<T>>>
        {
            {
                "CName",
                () =>  (IWTXResultProvider<T>)new ClassNameValueProvider()
            }
        };

        public List<string> GetSupportedProviderKeys() => AvailableProviders.Keys.ToList();

        public IWTXResultProvider<T> GetWtxResultProvider(string providerKey)
        {
            // Each lookup invokes the factory, so every call returns a new provider instance.
            return AvailableProviders.TryGetValue(providerKey, out var func) ? func() : default(IWTXResultProvider<T>);
        }
    }

}
