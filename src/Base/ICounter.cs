/*
 * Contract exposing a settable integer Counter; IEvaluator accepts one as counterProvider.
 */
namespace GalviDex.Base
{
	public interface ICounter
	{
		int Counter { get; set; }
	}
}
