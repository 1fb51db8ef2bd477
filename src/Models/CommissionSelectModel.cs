using System.Collections.Generic;
using System.ComponentModel;

namespace GalviDex.Models
{
    /// <summary>
    /// Stores data used by the CommissionSelect form.
    /// </summary>
    public class CommissionSelectModel : BaseModel
    {
        /// <summary>
        /// Provides a nested data model for commission items, as listed in the CommissionSelect form.
        /// </summary>
        public class CommissionItem
        {
            /// <summary>
            /// Plain class without change notification. Editing an item's properties in place does
            /// not refresh a bound grid; only adding or removing through the BindingList does.
            /// </summary>
            public int Nr { get; set; }
            public string Caption { get; set; }
            public string Subject { get; set; }
            public string ComText { get; set; }
            public string AddressesCaption { get; set; }
        }

        /// <summary>
        /// Is used to store all commission item data.
        /// </summary>
        public List<CommissionItem> CommissionItems { get; set; }

        /// <summary>
        /// Is used to store the commission items which are visible in the Data GridView of CommissionSelect form.
        /// </summary>
        public BindingList<CommissionItem> VisibleCommissionItems { get; set; }

        /// <summary>
        /// Null means no commission is focused.
        /// </summary>
        private int? _highlightedCommissionId;

        /// <summary>
        /// The commission which is focused in the CommissionSelect form.
        /// </summary>

        public int? HighlightedCommissionId
        {
            get => _highlightedCommissionId; 
            // Unlike SetField, this raises PropertyChanged on every assignment, even when the
            // value is unchanged.
            set
            {
                _highlightedCommissionId = value;
                NotifyPropertyChanged(nameof(HighlightedCommissionId));
            }
        }
        
        /// <summary>
        /// The text used as filter text in CommissionSelect form.
        /// </summary>
        public string FilterText
        {
            get => _filterText;
            // Notifies on every assignment, including a repeat of the same text.
            set
            {
                _filterText = value;
                NotifyPropertyChanged(nameof(FilterText));
            }
        }

        /// <summary>
        /// Starts empty, not null, so filtering code can read it without a null check.
        /// </summary>
        private string _filterText = "";

        public CommissionSelectModel()
        {
            // Both lists start empty so the form can bind before any data is loaded.
            CommissionItems = new List<CommissionItem>();
            VisibleCommissionItems = new BindingList<CommissionItem>();
        }
    }
}
