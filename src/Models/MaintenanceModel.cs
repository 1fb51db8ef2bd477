/*
 * Collects what a maintenance or about view displays: license texts, component file names,
 * versions, paths, user and role information, unit system choice and enable/visibility flags. Most
 * properties are plain fields set through SetField. Some defaults are computed when the model is
 * constructed, from the language captions, the I/O root directory and the application's release
 * date. Component version and path properties are read-only views of WTFile objects that are set
 * through write-only properties.
 */
using GalviDex.Base;
using GalviDex.Controllers;
using GalviDex.Models.DataModels;

namespace GalviDex.Models
{
    public class MaintenanceModel : BaseModel
    {
        /// <summary>
        /// The six license texts read "?" until real text is assigned.
        /// </summary>
        private string _licenseText1 = "?";
        public string LicenseText1
        {
            get { return _licenseText1; }

            set { SetField(ref _licenseText1, value); }
        }

        private string _licenseText2 = "?";
        public string LicenseText2
        {
            get { return _licenseText2; }

            set { SetField(ref _licenseText2, value); }
        }

        private string _licenseText3 = "?";
        public string LicenseText3
        {
            get { return _licenseText3; }

            set { SetField(ref _licenseText3, value); }
        }

        private string _licenseText4 = "?";
        public string LicenseText4
        {
            get { return _licenseText4; }

            set { SetField(ref _licenseText4, value); }
        }
        
        private string _licenseText5 = "?";
        public string LicenseText5
        {
            get { return _licenseText5; }

            set { SetField(ref _licenseText5, value); }
        }

        private string _licenseText6 = "?";
        public string LicenseText6
        {
            get { return _licenseText6; }

            set { SetField(ref _licenseText6, value); }
        }

        /// <summary>
        /// Fixed component file names used as labels; the matching WTFile properties below supply
        /// versions and paths.
        /// </summary>
        private string _wtCompLabel = "WTComp.dll";
        public string WTCompLabel
        {
            get { return _wtCompLabel; }

            set { SetField(ref _wtCompLabel, value); }
        }

        private string _wtdncLabel = "WTDNC.ocx";
        public string WTDNCLabel
        {
            get { return _wtdncLabel; }

            set { SetField(ref _wtdncLabel, value); }
        }

        private string _winLineLabel = "WinLine.dll";
        public string WinLineLabel
        {
            get { return _winLineLabel; }

            set { SetField(ref _winLineLabel, value); }
        }

        private string _shapeLabel = "WTShape.exe";
        public string ShapeLabel
        {
            get { return _shapeLabel; }

            set { SetField(ref _shapeLabel, value); }
        }

        private string _presettingLabel = "WT-PresettingTool.exe";
        public string PresettingLabel
        {
            get { return _presettingLabel; }

            set { SetField(ref _presettingLabel, value); }
        }

        private string _reportingLabel = "WT-Reporting.exe";
        public string ReportingLabel
        {
            get { return _reportingLabel; }

            set { SetField(ref _reportingLabel, value); }
        }

        private string _dxfGeneratorLabel = "WTDxfGenerator.exe";
        public string DXFGeneratorLabel
        {
            get { return _dxfGeneratorLabel; }

            set { SetField(ref _dxfGeneratorLabel, value); }
        }

        /// <summary>
        /// Looked up once from the language captions when the model is constructed; later language
        /// changes do not update it unless the property is set again.
        /// </summary>
        private string _swLanguage = WTLanguage.GetDefaultInstance().GetCaptionSafe("All", "All", "LanguageIdentification");
        public string SWLanguage
        {
            get { return _swLanguage; }

            set { SetField(ref _swLanguage, value); }
        }

        /// <summary>
        /// Taken from WTIO.DrabeRelRootDirectory at construction time.
        /// </summary>
        private string _wtPath = WTIO.DrabeRelRootDirectory;
        public string WTPath
        {
            get { return _wtPath; }

            set { SetField(ref _wtPath, value); }
        }

        /// <summary>
        /// This value and the data path, data version, database date and language fields below have
        /// no default, so they stay null until set.
        /// </summary>
        private string _wtVersion;
        public string WTVersion
        {
            get { return _wtVersion; }

            set { SetField(ref _wtVersion, value); }
        }

        /// <summary>
        /// Formatted with the current culture's short date pattern at construction time, so the
        /// text shown depends on the culture active then.
        /// </summary>
        private string _wtReleaseDate = ApplicationProperties.SVNDate.ToShortDateString();
        public string WTReleaseDate
        {
            get { return _wtReleaseDate; }

            set { SetField(ref _wtReleaseDate, value); }
        }

        private string _wtDataPath;
        public string WTDataPath
        {
            get { return _wtDataPath; }

            set { SetField(ref _wtDataPath, value); }
        }

        private string _wtDataVersion;
        public string WTDataVersion
        {
            get { return _wtDataVersion; }

            set { SetField(ref _wtDataVersion, value); }
        }

        private string _dbReleaseDate;
        public string DBReleaseDate
        {
            get { return _dbReleaseDate; }

            set { SetField(ref _dbReleaseDate, value); }
        }

        private string _language;
        public string Language
        {
            get { return _language; }

            set { SetField(ref _language, value); }
        }

        /// <summary>
        /// The WTFile properties are write-only. Their values are read back only through the
        /// Version and Path getters below.
        /// </summary>
        private WTFile _wtComp;
        public WTFile WTCompDLL
        {
            set { SetField(ref _wtComp, value); }
        }

        private WTFile _wtdnc;
        public WTFile WTDNCDLL
        {
            set { SetField(ref _wtdnc, value); }
        }

        private WTFile _winLine;
        public WTFile WinLineDLL
        {
            set { SetField(ref _winLine, value); }
        }

        private WTFile _shape;
        public WTFile ShapeDLL
        {
            set { SetField(ref _shape, value); }
        }

        private WTFile _presetting;
        public WTFile PresettingDLL
        {
            set { SetField(ref _presetting, value); }
        }

        private WTFile _reporting;
        public WTFile ReportingDLL
        {
            set { SetField(ref _reporting, value); }
        }

        private WTFile _dxfGenerator;
        public WTFile DXFGeneratorDLL
        {
            set { SetField(ref _dxfGenerator, value); }
        }

        /// <summary>
        /// Each of these getters dereferences the stored WTFile without a null check, so the
        /// matching DLL property must be set before the getter is read. Otherwise it throws
        /// NullReferenceException. For example, reading WTCompVersion before WTCompDLL is assigned
        /// fails.
        /// </summary>
        public string WTCompVersion
        {
            get { return _wtComp.DisplayedVersionInfo; }
        }

        public string WTDNCVersion
        {
            get { return _wtdnc.DisplayedVersionInfo; }
        }

        public string WinLineVersion
        {
            get { return _winLine.DisplayedVersionInfo; }
        }

        public string ShapeVersion
        {
            get { return _shape.DisplayedVersionInfo; }
        }

        public string PresettingVersion
        {
            get { return _presetting.DisplayedVersionInfo; }
        }

        public string ReportingVersion
        {
            get { return _reporting.DisplayedVersionInfo; }
        }

        public string DXFGeneratorVersion
        {
            get { return _dxfGenerator.DisplayedVersionInfo; }
        }

        /// <summary>
        /// Like the version getters, these path getters need the matching WTFile to be set first.
        /// </summary>
        public string WTCompPath
        {
            get { return _wtComp.DisplayedFullFilePath; }
        }

        public string WTDNCPath
        {
            get { return _wtdnc.DisplayedFullFilePath; }
        }

        public string WinLinePath
        {
            get { return _winLine.DisplayedFullFilePath; }
        }

        public string ShapePath
        {
            get { return _shape.DisplayedFullFilePath; }
        }

        public string PresettingPath
        {
            get { return _presetting.DisplayedFullFilePath; }
        }

        public string ReportingPath
        {
            get { return _reporting.DisplayedFullFilePath; }
        }

        public string DXFGeneratorPath
        {
            get { return _dxfGenerator.DisplayedFullFilePath; }
        }

        private string _windowsUser;
        public string WindowsUser
        {
            get { return _windowsUser; }

            set { SetField(ref _windowsUser, value); }
        }

        private string _lanriNorUser;
        public string LanriNorUser
        {
            get { return _lanriNorUser; }

            set { SetField(ref _lanriNorUser, value); }
        }

        /// <summary>
        /// Roles are kept as one string rather than a list.
        /// </summary>
        private string _rolesList;
        public string RolesList
        {
            get { return _rolesList; }

            set { SetField(ref _rolesList, value); }
        }

        private bool _wtPlusChecked;
        public bool WTPlusChecked
        {
            get { return _wtPlusChecked; }

            set { SetField(ref _wtPlusChecked, value); }
        }

        /// <summary>
        /// The single stored source for the Metric and Inch properties, which hold no state of
        /// their own.
        /// </summary>
        private UnitSystems _selectedUnitSystem;
        public UnitSystems SelectedUnitSystem
        {
            get { return _selectedUnitSystem; }

            set { SetField(ref _selectedUnitSystem, value); }
        }

        public bool MetricChecked
        {
            // The getter tests the unit system with IsOneOf against NotDefinedDefaultToMetric and
            // Default.
            get { return SelectedUnitSystem.IsOneOf(UnitSystems.NotDefinedDefaultToMetric, UnitSystems.Default); }
            // Writing false does nothing, so clearing the option leaves the unit system unchanged.
            // Writing true stores Default, not NotDefinedDefaultToMetric. The extra notification
            // comes after the new unit system is stored, so listeners re-reading this derived
            // value see it.
            set
            {
                if (value)
                {
                    SelectedUnitSystem = UnitSystems.Default;
                    NotifyPropertyChanged();
                }
            }
        }

        public bool InchChecked
        {
            // Imperial is the only value that reads as inch.
            get { return SelectedUnitSystem == UnitSystems.Imperial; }
            // As with MetricChecked, false is ignored and only true changes the unit system.
            // Setting InchChecked true stores Imperial, after which InchChecked reads true.
            set
            {
                if (value)
                {
                    SelectedUnitSystem = UnitSystems.Imperial;
                    NotifyPropertyChanged();
                }
            }
        }

        /// <summary>
        /// These enable flags start false, so the matching controls stay disabled until a caller
        /// sets them.
        /// </summary>
        private bool _wtPlusEnabled;
        public bool WTPlusEnabled
        {
            get { return _wtPlusEnabled; }

            set { SetField(ref _wtPlusEnabled, value); }
        }

        private bool _metricEnabled;
        public bool MetricEnabled
        {
            get { return _metricEnabled; }

            set { SetField(ref _metricEnabled, value); }
        }

        private bool _inchEnabled;
        public bool InchEnabled
        {
            get { return _inchEnabled; }

            set { SetField(ref _inchEnabled, value); }
        }

        /// <summary>
        /// The auto-login checkbox value is kept apart from NonAutoLoginCheckBoxEnabled, which
        /// controls only whether it can be changed.
        /// </summary>
        private bool _nonAutoLoginChecked;
        public bool NonAutoLoginChecked
        {
            get { return _nonAutoLoginChecked; }

            set { SetField(ref _nonAutoLoginChecked, value); }
        }

        private bool _revisionSettingsEnabled;
        public bool RevisionSettingsEnabled
        {
            get { return _revisionSettingsEnabled; }

            set { SetField(ref _revisionSettingsEnabled, value); }
        }

        private bool _isUserProfessionalAdmin;
        public bool IsUserProfessionalAdmin
        {
            get { return _isUserProfessionalAdmin; }

            set { SetField(ref _isUserProfessionalAdmin, value); }
        }

        private bool _changePasswordEnabled;
        public bool ChangePasswordEnabled
        {
            get { return _changePasswordEnabled; }

            set { SetField(ref _changePasswordEnabled, value); }
        }

        private bool _cncDbClearEnabled;
        public bool CNCDBClearEnabled
        {
            get { return _cncDbClearEnabled; }

            set { SetField(ref _cncDbClearEnabled, value); }
        }

        private bool _isUserAdmin;
        public bool IsUserAdmin
        {
            get { return _isUserAdmin; }

            set { SetField(ref _isUserAdmin, value); }
        }

        private bool _compactDatabaseButtonVisible;
        public bool IsCompactDatabaseButtonVisible
        {
            get { return _compactDatabaseButtonVisible; }

            set { SetField(ref _compactDatabaseButtonVisible, value); }
        }

        /// <summary>
        /// This flag is the only one here that starts as true.
        /// </summary>
        private bool _nonAutoLoginCheckBoxEnabled = true;
        public bool NonAutoLoginCheckBoxEnabled
        {
            get { return _nonAutoLoginCheckBoxEnabled; }

            set { SetField(ref _nonAutoLoginCheckBoxEnabled, value); }
        }
    }
}
