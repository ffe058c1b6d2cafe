/*
 * Points the default theme at the XP theme's shared instance.
 */
namespace TorveLix.Alexandria.UI.Theme {
  public class AxThemeDefault {
    #region Members
    public static readonly AxThemeXP Instance = AxThemeXP.Instance;
    #endregion Members

    public AxThemeDefault() {
    }
  }
}
