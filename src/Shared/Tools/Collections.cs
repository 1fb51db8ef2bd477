/*
 * Helpers that add a sequence to a BindingList, and move one item from one collection to another
 * after checking arguments.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace GalviDex.Shared.Tools {
    public static class CollectionExtensions {
		/// <summary>
		/// Adds items one at a time, so a BindingList with list change events enabled raises a
		/// change notification for each item.
		/// </summary>
		public static void AddRange<T>(this BindingList<T> targetCollection, IEnumerable<T> sourceCollection) {
			foreach (var item in sourceCollection)
			targetCollection.Add(item);
		}

	}
	public static class CollectionTools {

		public static void TransferItem<T>(ICollection<T> sourceCollection, ICollection<T> targetCollection, T item) {
			if (item == null)
				throw new ArgumentNullException(nameof(item));

			if (sourceCollection == null)
				throw new ArgumentNullException(nameof(sourceCollection));

			if (targetCollection == null)
				throw new ArgumentNullException(nameof(targetCollection));

			// Remove runs before Add, so when the item is missing the method throws and the target
			// is unchanged; if the target's Add throws, the item stays removed from the source.
			if (!sourceCollection.Remove(item))
				throw new ArgumentException("The specified item cannot be found in the sourceCollection.", nameof(item));

			targetCollection.Add(item);
		}

	}

}
