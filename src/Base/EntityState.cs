/*
 * Single-bit state values: Detached 1, Unchanged 2, Added 4, Deleted 8, Modified 16.
 */
namespace GalviDex.Base
{
    public enum EntityState
    {
        Added    = 0x00000004,
        Unchanged   = 0x00000002,
        Detached = 0x00000001,
        Deleted = 0x00000008,
        Modified    = 0x00000010,
       
    }
}
