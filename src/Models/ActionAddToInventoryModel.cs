/*
 * Reuses ActionMoveItemsModel as it is, under its own type; nothing is added.
 */
namespace GalviDex.Models
{
    public class ActionAddToInventoryModel : ActionMoveItemsModel
    {
        public ActionAddToInventoryModel()
        {

        }
    }
}
