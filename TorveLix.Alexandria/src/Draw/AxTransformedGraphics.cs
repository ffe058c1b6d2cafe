/*
 * Draws onto the wrapped Graphics after mapping every integer point through the matrix XX, XY, YX,
 * YY plus the offset X0, Y0; the field defaults give the identity. Sizes go through the matrix
 * without the offset. When a mapped size comes out negative, the drawing anchor is moved back so
 * the shape still covers the mapped area. Graphics must be assigned before any draw call.
 */
using System.Drawing;

namespace TorveLix.Alexandria.Draw {
	public class AxTransformedGraphics {
		public Graphics Graphics;
		public int XX = 1;
		public int XY = 0;
		public int YX = 0;
		public int YY = 1;
		public int X0 = 0;
		public int Y0 = 0;

		public void FillRectangle(Brush brush, int x, int y, int width, int height) {
			int gx = x * XX + y * YX + X0;
			int gy = x * XY + y * YY + Y0;
			int gw = width * XX + height * YX;
			int gh = width * XY + height * YY;
			
			int fx = 0;
			int fy = 0;
			
			// Example with YY = -1, y = 10, height = 5: gy = -10 and gh = -5, so gy becomes -15,
			// gh becomes 5, and fy shifts the fill to start at -14. It then covers rows -14 to
			// -10, which are the mirror of rows 10 to 14.
			if (gh < 0) {
				gy += (gh);
				gh = -gh;
				fy = 1;
			}
			
			if (gw < 0) {
				gx += (gw);
				gw = -gw;
				fx = 1;
			}

			Graphics.FillRectangle(brush, gx + fx, gy + fy, gw, gh);
		}

		public void DrawLine(Pen pen, int x1, int y1, int x2, int y2) {
			Graphics.DrawLine(
				pen, 
				x1 * XX + y1 * YX + X0, 
				x1 * XY + y1 * YY + Y0, 
				x2 * XX + y2 * YX + X0, 
				x2 * XY + y2 * YY + Y0);
		}
		
		public AxTransformedGraphics() {
		}

		/// <summary>
		/// Only the placement is mapped; the bitmap is not flipped. With XX = -1 and a width of 16,
		/// dx = -16, so the image's right edge lands on the mapped point.
		/// </summary>
		public void DrawImage(Image image, int x, int y) {
			int dx = image.Width * XX + image.Height * YX;
			int dy = image.Width * XY + image.Height * YY;

			dx = (dx > 0) ? 0 : dx;
			dy = (dy > 0) ? 0 : dy;

			Graphics.DrawImage(image, x * XX + y * YX + X0 + dx, x * XY + y * YY + Y0 + dy);
		}

		/// <summary>
		/// The text is placed from rect's top-left corner, and the same anchor shift as in
		/// DrawImage is applied to the measured size truncated to whole pixels.
		/// </summary>
		public void DrawString(string text, Font font, Brush brush, RectangleF rect) {
			SizeF size = Graphics.MeasureString(text, font);
			
			int width = (int) size.Width;
			int height = (int) size.Height;
			
			int dx = width * XX + height * YX;
			int dy = width * XY + height * YY;

			dx = (dx > 0) ? 0 : dx;
			dy = (dy > 0) ? 0 : dy;

			Graphics.DrawString(
				text, 
				font, 
				brush, 
				rect.Left * XX + rect.Top * YX + X0 + dx, 
				rect.Left * XY + rect.Top * YY + Y0 + dy);
		}
	}
}
