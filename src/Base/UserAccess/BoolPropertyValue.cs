/*
 * Mirrors a boolean property of an INotifyPropertyChanged object as access: the value is read by
 * reflection at construction and again whenever that property name is reported as changed.
 */
using System;
using System.ComponentModel;


namespace GalviDex.Base.UserAccess
{
	public class BoolPropertyValue : AccessProviderBase
	{
		readonly string propName;

		/// <summary>
		/// A null owner or a null property value counts as false; a non-bool value fails the cast.
		/// </summary>
		readonly Func<object, string, bool> propValueFunc = (o, a) => (bool) ((o != null ? Reflection.GetPropertyValue(o, a) : null) ?? false);

		public BoolPropertyValue(INotifyPropertyChanged propertyOwner, string _propName)
		{
			_isAllowed = propValueFunc(propertyOwner, _propName);

			if (propertyOwner == null)
			{
				return;
			}

			propName = _propName;
			propertyOwner.PropertyChanged += (sender, args) =>
			{
				if (args.PropertyName == propName)
				{
					IsAllowed = propValueFunc(propertyOwner, propName);
				}
			};
		}

		public override string ToString()
		{
			return $"{GetType().Name}({propName}={IsAllowed})";
		}
	}
}
