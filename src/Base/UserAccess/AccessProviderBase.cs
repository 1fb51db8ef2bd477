/*
 * Base for access rules: holds an allowed flag and raises IsAllowedChanged with the new value only
 * when the protected setter actually changes it.
 */
using System;

namespace GalviDex.Base.UserAccess
{
	public abstract class AccessProviderBase : IAccessProvider
	{
		protected bool _isAllowed;

		public virtual bool IsAllowed
		{
			get => _isAllowed;
			protected set
			{
				// XOR is true only when the values differ, so assigning the same value raises
				// nothing.
				if (value ^ _isAllowed)
				{
					_isAllowed = value;
					FireIsAllowedChanged(_isAllowed);
				}
			}
		}
		public event EventHandler<bool> IsAllowedChanged;

		public override string ToString()
		{
			return $"{GetType().Name}({IsAllowed})";
		}

		protected void FireIsAllowedChanged(bool e)
		{
			IsAllowedChanged?.Invoke(this, e);
		}
	}
}
