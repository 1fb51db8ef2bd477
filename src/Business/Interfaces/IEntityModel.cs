using System;
using GalviDex.Models.DataModels;

namespace GalviDex.Business.Interfaces
{
    /// <summary>
    /// A model that holds one current data record and reports when it is replaced.
    /// </summary>
    public interface IEntityModel
    {
        BaseDataModel CurrentDataModel { get; set; }
        event EventHandler DataModelChanged;
    }
}
