/*
 * Two stamp pairs, GDate/GUser and MDate/MUser, each a nullable DateTime with a user string.
 */
using System;

namespace GalviDex.Base
{
	public interface ITimestamp
	{
		DateTime? GDate { get; set; }
		string GUser { get; set; }
		DateTime? MDate { get; set; }
		string MUser { get; set; }
	}
}
