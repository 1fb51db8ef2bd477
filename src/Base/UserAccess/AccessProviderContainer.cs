/*
 * Combines access providers with logical AND: the container is allowed only when every member is
 * allowed, and an empty container is allowed. It subscribes to each member and keeps its own
 * cached state, so it raises IsAllowedChanged only on real transitions.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace GalviDex.Base.UserAccess
{
	public class AccessProviderContainer : AccessProviderBase, IAccessProviderContainer
	{
		readonly HashSet<IAccessProvider> AccessProviders;

		/// <summary>
		/// Last reported state, compared against the recomputed AND to detect transitions; the base
		/// setter is blocked here.
		/// </summary>
		bool isAllowed;

		public AccessProviderContainer(params IAccessProvider[] accessProviders)
		{
			AccessProviders = new HashSet<IAccessProvider>(accessProviders);
			isAllowed = GetIsAllowed();
			foreach (IAccessProvider accessProvider in AccessProviders)
			{
				accessProvider.IsAllowedChanged += HandleAllowedChanged;
			}
		}

		public void Add(params IAccessProvider[] accessProviders)
		{
			foreach (IAccessProvider accessProvider in accessProviders)
			{
				// HashSet.Add returns false for a provider already present, so a duplicate is
				// neither re-evaluated nor subscribed twice.
				if (!AccessProviders.Add(accessProvider))
				{
					continue;
				}
				bool newState = GetIsAllowed();
				if (isAllowed ^ newState)
				{
					isAllowed = newState;
					FireIsAllowedChanged(isAllowed);
				}
				accessProvider.IsAllowedChanged += HandleAllowedChanged;
			}
		}

		void HandleAllowedChanged(object sender, bool memberAllowed)
		{
			// if current container status was 'false' and it remains 'false' we are finished here
			if (!isAllowed && !memberAllowed)
			{
				return;
			}

			// A member turning false forces the AND to false without a recheck; a member turning
			// true needs all members rechecked, since others may still be false.
			if (isAllowed && !memberAllowed)
			{
				isAllowed = false;
				FireIsAllowedChanged(isAllowed);
			}
			else
			{
				bool newState = IsAllowed;
				if (isAllowed ^ newState)
				{
					isAllowed = newState;
					FireIsAllowedChanged(isAllowed);
				}
			}
		}

		public override bool IsAllowed
		{
			get => GetIsAllowed();
			protected set => throw new InvalidOperationException("IsAllowed is read-only for " + GetType().Name + ", no setter is available");
		}

		bool GetIsAllowed()
		{
			return AccessProviders.All(provider => provider.IsAllowed);
		}

		public override string ToString()
		{
			return base.ToString() + ": [" + string.Join(", ", AccessProviders) + "]";
		}
	}
}
