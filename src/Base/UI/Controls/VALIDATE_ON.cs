/*
 * Validation triggers as combinable flags; 0 (EXPLICIT_CALL) sets no trigger bits.
 */
using System;

namespace GalviDex.Base.UI.Controls
{
	[Flags]
	public enum VALIDATE_ON
	{
		EXPLICIT_CALL	= 0,
		TEXT_CHANGED	= 1,
		LEAVE			= 2,
		VALIDATING		= 4
	}
}
