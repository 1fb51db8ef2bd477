/*
 * Delegate types for item drawing, item measuring and drop-down events, with the WinForms handler
 * signatures.
 */
using System.Windows.Forms;

namespace GalviDex.Base.UI.Controls
{
	public delegate void BNDrawItemEventHandler(object sender, DrawItemEventArgs e);
	public delegate void BNMeasureItemEventHandler(object sender, MeasureItemEventArgs e);
	public delegate void BNDroppedDownEventHandler(object sender, System.EventArgs e);
}
