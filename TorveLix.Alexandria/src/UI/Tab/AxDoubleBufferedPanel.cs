/*
 * Provides a base control that paints itself with double buffering, opaquely and entirely in
 * WM_PAINT, repaints on every resize, and does not act as a container control.
 */
namespace TorveLix.Alexandria.UI.Tab {
  using System.Windows.Forms;

  public class AxDoubleBufferedPanel : Control {
    public AxDoubleBufferedPanel() : base() {
      SetStyle(ControlStyles.DoubleBuffer, true);
      SetStyle(ControlStyles.ContainerControl, false);
      SetStyle(ControlStyles.AllPaintingInWmPaint, true);
      SetStyle(ControlStyles.ResizeRedraw, true);
      SetStyle(ControlStyles.UserPaint, true);
      SetStyle(ControlStyles.Opaque, true);
    }
  } 
}
