namespace GalviDex
{
    internal static class AssemblyInfo
    {
        internal const string AssemblyVersionDescription = "2023.3.0";
        internal const string BuildDate = "30/08/2023";
    }
}
