/*
 * Holds one typed data model behind an untyped property and raises DataModelChanged when it is
 * replaced.
 */
using System;
using System.Windows;
using GalviDex.Models;
using GalviDex.Models.DataModels;
using GalviDex.Base.Extensions;

namespace GalviDex.Business.Interfaces
{
    public abstract class EntityModel<T> : BaseModel, IEntityModel where T : BaseDataModel
    {
        
        private T _currentDataModel;
        
        public event EventHandler DataModelChanged;

        public BaseDataModel CurrentDataModel
        {
            get { return _currentDataModel; }
            set
            {   
                // Casting to T throws on any other model type; the event fires only when SetField
                // returns true, with the new model as sender.
                if(SetField(ref _currentDataModel, (T) value))
                {
                    DataModelChanged?.Invoke(value, new EventArgs());
                }
            }
        }
    }
}
