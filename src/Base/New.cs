using System;
using System.Linq.Expressions;

namespace GalviDex.Base
{
    /// <summary>
    /// Creates instances of given types.
    /// </summary>
    public static class New<T> where T : new()
    {
        /// <summary>
        /// Compiled once per closed type T on first use. Later calls run a delegate instead of
        /// reflecting each time.
        /// </summary>
        public static readonly Func<T> Instance = Expression.Lambda<Func<T>>(Expression.New(typeof(T))).Compile();
    }
}
