using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using NativeMethods = GalviDex.Base.UI.NativeMethods;

namespace GalviDex.Base
{
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    public class MEMORYSTATUSEX
    {
        public uint dwLength;
        public uint dwMemoryLoad;
        public ulong ullTotalPhys;
        public ulong ullAvailPhys;
        public ulong ullTotalPageFile;
        public ulong ullAvailPageFile;
        public ulong ullTotalVirtual;
        public ulong ullAvailVirtual;
        public ulong ullAvailExtendedVirtual;

        public MEMORYSTATUSEX()
        {
            // GlobalMemoryStatusEx requires dwLength to hold the structure size before the call,
            // so it is set here once on construction.
            this.dwLength = (uint)Marshal.SizeOf(this);
        }
    }

    public static class WTSystem
    {
        const ulong MAX_NET_APP_SIZE = 2147483648;

        public static unsafe bool IsX64 => sizeof(IntPtr) > 4;

        public static bool Is64Bit()
        {
            //https://msdn.microsoft.com/library/ms684139(v=vs.100).aspx

            NativeMethods.IsWow64Process(NativeMethods.GetCurrentProcess(), out var isWow64);
            // A nonzero flag means a 32-bit process under WOW64 on a 64-bit OS. A native 64-bit
            // process reports 0, so that case is covered by IsX64.
            return IsX64 || isWow64 != 0;
        }

        /// <summary>
        /// Returns the smaller of free physical RAM and the room left under a 2 GB ceiling.
        /// Example: 500 MB managed heap leaves 1.5 GB, so with 4 GB free RAM the result is 1.5 GB.
        /// If the OS call fails, physRam stays 0 and the result is 0.
        /// </summary>
        public static ulong GetAvailableMemory()
        {
            ulong dotNetMem = Convert.ToUInt64(GC.GetTotalMemory(false));

            // Query OS to get actual physical RAM available
            ulong physRam = 0; // Zero Default
            MEMORYSTATUSEX ms = new MEMORYSTATUSEX(); // ~64 byte object
            if (NativeMethods.GlobalMemoryStatusEx(ms)) // API Call | OS Invoke
                physRam = ms.ullAvailPhys;

            // Return smaller number
            return Math.Min(MAX_NET_APP_SIZE - dotNetMem, physRam);
        }
    }
}
