/*
 * Radio button that maps a bound value to its checked state: it is checked exactly when
 * CheckedValue equals DefaultCheckedValue, and checking it by hand writes DefaultCheckedValue back
 * into CheckedValue.
 */
using System;
using System.ComponentModel;

using System.Windows.Forms;


namespace GalviDex.Base.UI.Controls
{
	[DefaultBindingProperty( "CheckedValue" )]
	public abstract class EnumRadioButton<T> : RadioButton
	{
		public EnumRadioButton()
		{
			this.CheckedChanged += EnumRadioButton_CheckedChanged;
			this.Text = "";
        }

		public T DefaultCheckedValue;

		private T _CheckedValue;
		public T CheckedValue
		{
			get { return _CheckedValue; }
			set
			{
				if ( !Equals( value, _CheckedValue ) )
				{
					this._CheckedValue = value;
					this.RefreshDataSourceValue();
				}

				// The flag stops the CheckedChanged handler from writing back while Checked is
				// being synced; for example, with DefaultCheckedValue 2, setting CheckedValue to 3
				// unchecks the button without the handler touching CheckedValue.
				isCheckedInternally = true;
				if ( Checked != Equals( value, DefaultCheckedValue ) )
                {
                    Checked = Equals( value, DefaultCheckedValue );
				}
				isCheckedInternally = false;
			}
		}

		private bool isCheckedInternally;
        private void EnumRadioButton_CheckedChanged( object sender, EventArgs e )
        {
            if ( !isCheckedInternally && Checked )
            {
	            CheckedValue = DefaultCheckedValue;
            }
        }
	}

	public class ShortEnumRadioButton : EnumRadioButton<short>
	{
	}

	public class IntEnumRadioButton : EnumRadioButton<int>
	{
	}
}
