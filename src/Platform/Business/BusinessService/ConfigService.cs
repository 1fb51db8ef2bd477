/*
 * Reads the data path settings of the current workstation into models and writes edited paths back
 * one row at a time.
 */
using System.Collections.Generic;
using static GalviDex.Models.DataPathsConfigModel;
using GalviDex.Platform.WTEntities;

namespace GalviDex.Platform.Business.BusinessService
{
    public class ConfigService : BaseBusinessService
    {
        public IList<DataPathModel> LoadDataPaths() => QueryToList<DataPathModel>(WTDP.GetQuery.S_DataPaths(LanriNorApp.Workstation.WorkstationId));

        public void SaveDataPaths(IEnumerable<DataPathModel> dataPaths)
        {
            foreach (DataPathModel dataPathModel in dataPaths)
            {
                // Each row is reloaded by ID and only DataPath is replaced, so the other columns
                // keep their stored values.
                DataPaths dataPathDBModel = new DataPaths(WTDP, dataPathModel.ID);
                dataPathDBModel.FillData();
                dataPathDBModel.DataPath = dataPathModel.DataPath;
                dataPathDBModel.DBUpdate();
            }
        }
    }
}
