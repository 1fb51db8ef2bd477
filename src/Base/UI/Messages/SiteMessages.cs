/*
 * Covers site creation, license limits, admin detachment and deletion. Only the duplicate-name
 * case takes an argument. SiteHasAccounts and SiteHasInterfaces reuse keys that ask for assigned
 * cost centers and workstations to be removed first.
 */
using GalviDex.Base.UI.Results;

namespace GalviDex.Base.UI.Messages;

/// <summary>
/// Message catalog for site-related warnings, errors, and confirmations, covering site lifecycle rules.
/// </summary>
public static class SiteMessages
{
    /// <summary>
    /// Returns a new Error-type Message on each call, passing siteName to the constructor as an
    /// extra argument.
    /// </summary>
    public static Message SiteAlreadyExists(string siteName) =>
        new(Msg.WTT.StorageClientAlreadyExists, MessageType.Error, siteName);

    public static readonly Message MaximumSitesForLicense = new(
        Msg.WTT.MaximumNumberOfStorageClientsReachedForAcquiredLogisticsModuleLicense,
        MessageType.Error);

    public static readonly Message NoAdminDetachment = new(
        Msg.WT.NotAllowedToDetachAdminsForAnyStorageClient,
        MessageType.Warning
        );

    public static readonly Message SiteHasAccounts = new(
        Msg.WT.RemoveAssignedCostCentersFirst,
        MessageType.Warning
    );

    public static readonly Message SiteHasInterfaces = new(
        Msg.WT.RemoveAssignedWorkstationsFirst,
        MessageType.Warning
    );

    public static readonly Message DeleteSiteConfirmation = new(
        Msg.WT.QDeleteThisStorageClient_AllLogisticsDataAboutAttachedPartsWillBeRemoved,
        MessageType.Confirmation
    );
}
