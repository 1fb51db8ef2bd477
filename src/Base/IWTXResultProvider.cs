/*
 * The locator lists its supported provider keys and returns the IWTXResultProvider for a key,
 * which yields a typed WTXResult.
 */
using System.Collections.Generic;

namespace GalviDex.Base
{
	public interface IWTXResultProviderLocator<T>
	{
		List<string> GetSupportedProviderKeys();

		IWTXResultProvider<T> GetWtxResultProvider(string providerKey);
	}

	public interface IWTXResultProvider<T>
	{
		WTXResult<T> GetResult();
	}
}
