/*
 * Holds one translation result: caption, tooltip and help context id, plus a Found flag that the
 * constructor always sets to false; Empty is a shared not-found entry with null texts and id 0.
 */
namespace GalviDex.Base
{
    public class WTLanguageEntry : IWTLangEntryData
    {
        public string Caption { get; set; }
        public string ToolTip { get; set; }
        public int HelpContextId { get; set; }
        public bool Found { get; set; }

        public WTLanguageEntry(string caption, string toolTip, int helpContextId)
        {
            Caption = caption;
            ToolTip = toolTip;
            HelpContextId = helpContextId;
            Found = false;
        }

        public static readonly WTLanguageEntry Empty = new WTLanguageEntry(null, null, 0) {Found = false};

        public override string ToString()
        {
            return $"{nameof(WTLanguageEntry)}: \"{Caption}\", \"{ToolTip}\", {HelpContextId}";
        }
    }
}
