/*
 * Lists the tab appearance styles; flat buttons is the only one.
 */
namespace TorveLix.Alexandria.UI.Tab {
  public enum AxTabAppearance {
    FlatButtons,
  }
}
