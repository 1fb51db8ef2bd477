/*
 * Provides access providers whose IsAllowed flag follows a piece of UI or entity state, such as a
 * non-empty binding list, checked controls, present data bindings or a bool property of a
 * container's current entity. Others follow the current user's admin flag, equal texts of two
 * controls or a caller's text predicate. Each sets the flag from the current state in its
 * constructor and, apart from the admin check, recomputes it from event handlers it attaches.
 * AccessProviderModule registers the license and access provider types with Ninject.
 */
namespace GalviDex.Platform.UserAccess
{
	using System;
	using System.ComponentModel;
	using System.Linq;
	using System.Windows.Forms;
	using Base;
	using Base.UserAccess;
	using Ninject.Modules;
	using WTEntities;



	public class AccessProviderModule : NinjectModule
	{
		public override void Load()
		{
			// Singleton scope makes the kernel hand out one shared instance of each bound type.
			Bind<TLLicense>().ToSelf().InSingletonScope();
			Bind<NCLicense>().ToSelf().InSingletonScope();

			Bind<WTPlusAccessProvider>().ToSelf().InSingletonScope();
		}
	}

	public sealed class BindingListNotEmpty<T> : AccessProviderBase
	{
		public BindingListNotEmpty(BindingList<T> list)
		{
			IsAllowed = list.Count > 0;
			list.ListChanged += (_, __) => IsAllowed = list.Count > 0;
		}
	}

	public sealed class Checked : AccessProviderBase
	{
		public Checked(CheckBox chk)
		{
			chkBox = chk;
			IsAllowed = chkBox.Checked;
			chkBox.CheckedChanged += (_, __) => IsAllowed = chkBox.Checked;
		}

		public override string ToString()
		{
			return $"{GetType().Name}({chkBox.Name}, {IsAllowed})";
		}

		private readonly CheckBox chkBox;
	}

	public sealed class RadioButtonChecked : AccessProviderBase
	{
		public RadioButtonChecked(RadioButton rb)
		{
			rButton = rb;
			IsAllowed = rButton.Checked;
			rButton.CheckedChanged += (_, __) => IsAllowed = rButton.Checked;
		}

		public override string ToString()
		{
			return $"{GetType().Name}({rButton.Name}, {IsAllowed})";
		}

		private readonly RadioButton rButton;
	}

	public sealed class OneOfRadioButtonsChecked : AccessProviderBase
	{
		public OneOfRadioButtonsChecked(params RadioButton[] radioButtons)
		{
			// With no buttons passed, Any returns false, so the flag starts and stays false.
			IsAllowed = radioButtons.Any(rb => rb.Checked);

			foreach (var rb in radioButtons)
				rb.CheckedChanged += (_, __) => IsAllowed = radioButtons.Any(rb1 => rb1.Checked);
		}
	}

	public class ControlBound : AccessProviderBase
	{
		public ControlBound(Control ctrl)
		{
			// The starting value is written to the backing field, while later changes go through
			// the IsAllowed setter.
			_isAllowed = ctrl.DataBindings.Count > 0;
			ctrl.DataBindings.CollectionChanged += (_, __) => IsAllowed = ctrl.DataBindings.Count > 0;
		}
	}

	public class CurrentEntityBoolPropertyValue : AccessProviderBase
	{
		public CurrentEntityBoolPropertyValue(IWTDataBoundContainer entityContainer, string _propName)
		{
			propName = _propName;
			// A null current entity or a null property value counts as false.
			IsAllowed = propValueFunc(entityContainer.CurrentEntity, propName);
			SubscribeToPropertyChanged(entityContainer.CurrentEntity);
			// On each change of current entity the flag is re-read from the new entity and a
			// property handler is attached to it.
			entityContainer.CurrentEntityChanged += (_, args) =>
			{
				IsAllowed = propValueFunc(args.WTDB, propName);
				SubscribeToPropertyChanged(args.WTDB);
			};
		}

		private void SubscribeToPropertyChanged(INotifyPropertyChanged _entity)
		{
			if (_entity != null) {
				_entity.PropertyChanged += (senderEntity, propChArgs) => {
					// Only changes to the watched property name recompute the flag, read from the
					// entity that raised the event.
					if (propChArgs.PropertyName == propName) IsAllowed = propValueFunc(senderEntity, propName);
				};
			}
		}

		public override string ToString()
		{
			return $"{GetType().Name}({propName}={IsAllowed})";
		}

		private readonly string propName;

		private readonly Func<object, string, bool> propValueFunc
			= (o, b) =>
			{
				var ob = (o == null ? null : o.GetPropertyValue(b)) ?? ((object)false);
				return (bool)ob;
			};
	}

	public sealed class CurrentUserIsAdmin : AccessProviderBase
	{
		public CurrentUserIsAdmin()
		{
			// Read once at construction; no handler updates it afterwards.
			IsAllowed = WTTechApplication.appUser.IsAdmin;
		}
	}

	public class IsSameText : AccessProviderBase
	{
		public IsSameText(Control ctrl1, Control ctrl2)
		{
			_isAllowed = IsSameTextFunc(ctrl1, ctrl2);
			ctrl1.TextChanged += (_, __) => IsAllowed = IsSameTextFunc(ctrl1, ctrl2);
			ctrl2.TextChanged += (_, __) => IsAllowed = IsSameTextFunc(ctrl1, ctrl2);
		}

		/// <summary>
		/// string.Equals compares ordinally and case-sensitively, so "abc" and "ABC" count as
		/// different.
		/// </summary>
		private readonly Func<Control, Control, bool> IsSameTextFunc =
			(b, c) => b.Text.Equals(c.Text);
	}

	public class ControlTextCompare : AccessProviderBase
	{
		public ControlTextCompare(Control ctrl, Func<string, bool> textCompareFunc)
		{
			// The caller's predicate receives the control's current text both at construction and
			// on every TextChanged.
			_isAllowed = textCompareFunc(ctrl.Text);
			ctrl.TextChanged += (_, __) => IsAllowed = textCompareFunc(ctrl.Text);
		}
	}
}
