using System;

namespace GalviDex.Base.UI.Search
{
	/// <summary>
	/// Values are never null, so HasValue tells whether a value is set.
	/// </summary>
	public interface ICriterion
	{
		string Name { get; set; }

		//NULL als Wert kommt nicht vor, deswegen die folgende, sonst unnötige Property
		bool HasValue { get; }

		/// <summary>
		/// Filter expression built from the criterion's value.
		/// </summary>
		string FilterString { get; }

		event EventHandler FilterChanged;
	}
}
