using System;

namespace GalviDex.Base
{
    /// <summary>
    /// Event data carrying one value.
    /// </summary>
    public class ValueEventArgs<T> : EventArgs
    {
        public ValueEventArgs(T value)
        {
            Value = value;
        }

        public T Value { get; }
    }

    /// <summary>
    /// The value picked by a search or selection; ValueAsInt for the usual integer key.
    /// </summary>
    public class SearchValueEventArgs<T> : ValueEventArgs<T>
    {
        public SearchValueEventArgs(T value) : base(value)
        {
        }

        public int ValueAsInt => Convert.ToInt32(Value);
    }
}
