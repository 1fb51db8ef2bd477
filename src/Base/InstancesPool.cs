/*
 * An unbounded object pool over a ConcurrentQueue: Get takes a released instance or calls the
 * factory when none is queued, and Release queues whatever it is given without resetting it or
 * checking for duplicates.
 */
using System;
using System.Collections.Concurrent;

namespace GalviDex.Base
{
    public class InstancesPool<T>
    {
        private readonly Func<T> newInstanceGetter;
        private readonly ConcurrentQueue<T> qpool = new ConcurrentQueue<T>();

        public InstancesPool(Func<T> newInstanceFunc)
        {
            newInstanceGetter = newInstanceFunc;
        }

        public T Get()
        {
            if (qpool.TryDequeue(out T instance))
                return instance;
            else
                return newInstanceGetter();
        }

        public void Release(T unusedInstance)
        {
            qpool.Enqueue(unusedInstance);
        }
    }
}
