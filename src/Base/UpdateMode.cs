/*
 * Four update modes numbered 0 to 3, from ById to Change.
 */
namespace GalviDex.Base
{

	public enum UpdateMode
	{
		ById,
		TreatIdAsOwnerId,
		UpdateAny,
		Change
	}
}
