/*
 * Loads a tool's add-ons, those whose ToolNr matches, ordered by Pos.
 */
namespace GalviDex.Platform.WTEntities
{
    public class ToolAddOnsList : AddOnsList<ToolAddOn>
    {
        public ToolAddOnsList(GalviDex.Base.WTDataProvider wtdp = null, int toolNr = 0) : base(wtdp: wtdp, parentId: toolNr, refKeyName: "ToolNr") { }
    }
}
