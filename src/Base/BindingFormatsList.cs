/*
 * Collects BindingFormat entries and attaches them all to one data source in a single Bind pass,
 * choosing per control type whether formatting is enabled. Bind also subscribes to the source's
 * PropertyChanged event when the source supports it, keeping the source in boundSource. UnBind
 * clears every control's bindings and drops that subscription, so Bind and UnBind are meant to be
 * called as a pair.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using GalviDex.Base.UI.Controls;
using GalviDex.Shared.Misc.x32Compat;
using static System.Diagnostics.Trace;
using static System.Windows.Forms.DataSourceUpdateMode;

namespace GalviDex.Base
{
	/// <summary>
	/// Represents collection of two-way data bindings ( datasource/control_property <==> control )
	/// </summary>
	[ComVisible( false )]
	public class BindingFormatsList : List<BindingFormat>
	{
		public BindingFormatsList() : base()
		{
		}

		public BindingFormatsList( IEnumerable<BindingFormat> collection ) : base( collection )
		{
		}

		public BindingFormatsList( int capacity ) : base( capacity )
		{
		}

		/// <summary>
		/// Each entry gets one binding. Formatting is always on for CheckBox and always off for
		/// RadioButton, PictureBox, ListBox and IWTCompControl. It is on for ComboBox, TextBox and
		/// other controls when the default property is bound or IsFormattingEnabled is set, and on
		/// for DateTimePicker only with a Custom format.
		/// </summary>
		public void Bind( object bindingSource, DataSourceUpdateMode dataSourceUpdateMode = OnPropertyChanged )
		{
			foreach ( var fmt in this )
			{
				try
				{
					// The type checks are ordered, and the first matching branch decides which
					// binding is added.
					if ( fmt.Ctrl is CheckBox )
						fmt.Ctrl.DataBindings.Add( fmt.CtrlPropertyName, bindingSource, fmt.FieldName, true, dataSourceUpdateMode );

					else if ( fmt.Ctrl is RadioButton || fmt.Ctrl is PictureBox || fmt.Ctrl is ListBox )
						fmt.Ctrl.DataBindings.Add( fmt.CtrlPropertyName, bindingSource, fmt.FieldName, false, dataSourceUpdateMode );

					else if ( fmt.Ctrl is IWTCompControl )
						fmt.Ctrl.DataBindings.Add( fmt.CtrlPropertyName, bindingSource, fmt.FieldName, false, dataSourceUpdateMode );

					else if ( fmt.Ctrl is ComboBox || fmt.Ctrl is WTComboBox )
					{
						// Formatting is on for the default "SelectedValue" property or when
						// explicitly enabled.
						var b = fmt.Ctrl.DataBindings.Add( fmt.CtrlPropertyName, bindingSource, fmt.FieldName, fmt.IsDefaultCtrlPropertyName || fmt.IsFormattingEnabled, dataSourceUpdateMode );

						if ( b.DataSource != null && bindingSource != null )
							b.ReadValue(); // IMPORTANT! Because here is possible to set "null"-value
					}
					else if ( fmt.Ctrl is DateTimePicker dtp )
						dtp.DataBindings.Add( fmt.CtrlPropertyName, bindingSource, fmt.FieldName, dtp.Format == DateTimePickerFormat.Custom, dataSourceUpdateMode );
					
					else if ( fmt.Ctrl is TextBox tb )
					{
						// Only this branch and the final fallback pass Default as the null value
						// and Format as the format string to the Binding.
						var bind = new Binding( fmt.CtrlPropertyName, bindingSource, fmt.FieldName, fmt.IsDefaultCtrlPropertyName || fmt.IsFormattingEnabled, dataSourceUpdateMode, fmt.Default, fmt.Format );

						// Nullable handling applies only to a single-object source, not a list,
						// bound to a ValidatableTextBox, because the field type is looked up by
						// reflection on the source's own type.
						if ( bindingSource != null && !(bindingSource is System.Collections.IEnumerable) && tb is ValidatableTextBox )
						{
							var prop = bindingSource.GetType().GetProperty( fmt.FieldName );
							var fieldType = prop?.PropertyType;
							// A missing property is only logged; the binding is still added below,
							// and any ArgumentException it raises is caught further down.
							if ( fieldType == null )
								WriteLine( ">>> ERROR! " + bindingSource.GetType().Name + "." + fmt.FieldName + " is not found!" );

							else if ( fieldType.IsGenericType && fieldType.GetGenericTypeDefinition() == typeof( Nullable<> ) )
							{
								// With no default, a null field value is written back to the
								// source as null.
								if ( fmt.Default == null )
									bind.DataSourceNullValue = null;

								// Blank input parses to null, e.g. "  " becomes null, so clearing
								// the box empties the nullable field instead of failing type
								// conversion.
								bind.Parse += new ConvertEventHandler( ( object sender, ConvertEventArgs cevent ) =>
								{
									if ( cevent.Value.ToString().Trim() == string.Empty )
										cevent.Value = null;
								} );
							}
						}
						tb.DataBindings.Add( bind );

						// 32767 equals MAX_STRING_INPUT_LENGTH, so only an explicitly different
						// length changes the box.
						if ( 32767 != fmt.MaxLength )
							tb.MaxLength = fmt.MaxLength;
					}
					else
						fmt.Ctrl.DataBindings.Add( new Binding( fmt.CtrlPropertyName, bindingSource, fmt.FieldName, fmt.IsDefaultCtrlPropertyName || fmt.IsFormattingEnabled, OnPropertyChanged, fmt.Default, fmt.Format ) );

					// Sets Default as the value written to the source for a null control value, on
					// the control's first binding.
					if ( fmt.Default != null )
						fmt.Ctrl.DataBindings[0].DataSourceNullValue = fmt.Default;
				}
				catch ( ArgumentException e )
				{
					// An ArgumentException, such as one for an unknown field, is logged, and the
					// loop continues with the next entry.
					WTDebug.Exception2Console( new WTWrongArgumentsException( $"An error when binding {fmt.Ctrl} to {fmt.FieldName} has happened!", e ) );
				}
			}

			// The framework's bindings re-read a control when its source raises PropertyChanged for the
			// field; Mono's listen only to <field>Changed events, so the controls are refreshed here (all
			// but the one being edited, whose own write raised the event).
			boundSource = bindingSource as System.ComponentModel.INotifyPropertyChanged;
			if ( boundSource != null )
				boundSource.PropertyChanged += RefreshBoundControls;
		}

		/// <summary>
		/// The source that Bind subscribed to, kept so that UnBind can detach the same handler.
		/// </summary>
		private System.ComponentModel.INotifyPropertyChanged boundSource;

		/// <summary>
		/// For example, PropertyName "Qty" refreshes every control bound to field "Qty" except one
		/// that has focus or holds the focused child.
		/// </summary>
		private void RefreshBoundControls( object sender, System.ComponentModel.PropertyChangedEventArgs e ) =>
			FindAll( fmt => fmt.FieldName == e.PropertyName && !fmt.Ctrl.ContainsFocus ).ForEach( fmt => fmt.Ctrl.RefreshBoundValue() );

		/// <summary>
		/// Clears all bindings on each listed control, including bindings that Bind did not add,
		/// then unsubscribes from the source.
		/// </summary>
		public void UnBind()
		{
			foreach ( var fmt in this )
				fmt.Ctrl.DataBindings.Clear();
			if ( boundSource != null )
				boundSource.PropertyChanged -= RefreshBoundControls;
			boundSource = null;
		}
	}
}
