/*
 * Holds a contact address with a caption that can be reset to the last accepted value. Caption,
 * Address, Fax, EMail, Text and Rem notify on every assignment, even of the same value, while Nr
 * and Tel store silently. Because it derives from BaseModel, there is no IsModified tracking.
 */
using System.ComponentModel.DataAnnotations;

namespace GalviDex.Models.DataModels
{
    public class AddressDataModel : BaseModel
    {
        private long _nr;
        private string _originCaption;
        private string _caption;
        private string _address;
        private string _tel;
        private string _fax;
        private string _eMail;
        private string _text;
        private string _rem;

        /// <summary>
        /// MemberwiseClone copies every field, including the accepted original caption, so the copy
        /// resets to the same caption as its source.
        /// </summary>
        public AddressDataModel Clone() { return (AddressDataModel)MemberwiseClone(); }

        public long Nr { get => _nr; set => _nr = value; }
        public string Caption
        {
            get => _caption;
            // The first assignment is accepted as the original caption; later ones are kept until
            // AcceptCaption is called, so ResetCaption can return to it.
            set
            {
                _caption = value;
                NotifyPropertyChanged("Caption");
                // Assigning null while no caption is accepted stores null as the original again,
                // so the next assignment still counts as the first.
                if (_originCaption == null) AcceptCaption();
            }
        }
        public void ResetCaption()
        {
            // Goes through the Caption setter, so listeners are notified when the caption returns
            // to its accepted value.
            Caption = _originCaption;
        }
        public void AcceptCaption()
        {
            _originCaption = _caption;
        }
        public string Address
        {
            get => _address;
            set
            {
                _address = value;
                NotifyPropertyChanged("Address");
            }
        }

        public string Tel { get => _tel; set => _tel = value; }

        public string Fax
        {
            get => _fax;
            set
            {
                _fax = value;
                NotifyPropertyChanged("Fax");
            }
        }

        public string EMail
        {
            get => _eMail;
            set
            {
                _eMail = value;
                NotifyPropertyChanged("EMail");
            }
        }

        public string Text
        {
            get => _text;
            set
            {
                _text = value;
                NotifyPropertyChanged("Text");
            }
        }

        public string Rem
        {
            get => _rem;
            set
            {
                _rem = value;
                NotifyPropertyChanged("Rem");
            }
        }
    }
}
