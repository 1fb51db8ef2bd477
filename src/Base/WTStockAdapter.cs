/*
 * Enumerations of database connection types and data source kinds, each starting at 0.
 */
namespace GalviDex.Base
{
    public enum ConnectionTypes
    {
        MSJet = 0,
        ODBC = 1,
        OleDb = 2,
        SQLClient = 3,
        Oracle = 4
    }

    public enum DataSourceTypes
    {
        Unknown = 0,
        MSAccess = 1,
        MSSQL = 2,
    }
}
