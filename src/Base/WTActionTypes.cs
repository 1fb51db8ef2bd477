namespace GalviDex.Base
{
	/// <summary>
	/// Action types of the logistics bookings; the value is ActionTypes.Nr and Actions.ActionTypeNr.
	/// Purchase (3) and Service (12) are the types booked onto commissions.
	/// </summary>
	public enum WTActionTypes
	{
		Issue = 1,
		Return = 2,
		Purchase = 3,
		Receive = 4,
		IncreaseInventory = 5,
		ReduceInventory = 6,
		Cancel = 7,
		Extra = 8,
		Transfer = 9,
		Pass = 10,
		Scrap = 11,
		Service = 12,
		/// <summary>
		/// An ordered item awaiting delivery is a purchase; its open amount is the Debit.
		/// </summary>
		Delivery = Purchase,
		TransferAway = 13,
		Stock = 14,
		RepairIn = 15,
		RepairOut = 16,
		Sell = 17,
		Support = 18,
		Generate = 19,
		Loss = 20,
		Correct = 21,
		Account2ActiveSession = 22,
		Account2Account = 23,
		Account2StockStandard = 24,
		MoveActSessTtoSite = 25,
		MoveActSessTtoActSessT = 26,
		StockStandard2Account = 27,
		CompleteCutDataUsage = 28,
		CancelAssign = 29
	}
}
