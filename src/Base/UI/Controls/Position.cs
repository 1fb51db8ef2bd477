namespace GalviDex.Base.UI.Controls
{
	/// <summary>
	/// Predefined Positions in a TextBox or similar Control.
	/// </summary>
	public enum Position
	{
		/// <summary>
		/// At the very Beginning
		/// </summary>
		Start,

		/// <summary>
		/// At the End
		/// </summary>
		End,

		/// <summary>
		/// At the Beginning of the current Selection.
		/// </summary>
		SelectionStart,

		/// <summary>
		/// At the End of the current Selection.
		/// </summary>
		SelectionEnd
	}
}
