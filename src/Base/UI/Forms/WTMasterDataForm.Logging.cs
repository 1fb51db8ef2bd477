/*
 * Holds one static NLog logger named after the current class.
 */
using NLog;

namespace GalviDex.Base.UI.Forms {
    public partial class WTMasterDataForm {
        private static readonly Logger log = LogManager.GetCurrentClassLogger();
    }
}
