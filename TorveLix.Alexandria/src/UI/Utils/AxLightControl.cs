/*
 * Describes a lightweight drawable element without its own window: a rectangle, a visibility flag,
 * and a paint handler that PerformPaint invokes only when one is set.
 */
namespace TorveLix.Alexandria.UI.Utils {
  using System.Windows.Forms;
  using System.Drawing;

  public class AxLightControl {
    private Rectangle _rectangle;
    private bool _visible;

    public PaintEventHandler Paint;

    public Rectangle Rectangle {
      get { return _rectangle; } set { _rectangle = value; }
    }

    public void PerformPaint(object sender, PaintEventArgs e) {
      if (Paint != null) Paint(sender, e);
    }

    public bool Visible {
      get { return _visible; } set { _visible = value; }
    }
  }
}
