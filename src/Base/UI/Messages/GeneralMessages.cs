/*
 * Combines one builder factory with shared fixed messages for licensing, path checks and generic
 * confirmations. Each message is backed by a Msg.WT or Msg.WTT key.
 */
using GalviDex.Base.UI.Results;

namespace GalviDex.Base.UI.Messages;

/// <summary>
/// General-purpose messages and message builders used throughout WT for confirmations, prompts and alerts.
/// </summary>
public static class GeneralMessages
{
    /// <summary>
    /// Creates a new Question-type Message on every call and passes it, together with count, to
    /// MessageBuilder.From. The caller therefore gets a builder, not a finished Message.
    /// </summary>
    public static MessageBuilder Total(int count) => MessageBuilder.From(new Message(Msg.WTT.Total, MessageType.Question), count);

    public static readonly Message ProfessionalLicenseNeeded = new(Msg.WT.LanrinorLogisticsNeedProfessionalLicense);

    public static readonly Message LimitedLogisticsLicense = new(Msg.WT.NoValidLanrinorLogisticsLicenseFound);

    public static readonly Message FolderDoesntExist = new(Msg.WT.PathNotFound);

    public static readonly Message AreYouSure = new(Msg.WT.QAreYouSure, MessageType.Confirmation);

    public static readonly Message FileServerPathChanged = new(Msg.WT.PathForFileServerWasChanged_DoYouWantToAdaptSubsequentPathsAutomatically
        , MessageType.Confirmation);

    public static readonly Message DeleteRecord = new(Msg.WT.QDeleteThisRecord, MessageType.Question);
}
