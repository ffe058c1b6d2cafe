/*
 * Lists the four edges that a tab strip can be docked to.
 */
namespace TorveLix.Alexandria.UI.Tab {
  public enum AxTabAlignment {
    Top, Bottom, Left, Right,
  }
}
