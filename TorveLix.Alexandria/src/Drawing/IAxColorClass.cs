/*
 * Declares a colour source that exposes a colour, a pen and a brush, and can be refreshed.
 */
namespace TorveLix.Alexandria.Drawing {
  using System.Drawing;

  public interface IAxColorClass {
    void Refresh();
    Color Color { get; }
    Pen Pen     { get; }
    Brush Brush { get; }
  }
}
