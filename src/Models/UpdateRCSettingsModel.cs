/*
 * Holds the check and comment flags, plus IsModeISO and IsModeFDA, which never end up both true
 * through their setters.
 */
using System;

namespace GalviDex.Models
{
    [Serializable]
    public class UpdateRCSettingsModel : BaseModel
    {
        private bool _checkParts;
        public bool CheckParts
        {
            get => _checkParts;
            set => SetField(ref _checkParts, value);
        }

        private bool _checkTools;
        public bool CheckTools
        {
            get => _checkTools;
            set => SetField(ref _checkTools, value);
        }

        private bool _checkToollists;
        public bool CheckToollists
        {
            get => _checkToollists;
            set => SetField(ref _checkToollists, value);
        }

        private bool _checkNCFolder;
        public bool CheckNCFolder
        {
            get => _checkNCFolder;
            set => SetField(ref _checkNCFolder, value);
        }

        private bool _RCCommentMandatory;
        public bool RCCommentMandatory
        {
            get => _RCCommentMandatory;
            set => SetField(ref _RCCommentMandatory, value);
        }

        private bool _isModeIso;
        public bool IsModeISO
        {
            get => _isModeIso;
            set
            {
                // Only when SetField reports a change to true is the other mode cleared, and it is
                // written straight to its field rather than through its property. Setting false
                // never touches the other mode, so both can be false. Example: ISO true, then
                // IsModeFDA = true leaves FDA true and ISO false.
                if (SetField(ref _isModeIso, value) && value)
                {
                    _isModeFda = false;
                }
            }
        }

        private bool _isModeFda;
        public bool IsModeFDA
        {
            get => _isModeFda;
            set
            {
                if (SetField(ref _isModeFda, value) && value)
                {
                    _isModeIso = false;
                }
            }
        }
    }
}
