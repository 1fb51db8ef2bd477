using System.Windows.Forms;

namespace GalviDex.Base.UI
{
	/// <summary>
	/// On an error the text is put back to the last valid value and the caret is moved to where the
	/// two texts first differ.
	/// </summary>
	public class UndoLastEnteredCharErrorProvider : BaseControlErrorProvider
	{
		string LastCorrectValue;

		readonly bool AllowEmptyText = true;

		public UndoLastEnteredCharErrorProvider(TextBoxBase ctrl, bool allowEmptyText = true) : base(ctrl)
		{
			Ctrl.DataBindings.CollectionChanged += (a, b) =>
			{
				// databinding Text on Value (format) change restore previous LastCorrectValue value
				// but not the cursor position in sync with Text property value
				// and so a correct value could be destroyed because error detection logic can't handle that default BindControl behaviour
				if (Ctrl.DataBindings.Count == 0)
				{
					LastCorrectValue = "";
				}
			};
			// The starting text counts as valid.
			LastCorrectValue = Ctrl.Text;
			AllowEmptyText = allowEmptyText;
		}

		public override void SetResult(object result)
		{
			base.SetResult(result);

			// Empty text is left alone when allowed and does not become the last correct value.
			if (AllowEmptyText && Ctrl.Text.Length == 0)
			{
				return;
			}

			if (HasError)
			{
				string val = Ctrl.Text;
				Ctrl.Text = LastCorrectValue;
				(Ctrl as TextBoxBase).SelectionStart = val.FindFirstDiff(LastCorrectValue);
			}
			else
			{
				LastCorrectValue = Ctrl.Text;
			}
		}
	}
}
