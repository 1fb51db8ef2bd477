/*
 * Distinguishes presetting calls for a whole tool list from calls for one tool.
 */
namespace GalviDex.Base
{
    public enum PresettingCallType
    {
        ToolList,
        Tool
    }
}
