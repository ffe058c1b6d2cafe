/*
 * Provides one shared, lighter shade of the system Control colour together with a matching Pen and
 * Brush. Each getter first checks whether the system colour has changed since the last build, and
 * if so rebuilds all three.
 */
using System.Drawing;

namespace TorveLix.Alexandria.Drawing {
	public class AxSystemColors {
		public static readonly AxControlInset ControlInset = new AxControlInset();
		
		public class AxControlInset : IAxColorClass {
			Color systemColor;
			Color color;
			Pen pen;
			Brush brush;
			
			public void Refresh() {
				// The stored systemColor starts as the default Color, so the first access builds
				// the values unless Control is transparent black.
				if (systemColor.ToArgb() == SystemColors.Control.ToArgb()) {
					return;
				}

				AxColorHSB lite = new AxColorHSB(SystemColors.Control);
				
				// Moves brightness 60% of the way toward white; for example 0.8 becomes 1 - 0.2 *
				// 0.4 = 0.92.
				lite.Brightness = 1 - (1 - lite.Brightness) * 0.4f;
				
				systemColor = Color.FromArgb(
					SystemColors.Control.R, 
					SystemColors.Control.G, 
					SystemColors.Control.B);

				color = lite.ToColor();
				brush = new SolidBrush(color);
				pen = new Pen(color);
			}
			
			public Color Color {
				get {
					Refresh();
					return color;
				}
			}
			
			public Pen Pen {
				get {
					Refresh();
					return pen;
				}
			}
			
			public Brush Brush {
				get {
					Refresh();
					return brush;
				}
			}
		}
	}
}
