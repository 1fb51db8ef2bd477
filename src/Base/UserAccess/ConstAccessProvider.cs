/*
 * Access provider whose allowed state is fixed by the constructor argument.
 */
namespace GalviDex.Base.UserAccess
{
	public class ConstAccessProvider : AccessProviderBase
	{
		public ConstAccessProvider(bool constIsAllowed)
		{
			IsAllowed = constIsAllowed;
		}
	}
}
