/*
 * Wraps a generically comparable value so it can be sorted through the non-generic IComparable,
 * comparing and printing by the wrapped Value.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace GalviDex.Base
{
    public class TypeWrapper<T> : IComparable where T : IComparable
    {
        public T Value { get; set; }

        public TypeWrapper(T val) { Value = val; }

        public int CompareTo(object obj)
        {
            // obj must be a TypeWrapper<T>; any other argument fails the cast.
            return this.Value.CompareTo(((TypeWrapper<T>)obj).Value);
        }

        public override string ToString()
        {
            return Value.ToString();
        }

        public static List<TypeWrapper<T>> WrapList(IEnumerable<T> sourceList)
            => sourceList.Select(item => new TypeWrapper<T>(item)).ToList();
    }
}
