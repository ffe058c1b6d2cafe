/*
 * Defines the summary page that a tab control keeps beside its real pages, showing a fixed label
 * and a flap image that depends on the owner's alignment.
 */
namespace TorveLix.Alexandria.UI.Tab {
  using System.Drawing;
  using System.Windows.Forms;

  using TorveLix.Alexandria.Resource;

  public class AxTabSummary : AxTabPage {
    private AxTabControl _tabControl;

    public AxTabSummary(AxTabControl tabControl) : base("Tab Summary") {
      Label label = new Label();
      label.Text = "Tab Summary";
      _tabControl = tabControl;
      this.Controls.Add(label);
    }

    /// <summary>
    /// Chosen on every read from the owner's current Alignment, so it follows alignment changes
    /// without being reset; a value outside the enum gives null.
    /// </summary>
    public override Image Image {
      get {
        switch (_tabControl.Alignment) {
            case AxTabAlignment.Top:
                  return AxResources.ChevronDn;

            case AxTabAlignment.Bottom:
                  return AxResources.ChevronUp;

            case AxTabAlignment.Left:
                  return AxResources.ChevronRt;

            case AxTabAlignment.Right:
                  return AxResources.ChevronLt;

            default: return null;
        }
      }
    }
  }
}
