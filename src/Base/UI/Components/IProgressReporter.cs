/*
 * Generic contract raising StepReported with a payload of type T.
 */
using System;

namespace GalviDex.Base.UI.Components
{
    public interface IProgressReporter<T>
    {
        event EventHandler<T> StepReported;
    }
}
