/*
 * Validator contract that returns an untyped result and raises Validated with a value.
 */
using System;

namespace GalviDex.Base.UI
{
    public interface IValidator
    {
        object Validate(object value);

        event EventHandler<ValueEventArgs<object>> Validated;
    }
}
