/*
 * Same as ActionInsertToolModel, except that NoItemToMove returns the list variant of the message.
 */
using GalviDex.Base.UI;
using GalviDex.Base.UI.Results;
using GalviDex.Shared.Messages;

namespace GalviDex.Models
{
    public class ActionInsertToolListModel : ActionInsertToolModel
    {
        public override Message NoItemToMove()
        {
            return ToolMessages.NoItemToMoveForList;
        }
    }
}
