/*
 * Holds one shared, read-only Message per action outcome. Each Message pairs a text key from the
 * Msg or BoxMsg catalogs with an optional MessageType. Entries built without a type get whatever
 * default the Message constructor applies. The others set Default, Confirmation, Question or
 * Warning explicitly. Every field is static readonly and created once when the class is first
 * initialized, so callers reuse the same instance instead of constructing their own.
 */
using GalviDex.Base.UI.Results;

namespace GalviDex.Base.UI.Messages;

/// <summary>
/// Global message catalog for WT action-related warnings, errors, and confirmations.
/// </summary>
public static class ActionMessages
{
    public static readonly Message ActivateACompleteToolFirst = new(Msg.WT.ActivateToolListFirst);

    /// <summary>
    /// Unlike the other entries here, this one and the next take their key from BoxMsg rather than
    /// Msg.
    /// </summary>
    public static readonly Message AddressProblem = new(BoxMsg.WT.PoCantContainItemsFromDifferentSuppliers);

    public static readonly Message NotRAAAllowed = new(BoxMsg.WT.TransactionNotPermittedForActiveUser);

    /// <summary>
    /// Four fields share the InvalidEntry key: this one, NumbersOnly, MustBeGreaterThanZero and
    /// QuantityMustBeZeroOnOrderSuggestions. Users see the same text for all four, and only the
    /// field name tells the call sites apart.
    /// </summary>
    public static readonly Message NoValue = new(Msg.WT.InvalidEntry);

    public static readonly Message InvalidUID = new(Msg.WT.InvalidItemOrAdminNumber);

    public static readonly Message NoArticlesPer = new(Msg.WT.NoItemsAtThisCostCenter);

    public static readonly Message EntryNeedsToBeChosen = new(Msg.WT.CorrespondingEntryMustSelected);

    public static readonly Message NumbersOnly = new(Msg.WT.InvalidEntry);

    public static readonly Message MustBeGreaterThanZero = new(Msg.WT.InvalidEntry);

    public static readonly Message SubjectMustNotBeEmpty = new(Msg.WT.YouMustEnterTextInDetails);

    public static readonly Message QuantityIsTooLow = new(Msg.WT.NumberCantLargerThanPendingAmount);

    public static readonly Message ListPriceString = new(Msg.WT.ListPrice, MessageType.Default);

    public static readonly Message PerLastPriceString = new(Msg.WT.PerLastPrice, MessageType.Default);

    public static readonly Message PerLastPOString = new(Msg.WT.PerLastPO, MessageType.Default);

    public static readonly Message ChooseSupplierAddress = new(Msg.WT.SelectSupplier);

    public static readonly Message EnterSupplierOrderNumber = new(Msg.WT.EnterSuppliersProductCode);

    public static readonly Message ZeroDebit = new(Msg.WT.NoPendingDeliveryForThisItem);

    public static readonly Message CommissionNrAlreadyUsed = new(Msg.WT.PoWithSameNumberAlreadyExists);

    public static readonly Message TransactionConfirmation = new(Msg.WT.QRecordPoAsCompleted, MessageType.Confirmation);

    public static readonly Message QuantityMustBeZeroOnOrderSuggestions = new(Msg.WT.InvalidEntry);

    public static readonly Message BookAllOpenPositionsAsDelivered = new(Msg.WT.QConfirmAllItemsAsDelivered, MessageType.Confirmation);

    public static readonly Message TooLong = new(Msg.WT.DataFieldLimitedTo50CharactersOnly);

    public static readonly Message InsufficientStock = new(Msg.WT.InventoryTooLow, MessageType.Default);

    public static readonly Message ListAvailableItems = new(Msg.WT.AvailableInventory, MessageType.Default);

    /// <summary>
    /// This entry and the three after it use question-style keys paired with Confirmation, which
    /// asks the user to accept or decline the step.
    /// </summary>
    public static readonly Message CredentialConfirmation = new(Msg.WT.SomeItemOrdersAreStillPending_QCancelThem, MessageType.Confirmation);

    public static readonly Message AmountExceedsOrderedAmount = new(Msg.WT.EnteredAmountExceedsOrderedAmount_QBookThisExtraDelivery, MessageType.Confirmation);

    public static readonly Message BelowMinimum = new(Msg.WT.InventoryFallsBelowMinLevel_QDoThisTransaction, MessageType.Confirmation);

    public static readonly Message ChangeCommissionCaption = new(Msg.WT.QChangePoNumber, MessageType.Confirmation);

    public static readonly Message PurchaseRequisitionString = new(Msg.WT.PurchaseRequisition, MessageType.Default);

    public static readonly Message PriceListAdoptionString = new(Msg.WT.PriceList_PriceUpdate, MessageType.Default);

    public static readonly Message PriceUpdateString = new(Msg.WT.PriceUpdate, MessageType.Default);

    public static readonly Message ServiceRequisition = new(Msg.WT.ServiceRequisition, MessageType.Default);

    /// <summary>
    /// This is the only Question-type entry in the catalog; the other entries that ask for approval
    /// use Confirmation.
    /// </summary>
    public static readonly Message DeleteAllSelectedRecords = new(Msg.WT.QDeleteAllSelectedRecords, MessageType.Question);

    /// <summary>
    /// This entry and the last one are the only entries in the catalog typed Warning.
    /// </summary>
    public static readonly Message PartArchivedOrLocked = new(Msg.WT.EntityArchivedOrLocked, MessageType.Warning);

    public static readonly Message ExtraDeliveryActionNotDefined = new(Msg.WT.ExtraDeliveryActionNotDefined, MessageType.Warning);
}
