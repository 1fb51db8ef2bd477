/*
 * Exposes the entry assembly's version parts and title; each version part reads 0 when no entry
 * assembly or version is available, and ToString then returns null.
 */
using System.Reflection;

namespace GalviDex.Base.Info
{
	public static class AppVersion
	{
		static System.Version version => Assembly.GetEntryAssembly()?.GetName().Version;
		public static int Major => version?.Major ?? 0;
		public static int Minor => version?.Minor ?? 0;
		public static int Build => version?.Build ?? 0;
		public static int Revision => version?.Revision ?? 0;
		public static string Title => Assembly.GetEntryAssembly()?.GetCustomAttribute<AssemblyTitleAttribute>().Title;
		public static string ToString() => version?.ToString();
	}
}
