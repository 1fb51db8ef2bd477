/*
 * Holds the state of an action insert view: the action being entered, the parts available and the
 * parts already inserted, the row selected in each grid, and switches that enable or lock the
 * input controls. Setting ControlsEnabled sets both ActionTextEnabled and QuantityEnabled to the
 * same value, so one assignment locks or unlocks all three.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using GalviDex.Models;

namespace GalviDex.Models
{
    /// <summary>
    /// The debugger shows the type name, UniqueID and the action's price; the null-conditional
    /// keeps the display working when Action is null.
    /// </summary>
    [DebuggerDisplay("{GetType().Name}({UniqueID}): Price={Action?.Price}")]
    public class ActionInsertModel : ActionInsertWithExternalStockAppModel
    {
        private bool _asOrderInfo;

        private InsertedActionPart _selectedInsertedActionPart;

        private AvailablePartModel _selectedAvailablePart;

        private string _previousDisplayedId;

        /// <summary>
        /// The three enable switches start true, so the controls are usable until something turns
        /// them off.
        /// </summary>
        private bool _controlsEnabled = true;

        private bool _actionTextEnabled = true;

        private bool _quantityEnabled = true;

        /// <summary>
        /// The base constructor has already created a CurrentActionModel; assigning Action here
        /// replaces it with another new one through SetField.
        /// </summary>
        public ActionInsertModel()
        {
            InsertedParts = new BindingList<InsertedActionPart>();
            AvailableParts = new BindingList<AvailablePartModel>();
            Action = new CurrentActionModel();
        }

        public bool AsOrderInfo
        {
            get
            {
                return _asOrderInfo;
            }
            set
            {
                SetField(ref _asOrderInfo, value);
            }
        }

        public bool ControlsEnabled
        {
            get
            {
                return _controlsEnabled;
            }
            set
            {
                // The two sub-switches are set first, so their notifications go out before the one
                // for ControlsEnabled. Setting either one alone later can make it differ from
                // ControlsEnabled.
                ActionTextEnabled = value;
                QuantityEnabled = value;
                SetField(ref _controlsEnabled, value);
            }
        }

        /// <summary>
        /// Not enabled while searching for existing Actions
        /// </summary>
        public bool ActionTextEnabled
        {
            get
            {
                return _actionTextEnabled;
            }
            set
            {
                SetField(ref _actionTextEnabled, value);
            }
        }

        /// <summary>
        /// Not enabled while searching for existing Actions
        /// </summary>
        public bool QuantityEnabled
        {
            get
            {
                return _quantityEnabled;
            }
            set
            {
                SetField(ref _quantityEnabled, value);
            }
        }

        /// <summary>
        /// Selected part in dgvParticipants
        /// </summary>
        public InsertedActionPart SelectedInsertedPart
        {
            get
            {
                return _selectedInsertedActionPart;
            }
            set
            {
                SetField(ref _selectedInsertedActionPart, value);
            }
        }

        /// <summary>
        /// Selected part in dgvParts
        /// </summary>
        public AvailablePartModel SelectedAvailablePart
        {
            get
            {
                return _selectedAvailablePart;
            }
            set
            {
                SetField(ref _selectedAvailablePart, value);
            }
        }

        /// <summary>
        /// Necessary for loading from other dBs as tApplikat can only contain one dB
        /// </summary>
        public string PreviousDisplayedID
        {
            get
            {
                return _previousDisplayedId;
            }
            set
            {
                SetField(ref _previousDisplayedId, value);
            }
        }

        /// <summary>
        /// These are auto-properties, so replacing either list raises no change and a view bound to
        /// the old list is not told; changes to a list's contents are notified by the BindingList
        /// itself.
        /// </summary>
        public BindingList<AvailablePartModel> AvailableParts { get; set; }

        public BindingList<InsertedActionPart> InsertedParts { get; set; }
    }
}
