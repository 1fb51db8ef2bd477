/*
 * Loads every match code with its owner description and owner name through the same Owner join as
 * the entity, ordered by Code and then Text.
 */
using System;
using System.Linq;
using GalviDex.Base;

namespace GalviDex.Platform.WTEntities
{
    [Obsolete("The class seems unused in LanriNor")]
    public class MatchCodes : WTDataBoundList<MatchCode>
    {
        public MatchCodes(WTDataProvider wtdp) : base(wtdp) { }

        protected override string GetQuery()
        {
            return "SELECT MatchCodes.ID, MatchCodes.Nr As Nr, MatchCodes.Code, MatchCodes.Text, MatchCodes.OwnerNr, Owner.Description AS OwnerDescription, Owner.OName AS OName "+
                   "FROM Owner INNER JOIN MatchCodes ON Owner.Nr = MatchCodes.OwnerNr ORDER BY Code, [Text];";
        }

        public MatchCode GetItemByID(int id)
        {
            // A linear search over the loaded items. It returns null when no item has the given
            // ID.
            return this.FirstOrDefault(item => item.ID == id);
        }
    }
}
