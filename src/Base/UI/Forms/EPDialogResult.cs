/*
 * Dialog outcomes Copy, Move, Ignore and Cancel, with NONE last at 4.
 */
namespace GalviDex.Base.UI.Forms
{
	public enum EPDialogResult
	{
		Copy,
		Move,
		Ignore,
		Cancel,
		NONE
	}
}
