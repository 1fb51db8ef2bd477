/*
 * Persists add-ons attached to tool lists and shifts their Pos values in bulk within one list.
 */
using System.ComponentModel.DataAnnotations;
using GalviDex.Base;

namespace GalviDex.Platform.WTEntities
{
    [DBTable("", "ID", TableName = "ToolListAddOn", KeyName = "Nr")]
    public class ToolListAddOn : AddOn, ITempSettingBound
    {
        public ToolListAddOn() : base(null) { }
        public ToolListAddOn(GalviDex.Base.WTDataProvider _wtdp = null, long activeNr = 0) : base(_wtdp, activeNr) { }

        private int _ToolListNr;
        [DBFieldInt]
        public int ToolListNr { get => _ToolListNr; set => SetField(ref _ToolListNr, value); }

        // ITempSetting
        public string SettingName()
        {
            return "ActiveToolListAddOn";
        }

        public void IncrementPos(int startPos)
        {
            // Opens a slot at startPos: positions 1, 2, 3 with startPos 2 become 1, 3, 4.
            WTDataProvider.GetDefaultInstance()
                .ExecuteNonQuery($@"UPDATE ToolListAddOn SET {nameof(Pos)}={nameof(Pos)}+1 WHERE {nameof(ToolListNr)}={ToolListNr} AND {nameof(Pos)}>={startPos};");
        }
        public void DecrementPos()
        {
            // Only rows above this entry's Pos move down, so 1, 2, 3 with Pos 2 gives 1, 2, 2
            // while this row still exists.
            WTDataProvider.GetDefaultInstance()
                .ExecuteNonQuery($@"UPDATE ToolListAddOn SET {nameof(Pos)}={nameof(Pos)}-1 WHERE {nameof(ToolListNr)}={ToolListNr} AND {nameof(Pos)}>{Pos};");
        }

        public int GetMaxPos()
        {
            // A list with no add-ons forms no group, and a null result becomes 0.
            return System.Convert.ToInt32(WTDataProvider.GetDefaultInstance().ExecuteScalar($@"SELECT Max(Pos) FROM ToolListAddOn GROUP BY ToolListNr HAVING ToolListNr={ToolListNr}") ?? 0);
        }
    }

    public class ToolListAddOnExt : ToolListAddOn
    {
        public ToolListAddOnExt() : base() { }
    }

    public class ToolListAddOnsList : AddOnsList<ToolListAddOnExt>
    {
        /// <summary>
        /// Loads the rows whose ToolListNr matches, ordered by Pos.
        /// </summary>
        public ToolListAddOnsList(GalviDex.Base.WTDataProvider wtdp = null, int toolListNr = 0) : base(wtdp: wtdp, parentId: toolListNr, refKeyName: "ToolListNr") { }
    }

}
