/*
 * Declares a callback that receives an object and its position in a collection.
 */
namespace TorveLix.Alexandria.Generic.Events {
  public
  delegate void AxCollectionEventHandler(object @object, int position);
}
