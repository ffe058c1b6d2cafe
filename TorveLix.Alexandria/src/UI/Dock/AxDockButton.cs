/*
 * A 16-pixel-wide control that paints only an aqua outline. Width - 1 and Height - 1 keep the
 * outline's right and bottom edges inside the visible area.
 */
using System.Drawing;
using System.Windows.Forms;

namespace TorveLix.Alexandria.UI.Dock {
	public class AxDockButton : Control {
		public AxDockButton() {
			Width = 16;
		}
		
		protected override void Dispose(bool disposing) {
			base.Dispose(disposing);
		}
		
		protected override void OnPaint(PaintEventArgs pe) {
			base.OnPaint(pe);
			
			Pen pen = Pens.Aqua;
			pe.Graphics.DrawRectangle(pen, 0, 0, Width - 1, Height - 1);
		}
	}
}
