/*
 * Combines one factory method with shared fields. The reference warning needs a table name on each
 * call, while the caption checks and the record query and error prompts are fixed instances. Their
 * keys come from the Msg.WT and Msg.WTT catalogs.
 */
using GalviDex.Base.UI.Results;

namespace GalviDex.Base.UI.Messages;

/// <summary>
/// Entity-related messages that warn users about validation issues or confirmation prompts when working with entities in WT.
/// </summary>
public static class EntityMessages
{
    /// <summary>
    /// Builds a new Message on every call, passing the token "$" and tableName in two one-element
    /// arrays that are matched by index.
    /// </summary>
    public static Message EntityHasReferences(string tableName) =>
        new(Msg.WT.RecordCannotBeDeleted_AreRecordsReferringToIt, MessageType.Confirmation, new[] { "$" }, new object[] { tableName });

    public static readonly Message CaptionNotFound = new(Msg.WT.PleaseEnterDescription, MessageType.Warning);

    public static readonly Message CaptionIsInUse = new(Msg.WT.DescriptionForCostCenterAlreadyExists_CheckAllStores, MessageType.Warning);

    public static readonly Message QueryCopyRecord = new(
        Msg.WTT.CopyRecord,
        MessageType.Question
    );
    public static readonly Message QueryCreateRecord = new(
        Msg.WTT.QCreateNewRecord,
        MessageType.Question
    );
    /// <summary>
    /// Has the same purpose as GeneralMessages.DeleteRecord but reads its key from Msg.WTT instead
    /// of Msg.WT.
    /// </summary>
    public static readonly Message QueryDeleteRecord = new(
        Msg.WTT.QDeleteThisRecord,
        MessageType.Question
    );
    public static readonly Message ErrorCreateRecord = new(
        Msg.WTT.ErrorAddingNewRecord,
        MessageType.Error
    );
    public static readonly Message ErrorSaveRecord = new(
        Msg.WTT.ErrorEncounteredDuringRecordSaving,
        MessageType.Error
    );
}
