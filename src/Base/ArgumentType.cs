/*
 * Flag values for how often an argument may occur; MultipleUnique (6) equals Unique | Multiple,
 * and AtMostOnce is 0.
 */
using System;

namespace GalviDex.Base
{
	[Flags]
	public enum ArgumentType
	{
		Required = 1,
		Unique = 2,
		Multiple = 4,
		AtMostOnce = 0,
		LastOccurenceWins = 4,
		MultipleUnique = 6,
		Obsolete = 8
	}
}
