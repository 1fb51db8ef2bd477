/*
 * Access contracts: providers expose IsAllowed with a change event, containers accept further
 * providers, factories create a provider from a string parameter, and a separate container reports
 * its current WTDataBound entity with a change event.
 */
using System;
using GalviDex.Models;

namespace GalviDex.Base.UserAccess
{
	public interface IAccessProvider
	{
		bool IsAllowed { get; }

		event EventHandler<bool> IsAllowedChanged;
	}

	public interface IAccessProviderContainer : IAccessProvider
	{
		void Add(params IAccessProvider[] accessProvider);		
	}

	public interface IAccessProviderFactory
	{
		IAccessProvider Get(string param);
	}

	public interface IWTDataBoundContainer
	{
		WTDataBound CurrentEntity { get; }

		event EventHandler<WTDataBoundEventArgs> CurrentEntityChanged;
	}
}
