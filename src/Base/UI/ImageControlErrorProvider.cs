/*
 * On an error result, shows an image carrying the exception message on an ImageTextBox; a valid
 * result hides the image.
 */
using System.Windows.Forms;
using GalviDex.Base.UI.Controls;

namespace GalviDex.Base.UI
{
	public class ImageControlErrorProvider : BaseControlErrorProvider
	{
		public ImageControlErrorProvider(Control ctrl) : base(ctrl)
		{
		}

		public override void SetResult(object result)
		{
			base.SetResult(result);

			ImageTextBox txtBox = (Ctrl as ImageTextBox);
			if (HasError)
			{
				txtBox.ShowImage((result as System.Exception).Message);
			}
			else
			{
				txtBox.HideImage();
			}
		}
	}
}
