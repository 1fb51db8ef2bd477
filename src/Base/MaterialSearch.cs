/*
 * Material search enums; in MatchModes, NoSize and Default share the value 1, so they cannot be
 * told apart at run time.
 */
namespace GalviDex.Base
{
    public enum MatchModes : short
    {
        Undefined = 0,
        NoSize = 1,
        Default = 1,
        ExactSize = 2,
        SizeRange = 3
    }

    public enum SelectMaterialFormMode
	{
		SelectMaterial,
		SelectClassification
	}
}
