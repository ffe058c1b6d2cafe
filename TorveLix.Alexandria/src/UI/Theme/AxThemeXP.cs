/*
 * Provides a theme singleton that hands out renderers by interface type: a new tab control
 * renderer for IAxRendererTabControl, and null for any other type.
 */
namespace TorveLix.Alexandria.UI.Theme {
  using System;

  using TorveLix.Alexandria.UI.Renderer;
  using TorveLix.Alexandria.UI.Renderer.XP;

  public class AxThemeXP : IAxTheme {
    #region Members
    public static readonly AxThemeXP Instance = new AxThemeXP();
    #endregion Members

    public AxThemeXP() {
    }

    public IAxRenderer GetRenderer(Type type) {
      if (type == typeof(IAxRendererTabControl)) 
        return new AxRendererTabControlXP();

      else
        return null;
    }
  }
}
