/*
 * Adds no members to ActionInsertModel, so its state and behaviour are the base model's.
 */
using GalviDex.Models.DataModels;

namespace GalviDex.Models
{
    public class ActionMoveItemsModel : ActionInsertModel
    {
        public ActionMoveItemsModel() { }
    }
}
