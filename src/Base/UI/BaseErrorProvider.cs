using System;

namespace GalviDex.Base.UI
{
	/// <summary>
	/// Base error feedback with no visible effect; derived classes add the display in SetResult.
	/// </summary>
	public class BaseErrorProvider : IErrorProvider
	{
		public static BaseErrorProvider GetDefault(System.Windows.Forms.Control ctrl)
		{
			// By default errors blink the control.
			return new BlinkControlErrorProvider(ctrl);
		}

		public static BaseErrorProvider GetDummy()
		{
			return new BaseErrorProvider();
		}

		protected Exception ErrorException { get; set; }

		public void Reset()
		{
			SetResult(null);
		}

		/// <summary>
		/// Using <see cref="SetResult(object)"/> allows to override <see cref="ErrorException"/>
		/// want you want. When you call <see cref="SetResult(Object)"/> with an <see cref="Exception"/> as your argument
		/// <see cref="HasError"/> becomes true. Each call of SetResult will reset <see cref="ErrorException"/>.
		/// Derived classes can use this flow to implement any validation feedback.
		/// </summary>
		public virtual void SetResult(object result)
		{
			ErrorException = result as Exception;
			// Value holds only a non-exception result, so an exception or null leaves it null.
			Value = result == null || result is Exception ? null : result;
		}

		public bool HasError => ErrorException != null;

		protected object Value;
	}
}
