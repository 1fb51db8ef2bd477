using System;
using System.Runtime.InteropServices;

namespace GalviDex.Base
{
    /// <summary>
    /// Matches the disposition values returned by the native registry create call.
    /// </summary>
    public enum RegResult
    {
        CreatedNewKey = 0x00000001,
        OpenedExistingKey = 0x00000002
    }

    /// <summary>
    /// Access masks passed to native registry calls; combine with bitwise or.
    /// </summary>
    [Flags]
    public enum RegSAM
    {
        QueryValue = 0x0001,
        SetValue = 0x0002,
        CreateSubKey = 0x0004,
        EnumerateSubKeys = 0x0008,
        Notify = 0x0010,
        CreateLink = 0x0020,
        /// <summary>
        /// The WOW64 bits choose the 32- or 64-bit registry view; set only one.
        /// </summary>
        WOW64_32Key = 0x0200,
        WOW64_64Key = 0x0100,
        /// <summary>
        /// Mask of both view bits (0x100 | 0x200), used to test them, not to request a view.
        /// </summary>
        WOW64_Res = 0x0300,
        Read = 0x00020019,
        Write = 0x00020006,
        /// <summary>
        /// Same value as Read, so Read and Execute grant identical rights.
        /// </summary>
        Execute = 0x00020019,
        AllAccess = 0x000f003f
    }

    /// <summary>
    /// Sequential layout so the struct matches the native RECT in interop calls.
    /// </summary>
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 4)]
    public struct RECT
    {
        public Int32 Left;      // x position of upper-left corner
        public Int32 Top;       // y position of upper-left corner
        public Int32 Right;     // x position of lower-right corner
        public Int32 Bottom;    // y position of lower-right corner
    }

    /// <summary>
    /// NonVolatile is zero, so it is the default and never tests as set.
    /// </summary>
    [Flags]
    public enum RegOption
    {
        NonVolatile = 0x0000,   // Key is preserved when system is rebooted
        Volatile = 0x0001,  // Key is not preserved when system is rebooted
        CreateLink = 0x0002,    // Created key is a symbolic link
        BackupRestore = 0x0004, // Open for backup or restore special access rules privilege required
        OpenLink = 0x0008       // Open symbolic link
    }

    /// <summary>
    /// Values match native registry value types.
    /// </summary>
    public enum RegValueType
    {
        REG_NONE = 0,   // No value type
        REG_SZ = 1, // Unicode nul terminated string
        REG_EXPAND_SZ = 2, // Unicode nul terminated string w/ environment var
        REG_BINARY = 3, // Free form binary
        REG_DWORD = 4,  // 32-bit number
        /// <summary>
        /// Alias of REG_DWORD, so both names share value 4.
        /// </summary>
        REG_DWORD_LITTLE_ENDIAN = 4, // 32-bit number (same as REG_DWORD)
        REG_DWORD_BIG_ENDIAN = 5,    // 32-bit number
        REG_LINK = 6, // Symbolic Link (unicode)
        REG_MULTI_SZ = 7  // Multiple Unicode strings
    }
}
