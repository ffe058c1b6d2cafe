namespace TorveLix.Alexandria.UI.Dock {
  /// <summary>
  /// A control that a dock parent holds and can split to dock clients beside it.
  /// </summary>
  public interface IAxDockChild {
  }
}
