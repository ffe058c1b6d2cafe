/*
 * Declares a theme as a source of renderers looked up by interface type.
 */
namespace TorveLix.Alexandria.UI.Theme {
  using System;

  using TorveLix.Alexandria.UI.Renderer;

  public interface IAxTheme { 
    IAxRenderer GetRenderer(Type type);
  }
}
