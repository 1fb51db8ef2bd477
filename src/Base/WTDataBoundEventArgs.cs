using System;

namespace GalviDex.Base
{

	/// <summary>
	/// EventArgs that contain an WTDataBound object.
	/// </summary>
	public class WTDataBoundEventArgs : EventArgs
	{
		/// <summary>
		/// Set only in the constructor, so handlers cannot swap the object.
		/// </summary>
		public WTDataBound WTDB { get; private set; }
		public WTDataBoundEventArgs(WTDataBound wtdb)
		{
			WTDB = wtdb;
		}
	}
}
