using System;
using System.IO;
using System.Linq;
using GalviDex.Base;
using GalviDex.Business.Interfaces;
using GalviDex.Models;
using GalviDex.Platform.Business.BusinessService;

namespace GalviDex.Platform.Business.BusinessFacade
{
    /// <summary>
    /// Business layer of the information page (MaintenanceModel), bound to IMaintenanceService in BusinessModule.
    /// </summary>
    public class MaintenanceFacade : BaseBusinessFacade, IMaintenanceService
    {
        private readonly FileService _fileService = new FileService();

        public MaintenanceModel GetModel()
        {
            // Starts empty; FillData fills it.
            return new MaintenanceModel();
        }

        public void FillData(MaintenanceModel model)
        {
            model.WTVersion = ApplicationProperties.VersionDescription;
            model.WTDataPath = WTDP.Datasource;
            model.WTDataVersion = WTDP.Version.ToString();
            model.Language = WTLanguage.CURRENT_UICULTURE;
            // The components registered as COM classes are found through the registry, the programs beside this one.
            model.WTCompDLL = _fileService.GetDLLInformation(Path.GetFileNameWithoutExtension(model.WTCompLabel));
            model.WTDNCDLL = _fileService.GetDLLInformation(Path.GetFileNameWithoutExtension(model.WTDNCLabel));
            model.WinLineDLL = _fileService.GetDLLInformation(Path.GetFileNameWithoutExtension(model.WinLineLabel));
            model.ShapeDLL = new WTFile(Path.Combine(WTIO.DrabeRelRootDirectory, model.ShapeLabel));
            model.PresettingDLL = new WTFile(Path.Combine(WTIO.DrabeRelRootDirectory, model.PresettingLabel));
            model.ReportingDLL = new WTFile(Path.Combine(WTIO.DrabeRelRootDirectory, model.ReportingLabel));
            model.DXFGeneratorDLL = new WTFile(Path.Combine(WTIO.DrabeRelRootDirectory, model.DXFGeneratorLabel));
            // The compact button shows only when the compact program exists on disk.
            model.IsCompactDatabaseButtonVisible = File.Exists(_fileService.GetWTCompactFilePath());

            var user = WTTechApplication.appUser;
            model.WindowsUser = Environment.UserName;
            model.LanriNorUser = user?.Name;
            // Roles are joined with ", "; with no logged-in user the list is "".
            model.RolesList = user == null ? "" : string.Join(", ", user.AppUserRoles.Select(role => role.UserRole));
            var rights = AppUserRightsContextProxy.GetInstance();
            model.IsUserAdmin = rights.userIsAdmin();
            model.ChangePasswordEnabled = rights.GetRight("ChangePWD");
            model.RevisionSettingsEnabled = rights.GetRight("rc_settings");

            model.SelectedUnitSystem = AppSettings.GetInstance().UnitSystem;
            model.WTPlusChecked = AppSettings.GetInstance().WTPlus;
            // The check box shows the inverse of the setting: checked means UseAutoLogon is off.
            model.NonAutoLoginChecked = !LocalSettings.GetInstance().UseAutoLogon;
        }

        public void SaveData(MaintenanceModel model)
        {
            // Only Imperial or Default is stored, so any other unit system becomes Default when
            // saved.
            AppSettings.GetInstance().UnitSystem = model.InchChecked ? UnitSystems.Imperial : UnitSystems.Default;
            AppSettings.GetInstance().WTPlus = model.WTPlusChecked;
            // Stored inverted, matching FillData.
            LocalSettings.GetInstance().UseAutoLogon = !model.NonAutoLoginChecked;
        }
    }
}
