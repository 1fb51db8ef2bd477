using System;
using System.Data;

namespace GalviDex.Base
{
    /// <inheritdoc />
    /// <summary>
    /// List that provides quick access to specific business data.
    /// </summary>
    /// <typeparam name="T">
    /// Type of the objects to be stored in the List, such as Project or Document.
    /// The T type must inherit from WTDataBound.
    /// </typeparam>
    public class EntitiesList<T> : WTDataBoundList<T> where T : WTDataBound, new()
    {
        /// <inheritdoc />
        public EntitiesList(WTDataProvider wtdp = null) : base(wtdp)
        {
        }

        /// <inheritdoc />
        protected override void LoadDataRow(DataRow dr, WTDataBound entity, bool strictMode=true)
        {
            // Only strict loading of IKey entities copies the key column into Nr. Non-strict
            // loading, and a compound key ("JobMasterId, JobStep": no one column), leave Nr as the
            // base fill sets it.
            if (strictMode && entity is IKey entity_ && !(entity is WTDataBoundWithCompoundKey))
            {
                entity_.Nr = WTDataProvider.GetFieldValue<int>(dr, entity.KeyName);
            }

            // The base clears Changed after filling, and that also covers the Nr assignment made
            // above.
            base.LoadDataRow(dr, entity, strictMode);
        }
    }
}
