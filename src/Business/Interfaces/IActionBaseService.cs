/*
 * Action model service that adds address reloading to the base service contract.
 */
using GalviDex.Models;
using GalviDex.Models.DataModels;

namespace GalviDex.Business.Interfaces
{
    public interface IActionBaseService : IBaseService<ActionModel>
    {
        void ReloadAddresses(ActionModel actionModel);

    }
}
