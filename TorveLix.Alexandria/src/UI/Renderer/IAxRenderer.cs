namespace TorveLix.Alexandria.UI.Renderer {
  /// <summary>
  /// A renderer that a theme hands out for one kind of control.
  /// </summary>
  public interface IAxRenderer {
  }
}
