namespace TorveLix.Alexandria.Generic.Events {
  using TorveLix.Alexandria.Data;

  /// <summary>
  /// Handler receiving change arguments.
  /// </summary>
  public
  delegate void AxDataChangeEventHandler(AxChangeEventArgs changeEventArgs);
}
