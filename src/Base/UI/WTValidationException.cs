/*
 * Exception for a failed validation that can carry the rejected value; Value can only be set from
 * outside, and ToString prefixes the type name.
 */
using System;

namespace GalviDex.Base.UI
{
	public class WTValidationException : WTException
	{
		public object Value { private get; set; }

		public WTValidationException(string message = "Validation operation failed", Exception innerException = null, object validatedValue = null) : base(message, innerException)
		{
			Value = validatedValue;
		}

		public override string ToString()
		{
			return GetType().Name + ": " + base.ToString();
		}
	}
}
