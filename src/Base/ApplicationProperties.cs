using Protection;
using System;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace GalviDex.Base
{
    public sealed class ApplicationProperties
    {
        /// <summary>
        /// Read once at type initialization; Assembly.GetEntryAssembly returns null when no managed
        /// entry point exists, and that null selects the fallback strings below.
        /// </summary>
        private static readonly Assembly entryAssembly = Assembly.GetEntryAssembly();

        private static object GetGalviDexProperty<T>(Assembly asm = null) where T : GalviDexAsmAttribute
        {
            // Without an explicit assembly, this uses the assembly that declares the entry point
            // method; the null-conditional chain yields null when there is no entry assembly.
            var assembly = asm ?? Assembly.GetEntryAssembly()?.EntryPoint.ReflectedType?.Module.Assembly;

            // Gives null when the attribute is absent, because FirstOrDefault returns null and the
            // ?. stops there.
            return ((GalviDexAsmAttribute)assembly?.GetCustomAttributes(typeof(T), false).FirstOrDefault())?.Value;
        }

        /// <summary>
        /// The attribute must be present, because a null result cannot be unboxed to DateTime.
        /// </summary>
        public static DateTime RequiredLanriNorCatalog =>
            (DateTime)GetGalviDexProperty<AssemblyRequiredLanriNorCatalog>();

        public static DateTime SVNDate => (DateTime)GetGalviDexProperty<AssemblySVNDate>();

        public static string ProductTitle
        {
            get
            {
                if (entryAssembly != null)
                {
                    // The entry assembly must carry AssemblyTitleAttribute; otherwise the cast
                    // yields null and reading Title fails.
                    return ((AssemblyTitleAttribute)System.Attribute.GetCustomAttribute(entryAssembly,
                      typeof(AssemblyTitleAttribute))).Title;
                }
                else
                    return "LanriNor dev";
            }
        }

        public static string VersionDescription =>
            (string)GetGalviDexProperty<AssemblyVersionDescription>();

        public static string Copyright
        {
            get
            {
                if (entryAssembly != null)
                {
                    return ((AssemblyCopyrightAttribute)System.Attribute.GetCustomAttribute(entryAssembly,
                      typeof(AssemblyCopyrightAttribute))).Copyright;
                }
                else
                    return "(C) 2099";
            }
        }

        public static string CompanyName
        {
            get
            {
                if (entryAssembly != null)
                {
                    return ((AssemblyCompanyAttribute)System.Attribute.GetCustomAttribute(entryAssembly,
                      typeof(AssemblyCompanyAttribute))).Company;
                }
                else
                    return "LanriNor AG";
            }
        }

        /// <summary>
        /// Starts with two line breaks so the block can be appended directly after other text.
        /// </summary>
        public static string CopyrightString =>
            WTConst.CrLf + WTConst.CrLf +
            CompanyName + WTConst.CrLf +
            "Examplestr. 1" + WTConst.CrLf +
            "0000 Exampletown" + WTConst.CrLf +
            "Switzerland" + WTConst.CrLf + WTConst.CrLf +
            "tel:  +00 (0)00 000 00 00" + WTConst.CrLf +
            "fax: +00 (0)00 000 00 01";

    }

}
