/*
 * Declares a callback that receives a context, an object and standard event arguments.
 */
namespace TorveLix.Alexandria.Generic.Events {
  public delegate void AxContextEventHandler(object context, object obj, System.EventArgs e);
}
