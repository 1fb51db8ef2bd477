using System;
using System.CodeDom;

namespace GalviDex.Base
{
    /// <summary>
    /// Extension methods for updating the timestamps of entities.
    /// </summary>
    public static class TimestampExtensions
    {
        /// <summary>
        /// Update modification date and modification user for an object.
        /// Must be called before DBUpdate or DBInsert.
        /// </summary>
        /// <param name="timestampedEntity">An object belonging to the entity type.</param>
        /// <param name="newMDate">New modification date. If omitted, the current time will be used.</param>
        /// <param name="newMUser">New modification user. If omitted, TempSettings-UserName will be used.</param>
        public static void UpdateModificationTimestamp(this ITimestamp timestampedEntity, DateTime? newMDate = default(DateTime?), String newMUser = null)
        {
            // A missing date becomes local time from DateTime.Now, not UTC.
            timestampedEntity.MDate = newMDate ?? DateTime.Now;
            // Null, empty or whitespace all fall back to the TempSettings user name, so a blank
            // user can never be stored this way.
            if (String.IsNullOrWhiteSpace(newMUser)) { 
                timestampedEntity.MUser = TempSettings.GetInstance().UserName;
            }
            else {
                timestampedEntity.MUser = newMUser;
            }
        }


        /// <summary>
        /// Update creation date and creation user for an object, if it's not already set.
        /// </summary>
        /// <param name="timestampedEntity">An object belonging to the entity type.</param>
        public static void UpdateCreationTimestamp(this ITimestamp timestampedEntity)
        {
            // An existing GDate is kept, so repeated calls preserve the first creation time.
            timestampedEntity.GDate = timestampedEntity.GDate ?? DateTime.Now; 
            // Whitespace counts as unset, just as it does for MUser.
            if (String.IsNullOrWhiteSpace(timestampedEntity.GUser)) { 
                timestampedEntity.GUser = TempSettings.GetInstance().UserName;
            }
        }
    }
}
