/*
 * Holds the settings for binding one control to one data-source field: the field name, the
 * control, a grid column name (the field name if none is given), a format string, a default value,
 * a maximum length and the control property to bind. If no property name is given, it is chosen
 * from the control's type. BindingFormatsList reads these entries to create the actual WinForms
 * bindings.
 */
using System.Linq;
using System.Windows.Forms;
using GalviDex.Base.UI.Controls;
using GalviDex.Shared.Misc.x32Compat;

namespace GalviDex.Base
{
	/// <summary>
	/// TWO-WAY BINDING and FORMATTING ASSISTANT
	/// Binds ( and formats ) a control ( see BindingsList )
	/// </summary> 
	public class BindingFormat
	{
		/// <summary>
		/// Default for MaxLength; BindingFormatsList.Bind changes TextBox.MaxLength only when an
		/// entry's MaxLength differs from 32767.
		/// </summary>
		internal const int MAX_STRING_INPUT_LENGTH = 32767;

		public readonly string FieldName;
		public readonly Control Ctrl;
		private readonly string DGVColumnName;
		public readonly string Format;
		public readonly object Default;
		public readonly int MaxLength;
		public readonly string CtrlPropertyName;

		public override string ToString() =>
			GetType().Name + ": '" + FieldName + "', " + $"Ctrl({Ctrl.Name}, '{Ctrl.Text}')" + ", '" + Format + "'";

		/// <summary>
		/// TWO-WAY BINDING and FORMATTING ASSISTANT
		/// </summary> 
		/// <param name="fieldName">
		/// name of the corresponding binding field. Can also be name of the property if its Formatting Enabled
		/// and L.nckey for the WTCompComboBox, WTCompCheckBox, WTTextBox
		/// </param>
		public BindingFormat( string fieldName, Control ctrl, int maxLength )
			: this( fieldName, ctrl, dgvColumnName: null, fmt: "G", defaultValue: null, maxLength, ctrlPropertyName: null, formattingEnabled: false )
		{
		}

		public BindingFormat( string fieldName, Control ctrl,
			string dgvColumnName = null, string fmt = "G", object defaultValue = null, int maxLength = MAX_STRING_INPUT_LENGTH,
			string ctrlPropertyName = null, bool formattingEnabled = false )
		{
			FieldName = fieldName;
			Ctrl = ctrl;
			// GetFormatByColumnName matches on this name, so without an explicit grid column the
			// field name serves as the column name.
			DGVColumnName = dgvColumnName ?? FieldName;
			Format = fmt;
			Default = defaultValue;
			MaxLength = maxLength;
			// Resolved only after Ctrl is assigned, because GetDefaultCtrlPropertyName inspects
			// Ctrl.
			CtrlPropertyName = ctrlPropertyName ?? GetDefaultCtrlPropertyName();
			IsFormattingEnabled = formattingEnabled;
		}

		/// <summary>
		/// True when no property name was passed or the one passed equals the default; Bind then
		/// turns formatting on for ComboBox, TextBox and fallback controls.
		/// </summary>
		internal bool IsDefaultCtrlPropertyName => CtrlPropertyName == GetDefaultCtrlPropertyName();

		public bool IsFormattingEnabled { get; set; }


		/// <summary>
		/// The first matching type check wins, so the enum radio buttons are tested before
		/// RadioButton and get "CheckedValue"; a control matching none binds "Text".
		/// </summary>
		private string GetDefaultCtrlPropertyName()
		{
			if ( Ctrl is CheckBox )
				return "Checked";

			if ( Ctrl is IntEnumRadioButton || Ctrl is ShortEnumRadioButton )
				return "CheckedValue";

			if ( Ctrl is RadioButton )
				return "Checked";

			if ( Ctrl is ListBox )
				return "SelectedItem";

			if ( Ctrl is ComboBox || Ctrl is WTComboBox )
				return "SelectedValue";

			if ( Ctrl is PictureBox )
				return "WTCPicture";

			if ( Ctrl is IWTCompControl wtCompCtrl )
				return wtCompCtrl.BindingPropertyName;

			if ( Ctrl is DateTimePicker )
				return "Value";

			return "Text";
		}

		/// <summary>
		/// Returns the format of the first entry whose grid column name equals columnName, e.g. no
		/// entry for column "Qty" gives "G", as does a match whose Format is null.
		/// </summary>
		public static string GetFormatByColumnName( BindingFormat[] bindingFormats, string columnName )
			=> bindingFormats.FirstOrDefault( bf => bf.DGVColumnName == columnName )?.Format ?? "G";
	}
}
