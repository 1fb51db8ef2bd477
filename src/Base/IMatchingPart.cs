/*
 * Read-only matching criteria for a part: a size criterion M1 with mode and size, and three range
 * criteria C1 to C3, each with a nullable int, a mode and min/max bounds. The Int16 modes have the
 * same underlying type as MatchModes.
 */
using System;

namespace GalviDex.Base
{
	public interface IMatchingPart
	{
		#region MatchM1

		int? MatchM1 { get; }
		Int16 MatchMMode1 { get; }
		Single MatchSize1 { get; }

		#endregion MatchM1

		#region MatchC1

		int? MatchC1 { get; }
		Int16 MatchCMode1 { get; }
		Single MatchCMin1 { get; }
		Single MatchCMax1 { get; }

		#endregion MatchC1

		#region MatchC2

		int? MatchC2 { get; }
		Int16 MatchCMode2 { get; }
		Single MatchCMin2 { get; }
		Single MatchCMax2 { get; }

		#endregion MatchC2

		#region MatchC3

		int? MatchC3 { get; }
		Int16 MatchCMode3 { get; }
		Single MatchCMin3 { get; }
		Single MatchCMax3 { get; }

		#endregion MatchC3
	}
}
