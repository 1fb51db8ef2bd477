using System.Reflection;
using System.Runtime.InteropServices;
using GalviDex;
using GalviDex.Base;

[assembly: AssemblyTitle("LanriNor")]
[assembly: AssemblyProduct("LanriNor")]
[assembly: AssemblyCompany("LanriNor")]
[assembly: AssemblyCopyright("(C) 2023")]
[assembly: AssemblyVersion(AssemblyInfo.AssemblyVersionDescription)]
[assembly: AssemblyFileVersion(AssemblyInfo.AssemblyVersionDescription)]
[assembly: AssemblyVersionDescription(AssemblyInfo.AssemblyVersionDescription)]
[assembly: AssemblySVNDate(AssemblyInfo.BuildDate)]
[assembly: ComVisible(false)]
