/*
 * Undefined is 0x0400 while zero is Unrevisioned, so default(RevisionStates) reads as
 * Unrevisioned.
 */
namespace GalviDex.Base
{
	public enum RevisionStates
	{
		Undefined = 0x0400,
		Unrevisioned = 0x0000,
		Edit = 0x0001,
		Release = 0x0002,
		Lock = 0x0003,
		Archive = 0x0004,
		ArchiveAndCreateNew = 36
	}
}
