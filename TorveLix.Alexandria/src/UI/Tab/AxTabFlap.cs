/*
 * Holds each page's tab flap state: text, image, visibility and selection, plus layout values
 * written and read through IAxTabFlapDrawInformation. Changing Text or Image repaints the owning
 * control's strip, and changing Visible or Selected also resyncs the displayed page. These
 * notifications go through the page's ParentTabControl and do nothing while the page has no
 * parent. The flap passes strip clicks on to MouseDown subscribers.
 */
namespace TorveLix.Alexandria.UI.Tab {
  using System.Drawing;
  using System.Windows.Forms;
  using System.Runtime.CompilerServices;

  public delegate void AxTabPageCollectionPerformedClearEvent(AxTabPageCollection tabPageCollection);

  public class AxTabFlap : IAxTabFlapDrawInformation {
    private bool _visible = true;
    private AxTabPage _tabPage;
    private bool _selected;

    /// <summary>
    /// Shared by the read-only Bounds and the settable DiBounds; AxTabControl reads it for hit
    /// testing.
    /// </summary>
    private Rectangle _bounds;
    private int _length;
    private int _position;
    private int _lengthTemp;

    private string _text;
    private Image _image;

    private string _diText;
    private Image _diImage;

    public
    AxTabFlap(AxTabPage tabPage) {
      _tabPage = tabPage;
    }

    public AxTabPage TabPage {
      get { return _tabPage; }
    }

    public string Text {
      get { return _text; }
      set { _text = value; TabControlInvalidateDrawing(); }
    }

    public Image Image {
      get { return _image; }
      set { _image = value; TabControlInvalidateDrawing(); }
    }

    public Rectangle Bounds {
      get { return _bounds; }
    }

    public int Length {
      get { return _length; }
    }

    // Interface IAxTabFlapDrawInformation members
    int IAxTabFlapDrawInformation.DiLength {
      get { return _length; }
      set { _length = value; }
    }

    Image IAxTabFlapDrawInformation.DiImage {
      get { return _diImage; }
      set { _diImage = value; }
    }

    string IAxTabFlapDrawInformation.DiText { 
      get { return _diText; }
      set { _diText = value; }
    }

    int IAxTabFlapDrawInformation.DiPosition {
      get { return _position; }
      set { _position = value; }
    }
  
    int IAxTabFlapDrawInformation.DiLengthTemp {
      get { return _lengthTemp; }
      set { _lengthTemp = value; }
    }

    Rectangle IAxTabFlapDrawInformation.DiBounds {
      get { return _bounds; }
      set { _bounds = value; }
    }

    public bool Visible {
      get { return _visible; }
      set { _visible = value; TabControlInvalidateSelection(); TabControlInvalidateDrawing(); }
    }

    public bool Selected {
      get { return _selected; }
      set { _selected = value; TabControlInvalidateSelection(); TabControlInvalidateDrawing(); }
    }

    /// <summary>
    /// Reads ParentTabControl once and checks it for null, so the flap of a page that is outside
    /// any control can still be edited.
    /// </summary>
    public void TabControlInvalidateDrawing() {
      AxTabControl tabControl = _tabPage.ParentTabControl;
      if (tabControl != null)
        _tabPage.ParentTabControl.TabControlInvalidateDrawing();
    }

    public void TabControlInvalidateSelection() {
      AxTabControl tabControl = _tabPage.ParentTabControl;
      if (tabControl != null)
        _tabPage.ParentTabControl.TabControlInvalidateSelection();
    }

    private MouseEventHandler _mouseDown;
    /// <summary>
    /// The accessors lock on the flap instance through MethodImplOptions.Synchronized, so
    /// concurrent subscribe and unsubscribe calls do not lose handlers.
    /// </summary>
    public event MouseEventHandler MouseDown {
      [MethodImpl(MethodImplOptions.Synchronized)]
      add {_mouseDown += value;}
      [MethodImpl(MethodImplOptions.Synchronized)]
      remove {_mouseDown -= value;}
    }

    /// <summary>
    /// Handlers receive the flap as sender; the tabControl argument is not passed on to them.
    /// </summary>
    public void FireMouseDown(AxTabControl tabControl, MouseEventArgs e) {
      if (_mouseDown != null) _mouseDown(this, e);
    }
  }
}
