/*
 * Shared, prebuilt Message instances for the tool assembly and tool list screens, each pairing a
 * WT entry with a MessageType that sets how the message is presented. The fields are static
 * readonly, so every caller gets the same instance.
 */
using static GalviDex.Base.Msg;
using GalviDex.Base.UI.Results;

namespace GalviDex.Shared.Messages {
    public static class ToolMessages {
        /// <summary>
        /// The field name differs from the WT entry it wraps; callers refer to it by the field
        /// name.
        /// </summary>
        public static readonly Message ActivateACompleteToolFirst= new Message(WT.ActivateToolAssemblyFirst, MessageType.Information);
        public static readonly Message ItemsSuccessfullyIssued= new Message(WT.ItemsSuccessfullyIssued, MessageType.Information);
        public static readonly Message IssueAllItemsOfToolAssembly = new Message(WT.IssueAllItemsOfToolAssembly, MessageType.Default);
        public static readonly Message IssueAllItemsOfToolList = new Message(WT.IssueAllItemsOfToolList, MessageType.Default);
        public static readonly Message Reference = new Message(WT.Reference, MessageType.Default);
        public static readonly Message NoItemToMoveForList = new Message(WT.ForActiveToolListNoItemsNeedToBeIssued_TrackItemIsNotSet, MessageType.Information);
        public static readonly Message NoItemToMoveForAssembly = new Message(WT.ForActiveToolAssemblyNoItemsNeedToBeIssued_TrackItemIsNotSet, MessageType.Information);
        /// <summary>
        /// The only Question-type message here; the others are Information or Default.
        /// </summary>
        public static readonly Message IssueComponentsList = new Message(WT.QShouldAddonComponentsBeIssuedAsWell, MessageType.Question);
        public static readonly Message ActivateToolListFirst = new Message(WT.ActivateToolListFirst, MessageType.Information);


    }
}
