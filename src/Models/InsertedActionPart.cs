/*
 * Combines an action's id, quantity and text with a part's UNr and descriptive fields into one row
 * object, forwarding each property to one of two private inner records.
 */
using GalviDex.Models.DataModels;

namespace GalviDex.Models
{
    public class InsertedActionPart : BaseModel
    {
        /// <summary>
        /// Unlike CurrentActionModel, this class does not subscribe to the inner records' events,
        /// so setting any property here raises no PropertyChanged on this object.
        /// </summary>
        private readonly ActionDataModel _baseAction = new ActionDataModel();
        private readonly PartDataModel _basePart = new PartDataModel();

        // Action properties
        public int ActionID
        {
            get => _baseAction.ID;
            set => _baseAction.ID = value;
        }

        public int? Quantity
        {
            get => _baseAction.Quantity;
            set => _baseAction.Quantity = value;
        }

        // Part properties
        public int? UNr
        {
            get => _basePart.UNr;
            set => _basePart.UNr = value;
        }

        public string Description
        {
            get => _basePart.Description;
            set => _basePart.Description = value;
        }

        public string Design
        {
            get => _basePart.Design;
            set => _basePart.Design = value;
        }

        public string Type
        {
            get => _basePart.Type;
            set => _basePart.Type = value;
        }

        public string Adaptation
        {
            get => _basePart.Adaptation;
            set => _basePart.Adaptation = value;
        }

        public string Keyword
        {
            get => _basePart.Keyword;
            set => _basePart.Keyword = value;
        }

        public string Text
        {
            get => _baseAction.Text;
            set => _baseAction.Text = value;
        }
    }
}
