/*
 * Base for models that map to a named database table, adding an ID and a modified flag to
 * BaseModel.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.CompilerServices;
using GalviDex.Base.UI.Results;

namespace GalviDex.Models.DataModels
{
    public abstract class BaseDataModel : BaseModel
    {
        private int _id;

        [NotMapped, Browsable(false)]
        public abstract string TableName { get; }

        [NotMapped, Browsable(false)]
        public abstract Message TableNameMessage { get; }

        public virtual int ID { get => _id; set => SetField(ref _id, value); }
        [Browsable(false), NotMapped]
        public bool IsModified { get; set; }

        /// <summary>
        /// Every notification through this method sets IsModified to true. The flag is cleared only
        /// when a caller assigns it.
        /// </summary>
        protected override void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            base.NotifyPropertyChanged(propertyName);
            IsModified = true;
        }

    }
}
