/*
 * Container that may accept a command control, reporting acceptance as a bool, and raises
 * CommandRequested.
 */
using System;

namespace GalviDex.Base.UI.Search
{
	public interface ICommandControlContainer
	{
		bool TryAddCommandControl(System.Windows.Forms.Control commandControl);

		event EventHandler<ControlCommandEventArgs> CommandRequested;
	}
}
