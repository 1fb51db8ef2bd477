/*
 * Holds one role's rights as a flat set of bool flags for binding, next to the list of roles and
 * the selected role. Every right property reads its own private field and writes it through the
 * inherited SetField, so no flag reads or changes another. ResetRights sets each right property
 * back to false through those same setters. It leaves Roles, SelectedRole and
 * IsAdministrationEnabled as they are. Calling it before applying another role's flags keeps flags
 * from the previous role from carrying over.
 */
using System.ComponentModel;

namespace GalviDex.Models
{
    // ReSharper disable once InconsistentNaming
    public class RoleRightModel : BaseModel
    {
        /// <summary>
        /// Global flags. Like every bool field, each backing field starts false. In this class it
        /// is written only by its property's SetField call, including when ResetRights goes through
        /// those properties.
        /// </summary>
        private bool _administration;
        private bool _qLanriNorLic;
        private bool _changePwd;
        private bool _qCNCLic;

        /// <summary>
        /// Parts, Tools, Lists, Pics and CutData each have three flags with the suffixes _R, _W and
        /// _ND. Nothing here makes one flag of a triple depend on another, so any combination of
        /// the three can be stored.
        /// </summary>
        private bool _parts_R;
        private bool _parts_W;
        private bool _parts_ND;
        private bool _tools_R;
        private bool _tools_W;
        private bool _tools_ND;
        /// <summary>
        /// ToolPartsCatalog is a single flag with no _R/_W/_ND split.
        /// </summary>
        private bool _toolPartsCatalog;
        private bool _lists_R;
        private bool _lists_W;
        private bool _lists_ND;
        private bool _pics_R;
        private bool _pics_W;
        private bool _pics_ND;
        private bool _cutData_R;
        private bool _cutData_W;
        private bool _cutData_ND;
        
        /// <summary>
        /// One flag per master data area, with no separate read and write flags.
        /// </summary>
        private bool _cams;
        private bool _catalogs;
        private bool _classes;
        private bool _dxfConfig;
        private bool _groups;
        private bool _machines;
        private bool _masks;
        private bool _matchCodes;
        private bool _materials;
        private bool _rptDesigner;


        /// <summary>
        /// PcsManager read flags. Each has a write flag of the same stem in the next group, e.g.
        /// _pcs_Reset_R and _pcs_Reset_W, and the two are stored independently.
        /// </summary>
        private bool _pcs_JobToolLists_R;
        private bool _pcs_Reset_R;
        private bool _pcs_JobMaster_R;
        private bool _pcs_Duplos_R;
        private bool _pcs_Locations_R;

        private bool _pcs_JobToolLists_W;
        private bool _pcs_Reset_W;
        private bool _pcs_JobMaster_W;
        private bool _pcs_Duplos_W;
        private bool _pcs_Locations_W;

        /// <summary>
        /// One general flag, then _W and _R flags for JC00 to JC80 in steps of ten, 18 in all,
        /// declared out of numeric order. The read flag for JC00 lives in _psc_JC00_R, which backs
        /// PCS_JC00_R.
        /// </summary>
        private bool _pcs_UnrestrictedNetListEdit;
        private bool _pcs_JC40_W;
        private bool _pcs_JC30_W;
        private bool _pcs_JC20_W;
        private bool _pcs_JC10_W;
        private bool _pcs_JC00_W;
        private bool _pcs_JC40_R;
        private bool _pcs_JC30_R;
        private bool _pcs_JC20_R;
        private bool _pcs_JC10_R;
        private bool _psc_JC00_R;
        private bool _pcs_JC80_W;
        private bool _pcs_JC70_W;
        private bool _pcs_JC60_W;
        private bool _pcs_JC50_W;
        private bool _pcs_JC80_R;
        private bool _pcs_JC70_R;
        private bool _pcs_JC60_R;
        private bool _pcs_JC50_R;

        /// <summary>
        /// Seven NC folder flags followed by four NCO file flags. All are independent bools, and
        /// none implies another.
        /// </summary>
        private bool _ncFolder_R;
        private bool _ncFolder_W;
        private bool _ncFolder_ID;
        private bool _ncFolder_CST;
        private bool _ncFolder_N;
        private bool _ncFolder_D;
        private bool _ncFolder_S;
        private bool _ncoFiles_RE;
        private bool _ncoFiles_RF;
        private bool _ncoFiles_RG;
        private bool _ncoFiles_RA;

        /// <summary>
        /// The remaining single flags, grouped to match the comments on their properties further
        /// down.
        /// </summary>
        private bool _addresses;
        private bool _priceList;
        private bool _logisticsSetup;

        private bool _rc_cascade;
        private bool _rc_tracking;
        private bool _rcSettings;

        private bool _presetting;
        private bool _mem;

        /// <summary>
        /// _roles and _selectedRole are not rights, and ResetRights leaves both as they are. The
        /// list reference stays null until a caller assigns one.
        /// </summary>
        private BindingList<RoleItemModel> _roles;
        private RoleItemModel _selectedRole;
        /// <summary>
        /// Because this field is public, code can assign it directly. Only assignments made through
        /// IsAdministrationEnabled go through SetField.
        /// </summary>
        public bool _isAdministrationEnabled;
        private bool _DXSearchPublicChange;

        /// <summary>
        /// Unlike the right flags, replacing the list is a plain assignment without SetField. Edits
        /// inside the list are reported by BindingList's own ListChanged event.
        /// </summary>
        public BindingList<RoleItemModel> Roles
        {
            get => _roles;
            set => _roles = value;
        }

        // Global
        public bool Administration
        {
            // Administration is stored apart from IsAdministrationEnabled, and nothing in this
            // class sets one from the other.
            get => _administration;
            set => SetField(ref _administration, value);
        }

        public bool QLanriNorLic
        {
            get => _qLanriNorLic;
            set => SetField(ref _qLanriNorLic, value);
        }

        /// <summary>
        /// The property is spelled ChangePWD while its field is _changePwd. Bindings by name must
        /// use the property spelling.
        /// </summary>
        public bool ChangePWD
        {
            get => _changePwd;
            set => SetField(ref _changePwd, value);
        }

        public bool QCNCLic
        {
            get => _qCNCLic;
            set => SetField(ref _qCNCLic, value);
        }

        // Arbeitsvorbereitung
        // Parts
        public bool Parts_R
        {
            // Each flag of a triple is set on its own: making Parts_W true leaves Parts_R
            // unchanged. Any rule that writing needs reading has to be enforced outside this
            // class.
            get => _parts_R;
            set => SetField(ref _parts_R, value);
        }

        public bool Parts_W
        {
            get => _parts_W;
            set => SetField(ref _parts_W, value);
        }

        public bool Parts_ND
        {
            get => _parts_ND;
            set => SetField(ref _parts_ND, value);
        }

        // Tools
        public bool Tools_R
        {
            get => _tools_R;
            set => SetField(ref _tools_R, value);
        }

        public bool Tools_W
        {
            get => _tools_W;
            set => SetField(ref _tools_W, value);
        }

        public bool Tools_ND
        {
            get => _tools_ND;
            set => SetField(ref _tools_ND, value);
        }

        // Tool-Parts
        public bool ToolPartsCatalog
        {
            get => _toolPartsCatalog;
            set => SetField(ref _toolPartsCatalog, value);
        }

        // Lists
        public bool Lists_R
        {
            get => _lists_R;
            set => SetField(ref _lists_R, value);
        }

        public bool Lists_W
        {
            get => _lists_W;
            set => SetField(ref _lists_W, value);
        }

        public bool Lists_ND
        {
            get => _lists_ND;
            set => SetField(ref _lists_ND, value);
        }

        // Pics
        public bool Pics_R
        {
            get => _pics_R;
            set => SetField(ref _pics_R, value);
        }

        public bool Pics_W
        {
            get => _pics_W;
            set => SetField(ref _pics_W, value);
        }

        public bool Pics_ND
        {
            get => _pics_ND;
            set => SetField(ref _pics_ND, value);
        }


        // Cutting-Data
        public bool CutData_R
        {
            get => _cutData_R;
            set => SetField(ref _cutData_R, value);
        }

        public bool CutData_W
        {
            get => _cutData_W;
            set => SetField(ref _cutData_W, value);
        }

        public bool CutData_ND
        {
            get => _cutData_ND;
            set => SetField(ref _cutData_ND, value);
        }

        // Stammdaten

        // CAMs
        public bool CAMs
        {
            get => _cams;
            set => SetField(ref _cams, value);
        }

        // Catalogs
        public bool Catalogs
        {
            get => _catalogs;
            set => SetField(ref _catalogs, value);
        }

        // Classes
        public bool Classes
        {
            get => _classes;
            set => SetField(ref _classes, value);
        }

        // DXFConfig
        public bool DXFConfig
        {
            get => _dxfConfig;
            set => SetField(ref _dxfConfig, value);
        }

        // Groups
        public bool Groups
        {
            get => _groups;
            set => SetField(ref _groups, value);
        }

        // Machines
        public bool Machines
        {
            get => _machines;
            set => SetField(ref _machines, value);
        }

        // Masks
        public bool Masks
        {
            get => _masks;
            set => SetField(ref _masks, value);
        }

        // MatchCodes
        public bool MatchCodes
        {
            get => _matchCodes;
            set => SetField(ref _matchCodes, value);
        }

        // Materials
        public bool Materials
        {
            get => _materials;
            set => SetField(ref _materials, value);
        }

        // RptDesigner
        public bool RptDesigner
        {
            get => _rptDesigner;
            set => SetField(ref _rptDesigner, value);
        }

        // PcsManager
        // Rights_R
        public bool PCS_JobToolLists_R
        {
            // Read and write flags here are separate properties, so granting PCS_JobToolLists_W
            // does not set PCS_JobToolLists_R.
            get => _pcs_JobToolLists_R;
            set => SetField(ref _pcs_JobToolLists_R, value);
        }

        public bool PCS_Reset_R
        {
            get => _pcs_Reset_R;
            set => SetField(ref _pcs_Reset_R, value);
        }

        public bool PCS_JobMaster_R
        {
            get => _pcs_JobMaster_R;
            set => SetField(ref _pcs_JobMaster_R, value);
        }

        public bool PCS_Duplos_R
        {
            get => _pcs_Duplos_R;
            set => SetField(ref _pcs_Duplos_R, value);
        }


        public bool PCS_Locations_R
        {
            get => _pcs_Locations_R;
            set => SetField(ref _pcs_Locations_R, value);
        }

        // Rights_W
        public bool PCS_JobToolLists_W
        {
            get => _pcs_JobToolLists_W;
            set => SetField(ref _pcs_JobToolLists_W, value);
        }

        public bool PCS_Reset_W
        {
            get => _pcs_Reset_W;
            set => SetField(ref _pcs_Reset_W, value);
        }

        public bool PCS_JobMaster_W
        {
            get => _pcs_JobMaster_W;
            set => SetField(ref _pcs_JobMaster_W, value);
        }

        public bool PCS_Duplos_W
        {
            get => _pcs_Duplos_W;
            set => SetField(ref _pcs_Duplos_W, value);
        }

        public bool PCS_Locations_W
        {
            get => _pcs_Locations_W;
            set => SetField(ref _pcs_Locations_W, value);
        }

        // Rights_JobSearch
        public bool PCS_UnrestrictedNetListEdit
        {
            get => _pcs_UnrestrictedNetListEdit;
            set => SetField(ref _pcs_UnrestrictedNetListEdit, value);
        }

        /// <summary>
        /// The JC properties run 40 down to 00 for _W, then _R, then 80 down to 50 for _W and _R.
        /// ResetRights clears them in this same sequence.
        /// </summary>
        public bool PCS_JC40_W
        {
            get => _pcs_JC40_W;
            set => SetField(ref _pcs_JC40_W, value);
        }

        public bool PCS_JC30_W
        {
            get => _pcs_JC30_W;
            set => SetField(ref _pcs_JC30_W, value);
        }

        public bool PCS_JC20_W
        {
            get => _pcs_JC20_W;
            set => SetField(ref _pcs_JC20_W, value);
        }

        public bool PCS_JC10_W
        {
            get => _pcs_JC10_W;
            set => SetField(ref _pcs_JC10_W, value);
        }

        public bool PCS_JC00_W
        {
            get => _pcs_JC00_W;
            set => SetField(ref _pcs_JC00_W, value);
        }

        public bool PCS_JC40_R
        {
            get => _pcs_JC40_R;
            set => SetField(ref _pcs_JC40_R, value);
        }

        public bool PCS_JC30_R
        {
            get => _pcs_JC30_R;
            set => SetField(ref _pcs_JC30_R, value);
        }

        public bool PCS_JC20_R
        {
            get => _pcs_JC20_R;
            set => SetField(ref _pcs_JC20_R, value);
        }

        public bool PCS_JC10_R
        {
            get => _pcs_JC10_R;
            set => SetField(ref _pcs_JC10_R, value);
        }

        /// <summary>
        /// Backed by _psc_JC00_R, the only PCS property whose field lacks the _pcs_ prefix. A
        /// search by field name must use that spelling.
        /// </summary>
        public bool PCS_JC00_R
        {
            get => _psc_JC00_R;
            set => SetField(ref _psc_JC00_R, value);
        }

        public bool PCS_JC80_W
        {
            get => _pcs_JC80_W;
            set => SetField(ref _pcs_JC80_W, value);
        }

        public bool PCS_JC70_W
        {
            get => _pcs_JC70_W;
            set => SetField(ref _pcs_JC70_W, value);
        }

        public bool PCS_JC60_W
        {
            get => _pcs_JC60_W;
            set => SetField(ref _pcs_JC60_W, value);
        }

        public bool PCS_JC50_W
        {
            get => _pcs_JC50_W;
            set => SetField(ref _pcs_JC50_W, value);
        }

        public bool PCS_JC80_R
        {
            get => _pcs_JC80_R;
            set => SetField(ref _pcs_JC80_R, value);
        }

        public bool PCS_JC70_R
        {
            get => _pcs_JC70_R;
            set => SetField(ref _pcs_JC70_R, value);
        }

        public bool PCS_JC60_R
        {
            get => _pcs_JC60_R;
            set => SetField(ref _pcs_JC60_R, value);
        }

        public bool PCS_JC50_R
        {
            get => _pcs_JC50_R;
            set => SetField(ref _pcs_JC50_R, value);
        }

        // NC Folders
        public bool NCFolder_R
        {
            // NC folder flags are independent of each other: NCFolder_W being true says nothing
            // about NCFolder_R.
            get => _ncFolder_R;
            set => SetField(ref _ncFolder_R, value);
        }

        public bool NCFolder_W
        {
            get => _ncFolder_W;
            set => SetField(ref _ncFolder_W, value);
        }

        public bool NCFolder_ID
        {
            get => _ncFolder_ID;
            set => SetField(ref _ncFolder_ID, value);
        }

        public bool NCFolder_CST
        {
            get => _ncFolder_CST;
            set => SetField(ref _ncFolder_CST, value);
        }

        public bool NCFolder_N
        {
            get => _ncFolder_N;
            set => SetField(ref _ncFolder_N, value);
        }

        public bool NCFolder_D
        {
            get => _ncFolder_D;
            set => SetField(ref _ncFolder_D, value);
        }

        public bool NCFolder_S
        {
            get => _ncFolder_S;
            set => SetField(ref _ncFolder_S, value);
        }

        public bool NCOFiles_RE
        {
            get => _ncoFiles_RE;
            set => SetField(ref _ncoFiles_RE, value);
        }

        public bool NCOFiles_RF
        {
            get => _ncoFiles_RF;
            set => SetField(ref _ncoFiles_RF, value);
        }

        public bool NCOFiles_RG
        {
            get => _ncoFiles_RG;
            set => SetField(ref _ncoFiles_RG, value);
        }

        public bool NCOFiles_RA
        {
            get => _ncoFiles_RA;
            set => SetField(ref _ncoFiles_RA, value);
        }

        // Logistik
        // Addresses
        public bool Addresses
        {
            get => _addresses;
            set => SetField(ref _addresses, value);
        }

        // PriceList
        public bool PriceList
        {
            get => _priceList;
            set => SetField(ref _priceList, value);
        }

        // LogisticsSetup
        public bool LogisticsSetup
        {
            get => _logisticsSetup;
            set => SetField(ref _logisticsSetup, value);
        }

        // Reifencenter
        // rc_cascade
        public bool rc_cascade
        {
            // rc_cascade, rc_tracking and rc_settings keep lower-case property names, so bindings
            // must match that casing exactly. rc_settings is backed by _rcSettings.
            get => _rc_cascade;
            set => SetField(ref _rc_cascade, value);
        }

        // rc_tracking
        public bool rc_tracking
        {
            get => _rc_tracking;
            set => SetField(ref _rc_tracking, value);
        }

        // rc_setting
        public bool rc_settings
        {
            get => _rcSettings;
            set => SetField(ref _rcSettings, value);
        }

        // Rüstzentrum
        // Voreinstellgerät
        public bool Presetting
        {
            get => _presetting;
            set => SetField(ref _presetting, value);
        }

        public bool MEM
        {
            get => _mem;
            set => SetField(ref _mem, value);
        }

        /// <summary>
        /// SelectedRole goes through SetField, unlike Roles. This class does not check that the
        /// item is in Roles, and choosing a role neither loads nor clears any right flag.
        /// </summary>
        public RoleItemModel SelectedRole
        {
            get => _selectedRole;
            set => SetField(ref _selectedRole, value);
        }
        public bool IsAdministrationEnabled
        {
            // Reads the public _isAdministrationEnabled field, so a direct write to that field
            // shows up here too.
            get => _isAdministrationEnabled;
            set => SetField(ref _isAdministrationEnabled, value);
        }

        /// <summary>
        /// Sets every right flag to false through its property setter, so each change passes
        /// through SetField just as an edit would. IsAdministrationEnabled, Roles and SelectedRole
        /// are not touched. Example: if Parts_R and Tools_W were true, both read false afterwards,
        /// and the next role's flags start from all false.
        /// </summary>
        public void ResetRights()
        {
            // The assignments do not follow the declaration order; for example, the Parts, Tools,
            // Lists, Pics and CutData triples come last. No setter reads or writes another field,
            // so the order does not change the end state.
            Administration = false;
            ChangePWD = false;
            CAMs = false;
            Catalogs = false;
            Classes = false;
            DXFConfig = false;
            Groups = false;
            Machines = false;
            Masks = false;
            MatchCodes = false;
            Materials = false;
            RptDesigner = false;
            PCS_JobToolLists_R = false;
            PCS_Reset_R = false;
            PCS_JobMaster_R = false;
            PCS_Duplos_R = false;
            PCS_Locations_R = false;
            PCS_JobToolLists_W = false;
            PCS_Reset_W = false;
            PCS_JobMaster_W = false;
            PCS_Duplos_W = false;
            PCS_Locations_W = false;
            PCS_UnrestrictedNetListEdit = false;
            PCS_JC40_W = false;
            PCS_JC30_W = false;
            PCS_JC20_W = false;
            PCS_JC10_W = false;
            PCS_JC00_W = false;
            PCS_JC40_R = false;
            PCS_JC30_R = false;
            PCS_JC20_R = false;
            PCS_JC10_R = false;
            PCS_JC00_R = false;
            PCS_JC80_W = false;
            PCS_JC70_W = false;
            PCS_JC60_W = false;
            PCS_JC50_W = false;
            PCS_JC80_R = false;
            PCS_JC70_R = false;
            PCS_JC60_R = false;
            PCS_JC50_R = false;
            NCFolder_R = false;
            NCFolder_W = false;
            NCFolder_ID = false;
            NCFolder_CST = false;
            NCFolder_N = false;
            NCFolder_D = false;
            NCFolder_S = false;
            NCOFiles_RE = false;
            NCOFiles_RF = false;
            NCOFiles_RG = false;
            NCOFiles_RA = false;
            Addresses = false;
            PriceList = false;
            LogisticsSetup = false;
            rc_cascade = false;
            rc_tracking = false;
            rc_settings = false;
            Presetting = false;
            MEM = false;
            QLanriNorLic = false;
            QCNCLic = false;
            Parts_R = false;
            Parts_W = false;
            Parts_ND = false;
            Tools_R = false;
            Tools_W = false;
            Tools_ND = false;
            ToolPartsCatalog = false;
            Lists_R = false;
            Lists_W = false;
            Lists_ND = false;
            Pics_R = false;
            Pics_W = false;
            Pics_ND = false;
            CutData_R = false;
            CutData_W = false;
            CutData_ND = false;
            // DXSearchPublicChange is cleared here although its property is declared below this
            // method. A right flag added to the class keeps its old value across a reset unless a
            // line for it is added here.
            DXSearchPublicChange = false;
        }

        /// <summary>
        /// Declared after ResetRights, but it works like every other right flag: it has its own
        /// field, is set through SetField and is cleared by ResetRights.
        /// </summary>
        public bool DXSearchPublicChange
        {
            get => _DXSearchPublicChange;
            set => SetField(ref _DXSearchPublicChange, value);
        }
    }
}
