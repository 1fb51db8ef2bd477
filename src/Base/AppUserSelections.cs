using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace GalviDex.Base
{
    /// <summary>
    /// Contains all the user selections from selection functions.
    /// </summary>
    public class AppUserSelections : WTSettings
    {
        #region constants

        protected override string TableName { get { return "AppUserSelections"; } }
        protected override bool UserDependent { get { return true; } }
        protected override eMode Mode { get { return eMode.Selection; } }
        /// <summary>
        /// The root includes the current user name, so each user's selections are stored
        /// separately.
        /// </summary>
        protected override string SettingRoot => $@"HKEY_CURRENT_USER\Software\LanriNor\LanriNor\Selections\{TempSettings.GetInstance().UserName}";

        #endregion

        #region setting properties handling data provider access
        /// <summary>
        /// Customer number of the selected owner.
        /// </summary>
        public int SelOwnerNr
        {
            get { return GetSetting<int>(); }
            set { SetSetting(value: value); }
        }

        /// <summary>
        /// Address number of the selected address.
        /// </summary>
        public int? SelAddressNr
        {
            get { return GetSetting<int?>(); }
            set { SetSetting(value: value); }
        }

        /// <summary>
        /// Account number of the selected account.
        /// </summary>
        public int? SelAccountNr
        {
            get { return GetSetting<int?>(); }
            set { SetSetting(value: value); }
        }

        /// <summary>
        /// Part ID of the selected part.
        /// </summary>
        public int? SelPartID
        {
            get { return GetSetting<int?>(); }
            set { SetSetting(value: value); }
        }

        /// <summary>
        /// Class number of the selected class.
        /// </summary>
        public int? SelClassNr
        {
            get { return GetSetting<int?>(); }
            set { SetSetting(value: value); }
        }

        /// <summary>
        /// Machine number of the selected machine.
        /// Machines usually App_MachType > 100, but can be 0 and 100
        /// Setfield operator is used for some cases when machine is selected
        /// machine is like machine grouping, group data is stored as SelClassNr
        /// </summary>
        public int? SelMachineNr
        {
            get { return GetSetting<int?>(); }
            set { SetSetting(value: value); }
        }

        /// <summary>
        /// Machine number of the selected lathe.
        /// Machines usually App_MachType > 100, but can be 0 and 100
        /// Setfield operator is used for some cases when machine is selected
        /// machine is like machine grouping, group data is stored as SelClassNr
        /// </summary>
        public int? SelMachineNrL
        {
            get { return GetSetting<int?>(); }
            // The lathe machine is also written to SelMachineNr, so readers of the general
            // selection see the last machine picked of either kind.
            set { SetSetting(value: value); SetSetting(value: value, settingName: nameof(SelMachineNr)); }
        }

        /// <summary>
        /// Machine number of the selected milling machine.
        /// Machines usually App_MachType > 100, but can be 0 and 100
        /// Setfield operator is used for some cases when machine is selected
        /// machine is like machine grouping, group data is stored as SelClassNr
        /// </summary>
        public int? SelMachineNrT
        {
            get { return GetSetting<int?>(); }
            // This mirrors SelMachineNrL: the milling selection also overwrites the shared
            // SelMachineNr.
            set { SetSetting(value: value); SetSetting(value: value, settingName: nameof(SelMachineNr)); }
        }

        /// <summary>
        /// Material number of the selected material.
        /// </summary>
        public int? SelMaterialNr
        {
            get { return GetSetting<int?>(); }
            set { SetSetting(value: value); }
        }

        /// <summary>
        /// Material class number of the selected material class.
        /// </summary>
        public int? SelMatClassNr
        {
            get { return GetSetting<int?>(); }
            set { SetSetting(value: value); }
        }

        /// <summary>
        /// Machine number of the selected NC machine.
        /// </summary>
        public int? SelNCMachineNr
        {
            get { return GetSetting<int?>(); }
            set { SetSetting(value: value); }
        }

        /// <summary>
        /// Status number of the selected status.
        /// </summary>
        public int? SelStatusNr
        {
            get { return GetSetting<int?>(); }
            set { SetSetting(value: value); }
        }

        /// <summary>
        /// RCComment status number of the selected status.
        /// </summary>
        public int? SelNCObjectTypeNr
        {
            get { return GetSetting<int?>(); }
            set { SetSetting(value: value); }
        }

        /// <summary>
        /// Filter criteria for the selected account identification.
        /// </summary>
        public string SelIdentFilter
        {
            get { return GetSetting(defaultDBValue: string.Empty); }
            set { SetSetting(value: value); }
        }

        /// <summary>
        /// Filter criteria for the selected account customer.
        /// </summary>
        public string SelKundeFilter
        {
            get { return GetSetting(defaultDBValue: string.Empty); }
            set { SetSetting(value: value); }
        }

        /// <summary>
        /// Filter criteria for the selected reference.
        /// </summary>
        public string SelRefFilter
        {
            get { return GetSetting(defaultDBValue: string.Empty); }
            set { SetSetting(value: value); }
        }

        /// <summary>
        /// Filter criteria for the selected part.
        /// </summary>
        public string SelTeileFilter
        {
            get { return GetSetting(defaultDBValue: string.Empty); }
            set { SetSetting(value: value); }
        }

        /// <summary>
        /// Filter criteria for the selected drawing index.
        /// </summary>
        public string SelDrawingIdxFilter
        {
            get { return GetSetting(defaultDBValue: string.Empty); }
            set { SetSetting(value: value); }
        }

        /// <summary>
        /// Filter criteria for the selected work plan.
        /// </summary>
        public string SelWorkSeqFilter
        {
            get { return GetSetting(defaultDBValue: string.Empty); }
            set { SetSetting(value: value); }
        }

        /// <summary>
        /// Stores the filter criteria for the first material description field.
        /// </summary>
        public string SelMatFormFilter1
        {
            get { return GetSetting(defaultDBValue: string.Empty); }
            set { SetSetting(value: value); }
        }

        /// <summary>
        /// Stores the filter criteria for the second material description field.
        /// </summary>
        public string SelMatFormFilter2
        {
            get { return GetSetting(defaultDBValue: string.Empty); }
            set { SetSetting(value: value); }
        }

        /// <summary>
        /// Stores the filter criteria for the third material description field.
        /// </summary>
        public string SelMatFormFilter3
        {
            get { return GetSetting(defaultDBValue: string.Empty); }
            set { SetSetting(value: value); }
        }

        /// <summary>
        /// Gets or sets the material-selection mode.
        /// </summary>
        [SettingDetails(isUnitSetting: false, isDatabase: true)]
        public SelectMaterialFormMode SelMatFormMode
        {
            // The mode is stored as its integer through SelMatFormModeAsInt, whose default of 1
            // applies when no row exists.
            get { return (SelectMaterialFormMode)SelMatFormModeAsInt; }
            set { SelMatFormModeAsInt = (int)value; }
        }


        /// <summary>
        /// Indicates which listed item was last selected in the shopping cart. Used for continuously saving selections when there are consecutive compatible fittings.
        /// </summary>
        [SettingDetails(isUnitSetting: false, isDatabase: true)]
        public int LastShoppingCartIndex
        {
            get { return GetSetting<int>(); }
            set { SetSetting(value: value); }
        }

        /// <summary>
        /// Gets or sets the material-selection mode.
        /// </summary>
        public int SelMatFormModeAsInt
        {
            get { return GetSetting(defaultDBValue: 1); }
            private set { SetSetting(value: value); }
        }

        /// <summary>
        /// Indicates, whether the material search shall only consider certain material qualities.
        /// </summary>
        public bool SelPreferred
        {
            get { return GetSetting(defaultDBValue: false); }
            set { SetSetting(value: value); }
        }

        /// <summary>
        /// Indicates, whether the selection shall ignore release states.
        /// Always true while RC is not enabled.
        /// </summary>
        public bool SelRCStatesAll
        {
            // While RC is disabled this always returns true without reading the database. The
            // stored value counts only when RC is enabled.
            get { return !DrabeRel.IsWTRCEnabled || GetSetting(defaultDBValue: true); }
            set { SetSetting(value: value); }
        }

        /// <summary>
        /// Indicates, whether the selection shall only show parts, which are free for use.
        /// Always false while RC is enabled.
        /// </summary>
        public bool SelRCStatesFreeOnly
        {
            // While RC is enabled this is always false. Only with RC disabled is the stored value,
            // default false, used.
            get { return !DrabeRel.IsWTRCEnabled && GetSetting(defaultDBValue: false); }
            set { SetSetting(value: value); }
        }

        /// <summary>
        /// Indicates the released state of the pending parts.
        /// </summary>
        public int SelRCStatusNr
        {
            get { return GetSetting(defaultDBValue: 0); }
            set { SetSetting(value: value); }
        }

        /// <summary>
        /// Indicates whether classes shall be selected regardless of restrictive criteria or not.
        /// </summary>
        public bool SelClassesAll
        {
            get { return GetSetting<bool>(); }
            set { SetSetting(value: value); }
        }

        /// <summary>
        /// Indicates whether machines with typed machines <101 shall be selected regardless of restrictive criteria or not.
        /// </summary>
        public bool SelMachinesAll
        {
            get { return GetSetting<bool>(); }
            set { SetSetting(value: value); }
        }

        /// <summary>
        /// Indicates whether machines with type 100 shall be selected regardless of restrictive criteria or not.
        /// </summary>
        public bool SelMachinesAllL
        {
            get { return GetSetting<bool>(); }
            // This also overwrites SelMachinesAll, so the general flag follows whichever of the
            // two kinds was set last.
            set { SetSetting(value: value); SetSetting(value: value, settingName: nameof(SelMachinesAll)); }
        }

        /// <summary>
        /// Indicates whether machines with type 101 shall be selected regardless of restrictive criteria or not.
        /// </summary>
        public bool SelMachinesAllT
        {
            get { return GetSetting<bool>(); }
            // This mirrors SelMachinesAllL, and the last write wins in SelMachinesAll.
            set { SetSetting(value: value); SetSetting(value: value, settingName: nameof(SelMachinesAll)); }
        }

        /// <summary>
        /// Indicates whether accounts shall be selected regardless of restrictive criteria or not.
        /// </summary>
        public bool SelAccountsAll
        {
            get { return GetSetting<bool>(); }
            set { SetSetting(value: value); }
        }

        /// <summary>
        /// Indicates whether active and inactive accounts shall be listed.
        /// </summary>
        public bool SelAvailability
        {
            get { return GetSetting<bool>(); }
            set { SetSetting(value: value); }
        }

        /// <summary>
        /// Indicates whether materials shall be selected regardless of restrictive criteria or not.
        /// </summary>
        public bool SelMaterialsAll
        {
            get { return GetSetting<bool>(); }
            set { SetSetting(value: value); }
        }

        /// <summary>
        /// Indicates whether the selected accounts shall match the defined filter criteria exactly or not.
        /// </summary>
        public bool SelExactIdentFilter
        {
            get { return GetSetting<bool>(); }
            set { SetSetting(value: value); }
        }

        /// <summary>
        /// Indicates whether the selected owners shall match the defined filter criteria exactly or not.
        /// </summary>
        public bool SelExactKundeFilter
        {
            get { return GetSetting<bool>(); }
            set { SetSetting(value: value); }
        }

        /// <summary>
        /// Indicates whether the selected references shall match the defined filter criteria exactly or not.
        /// </summary>
        public bool SelExactRefFilter
        {
            get { return GetSetting<bool>(); }
            set { SetSetting(value: value); }
        }

        /// <summary>
        /// Indicates whether the selected parts shall match the defined filter criteria exactly or not.
        /// </summary>
        public bool SelExactTeileFilter
        {
            get { return GetSetting<bool>(); }
            set { SetSetting(value: value); }
        }

        /// <summary>
        /// Indicates whether all statuses shall be listed regardless of filter criteria or not.
        /// </summary>
        public bool SelStatusAll
        {
            get { return GetSetting<bool>(); }
            set { SetSetting(value: value); }
        }

        /// <summary>
        /// Indicates whether all RC comment statuses shall be listed regardless of filter criteria or not.
        /// </summary>
        public bool SelNCStatusAll
        {
            get { return GetSetting(defaultDBValue: true); }
            set { SetSetting(value: value); }
        }

        /// <summary>
        /// Indicates whether the defined drawing index filter shall apply exactly or not.
        /// </summary>
        public bool SelExactDrawingIdxFilter
        {
            get { return GetSetting<bool>(); }
            set { SetSetting(value: value); }
        }

        /// <summary>
        /// Indicates whether the defined workseq filter shall apply exactly or not.
        /// </summary>
        public bool SelExactWorkSeqFilter
        {
            get { return GetSetting<bool>(); }
            set { SetSetting(value: value); }
        }

        /// <summary>
        /// Indicates whether the listed materials shall be reduced to my materials only or not.
        /// </summary>
        public bool SelMatFormMyMatOnly
        {
            get { return GetSetting<bool>(); }
            set { SetSetting(value: value); }
        }

        /// <summary>
        /// Indicates whether the material list shall be searched for every matchcode or not.
        /// </summary>
        public bool SelMatchCodesAll
        {
            get { return GetSetting<bool>(); }
            set { SetSetting(value: value); }
        }

        /// <summary>
        /// Indicates whether the listed accounts shall be reduced to my owner only or not.
        /// </summary>
        public bool AllOwners
        {
            get { return GetSetting<bool>(); }
            set { SetSetting(value: value); }
        }

        /// <summary>
        /// Indicates whether the listed account groups shall be reduced to active only or not.
        /// </summary>
        public bool SelActiveGroups
        {
            get { return GetSetting<bool>(); }
            set { SetSetting(value: value); }
        }

        /// <summary>
        /// Indicates whether the listed account groups shall be reduced to their upper group only or not.
        /// </summary>
        public bool SelUpperGroups
        {
            get { return GetSetting<bool>(); }
            set { SetSetting(value: value); }
        }

        public bool SelSitesAll
        {
            get { return GetSetting(defaultDBValue: true); }
            set { SetSetting(value: value); }
        }

        [SettingDetails(isUnitSetting: false, isDatabase: true)]
        public int? SelSiteNr
        {
            get { return GetSetting<int?>(); }
            // The setter is private. The value is driven only from LocalSettings by the
            // constructor and the site-change handler.
            private set { SetSetting(value: value); }
        }

        /// <summary>
        /// Stock location
        /// 0: disable
        /// 1: In WList stock (all Part List Part without any tool)
        /// 2: Course stock (all Parts with tool)
        /// 3: Part stock (singular Parts)
        /// 4: Tool stock (Stock of an individual Tool)
        /// </summary>
        public int SelStockModeNr
        {
            get { return GetSetting<int>(); }
            set { SetSetting(value: value); }
        }

        /// <summary>
        /// Indicates whether the machines listed in RC shall be filtered by operator's configuration
        /// </summary>
        public bool SelNCMachinesAll
        {
            get { return GetSetting(defaultDBValue: true); }
            set { SetSetting(value: value); }
        }

        public int? SelNCFolderStates
        {
            get { return GetSetting<int?>(); }
            set { SetSetting(value: value); }
        }

        /// <summary>
        /// Indicates whether all statuses shall be shown in RC regardless from the other filter settings or not
        /// </summary>
        public bool SelAllStati
        {
            get { return GetSetting<bool>(); }
            set { SetSetting(value: value); }
        }

        public int? SelNCMachines
        {
            get { return GetSetting<int?>(); }
            set { SetSetting(value: value); }
        }

        public string SelNCFolderName
        {
            get { return GetSetting(defaultDBValue: string.Empty); }
            set { SetSetting(value: value); }
        }

        public string SelNCFolderDescript1
        {
            get { return GetSetting(defaultDBValue: string.Empty); }
            set { SetSetting(value: value); }
        }

        public string SelNCFolderDescript2
        {
            get { return GetSetting(defaultDBValue: string.Empty); }
            set { SetSetting(value: value); }
        }

        public string SelNCFolderDescript3
        {
            get { return GetSetting(defaultDBValue: string.Empty); }
            set { SetSetting(value: value); }
        }

        public string SelNCFolderDrawingIdx
        {
            get { return GetSetting(defaultDBValue: string.Empty); }
            set { SetSetting(value: value); }
        }

        public string SelNCFolderWorkSeq
        {
            get { return GetSetting(defaultDBValue: string.Empty); }
            set { SetSetting(value: value); }
        }

        public short? SelNCFolderRCState
        {
            get { return GetSetting<short?>(); }
            set { SetSetting(value: value); }
        }

        public bool SelAllNCFolderRCState
        {
            get { return GetSetting<bool>(); }
            set { SetSetting(value: value); }
        }

        public bool SelDifInserts
        {
            get { return GetSetting(defaultDBValue: true); }
            set { SetSetting(value: value); }
        }

        public bool SelDifAdjustments
        {
            get { return GetSetting(defaultDBValue: true); }
            set { SetSetting(value: value); }
        }

        public string SelNCObjectsFilter
        {
            get { return GetSetting(defaultDBValue: string.Empty); }
            set { SetSetting(value: value); }
        }

        public int? SelNCObjectTypes
        {
            get { return GetSetting<int?>(); }
            set { SetSetting(value: value); }
        }

        public string SelToolSC_DMC
        {
            get { return GetSetting(defaultDBValue: string.Empty); }
            set { SetSetting(value: value); }
        }

        public string SelToolSC_LColl
        {
            get { return GetSetting(defaultDBValue: string.Empty); }
            set { SetSetting(value: value); }
        }

        public string SelToolSC_CMainArc
        {
            get { return GetSetting(defaultDBValue: string.Empty); }
            set { SetSetting(value: value); }
        }

        public string SelToolSC_CRadius
        {
            get { return GetSetting(defaultDBValue: string.Empty); }
            set { SetSetting(value: value); }
        }

        public string SelToolSC_CLength
        {
            get { return GetSetting(defaultDBValue: string.Empty); }
            set { SetSetting(value: value); }
        }

        public string SelToolSC_Lengt
        {
            get { return GetSetting(defaultDBValue: string.Empty); }
            set { SetSetting(value: value); }
        }

        public string SelToolSearchIdent_IdentNo
        {
            get { return GetSetting(defaultDBValue: string.Empty); }
            set { SetSetting(value: value); }
        }

        public string SelToolSearchIdent_TNo
        {
            get { return GetSetting(defaultDBValue: string.Empty); }
            set { SetSetting(value: value); }
        }

        public string SelcustomCriteria0
        {
            get { return GetSetting(defaultDBValue: string.Empty); }
            set { SetSetting(value: value); }
        }

        public string SelcustomCriteria1
        {
            get { return GetSetting(defaultDBValue: string.Empty); }
            set { SetSetting(value: value); }
        }

        public string SelcustomCriteria2
        {
            get { return GetSetting(defaultDBValue: string.Empty); }
            set { SetSetting(value: value); }
        }

        public string SelNCObjectTypeName
        {
            get { return GetSetting(defaultDBValue: string.Empty); }
            set { SetSetting(value: value); }
        }

        public string SelPartSearchClass_Diameter
        {
            get { return GetSetting(defaultDBValue: string.Empty); }
            set { SetSetting(value: value); }
        }

        public string SelPartSearchClass_Cutting
        {
            get { return GetSetting(defaultDBValue: string.Empty); }
            set { SetSetting(value: value); }
        }

        public string SelPartSearchClass_Radius
        {
            get { return GetSetting(defaultDBValue: string.Empty); }
            set { SetSetting(value: value); }
        }

        public string SelPartSearchClass_Angle
        {
            get { return GetSetting(defaultDBValue: string.Empty); }
            set { SetSetting(value: value); }
        }

        public string SelPartSearchClass_Length
        {
            get { return GetSetting(defaultDBValue: string.Empty); }
            set { SetSetting(value: value); }
        }

        public string SelPartSearchClass_ZConflict
        {
            get { return GetSetting(defaultDBValue: string.Empty); }
            set { SetSetting(value: value); }
        }

        public bool chkTNoChecked
        {
            get { return GetSetting<bool>(); }
            set { SetSetting(value: value); }
        }

        public bool chkOrderChecked
        {
            get { return GetSetting<bool>(); }
            set { SetSetting(value: value); }
        }

        public long? SelLastToolCribId
        {
            get
            {
                // The value is read as int? and widened to long, so a stored id above the int
                // range would not be read as it was written.
                int? id = GetSetting<int?>();
                return (id != null) ? id : null;
            }

            set { SetSetting(value: value); }
        }

        #endregion

        /// <summary>
        /// Returns the singleton instance of the selection settings.
        /// </summary>
        /// <returns></returns>
        public static AppUserSelections GetInstance()
            => Instance ?? (Instance = new AppUserSelections());

        private static AppUserSelections Instance;

        private AppUserSelections()
        {
            // Subscribing keeps SelSiteNr in step with later site changes. The singleton is never
            // released, so the subscription lasts for the whole process.
            LocalSettings.GetInstance().CurrentSiteChanged += AppUserSelections_CurrentSiteChanged;
            // The current site is written to the database as soon as the instance is built, so the
            // first GetInstance call already performs a write.
            SelSiteNr = LocalSettings.GetInstance().SiteNr;
        }

        private void AppUserSelections_CurrentSiteChanged(object sender, EventArgs e)
        {
            // Each site change stores the new site number and raises PropertyChanged for
            // SelSiteNr.
            SelSiteNr = LocalSettings.GetInstance().SiteNr;
        }
    }
}
