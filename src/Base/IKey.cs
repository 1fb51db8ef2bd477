/*
 * Contract for objects identified by a settable 64-bit number Nr.
 */
namespace GalviDex.Base
{
	public interface IKey
	{
		long Nr { get; set; }
	}
}
