/*
 * Holds a start time, an end time and a movements text as auto-properties, so no change events
 * fire.
 */
using System;

namespace GalviDex.Models
{
    public class CompressLogisticsModel : BaseModel
    {
        public DateTime Start { get; set; }

        public DateTime End { get; set; }

        public string MovementsText { get; set; }
    }
}
