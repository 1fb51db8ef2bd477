/*
 * Estimates the average heap bytes of one T: the growth in GC.GetTotalMemory while 10000 generated
 * instances fill an array, divided by 10000.
 */
using System;

namespace GalviDex.Base
{
    public class MeasureSize<T>
    {
        readonly Func<T> _generator;
        private const int NumberOfInstances = 10000;
        T[] _memArray;

        public MeasureSize(Func<T> generator)
        {
            _generator = generator;
        }

        public long GetByteSize()
        {
            // Ensure everything is JIT-ed
            _generator();

            var start = GC.GetTotalMemory(false);
            _memArray = new T[NumberOfInstances];

            for (var i = 0; i < NumberOfInstances; i++)
            {
                _memArray[i] = _generator();
            }

            var end = GC.GetTotalMemory(false);
            // The array itself is allocated between the two readings, so its slots are counted
            // too; e.g. 1,600,000 bytes of growth gives 160 per instance.
            var result = (end - start) / NumberOfInstances;

            return result;
        }
    }
}
