/*
 * Sorts items of type T by one property read through a PropertyDescriptor, using the default
 * comparer for that property's type and flipping the sign for descending order. The constructor
 * builds that comparer; SetPropertyAndDirection later swaps column and direction on the same
 * instance.
 */
using System.Reflection;
using System.ComponentModel;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace GalviDex.Base
{
    [SuppressMessage("ReSharper", "ClassCanBeSealed.Global")]
    public class PropertyComparer<T> : IComparer<T> {
        System.Collections.IComparer comparer;
        PropertyDescriptor propertyDescriptor;
        /// <summary>
        /// Either 1 or -1; multiplying each comparison result by it reverses the order.
        /// </summary>
        int reverse;

        public PropertyComparer(PropertyDescriptor property, ListSortDirection direction)
        {
            propertyDescriptor = property;
            var comparerForPropertyType = typeof(Comparer<>).MakeGenericType(property.PropertyType);
            // Reads the static Comparer<PropertyType>.Default by reflection because the type is
            // known only at run time, e.g. Comparer<int>.Default for an int property.
            comparer = (System.Collections.IComparer)comparerForPropertyType.InvokeMember("Default", BindingFlags.Static | BindingFlags.GetProperty | BindingFlags.Public, null, null, null);
            SetListSortDirection(direction);
        }

        public int Compare(T x, T y) {
            return reverse * comparer.Compare(propertyDescriptor.GetValue(x), propertyDescriptor.GetValue(y));
        }

        private void SetPropertyDescriptor(PropertyDescriptor descriptor){
            // Checked against the previous descriptor's type, so the comparer is rebuilt only when
            // the type changes.
            if (descriptor.PropertyType != propertyDescriptor.PropertyType)
                comparer = (System.Collections.IComparer)typeof(Comparer<>).MakeGenericType(descriptor.PropertyType).InvokeMember("Default", BindingFlags.Static | BindingFlags.GetProperty | BindingFlags.Public, null, null, null);
            this.propertyDescriptor = descriptor;
        }

        private void SetListSortDirection(ListSortDirection direction){
            reverse = direction == ListSortDirection.Ascending ? 1 : -1;
        }

        /// <summary>
        /// Lets one comparer be reused for a new column and direction, rebuilding the type
        /// comparer only when the property type changes.
        /// </summary>
        public void SetPropertyAndDirection(PropertyDescriptor descriptor, ListSortDirection direction){
            SetPropertyDescriptor(descriptor);
            SetListSortDirection (direction);
        }
    }
}
