using System;
using System.Linq;
using System.Windows.Forms;
using GalviDex.Base;
using GalviDex.Base.UI.Search;

namespace GalviDex.Platform.Search
{
    /// <summary>
    /// WTForm.EntityBrowserLocator of the program: the editor of a search context, the one already
    /// open or else a new one. Only the job masters have their editor in the program; the other
    /// contexts throw NotImplementedException, which the callers take for "no browser".
    /// </summary>
    public class EntityBrowserLocatorService : EntityBrowserLocatorServiceBase
    {
        public override IEntityBrowser GetEntityBrowser(SearchContext entityType)
        {
            if (entityType == SearchContext.JobMaster)
                return Application.OpenForms.OfType<frmJobMaster>().FirstOrDefault() ?? DrabeRel.GetInstance<frmJobMaster>();
            throw new NotImplementedException($"Error! No editor of {entityType} in this program, thus, Show/Details functionality is not available");
        }
    }
}
