using System;
using GalviDex.Base;

namespace GalviDex.Platform.WTEntities
{
    /// <summary>
    /// This Class provides an easy entry for external apps to retrieve quantity or connection to a specific tool for a part.
    /// </summary>
    public class ActionToolPart : ActionPart
    {
        public ActionToolPart(WTDataProvider wtdp = null, int siteNr = 0, int partID = 0) : base(wtdp, siteNr, partID) { }

        /// <summary>
        /// The amount of the item needed in the tool.
        /// </summary>
        public short Nbr
        {
            // Reads the first ToolParts row for this PartID without filtering by tool, and a
            // missing row converts to 0.
            get { return Convert.ToInt16(WTDP.ExecuteScalar(String.Format("SELECT Nbr FROM ToolParts WHERE PartID={0};", PartID))); }
        }
    }
}
