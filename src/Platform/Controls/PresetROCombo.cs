/*
 * Read-only combo whose items are preset names taken from the WTPS*.xml file names in a folder,
 * plus one blank " " entry, sorted by current culture. The two Has* properties read the list count
 * to tell whether any real choice exists.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Text;
using System.IO;
using GalviDex.Base;
using GalviDex.Base.UI.Controls;
using GalviDex.Shared.UIConstants;

namespace GalviDex.Platform.Controls
{
    public class PresetROCombo : WTComboBox
    {
        private readonly static Logger log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        #region Constructors and assorted user code

        public PresetROCombo()
        {

        }

        public void LoadDS( string presetSearchPath)
        {
            this.DataSource = GetDataSource(presetSearchPath);

        }
        /// <summary>
        /// Both counts cast DataSource to a list, so LoadDS must have run first.
        /// </summary>
        public bool HasSingleEmptyValue => ((List<PresetFileDefinition>)DataSource).Count == 1;

        public bool HasSingleFileValue => ((List<PresetFileDefinition>)DataSource).Count == 2;

        private static List<PresetFileDefinition> GetDataSource( string presetSearchPath)
        {
            string[] allPresetFiles;

            if ( Directory.Exists(presetSearchPath) )
            {
                allPresetFiles = Directory.GetFiles(presetSearchPath, "WTPS*.xml");
            }
            else
            {
                // A missing folder leaves only the blank entry, so HasSingleEmptyValue is true.
                allPresetFiles = new string[0];

            }
            // Capacity counts the extra blank entry.
            var ret = new List<PresetFileDefinition>(allPresetFiles.Length + 1) { new PresetFileDefinition(" ") };
            foreach ( var file in allPresetFiles )
            {
                var fi = Path.GetFileName(file);
                // Drops the first five characters and the ".xml" ending, e.g. "WTPS_Main.xml" (13
                // chars) gives Substring(5, 4) = "Main". "WTPS.xml" also matches the pattern, but
                // there the length is -1 and Substring throws.
                ret.Add(new PresetFileDefinition(fi.Substring(5,fi.Length-5-4)));
            }
            ret.Sort(new PresetFileDefinitionComparer());
            return ret; 
        }

        #endregion Constructors and assorted user code
    }
    public class PresetFileDefinition
    {
        public string PresetFileName { get; }
        public PresetFileDefinition(string presetFileName)
        {
            this.PresetFileName = presetFileName;
        }
    }

    public class PresetFileDefinitionComparer : IComparer<PresetFileDefinition>
    {
        public int Compare(PresetFileDefinition x, PresetFileDefinition y)
        {
            // String.Compare ranks null before any string, so the comparer accepts null items and
            // null names.
            return string.Compare(x?.PresetFileName,y?.PresetFileName,StringComparison.CurrentCulture);
        }
    }
}
