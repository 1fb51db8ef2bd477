/*
 * Loads the configured data paths for editing and decides which are editable from licence state
 * and administration rights. Saving sends only the paths whose value changed. FillData records
 * each path's OriginalPath, and SaveData compares against it.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

using GalviDex.Base;
using GalviDex.Business.Interfaces;
using GalviDex.Models;
using GalviDex.Platform.Business.BusinessService;
using GalviDex.Platform.WTEntities;

using static GalviDex.Models.DataPathsConfigModel;

namespace GalviDex.Platform.Business.BusinessFacade
{
    public class DataPathsConfigFacade : BaseBusinessFacade, IDBAccessService<DataPathsConfigModel>
    {
        ConfigService _configService = new ConfigService();

		#region IDBAccessService<DataPathsConfigModel> Members

		public DataPathsConfigModel GetModel()
		{
			return new DataPathsConfigModel();
		}

		public void FillData(DataPathsConfigModel model)
		{
			// Get all dataPaths from work database. Even those not defined in enum Platform.WTEntities.DataPath.
			model.DataPaths = new BindingList<DataPathModel>(_configService.LoadDataPaths());

			// For all entities in model save OriginalPath in extra property. Needed for decision if DataPath changed and DataPath has to been updated.
			foreach (var current in model.DataPaths)
			{
				// Paths with no value and the file server path get no OriginalPath here.
				if (current.DataPath == null || current.Name == DataPathHelper.DataPathName.FileServerPath.ToString())
					continue;

				current.OriginalPath = current.DataPath;
			}

            bool hasAdministrationPrivilege = AppUserRightsContextProxy.GetInstance().Administration();
            model.IsBestLicenseValid = WTLicenseProxy.IsToolLibraryLicenseValid || WTLicenseProxy.IsCNCArchiveLicenseValid;
            // Three cases follow. A valid licence without admin rights leaves only the local data
            // paths editable. A valid licence with admin rights makes every path editable. Without
            // a valid licence, every path is read-only.
            model.LocalDataPathsOnly = model.IsBestLicenseValid && !hasAdministrationPrivilege;

            if (model.LocalDataPathsOnly)
            {
                SetDataPathsReadOnly(model, true,
                    model.DataPaths.Where(path => DataPathHelper.LocalDataPathNames.Contains(path.Name)));
            }
            else if (model.IsBestLicenseValid)
            {
                SetDataPathsReadOnly(model, false);
            }
            else
            {
                SetDataPathsReadOnly(model, true);
            }
        }

		/// <summary>
		/// Only entries flagged IsDataPath whose DataPath differs from OriginalPath are passed to
		/// the service.
		/// </summary>
		public void SaveData(DataPathsConfigModel model)
		{
			// Save all local- and network dataPaths.
			_configService.SaveDataPaths(model.DataPaths.Where(path => path.IsDataPath && path.DataPath != path.OriginalPath));
		}
        #endregion

        private void SetDataPathsReadOnly(DataPathsConfigModel model, bool readOnly, IEnumerable<DataPathModel> exceptions = null)
        {
            foreach (var path in model.DataPaths)
            {
                // Paths in exceptions get the opposite flag, e.g. readOnly true with the local
                // paths as exceptions makes only those editable.
                if (exceptions != null && exceptions.Contains(path))
                    path.IsReadOnly = !readOnly;
                else
                    path.IsReadOnly = readOnly;
            }
        }
    }
}
