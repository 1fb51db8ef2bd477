using System;

namespace GalviDex.Base.Data
{
	/// <summary>
	/// Class combining amounts with time- and name information to retrieve such items, e.g. from database.
	/// </summary>
	public class TimedAmount : ITimestampedAmount, INamedAmount
	{
		public string  Name { get; set; }

        public DateTime TS { get; set; }

        public Int32 Amount { get; set; }

        public override String ToString()
        {
            // TS uses the sortable pattern, e.g. "Pages: 12 on " followed by yyyy-MM-ddTHH:mm:ss.
            return String.Format("{0}: {1} on {2:s}", Name, Amount, TS);
        }
    }
}
