/*
 * Maps a sequence of source values to a sequence of mapped values.
 */
using System.Collections.Generic;

namespace GalviDex.Base
{
	public interface IValueMapper
	{
		IEnumerable<object> Map(IEnumerable<object> srcValues);
	}
}
