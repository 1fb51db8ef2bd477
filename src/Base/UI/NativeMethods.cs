using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;

namespace GalviDex.Base.UI
{
	/// <summary>
	/// user32 calls of the forms and controls. Mono's user32 emulation has SendMessage only; on
	/// other systems the window DC, capture and message box calls fall back to managed code.
	/// </summary>
	internal static partial class NativeMethods
	{
		public enum WM
		{
			WM_NCHITTEST = 0x0084
		}

		public enum Msg
		{
			WM_SETREDRAW = 0x000B
		}

		public const int WM_SETREDRAW = 0x000B;
		public const int WM_PAINT = 0x000F;
		public const int WM_LBUTTONDOWN = 0x0201;
		public const int EM_SETMARGINS = 0x00D3;
		private const int WM_APP = 0x8000;
		/// <summary>Messages of this program; sent to its forms by the other programs of the suite. In the
		/// WM_APP range, as Mono's window system uses the WM_USER range for its own messages.</summary>
		public const int WM_CLOSEWTFORM = WM_APP + 1;
		public const int WM_CLOSEALLWTFORMS = WM_APP + 2;
		public const int WM_RELOADCUTDATA = WM_APP + 3;

		private static readonly bool IsWindows = Environment.OSVersion.Platform == PlatformID.Win32NT;
		private static readonly Dictionary<IntPtr, Graphics> ManagedDCs = new Dictionary<IntPtr, Graphics>();

		[DllImport("user32.dll")]
		public static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

		[DllImport("user32.dll", EntryPoint = "GetWindowDC")]
		private static extern IntPtr GetWindowDCNative(IntPtr hWnd);

		[DllImport("user32.dll", EntryPoint = "ReleaseDC")]
		private static extern int ReleaseDCNative(IntPtr hWnd, IntPtr hDC);

		[DllImport("user32.dll", EntryPoint = "ReleaseCapture")]
		private static extern bool ReleaseCaptureNative();

		[DllImport("user32.dll", EntryPoint = "MessageBox", CharSet = CharSet.Auto)]
		private static extern int MessageBoxNative(IntPtr hWnd, string text, string caption, uint type);

		public static IntPtr GetWindowDC(IntPtr hWnd)
		{
			if (IsWindows)
				return GetWindowDCNative(hWnd);
			var g = Graphics.FromHwnd(hWnd);
			var dc = g.GetHdc();
			lock (ManagedDCs) ManagedDCs[dc] = g;
			return dc;
		}

		public static int ReleaseDC(IntPtr hWnd, IntPtr hDC)
		{
			if (IsWindows)
				return ReleaseDCNative(hWnd, hDC);
			Graphics g;
			lock (ManagedDCs)
			{
				if (!ManagedDCs.TryGetValue(hDC, out g))
					return 0;
				ManagedDCs.Remove(hDC);
			}
			g.ReleaseHdc(hDC);
			g.Dispose();
			return 1;
		}

		/// <summary>Without user32 the capture stays with the control; false tells it was not released.</summary>
		public static bool ReleaseCapture() => IsWindows && ReleaseCaptureNative();

		/// <summary>Returns the native button id (IDOK = 1); the managed box returns the same number.</summary>
		public static int MessageBox(IntPtr hWnd, string text, string caption, uint type) =>
			IsWindows ? MessageBoxNative(hWnd, text, caption, type)
				: (int)System.Windows.Forms.MessageBox.Show(text, caption, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
	}
}
