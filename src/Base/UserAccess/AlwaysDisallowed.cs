/*
 * Access provider that stays disallowed; false equals the initial state, so no change event fires.
 */
namespace GalviDex.Base.UserAccess
{
	public sealed class AlwaysDisallowed : ConstAccessProvider
	{
		public AlwaysDisallowed() : base(false)
		{
		}
	}
}
