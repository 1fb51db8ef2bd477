/*
 * Flag results in which Success is 0, so test it by equality, because HasFlag(Success) is always
 * true.
 */
using System;

namespace GalviDex.Base
{
	[Flags]
	public enum WTResult
	{
		Success = 0,
		Fail = 1,
		CriticalError = 2,
		UserCancel = 4,
	}
}
