/*
 * Supplies dashboard data as untyped objects, either as a whole or selected by a
 * DashboardDataType.
 */
namespace GalviDex.Base.Data
{
    public interface IDXDashboardDataProvider
    {
        object GetData();
        object GetData(DashboardDataType dataType);
    }
}
