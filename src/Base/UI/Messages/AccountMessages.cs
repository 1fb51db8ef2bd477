/*
 * Holds shared warning messages, each pairing a translatable code with the Warning type, so forms
 * can show them without rebuilding.
 */
namespace GalviDex.Base.UI.Messages
{
   public static class AccountMessages
   {
      public static readonly Results.Message CaptionNotFound = new Results.Message(Msg.WT.PleaseEnterDescription, Results.MessageType.Warning);
      public static readonly Results.Message CaptionIsInUse = new Results.Message(Msg.WT.DescriptionForCostCenterAlreadyExists_CheckAllStores, Results.MessageType.Warning);
   }
}
