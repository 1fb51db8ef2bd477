using System;

namespace GalviDex.Base.Data
{
	/// <summary>
	/// Represents a pass of an item, e.g. document, record or whatever else, identified by caption (name), with 2 amounts.
	/// It's primary intention is to retrieve such items from database.
	/// </summary>
	public class TopAmountsx2
	{
		/// <summary>
		/// Plain settable holder with no validation; unset amounts stay 0 and Caption stays null.
		/// </summary>
		public String Caption { get; set; }

        public Int32 Amount1 { get; set; }

        public Int32 Amount2 { get; set; }
    }
}
