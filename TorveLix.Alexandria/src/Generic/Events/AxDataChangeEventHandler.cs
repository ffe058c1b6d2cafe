/*
 * Declares a callback that receives the arguments describing a data change.
 */
namespace TorveLix.Alexandria.Generic.Events {

  public
  delegate void AxDataChangeEventHandler(AxChangeEventArgs changeEventArgs);
}
