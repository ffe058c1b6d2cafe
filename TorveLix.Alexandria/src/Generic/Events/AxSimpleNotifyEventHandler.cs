/*
 * Declares a notification callback that takes no arguments and returns nothing.
 */
namespace TorveLix.Alexandria.Generic.Events {
  public delegate void AxSimpleNotifyEventHandler();
}
