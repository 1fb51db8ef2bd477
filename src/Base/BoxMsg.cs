namespace GalviDex.Base
{
	/// <summary>
	/// Numbered codes of the message box texts, one nested enum per module area like Msg. The
	/// texts are looked up as "Box" entries of the language (WTLanguage.GetBoxMsgSafe), so these
	/// numbers are separate from those of Msg.
	/// </summary>
	public class BoxMsg
	{
		public enum WT : int
		{
			PoCantContainItemsFromDifferentSuppliers = 1,
			TransactionNotPermittedForActiveUser = 2,
			SupplierNameAlreadyExists = 3,
		}
	}
}
