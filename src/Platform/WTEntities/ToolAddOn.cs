/*
 * Persists add-ons attached to tools and offers two direct single-column updates addressed by the
 * row's Nr.
 */
using GalviDex.Base;

namespace GalviDex.Platform.WTEntities
{
    [DBTable("", "ID", TableName = "ToolAddOn", KeyName = "Nr")]
    public class ToolAddOn : AddOn
    {
        public ToolAddOn() : base(null){ }
        public ToolAddOn(GalviDex.Base.WTDataProvider _wtdp = null, long activeNr = 0) : base(_wtdp, activeNr) { }

        private int _ToolNr;
        [DBFieldInt]
        public int ToolNr { get => _ToolNr; set => SetField(ref _ToolNr, value); }

        public static void UpdatePos(int addOnNr, short newPos)
        {
            WTDataProvider.GetDefaultInstance()
                          .ExecuteNonQuery($@"UPDATE {WTDataBound.GetDBMeta<ToolAddOn>().TableName} SET {nameof(Pos)}={newPos} WHERE Nr={addOnNr}");
        }

        public static int UpdateRecord(string fieldName, object value, int addOnNr)
        {
            // A name that is null or holds anything but word characters returns 0 without touching
            // the database.
            if (fieldName == null || !System.Text.RegularExpressions.Regex.IsMatch(fieldName, @"^\w+$")) return 0;
            // The value is bound as a parameter named after the field, and null is sent as DBNull.
            // The method returns the count from ExecuteNonQuery.
            return DrabeRel.WTDP.ExecuteNonQuery($@"UPDATE {WTDataBound.GetDBMeta<ToolAddOn>().TableName} SET {fieldName}=@{fieldName} WHERE Nr={addOnNr}", new string[] { $"@{fieldName}" }, new object[] { value ?? System.DBNull.Value });
        }
    }
}
