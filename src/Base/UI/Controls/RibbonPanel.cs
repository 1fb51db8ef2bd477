using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using GalviDex.Base.UI.Controls.Designers;
using UIConstants = GalviDex.Shared.UIConstants;

namespace GalviDex.Base.UI.Controls
{
	/// <summary>
	/// A group of the header ribbon: its controls sit in ControlsContainer, with PanelSpacing on
	/// both sides; the caption (Text) is shown under them and a divider line can close the group
	/// on the right. The width follows the container.
	/// </summary>
	[Designer(typeof(RibbonPanelDesigner))]
	public class RibbonPanel : UserControl
	{
		private readonly Label _caption = new Label
		{
			Dock = DockStyle.Bottom,
			Height = 17,
			TextAlign = ContentAlignment.MiddleCenter,
			ForeColor = UIConstants.Colors.Fonts.DefaultLabelColor
		};

		private bool _displayRightDivider;
		private int _panelSpacing;

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public RowlayoutPanel ControlsContainer { get; } = new RowlayoutPanel { Name = "ControlsContainer" };

		public RibbonPanel()
		{
			Controls.Add(ControlsContainer);
			Controls.Add(_caption);
			ControlsContainer.SizeChanged += (_, __) => FitWidth();
		}

		[Browsable(true)]
		[EditorBrowsable(EditorBrowsableState.Always)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public override string Text
		{
			get => _caption.Text;
			set => _caption.Text = value;
		}

		public bool DisplayRightDivider
		{
			get => _displayRightDivider;
			set
			{
				_displayRightDivider = value;
				Invalidate();
			}
		}

		public int PanelSpacing
		{
			get => _panelSpacing;
			set
			{
				_panelSpacing = value;
				ControlsContainer.Left = value;
				FitWidth();
			}
		}

		private void FitWidth()
		{
			Width = ControlsContainer.Width + 2 * _panelSpacing;
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			if (!_displayRightDivider)
				return;
			using (var pen = new Pen(UIConstants.Colors.DefaultSkinColors.RibbonPanelDivider))
			{
				e.Graphics.DrawLine(pen, Width - 1, 4, Width - 1, Height - 5);
			}
		}
	}
}
