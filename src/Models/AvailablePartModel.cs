/*
 * Shows a part's UNr and description and an action's quantity through properties that forward to
 * two private inner records. It does not listen to those records, so setting a value raises no
 * PropertyChanged on this model.
 */
using GalviDex.Models.DataModels;

namespace GalviDex.Models
{
    public class AvailablePartModel : BaseModel
    {
        public int? UNr
        {
            get => _basePart.UNr;
            set => _basePart.UNr = value;
        }

        public string Caption
        {
            get => _basePart.Description;
            set => _basePart.Description = value;
        }

        public int? Quantity
        {
            get => _baseAction.Quantity;
            set => _baseAction.Quantity = value;
        }

        private readonly PartDataModel _basePart = new PartDataModel();
        private readonly ActionDataModel _baseAction = new ActionDataModel();

        public AvailablePartModel() { }
    }
}
