using System.Collections.Generic;
using System.ComponentModel;

namespace GalviDex.Models
{
    /// <summary>
    /// XBindingList is a BindingList with the fix proposed in
    /// https://stackoverflow.com/questions/5461295/using-addrange-with-a-bindinglist/15774355#15774355,
    /// plus additional functionality for range operations.
    /// </summary>
    public class XBindingList<T> : BindingList<T>
    {
        public XBindingList()
        {
        }

        /// <summary>
        /// Wraps the given list rather than copying it.
        /// </summary>
        public XBindingList(IList<T> inList)
            : base(inList)
        {
        }

        /// <summary>
        /// Notify that a complex change (such as adding multiple elements during import) has happened.
        /// </summary>
        public void NotifyOnListMassChange()
        {
            // A Reset tells bound controls to reread the whole list. The index 0 is not used for
            // resets.
            OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, 0));
        }

        /// <summary>
        /// By default this clears the list, adds silently, and then raises one Reset. With
        /// notifyOnEachItemAdd true, every Add raises its own event and no Reset follows.
        /// </summary>
        public void AddRange(IEnumerable<T> fromSeq, bool clearBefore = true, bool notifyOnEachItemAdd = false)
        {
            if (clearBefore)
                Clear();

            // The caller's setting is restored afterwards, so a list that had events disabled
            // stays that way.
            bool oldValue = RaiseListChangedEvents;
            RaiseListChangedEvents = notifyOnEachItemAdd;
            foreach (T item in fromSeq)
                Add(item);
            RaiseListChangedEvents = oldValue;

            if (!notifyOnEachItemAdd)
                NotifyOnListMassChange();
        }
    }
}
