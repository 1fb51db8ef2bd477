using GalviDex.Models;

namespace GalviDex.Business.Interfaces
{
    /// <summary>
    /// Reads and writes the revision control settings.
    /// </summary>
    public interface IRCSettingsService
    {
        T GetModel<T>(params object[] list) where T : BaseModel;
        T Refresh<T>(T model) where T : BaseModel;
        void UpdateRCSettings(UpdateRCSettingsModel model);
    }
}
