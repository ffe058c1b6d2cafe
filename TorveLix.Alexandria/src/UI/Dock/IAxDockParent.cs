namespace TorveLix.Alexandria.UI.Dock {
  /// <summary>
  /// Receives docked clients plus the direction they were dragged in.
  /// </summary>
  public interface IAxDockParent {
    // Determining whether you're dragging left-right, top-bottom
    void addDockClientFromClient(IAxDockChild dockChild, AxDockClient[] dockClients, System.Windows.Forms.DockStyle direction);
  }
}
