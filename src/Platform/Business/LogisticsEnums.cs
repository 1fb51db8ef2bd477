using GalviDex.Base;
using GalviDex.Platform.WTEntities;

namespace GalviDex.Platform.Business
{
    /// <summary>
    /// Action types under the names the account pages use.
    /// </summary>
    public enum ActionTypes
    {
        /// <summary>
        /// A purchase; while planned its Debit follows its Value.
        /// </summary>
        Expense = WTActionTypes.Purchase,
        /// <summary>
        /// Goods received on a purchase; supplier and MID come from the order.
        /// </summary>
        ExpenseSchedule = WTActionTypes.Receive,
        Rework = WTActionTypes.Service
    }

    /// <summary>
    /// Action states (Actions.State) shown on the account pages.
    /// </summary>
    public enum ActionState
    {
        Planned = WTActionStates.Planned,
        Active = WTActionStates.Active,
        Done = WTActionStates.Done
    }

    /// <summary>
    /// Action states of the shopping cart: an item in the cart is planned, an item put into a
    /// commission is opened until it is delivered.
    /// </summary>
    public enum ActionStates
    {
        SHOPPING_CART = WTActionStates.Planned,
        COMMISSION = WTActionStates.Opened
    }

    /// <summary>
    /// Error codes of RoleActionAccountSelectModel.ErrorCodes.
    /// </summary>
    public enum Errors
    {
        NoAccountsFound = 1
    }
}
