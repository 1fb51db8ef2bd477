/*
 * Access provider that is allowed from construction on, with no way to change it.
 */
namespace GalviDex.Base.UserAccess
{
	public sealed class AlwaysAllowed : ConstAccessProvider
	{
		public AlwaysAllowed() : base(true)
		{
		}
	}
}
