/*
 * Serves as the tab strip panel, inheriting all double-buffered painting settings unchanged.
 */
namespace TorveLix.Alexandria.UI.Tab {
  public class AxTabControlPanel : AxDoubleBufferedPanel {
    public AxTabControlPanel() {}
  }
}
