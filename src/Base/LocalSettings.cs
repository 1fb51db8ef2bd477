/*
 * Holds machine-wide settings that do not depend on the logged-in user, kept in a settings table
 * and mirrored in an XML file in the data directory. A single instance is created under a lock,
 * and its PropertyChanged notifications for SiteNr are forwarded as CurrentSiteChanged.
 * ReReadFromXml flushes, then copies each XML element named like a known setting into the store,
 * or assigns first-run defaults when the file is absent. WriteToXml adds missing elements and
 * overwrites only settings that have a public setter, so getter-only values are edited only in the
 * file. The database queries address one column per setting and never insert or delete rows.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using System.Collections.Generic;
using System.Reflection;
using GalviDex.Base.Exceptions;

namespace GalviDex.Base
{
    /// <summary>
    /// Repräsentiert lokale Einstellungen eines Rechners, die unabhängig zu einem User sind
    /// </summary>
    public class LocalSettings : WTSettings
    {
        #region defines

        private static string XMLName = "WTLSet.xml";

        /// <summary>
        /// Recomputed on every access from WTIO.DrabeRelDataDirectory, so it follows any change to
        /// that directory.
        /// </summary>
        private static string WTLSXMLPath => Path.Combine(WTIO.DrabeRelDataDirectory, XMLName);

        #endregion

        #region members

        private static LocalSettings Instance;
        /// <summary>
        /// Guards only the creation and event hookup in GetInstance.
        /// </summary>
        private static readonly object LSMTLock = new object();

        #endregion

        #region Overrides

        protected override string TableName
        {
            get { return "LanriNor"; }
        }

        protected override bool UserDependent
        {
            get { return false; }
        }

        protected override WTSettings.eMode Mode
        {
            get { return eMode.Setting; }
        }

        protected override string SettingRoot
        {
            get { return @"HKEY_CURRENT_USER\Software\LanriNor\LanriNor\Settings"; }
        }

        #endregion

        #region Programspezifische Einstellungen, Readonly

        /// <summary>
        /// wtInitialized ist gesetzt wenn das Programm vom Administrator initialisiert wurde,
        /// d.h. Ports und andere Werte für die Kommunikation mit der Maschine eingestellt
        /// wurden.
        /// </summary>
        public bool WTInitialized
        {
            get
            {
                return GetSetting(nameof(WTInitialized), false);
            }
            set
            {
                SetSetting(nameof(WTInitialized), value);
            }
        }


        public bool Menu1Collapsed
        {
            get { return GetSetting(nameof(Menu1Collapsed), false); }
            set { SetSetting(nameof(Menu1Collapsed), value); }
        }

        public bool Menu2Collapsed
        {
            get { return GetSetting(nameof(Menu2Collapsed), false); }
            set { SetSetting(nameof(Menu2Collapsed), value); }
        }

        public bool Menu3Collapsed
        {
            get { return GetSetting(nameof(Menu3Collapsed), false); }
            set { SetSetting(nameof(Menu3Collapsed), value); }
        }

        public bool Menu4Collapsed
        {
            get { return GetSetting(nameof(Menu4Collapsed), false); }
            set { SetSetting(nameof(Menu4Collapsed), value); }
        }

        public bool Menu5Collapsed
        {
            get { return GetSetting(nameof(Menu5Collapsed), false); }
            set { SetSetting(nameof(Menu5Collapsed), value); }
        }

        /// <summary>
        /// Letzter erfolgreich angemeldeter Benutzer
        /// </summary>
        public string PreviousUser
        {
            get
            {
                return GetSetting(nameof(PreviousUser), string.Empty);
            }
            set
            {
                SetSetting(nameof(PreviousUser), value);
            }
        }

        /// <summary>
        /// Exportpfad
        /// </summary>
        public string ExportPath
        {
            get
            {
                return GetSetting(nameof(ExportPath), string.Empty);
            }
            set
            {
                SetSetting(nameof(ExportPath), value);
            }
        }

        /// <summary>
        /// Windows NT Authentication benutzen
        /// </summary>
        public bool UseWinLogon
        {
            get
            {
                return GetSetting(nameof(UseWinLogon), false);
            }
            set
            {
                SetSetting(nameof(UseWinLogon), value);
            }
        }

        /// <summary>
        /// Automatische Anmeldung des letzten Users beim Starten
        /// Administrator kann setzen.
        /// </summary>
        public bool UseAutoLogon
        {
            get
            {
                return GetSetting(nameof(UseAutoLogon), false);
            }
            set
            {
                SetSetting(nameof(UseAutoLogon), value);
            }
        }

        /// <summary>
        /// Spindeldrehzahlen nicht anzeigen
        /// </summary>
        public bool NoDispSSlow
        {
            get
            {
                return GetSetting(nameof(NoDispSSlow), false);
            }
            set
            {
                SetSetting(nameof(NoDispSSlow), value);
            }
        }

        /// <summary>
        /// Spindeldrehzahlen in alter Methode nicht anzeigen
        /// </summary>
        public bool NoDispSOld
        {
            get
            {
                return GetSetting(nameof(NoDispSOld), false);
            }
            set
            {
                SetSetting(nameof(NoDispSOld), value);
            }
        }

        /// <summary>
        /// Schnittdaten in alter Methode nicht anzeigen
        /// </summary>
        public bool NoDispCOld
        {
            get
            {
                return GetSetting(nameof(NoDispCOld), false);
            }
            set
            {
                SetSetting(nameof(NoDispCOld), value);
            }
        }

        /// <summary>
        /// Datenbankgröße beim Start nicht ermitteln 
        /// </summary>
        public bool NoDispDBSize
        {
            get
            {
                return GetSetting(nameof(NoDispDBSize), false);
            }
            set
            {
                SetSetting(nameof(NoDispDBSize), value);
            }
        }

        /// <summary>
        /// Überspringt die Bestandsprüfung in Auftragskonsolidierung
        /// </summary>
        public bool SkipStockCheck
        {
            get
            {
                return GetSetting(nameof(SkipStockCheck), false);
            }
            set
            {
                SetSetting(nameof(SkipStockCheck), value);
            }
        }

        /// <summary>
        /// Prozesslistumgebung: liefert gesetzte Standortnr.
        /// </summary>
        public int? SiteNr
        {
            get
            {
                // An unset value reads as null, but the first-run defaults in ReReadFromXml store
                // 0.
                return GetSetting<int?>(nameof(SiteNr), null);
            }
            set
            {
                SetSetting(nameof(SiteNr), value);
            }
        }

        /// <summary>
        /// Raised by Instance_PropertyChanged whenever a PropertyChanged notification names SiteNr;
        /// the SiteNr setter does not raise it itself.
        /// </summary>
        public event EventHandler CurrentSiteChanged;

        protected void OnCurrentSiteChanged(EventArgs e)
        {
            CurrentSiteChanged?.Invoke(this, e);
        }

        public bool BatchRebuild
        {
            get
            {
                return GetSetting(nameof(BatchRebuild), false);
            }
            set
            {
                SetSetting(nameof(BatchRebuild), value);
            }
        }

        public bool Z1MinEnabled
        {
            get
            {
                return GetSetting(nameof(Z1MinEnabled), false);
            }
            set
            {
                SetSetting(nameof(Z1MinEnabled), value);
            }
        }

        #endregion

        #region Programspezifische Einstellungen nur aus WTLSXML

        /// <summary>
        /// Getter-only settings like this one are dropped by GetSettingNames(true), so WriteToXml
        /// creates their element only when it is missing and never overwrites a value edited in the
        /// file.
        /// </summary>
        public string LogisticsHistory => GetSetting(nameof(LogisticsHistory), string.Empty);
        
        // Parameter für Tool Uploads
        public string ToolExec => GetSetting(nameof(ToolExec), string.Empty);
        public string ToolExecHint => GetSetting(nameof(ToolExecHint), string.Empty);

        // Parameter für Job Uploads
        public string JobExec => GetSetting(nameof(JobExec), string.Empty);
        public string JobExecHint => GetSetting(nameof(JobExecHint), string.Empty);

        // Parameter für Duplomovements
        public string DuploMoveExec => GetSetting(nameof(DuploMoveExec), string.Empty);
        
        // Parameter für CutData Uploads
        public string CutDataExec => GetSetting(nameof(CutDataExec), string.Empty);
        public string CutDataExecHint => GetSetting(nameof(CutDataExecHint), string.Empty);

        // bestimmt den Standardnamen bei editieren von Programmen
        public string WorkstationName => GetSetting(nameof(WorkstationName), string.Empty);


        // aktiviert das Übergeben der als Parameter gegeben SQLConnectionTimeout in den SQLCOnnectionStrings
        public string SQLConnectionTimeout => GetSetting(nameof(SQLConnectionTimeout), string.Empty);

        public bool SkipCatalogUpdate => GetSetting(nameof(SkipCatalogUpdate), false);

        public bool Use3DHardwareAcceleration => GetSetting(nameof(Use3DHardwareAcceleration), false);

        public string NcFolderExportDir
        {
            // Unlike the getter-only values around it, this one has a setter and is therefore
            // written back by WriteToXml.
            get => GetSetting(nameof(NcFolderExportDir), string.Empty);
            set => SetSetting(nameof(NcFolderExportDir), value);
        }

        #endregion

        #region Konstruktoren und Singleton 

        public static LocalSettings GetInstance()
        {
            lock ( LSMTLock )
            {
                // Creation and handler hookup share the lock, so the handler is attached exactly
                // once to the single instance.
                if ( Instance == null )
                {
                    Instance = new LocalSettings();
                    Instance.PropertyChanged += Instance_PropertyChanged;
                }
            }
            return Instance;
        }

        private static void Instance_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Uses the static Instance rather than sender, so notifications are always forwarded
            // from the singleton.
            if ( e.PropertyName == nameof(SiteNr) )
                Instance.OnCurrentSiteChanged(EventArgs.Empty);
        }

        public void ReReadFromXml()
        {
            // Flush runs before any file values are copied in.
            Flush();

            try
            {
                if ( File.Exists(WTLSXMLPath) )
                {
                    XDocument SettingsXml = XDocument.Load(WTLSXMLPath);
                    // Takes every descendant of any LocalSettings element, at any depth, and keeps
                    // those whose name matches a setting. Other elements are ignored, and each
                    // value is passed as raw element text.
                    IEnumerable<XElement> DBSome = from el in SettingsXml.Descendants("LocalSettings")
                                                                         .Descendants()
                                                   where GetSettingNames(false).Contains(el.Name.LocalName)
                                                   select el;
                    foreach ( XElement el in DBSome )
                        SetSetting(el.Name.LocalName, el.Value);
                }
                else
                {
                    // First-run defaults when no file exists. They go to the store only and reach
                    // the file only when WriteToXml is called.
                    PreviousUser = "Admin";
                    UseAutoLogon = true;
                    WTInitialized = false;
                    SiteNr = 0;
                }
            }
            catch ( XmlException xe )
            {
                // Malformed XML surfaces as a WTException carrying the file path and parser
                // message; other exceptions, such as IO errors, pass through as they are.
                throw new WTException(WTLSXMLPath + ":\n\n" + xe.Message);
            }
        }

        public void WriteToXml()
        {
            // Every setting name must match a public property of this type; otherwise GetProperty
            // returns null and the GetValue call throws a NullReferenceException.
            var LSType = GetType();
            XDocument SettingsXml;

            if ( File.Exists(WTLSXMLPath) )
            {
                SettingsXml = XDocument.Load(WTLSXMLPath);
                foreach ( var s in GetSettingNames(false) )
                {
                    // Only direct children of the root are checked here. Elements that already
                    // exist keep their text unless the writable pass below refreshes them.
                    if ( SettingsXml.Root.Element(s) == null )
                    {
                        // A null property value produces an empty element.
                        SettingsXml.Root.Add(new XElement(s, LSType.GetProperty(s).GetValue(this, null)));
                    }
                }
            }
            else
            {
                // New file: one element per setting under a LocalSettings root, with null values
                // written as empty text.
                SettingsXml = new XDocument(new XElement("LocalSettings"));
                GetSettingNames(false).ForEach(setting=>
                                                     SettingsXml.Root.Add(
                                                     new XElement(setting, LSType.GetProperty(setting).GetValue(this, null) ?? string.Empty)));
            }
            

            var readWriteSettingNames = GetSettingNames(true);
            // ToList takes a snapshot so that Remove below does not change the sequence being
            // enumerated.
            foreach ( var xmlElem in SettingsXml.Descendants("LocalSettings").Descendants().Where(xmlElem => xmlElem != null).ToList() )
            {
                if ( readWriteSettingNames.Contains(xmlElem.Name.LocalName) )
                {
                    var valueOfSetting = LSType.GetProperty(xmlElem.Name.LocalName).GetValue(this, null);
                    if ( valueOfSetting != null )
                    {
                        // SetValue writes the value's XML string form; e.g. true becomes "true".
                        xmlElem.SetValue(valueOfSetting);
                    }
                    else
                    {
                        // A null writable value removes the element; e.g. SiteNr null drops the
                        // SiteNr element from the saved file.
                        xmlElem.Remove();
                    }
                }
            }

            SettingsXml.Save(WTLSXMLPath);
        }

        private List<string> GetSettingNames(bool readWriteOnly)
        {
            List<string> settingNamesList = new List<string>();
            // Joins the three inherited name lists. With readWriteOnly, each public property
            // lacking a public setter is then removed by name.
            settingNamesList.AddRange(SettingListB);
            settingNamesList.AddRange(SettingListC);
            settingNamesList.AddRange(SettingListL);
            if ( readWriteOnly )
            {
                foreach ( var propertyInfo in GetType().GetProperties() )
                {
                    // GetSetMethod() without arguments returns only a public setter, so a property
                    // with a non-public setter counts as read-only here.
                    if (propertyInfo.GetSetMethod() == null )
                        settingNamesList.Remove(propertyInfo.Name);
                }
            }

            return settingNamesList;
        }

        protected override string GetSelectQuery(string FieldName, STypeChar SettingType)
        {
            // Each setting is a column of the table. WHERE 1=1 applies no filter, so the query
            // reads that column from every row.
            return "SELECT [" + FieldName + "] FROM [" +
                                   this.TableName + "] WHERE 1=1";
        }

        protected override string GetUpdateQuery(string FieldName, STypeChar settingType)
        {
            // Updates the column in every row, with the value bound to @SettingVal.
            return "UPDATE [" + this.TableName + "] SET [" +                    
                            FieldName + "] = @SettingVal WHERE 1=1";
        }

        protected override string GetInsertQuery(string FieldName, STypeChar settingType, int AppUserId)
        {
            // Settings are columns here, so there is no per-setting row to insert or delete; both
            // calls throw NotSupportedException.
            throw new NotSupportedException();
        }

        protected override string GetDeleteQuery(string FieldName)
        {
            throw new NotSupportedException();
        }

        #endregion
    }

}
