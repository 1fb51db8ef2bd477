/*
 * An id and text pair for list controls. Both setters call NotifyPropertyChanged with the
 * property's name on every assignment, even when the value is unchanged. Id is virtual.
 */
using System;

namespace GalviDex.Models
{
    [Serializable]
    public class SelectListItem : BaseModel
    {
        private string _text;
        public string Text
        {
            get => _text;
            set
            {
                _text = value;
                NotifyPropertyChanged("Text");
            }
        }

        private int _id;
        public virtual int Id
        {
            get => _id;
            set
            {
                _id = value;
                NotifyPropertyChanged("Id");
            }
        }
    }
}
