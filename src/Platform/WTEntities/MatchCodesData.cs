using System.Linq;
using GalviDex.Base;

namespace GalviDex.Platform.WTEntities
{
    /// <summary>
    /// Queries on the match codes as a whole. Each match code counts how often parts were given it
    /// (MatchCodes.UsageCounter), so the codes used most come first.
    /// </summary>
    public static class MatchCodesData
    {
        public const string AllMatchCodesQuery =
            "SELECT MatchCodes.ID, MatchCodes.OwnerNr, MatchCodes.Code, MatchCodes.[Text], Owner.OName FROM MatchCodes " +
            "INNER JOIN Owner ON Owner.Nr=MatchCodes.OwnerNr ORDER BY MatchCodes.UsageCounter DESC, MatchCodes.Code;";

        /// <summary>Counts one more use of each match code, once per occurrence of its ID.</summary>
        public static void UpdateUsageCounters(params int[] matchCodeIds)
        {
            WTDataProvider wtdp = WTDataProvider.GetDefaultInstance();
            foreach (var idGroup in matchCodeIds.GroupBy(id => id))
                wtdp.ExecuteNonQuery("UPDATE MatchCodes SET UsageCounter = UsageCounter + @count WHERE ID = @id;",
                    new[] { "@count", "@id" }, new object[] { idGroup.Count(), idGroup.Key });
        }
    }
}
