/*
 * Holds one long value, EnableControlls, with no change notification.
 */
using GalviDex.Models.DataModels;
using GalviDex.Models;

namespace GalviDex.Models
{
    public class LogisticsSetupModel : BaseModel
    {
        public long EnableControlls { get; set; }
    }
}
