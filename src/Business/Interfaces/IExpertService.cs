using GalviDex.Models;

namespace GalviDex.Business.Interfaces
{
    /// <summary>
    /// Lists the expert programs and starts one of them.
    /// </summary>
    public interface IExpertService
    {
        /// <summary>
        /// ExpertSelectModel needs the entity name as list[0].
        /// </summary>
        T GetModel<T>(params object[] list) where T : BaseModel;
        T Refresh<T>(T model) where T : BaseModel;
        bool FindFile(ExpertItemModel model);
        void Run(ExpertItemModel model);
    }
}
