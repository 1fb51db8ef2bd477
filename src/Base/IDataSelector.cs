/*
 * Two selector contracts that raise DataChanged: one with untyped search-value arguments and one
 * generic over T.
 */
using System;
using System.Windows.Forms;

namespace GalviDex.Base
{
    public interface IDataSelector
    {
        event EventHandler<SearchValueEventArgs<object>> DataChanged;
    }

    public interface IDataSelector<T>
    {
        event EventHandler<ValueEventArgs<T>> DataChanged;
    }
}
