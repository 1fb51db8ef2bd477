/*
 * Access provider switched by direct SetAllowed calls, raising change events on real transitions.
 */
namespace GalviDex.Base.UserAccess
{
	public sealed class ExplicitAccessProvider : AccessProviderBase
	{
		public ExplicitAccessProvider(bool isAllowed)
		{
			IsAllowed = isAllowed;
		}

		public void SetAllowed(bool isAllowed)
		{
			IsAllowed = isAllowed;
		}
	}
}
