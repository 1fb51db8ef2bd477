using System;
using System.Runtime.InteropServices;

namespace GalviDex.Base.UI
{
	/// <summary>
	/// kernel32 calls of the process and logging helpers (WTSystem, WTNLogger).
	/// </summary>
	internal static partial class NativeMethods
	{
		/// <summary>Attaches to the console of a process; -1 is the parent process.</summary>
		[DllImport("kernel32.dll", SetLastError = true)]
		[return: MarshalAs(UnmanagedType.Bool)]
		public static extern bool AttachConsole(int dwProcessId);

		[DllImport("kernel32.dll")]
		public static extern IntPtr GetCurrentProcess();

		[DllImport("kernel32.dll", SetLastError = true)]
		[return: MarshalAs(UnmanagedType.Bool)]
		public static extern bool IsWow64Process(IntPtr hProcess, out int wow64Process);

		[DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
		[return: MarshalAs(UnmanagedType.Bool)]
		public static extern bool GlobalMemoryStatusEx([In, Out] MEMORYSTATUSEX lpBuffer);
	}
}
