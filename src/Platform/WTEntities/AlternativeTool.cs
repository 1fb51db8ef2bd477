using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using GalviDex.Base;
// ReSharper disable StringLiteralTypo

namespace GalviDex.Platform.WTEntities
{
    public class AlternativeTool : SimplestTool
    {
        public int SourceToolNr;
        public List<int> InsertPartIDs = new List<int>();
        public bool HasInsert => InsertPartIDs.Any();
        public bool HasSameInserts;
        public bool HasSameNonInserts;
        public bool HasSameAdjustments;
        public List<ToolPart> DifInsertsList;

        public AlternativeTool()
        {

        }

        public AlternativeTool(WTDataProvider wtdp = null, long activeNr = 0) : base(wtdp, activeNr)
        {

        }

        public override string ToString()
        {
            return $"{Nr} to {SourceToolNr}: HasInsert/IsWSP={HasInsert}, HasSameInserts={HasSameInserts}, HasSameNonInserts={HasSameNonInserts}, HasSameAdjustments={HasSameAdjustments}";
        }
    }
}
