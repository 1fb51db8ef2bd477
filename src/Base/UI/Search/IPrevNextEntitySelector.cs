/*
 * Navigation contract that steps back and forward or jumps to an item by key, and raises Hidden
 * and item-change events.
 */
using System;

namespace GalviDex.Base.UI.Search
{
	public interface IPrevNextEntitySelector
	{
		void GoPrev();

		void GoNext();

		void SelectByValue(object currentItemKeyValue);

		event EventHandler Hidden;

        event EventHandler<SearchValueEventArgs<object>> PrevNextItemChanged;
    }
}
