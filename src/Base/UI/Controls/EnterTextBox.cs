/*
 * A text box that raises EnterPressed when the Return key goes down and, while its border style is
 * FixedSingle, paints its own one-pixel border after the base control handles each paint, size or
 * background-erase message. The border is drawn through a device context for the whole window, so
 * it lies over the area where the default border is drawn.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Colors = GalviDex.Shared.UIConstants.Colors;
using Fonts = GalviDex.Shared.UIConstants.Fonts;

namespace GalviDex.Base.UI.Controls
{
	public class EnterTextBox : TextBox
	{
		private const int WM_SIZE = 0x0005;
		private const int WM_PAINT = 0x000F;
		private const int WM_ERASEBKGND = 0x0014;
		private const int WM_NCPAINT = 0x0085;

		public EnterTextBox() : base()
		{
			this.KeyDown += EnterTextBox_KeyDown;
			this.Font = Fonts.DefaultFonts.DefaultFont;
			DoubleBuffered = true;
		}
		
		public event EventHandler EnterPressed;
		private void OnEnterPressed()
		{
			// The sender is this box and the event arguments are null, so handlers must not read
			// them.
			EnterPressed?.Invoke(this, null);
		}

		private void EnterTextBox_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return)
			{
				OnEnterPressed();
			}
		}
		
		//This is a workaround to get rid of the default border drawing.
		protected override void WndProc(ref Message m)
		{
			// The base handler runs first so that the custom border is drawn over its output, not
			// under it.
			base.WndProc(ref m);
			
			if (this.BorderStyle == BorderStyle.FixedSingle)
			{
				if (m.Msg == WM_NCPAINT || //Paint non-client area
				    m.Msg == WM_PAINT ||   //Paint client area
				    m.Msg == WM_SIZE ||    //Size
				    m.Msg == WM_ERASEBKGND)//Erase background
				{
					// GetWindowDC covers the whole window, non-client area included; the context
					// is released only after the Graphics is disposed.
					var dc = NativeMethods.GetWindowDC(this.Handle);
					using (var g = Graphics.FromHdc(dc))
					{
						CustomDrawProc(g);
					}
					NativeMethods.ReleaseDC(this.Handle, dc);
				}
			}
		}
		
		protected virtual void CustomDrawProc(System.Drawing.Graphics g)
		{
			using(var p = new Pen(Colors.Borders.DefaultBorderColor))
			{
				// One less than Width and Height because a one-pixel pen draws one pixel past the
				// given size; a 100 by 20 box gets edges at 0 and 99, 0 and 19.
				g.DrawRectangle(p, 0, 0, Width - 1, Height - 1);
			}
		}
	}
}
