/*
 * Extends ActionInsertContModel with a current commission record, an id array and two string
 * values, and fixes its report tree location.
 */
using GalviDex.Models.DataModels;

namespace GalviDex.Models
{
    public class ActionPurchaseOrdersModel : ActionInsertContModel
    {
        private CommissionDataModel _currentCommission;
        private int[] _rAAIds;
        private string _originalSubject;
        private string _originalCaption;

        public ActionPurchaseOrdersModel()
        {
            // Starts with the inherited AllAddresses set to false.
            AllAddresses = false;
        }

        public CommissionDataModel CurrentCommission
        {
            get => _currentCommission;
            set => SetField(ref _currentCommission, value);
        }

        public int[] RAAIds
        {
            get => _rAAIds;
            // SetField compares arrays by reference. Assigning a new array with equal contents
            // still raises the event, while changing an element in place raises none.
            set => SetField(ref _rAAIds, value);
        }

        public string OriginalSubject
        {
            get => _originalSubject;
            set => SetField(ref _originalSubject, value);
        }

        public string OriginalCaption
        {
            get => _originalCaption;
            set => SetField(ref _originalCaption, value);
        }

        public override string ReportTreeLocation => @"6-Stock\Commission";
    }
}
