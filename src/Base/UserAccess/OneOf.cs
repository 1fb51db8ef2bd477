using System.Linq;

namespace GalviDex.Base.UserAccess
{
	/// <summary>
	/// Combines providers with logical OR: allowed while any member is allowed, false when there
	/// are no members, and recomputed on each member change.
	/// </summary>
	public sealed class OneOf : AccessProviderBase
	{
		readonly IAccessProvider[] accessProviders;

		public OneOf(params IAccessProvider[] _accessProviders)
		{
			accessProviders = _accessProviders;
			IsAllowed = accessProviders.Any(ap => ap.IsAllowed);
			foreach (IAccessProvider accessProvider in accessProviders)
			{
				// A member turning true settles the result; otherwise all members are rechecked.
				accessProvider.IsAllowedChanged += (_, enabled) => { IsAllowed = enabled || accessProviders.Any(ap => ap.IsAllowed); };
			}
		}

		public override string ToString()
		{
			return $"{GetType().Name}({IsAllowed})<={string.Join(",", accessProviders.Where(ap => ap.IsAllowed))}";
		}
	}
}
