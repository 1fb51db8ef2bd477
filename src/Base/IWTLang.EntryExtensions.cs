/*
 * Formats an entry as one line: type name, key with its three parts, texts and help id, with NULL
 * for null strings.
 */
namespace GalviDex.Base
{
    public static class IWTLangEntryExtensions
    {
        public static string AsString(this IWTLangEntry iEntry, string typeName) => 
            $"{typeName}: {iEntry.Key}({iEntry.Application}, {iEntry.Object}, {iEntry.Name}), {iEntry.Caption ?? "NULL"}, {iEntry.ToolTip ?? "NULL"}, {iEntry.HelpContextId}, {iEntry.Comment ?? "NULL"}";
    }
}
