/*
 * Defines assembly-level attributes that carry build metadata. Each derives from an abstract base
 * whose Value returns the stored data as an object, so one reflection lookup can read any of them
 * and the caller casts to the expected type.
 */
using System;
using System.Reflection;
using System.Security.Policy;

namespace GalviDex.Base
{
    [AttributeUsage(AttributeTargets.Assembly)]
    public abstract class GalviDexAsmAttribute : Attribute
    {
        public abstract object Value { get; }
    }

    [AttributeUsage(AttributeTargets.Assembly)]
    public sealed class AssemblyRequiredLanriNorCatalog : GalviDexAsmAttribute
    {
        private readonly DateTime requiredLanriNorCatalog;

        /// <summary>
        /// An impossible date, such as month 13, makes the DateTime constructor throw when the
        /// attribute is instantiated through reflection.
        /// </summary>
        public AssemblyRequiredLanriNorCatalog(int year, int month, int day)
        {
            this.requiredLanriNorCatalog = new DateTime(year, month, day);
        }

        public override object Value => this.requiredLanriNorCatalog;
    }

    [AttributeUsage(AttributeTargets.Assembly)]
    public sealed class AssemblySVNDate : GalviDexAsmAttribute
    {
        private readonly DateTime SVNDate;

        public AssemblySVNDate(string SVNDateString)
        {
            try
            {
                // The string must match day/month/year with two-digit day and month and a
                // four-digit year.
                this.SVNDate = Convert.ToDateTime(DateTime.ParseExact(SVNDateString, "dd/MM/yyyy",
                  System.Globalization.CultureInfo.InvariantCulture));
            }
            catch (FormatException)
            {
                // A malformed string yields DateTime.MinValue instead of failing attribute
                // retrieval; only FormatException is caught.
                this.SVNDate = DateTime.MinValue;
            }
        }

        public override object Value => this.SVNDate;
    }

    [AttributeUsage(AttributeTargets.Assembly)]
    public sealed class AssemblyVersionDescription : GalviDexAsmAttribute
    {
        private readonly string VersionDescription;

        public AssemblyVersionDescription(string VersionDescription)
        {
            this.VersionDescription = VersionDescription;
        }

        public override object Value => VersionDescription;
    }
}
