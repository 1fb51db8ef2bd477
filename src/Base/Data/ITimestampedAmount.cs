/*
 * Contract for a named integer amount tied to a DateTime stamp TS.
 */
using System;

namespace GalviDex.Base.Data
{
    public interface ITimestampedAmount
    {
        string Name { get; set; }
        DateTime TS { get; set; }
        int Amount { get; set; }
    }
}
