/*
 * Supplies role and license refusal messages. LackOfCost builds a new Error-type Message carrying
 * rowCounts on each call, while the other two are shared fixed instances.
 */
using GalviDex.Base.UI.Results;
namespace GalviDex.Base.UI.Messages;

public static class RoleMessages
{
    public static Message LackOfCost(int rowCounts) => new(Msg.WT.PleaseAddAtLeast_N_MoreCostCenters, MessageType.Error, rowCounts);

    public static readonly Message AdministratorsOnly = new(Msg.WT.FunctionIsOnlyPermittedForAdmin);

    public static readonly Message CompactLicenseNotAuthorized = new(Msg.WT.FunctionNotPermitWithCompactVersion);
}
