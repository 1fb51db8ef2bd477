using System.Collections.Generic;
using System.Linq;
using GalviDex.DataModels;
using GalviDex.Forms.ActionHandling;

namespace GalviDex.Models
{
    /// <summary>
    /// The write-only setters append SQL filter fragments to FilterList rather than storing values.
    /// Setting one twice adds two fragments.
    /// </summary>
    public class ActionInsertContModel : ActionInsertWithExternalStockAppModel
    {
        public List<string> FilterList { get; } = new List<string>();

        /// <summary>
        /// Both lists are readonly instances, so existing bindings stay attached when the contents
        /// are replaced.
        /// </summary>
        private readonly XBindingList<TransactionItemModel> _allTransactionItems = new XBindingList<TransactionItemModel>();
        private readonly XBindingList<TransactionItemModel> _transactionItems = new XBindingList<TransactionItemModel>();
        public bool ignoreSelectedItemChangeEvent = false;
        private bool _allAddresses = true;

        public ActionInsertContModel()
        {
            // Any change to the visible items, including a mass reset, refreshes the total.
            _transactionItems.ListChanged += delegate { NotifyPropertyChanged(nameof(PriceTotalAmount)); };
        }

        /// <remarks>
        /// Performs a full copy of the provided sequence on value assignment. The rational is that
        /// the set happens rather rare, while the set of the individual values are very frequent.
        /// </remarks>
        public XBindingList<TransactionItemModel> AllTransactionItems
        {
            get => _allTransactionItems;
            set
            {
                _allTransactionItems.Clear();
                // AddRange clears again by default, then raises a single reset instead of one
                // event per item.
                _allTransactionItems.AddRange(value);
            }
        }

        public XBindingList<TransactionItemModel> TransactionItems => _transactionItems;

        /// <summary>
        /// Items with a null PriceLine are skipped by Sum. An empty list gives 0.
        /// </summary>
        public float PriceTotalAmount => TransactionItems.Sum(x => x.PriceLine).GetValueOrDefault();

        public virtual string ReportTreeLocation
        {
            get
            {
                // Empty in this class. Subclasses override it.
                return "";
            }
        }
        public int SiteNrFrom
        {
            set
            {
                FilterList.Add($"AccountsFrom.SiteNr={value}");
            }
        }

        public int ActionState
        {
            set
            {
                FilterList.Add($"Actions.State={value}");
            }
        }

        /// <summary>
        /// Whether transactions with addresses that are not present in the current configuration
        /// (which may be due to a different company being currently loaded) should be part of the
        /// list of transactions shown to the user.
        /// </summary>
        public bool AllAddresses
        {
            get
            {
                return _allAddresses;
            }
            set
            {
                SetField(ref _allAddresses, value);
            }
        }

        public int CommissionNr
        {
            set
            {
                FilterList.Add($"Actions.CommissionNr={value}");
            }
        }

        public int[] ActionType
        {
            set
            {
                // An empty array produces an empty IN list.
                string idsList = string.Join(",", value.Select(i => i.ToString()));

                FilterList.Add("Actions.ActionTypeNr IN (" + idsList + ")");
            }
        }
    }
}
