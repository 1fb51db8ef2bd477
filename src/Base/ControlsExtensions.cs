using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace GalviDex.Base
{
	/// <summary>
	/// Helpers for controls and forms: locking, refreshing bindings, thread-safe calls.
	/// </summary>
	public static class ControlsExtensions
	{
		/// <summary>Same colour by ARGB value, whether it was made by name or by numbers.</summary>
		public static bool IsTheSame(this Color color, Color other) => color.ToArgb() == other.ToArgb();

		/// <summary>Text boxes become read-only, other controls disabled.</summary>
		public static void SetLocked(this Control control, bool locked)
		{
			if (control is TextBoxBase textBox)
				textBox.ReadOnly = locked;
			else
				control.Enabled = !locked;
		}

		/// <summary>Reads the bound values from the data source into the control.</summary>
		public static void RefreshBoundValue(this Control control)
		{
			foreach (Binding binding in control.DataBindings)
				binding.ReadValue();
		}

		/// <summary>Writes the control's bound values to the data source.</summary>
		public static void RefreshDataSourceValue(this Control control)
		{
			foreach (Binding binding in control.DataBindings)
				binding.WriteValue();
		}

		public static Form GetParentForm(this Control control) => control.FindForm();

		public static IEnumerable<Control> GetControls(this BindingFormat[] bindingFormats) => bindingFormats.Select(b => b.Ctrl);

		/// <summary>Runs the action on the control's thread.</summary>
		public static void SafeInvoke<T>(this T control, Action<T> action) where T : Control
		{
			if (control.InvokeRequired)
				control.Invoke(action, control);
			else
				action(control);
		}

		/// <summary>Runs the action for every control below the parent, depth first.</summary>
		public static void RecurseControls(Control parent, Action<Control> action)
		{
			foreach (Control child in parent.Controls)
			{
				action(child);
				RecurseControls(child, action);
			}
		}
	}
}
