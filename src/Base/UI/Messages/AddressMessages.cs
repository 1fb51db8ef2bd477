using GalviDex.Base.UI.Results;

namespace GalviDex.Base.UI.Messages;

/// <summary>
/// Message catalog covering warnings, errors and confirmations specific to supplier addresses.
/// </summary>
public static class AddressMessages
{
    /// <summary>
    /// A warning rather than an error: a duplicate supplier name is reported to the user, and the
    /// shown code does not block it itself.
    /// </summary>
    public static readonly Message AddressCaptionIsInUse = new(
        BoxMsg.WT.SupplierNameAlreadyExists,
        MessageType.Warning
    );
}
