namespace GalviDex.Base.UI.Search
{
	/// <summary>
	/// Alle externen Parameter (DxSearchParameters) für alle bisher möglichen DxSearchContexts!
	/// </summary>
	public interface IDxSearchParameters
	{
		#region Context parameters

		/// <summary>
		/// All values are object, so callers must keep the types matching the context.
		/// </summary>
		object MatClassNr { get; }

		object ToolNr { get; }

		object ToolPartToolNr { get; }

		object AddOnToolNr { get; }

		object ListNr { get; }

		object PartId { get; }

		object NCFolderNr { get; }

		/// <summary>
		/// Null is allowed and means the context sets no value.
		/// </summary>
		object SiteNr { get; }

		object OwnerNr { get; }

		#endregion Context parameters
	}
}
