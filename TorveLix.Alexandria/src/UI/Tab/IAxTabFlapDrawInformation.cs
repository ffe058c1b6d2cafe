/*
 * Exposes a flap's layout and display values (lengths, position, text, image and bounds) as
 * settable members kept apart from its public API.
 */
namespace TorveLix.Alexandria.UI.Tab {
  using System.Drawing;
  using TorveLix.Alexandria.UI.Tab;

  public interface IAxTabFlapDrawInformation {
    #region Members
    int      DiLength     { get; set; }
    int      DiPosition   { get; set; }
    int      DiLengthTemp { get; set; }
    string   DiText       { get; set; }
    Image    DiImage      { get; set; }
    Rectangle DiBounds    { get; set; }
    #endregion
  }
}
