using System;

namespace GalviDex.Base
{
	/// <inheritdoc />
	/// <summary>
	/// Base class of a proper WTDataBound exception handling.
	/// </summary>
	public class WTDataBoundException : Exception
	{
		/// <inheritdoc />
		public WTDataBoundException() : base("WTDataBound processing error.") {}

		/// <inheritdoc />
		public WTDataBoundException(string msg) : base(msg)	{}

		/// <inheritdoc />
		public WTDataBoundException(string msg, Exception innerException) : base(msg, innerException) {}
	}
}
