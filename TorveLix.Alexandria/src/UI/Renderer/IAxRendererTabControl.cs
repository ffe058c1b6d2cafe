/*
 * Declares the tab control renderer contract, which attaches to and detaches from a control's
 * objects bundle and paints the tab strip from it.
 */
namespace TorveLix.Alexandria.UI.Renderer {
  using System.Windows.Forms;
  using TorveLix.Alexandria.UI.Tab;

  public interface IAxRendererTabControl : IAxRenderer {
    void PaintTabPanel(AxTabControlObjects tabPanelObjects, PaintEventArgs pe);
    void AttachTabControl(AxTabControlObjects tabPanelObjects);
    void DetachTabControl(AxTabControlObjects tabPanelObjects);
  }
}
