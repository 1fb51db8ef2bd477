/*
 * Keeps a lazily loaded static record of dimmed fields: the row list is loaded once, and a
 * dictionary keyed by sort index is rebuilt from it whenever the list changes. A null-submask
 * entry dims a field for every submask, and ReverseDimmingFor toggles a field's state by writing
 * or deleting the row before updating the list and rebuilding.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalviDex.Base;

namespace GalviDex.Platform.WTEntities
{
    public class PartsDimmingCache : Dictionary<string, PartsDimming>
    {
        private static readonly Lazy<PartsDimmingCache> instance = new Lazy<PartsDimmingCache>(() => new PartsDimmingCache().LoadData());
        private static readonly Lazy<WTDataBoundList<PartsDimming>> listInstance = new Lazy<WTDataBoundList<PartsDimming>>(() => new WTDataBoundList<PartsDimming>(null).LoadData());
        private static WTDataBoundList<PartsDimming> sourcePartsDimmingList => listInstance.Value;

        public static PartsDimmingCache GetInstance()
        {
            return instance.Value;
        }

        private PartsDimmingCache LoadData()
        {
            Clear();
            sourcePartsDimmingList.ForEach(pd => Add(pd.SortIndex, pd));
            
            return this;
        }

        /// <summary>
        /// Overloads the inherited two-argument Add; it changes the shared list and then rebuilds
        /// the whole dictionary, so the two stay in step.
        /// </summary>
        private void Add(PartsDimming pd)
        {
            sourcePartsDimmingList.Add(pd);
            LoadData();
        }

        private void Remove(PartsDimming pd)
        {
            sourcePartsDimmingList.Remove(pd);
            LoadData();
        }

        private bool IsDimmed(string fieldName, short? masksSubNr = null)
        {
            // True for an exact entry or for the field-wide null-submask entry. Example: with only
            // "X+" stored, field X counts as dimmed for submask 7 too.
            return ContainsKey(PartsDimming.GetSortIndex(fieldName, masksSubNr)) || ContainsKey(PartsDimming.GetSortIndex(fieldName, null));
        }

        public IEnumerable<string> GetDimmedFields(short? masksSubNr)
        {
            return sourcePartsDimmingList.Where(pdm => pdm.MasksSubNr == masksSubNr || pdm.MasksSubNr == null).Select(pdm => pdm.FieldName).Distinct();
        }

        public void ReverseDimmingFor(string fieldName, short? masksSubNr = null)
        {
            // If the field is dimmed only through its null-submask entry, that entry is the one
            // that gets reversed.
            if (IsDimmed(fieldName, masksSubNr))
            {
                var key = PartsDimming.GetSortIndex(fieldName, masksSubNr);
                var pdm = this[ContainsKey(key) ? key : PartsDimming.GetSortIndex(fieldName, null)];
                pdm.DBDelete();
                Remove(pdm);
            }
            else
            {
                var pdm = new PartsDimming(){FieldName = fieldName, MasksSubNr = masksSubNr};
                // The database write comes first, so if DBInsert throws, for instance on an empty
                // field name, the list and dictionary stay unchanged.
                pdm.DBInsert();
                Add(pdm);
            }
        }
    }
}
