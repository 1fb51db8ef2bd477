/*
 * Time granularities from Day (1) to Year (5), with Arbitrary set apart at 100.
 */
namespace GalviDex.Base.Data
{
    public enum TimeUnits
    {
        Undefined = 0,
        Day = 1,
        Week = 2,
        Month = 3,
        Quarter = 4,
        Year = 5,
        Arbitrary = 100,
    }
}
