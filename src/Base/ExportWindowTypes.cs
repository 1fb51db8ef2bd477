/*
 * Kinds of export window, with None as 0 and the default value.
 */
namespace GalviDex.Base
{
    public enum ExportWindowTypes
    {
        None = 0,
        Parts = 1,
        Tools = 2,
        Lists = 3,
        CNCFolders= 4,
        Files = 5,
        Jobs = 6,
        Duplos = 7,
        Orders = 8,
        Machine = 9
    }
}
