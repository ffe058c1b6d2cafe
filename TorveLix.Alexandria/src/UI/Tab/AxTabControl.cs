/*
 * Implements a tab control built from a tab strip panel and a content panel, with two page lists:
 * TabPages, which owns pages and sets their parent, and SelectedTabPages, whose first entry is the
 * page shown in the content panel. Each change to the selected list calls back into the control,
 * which normalises the selection, swaps the content panel's child while painting is frozen, and
 * invalidates the strip. Strip painting is handed to a renderer obtained from the default theme,
 * together with an AxTabControlObjects bundle. Left clicks on the strip hit-test the bounds of
 * each visible flap and change the selection.
 */
namespace TorveLix.Alexandria.UI.Tab {
  using System;
  using System.Drawing;
  using System.Windows.Forms;
  using System.Timers;
  using System.Collections;

  using TorveLix.Alexandria.Resource;
  using TorveLix.Alexandria.Generic.Events;
  using TorveLix.Alexandria.UI.Theme;
  using TorveLix.Alexandria.UI.Utils;
  using TorveLix.Alexandria.UI.Renderer;

  public class AxTabControl : Control {
    #region Attributes
    /// <summary>
    /// Holds only the first selected page, docked to fill; UpdateContentPanel replaces its child.
    /// </summary>
    private Panel _contentPanel = new System.Windows.Forms.Panel();
    private AxTabControlPanel _tabPanel = new AxTabControlPanel();
    private AxControlExtra _controlExtra;

    /// <summary>
    /// Pages owned by this control; adding a page sets its parent and removing it clears the
    /// parent.
    /// </summary>
    private AxOwnedTabPageCollection _tabPageCollection;
    /// <summary>
    /// Pages currently selected, in order, with index 0 being the displayed one; Normalise prunes
    /// entries that are not in TabPages before each content update.
    /// </summary>
    private AxSelectedTabPageCollection _selectedTabPageCollection;

    /// <summary>
    /// This is only the field default; the constructor also assigns Alignment so that the setter
    /// docks and adds the two panels.
    /// </summary>
    private AxTabAlignment _alignment = AxTabAlignment.Bottom;
    private AxTabAppearance _appearance = AxTabAppearance.FlatButtons;
    private bool _allowNoSelect = false;
    /// <summary>
    /// An extra page that is not added to TabPages; its flap is hidden in the constructor and
    /// marked selected when a click leaves more than one page selected.
    /// </summary>
    private AxTabSummary _tabSummary;

    private IAxTheme _theme;
    private IAxRendererTabControl _renderer;

    /// <summary>
    /// Bundle of the control, the strip and the summary page, handed to the renderer for attaching
    /// and painting.
    /// </summary>
    private AxTabControlObjects _tabControlObjects;
    #endregion

    public AxTabControlPanel AxTabControlPanel {
      get { return _tabPanel; }
    }

    #region AxTabControl()
    public AxTabControl() {
      SetStyle(ControlStyles.DoubleBuffer, true);
      SetStyle(ControlStyles.ContainerControl, false);
      SetStyle(ControlStyles.AllPaintingInWmPaint, true);
      SetStyle(ControlStyles.UserPaint, true);
      SetStyle(ControlStyles.Opaque, true);

      // The summary page and both collections are created before AllowNoSelect and Alignment are
      // set, because the collections read AllowNoSelect and the summary reads Alignment.
      _tabSummary = new AxTabSummary(this);
      _tabSummary.TabFlap.Visible = false;

      _tabPageCollection = new AxOwnedTabPageCollection(this);
      _selectedTabPageCollection = new AxSelectedTabPageCollection(this);

      // Alignment goes through its setter because that setter is what adds the content panel and
      // the strip to Controls; the field default alone leaves Controls empty.
      AllowNoSelect = false;
      Alignment = AxTabAlignment.Bottom;

      // Both dimensions are set because the strip may be docked to an edge that is either
      // horizontal or vertical, and docking keeps only the dimension across that edge: Height for
      // Top or Bottom, Width for Left or Right.
      _tabPanel.Height = 22;
      _tabPanel.Width  = 22;
      _tabPanel.Paint += new PaintEventHandler(OnTabPanelPaint);
      _tabPanel.MouseDown += new MouseEventHandler(OnTabPanelMouseDown);

      // The bundle is filled before the renderer attaches to it, so AttachTabControl sees the
      // control, the strip and the summary page.
      _tabControlObjects = new AxTabControlObjects(this);
      _tabControlObjects.TabControl   = this;
      _tabControlObjects.TabPanel     = _tabPanel;
      _tabControlObjects.TabSummary   = _tabSummary;

      // AxThemeDefault.Instance is the AxThemeXP singleton, whose GetRenderer builds a new
      // AxRendererTabControlXP for this interface type, so each control gets its own renderer
      // instance.
      _theme    = AxThemeDefault.Instance;
      _renderer = (IAxRendererTabControl) _theme.GetRenderer(typeof(IAxRendererTabControl));
      _renderer.AttachTabControl(_tabControlObjects);
    }
    #endregion

    #region Contents Panel
    /// <summary>
    /// Shows SelectedTabPages[0] in the content panel, or nothing when the selection is empty.
    /// Normalise first drops selected pages that no longer belong to TabPages. Each such removal
    /// re-enters this method through TabControlInvalidateSelection, and removing a page the
    /// ArrayList no longer holds does nothing.
    /// </summary>
    protected void UpdateContentPanel() {
      SelectedTabPages.Normalise();

      try {
        // Painting is frozen while the child is swapped; the finally block releases the freeze
        // even on the early return below.
        ControlExtra.FreezePainting = true;

        // Nothing changes when the displayed child is already the first selected page, which
        // avoids a remove and re-add of the same page.
        if (_contentPanel.Controls.Count > 0 && SelectedTabPages.Count > 0 && _contentPanel.Controls[0] == SelectedTabPages[0]) return;

        // Clearing detaches the previous page from the panel only; the page stays in TabPages and
        // can be shown again later.
        _contentPanel.Controls.Clear();

        if (SelectedTabPages.Count > 0) {
          AxTabPage tabPage = SelectedTabPages[0];
          tabPage.Dock = DockStyle.Fill;
          _contentPanel.Controls.Add(tabPage);
        }
      } finally { 
        ControlExtra.FreezePainting = false;
      }
    }

    public void UpdateSelectedTabPage() { UpdateContentPanel(); } 
    #endregion

    #region Properties
    /// <summary>
    /// When this is false, the first page added to an empty collection has its flap marked
    /// selected, and a shift-click cannot remove the last selected page; changing the value does
    /// not re-check the current selection.
    /// </summary>
    public bool AllowNoSelect {
      get { return _allowNoSelect; }
      set { _allowNoSelect = value; }
    }

    public AxTabAppearance Appearance {
      get { return _appearance; }
      set { _appearance = value; }
    }
    public AxTabPageCollection TabPages {
      get { return _tabPageCollection; }
    }
    public AxTabPageCollection SelectedTabPages {
      get { return _selectedTabPageCollection; }
    }
    /// <summary>
    /// Reading returns the first selected page or null. Setting replaces the whole selection: Clear
    /// empties the content panel, then Add shows the new page. For example, with A displayed,
    /// setting SelectedTab to B removes A from the panel and docks B in it. Setting null leaves
    /// nothing displayed even when AllowNoSelect is false.
    /// </summary>
    public AxTabPage SelectedTab {
      get {
        if (SelectedTabPages.Count > 0)
          return SelectedTabPages[0]; 
        else
          return null;
      }

      set {
        if (value != null) {
          SelectedTabPages.Clear();
          SelectedTabPages.Add(value);
        } else
          SelectedTabPages.Clear();
      }
    }

    public AxTabAlignment Alignment {
      get { return _alignment; }
      
      // Controls are cleared and re-added because docking is resolved from the last added control
      // first. Adding the strip after the Fill panel lets the strip claim its edge before the
      // panel fills the rest.
      set {
        // A value outside the enum hits the default case and returns without touching the controls
        // or the field; Left gives the strip an AliceBlue background, and the other cases reset it
        // to the inherited colour.
        switch (value) {
          case AxTabAlignment.Top:
            _tabPanel.Dock = DockStyle.Top;
            _contentPanel.Dock = DockStyle.Fill;
            this.Controls.Clear();
            this.Controls.Add(_contentPanel);
            this.Controls.Add(_tabPanel);
            _tabPanel.ResetBackColor();
            break;

          case AxTabAlignment.Bottom:
            _tabPanel.Dock = DockStyle.Bottom;
            _contentPanel.Dock = DockStyle.Fill;
            this.Controls.Clear();
            this.Controls.Add(_contentPanel);
            this.Controls.Add(_tabPanel);
            _tabPanel.ResetBackColor();
            break;

          case AxTabAlignment.Left:
            _tabPanel.Dock = DockStyle.Left;
            _contentPanel.Dock = DockStyle.Fill;
            this.Controls.Clear();
            this.Controls.Add(_contentPanel);
            this.Controls.Add(_tabPanel);
            _tabPanel.BackColor = Color.AliceBlue;
            break;

          case AxTabAlignment.Right:
            _tabPanel.Dock = DockStyle.Right;
            _contentPanel.Dock = DockStyle.Fill;
            this.Controls.Clear();
            this.Controls.Add(_contentPanel);
            this.Controls.Add(_tabPanel);
            _tabPanel.ResetBackColor();
            break;

          default: return;
        }
        // The field is stored only after docking succeeds, so TabPaneIsHorizontal and the summary
        // image follow the actual layout.
        _alignment = value;
      }
    }
    #endregion Properties

    #region UI Events
    protected override void OnPaint(PaintEventArgs pe) {
      base.OnPaint(pe);
    }

    /// <summary>
    /// Handles left clicks only and stops at the first visible flap whose DiBounds contain the
    /// point; pages with hidden flaps are never hit. A plain click makes that page the only
    /// selection, while a shift-click toggles it.
    /// </summary>
    protected void OnTabPanelMouseDown(object sender, MouseEventArgs e) {
      AxTabPage flapPage = null;
      
      if (e.Button == MouseButtons.Left) {
        foreach (AxTabPage tabPage in TabPages) {
          if (tabPage.TabFlap.Visible) {
            IAxTabFlapDrawInformation tabDIF = GetDrawInformation(tabPage.TabFlap);
            if (tabDIF.DiBounds.Contains(e.X, e.Y)) {
              flapPage = tabPage;
              // With Shift held, a page that is not selected is appended, which keeps index 0
              // displayed. A page that is selected is removed, which shows the next page if it was
              // first; for example, shift-clicking A in [A, B] leaves [B] with B displayed.
              if ((ModifierKeys & Keys.Shift) == Keys.Shift)
                if (SelectedTabPages.Contains(tabPage)) {
                  if (SelectedTabPages.Count == 1 && ! AllowNoSelect) {
                    // Leaves the selection unchanged; flapPage is already set, so the flap's
                    // MouseDown still fires.
                    break;
                  } else
                    SelectedTabPages.Remove(tabPage);
                }
                else
                  SelectedTabPages.Add(tabPage);
              else {
                // Clear and Add each trigger a content update, and the clicked page ends up at
                // index 0, so it is displayed.
                SelectedTabPages.Clear();
                SelectedTabPages.Add(tabPage);
              }
              break;
            }
          }
        }

        // The event is raised after the selection has changed, so handlers see the updated
        // SelectedTabPages.
        if (flapPage != null)
          flapPage.TabFlap.FireMouseDown(this, e);

        // If multiple tabs selected, select Summary Tab
        if (SelectedTabPages.Count > 1)
          _tabSummary.TabFlap.Selected = true;

        // The strip is redrawn on every left click, even when no flap was hit.
        _tabPanel.Invalidate();
      }
    } 

    /// <summary>
    /// All strip painting is delegated to the renderer, which receives the shared objects bundle.
    /// </summary>
    protected void OnTabPanelPaint(Object obj, PaintEventArgs pe) {
      TabControlRenderer.PaintTabPanel(_tabControlObjects, pe);
    }
    #endregion UI Events

    #region Utilities
    /// <summary>
    /// Returns true for Top and Bottom and false for Left and Right; a value outside the enum
    /// throws, although the Alignment setter never stores one.
    /// </summary>
    public bool TabPaneIsHorizontal {
      get {
        switch (Alignment) {
          case AxTabAlignment.Top:
          case AxTabAlignment.Bottom:
            return true;
            
          case AxTabAlignment.Left:
          case AxTabAlignment.Right:
            return false;
            
          default: throw new NotImplementedException();
        }        
      }
    }

    public AxTabSummary TabSummary {
      get { return _tabSummary; }
      set { _tabSummary = value; }
    }
    #endregion UtilityFunctions

    /// <summary>
    /// Created on first use and then reused, so every UpdateContentPanel call on this control
    /// shares one freeze counter.
    /// </summary>
    public AxControlExtra ControlExtra {
      get {
        if (_controlExtra == null) _controlExtra = new AxControlExtra(this); 
        return _controlExtra;
      }
    }

    public IAxRendererTabControl TabControlRenderer {
      get { return _renderer; }
    }

    /// <summary>
    /// Returns the flap itself, viewed through its explicitly implemented interface, to reach the
    /// Di* layout members; DiBounds is the same field as the flap's public Bounds.
    /// </summary>
    protected IAxTabFlapDrawInformation GetDrawInformation(AxTabFlap tabFlap) {
      return tabFlap;
    }
    public IAxRendererTabControl Renderer {
      get { return _renderer; } set {} 
    }
    /// <summary>
    /// Returns the control itself; AxTabControlObjects.Lock returns this same object through its
    /// TabControl field.
    /// </summary>
    public object Lock {
      get { return this; }
    }

    /// <summary>
    /// After each change made by the base class, redisplays index 0 and repaints the strip, so
    /// selection edits take effect immediately wherever they come from.
    /// </summary>
    public class AxSelectedTabPageCollection : AxTabPageCollection {
      public AxSelectedTabPageCollection(AxTabControl tabControl) : base(tabControl) {}

      public override int Add(AxTabPage tabPage) {
        int position = base.Add(tabPage);

        TabControl.TabControlInvalidateSelection();
        TabControl.TabControlInvalidateDrawing();

        return position;
      }

      public override void Remove(AxTabPage tabPage) {
        base.Remove(tabPage);

        TabControl.TabControlInvalidateSelection();
        TabControl.TabControlInvalidateDrawing();
      }

      public override void Clear() {
        base.Clear();

        TabControl.TabControlInvalidateSelection();
        TabControl.TabControlInvalidateDrawing();
      }

      /// <summary>
      /// Collects the pages first and removes them afterwards, because removing entries while
      /// enumerating the ArrayList would invalidate the enumerator.
      /// </summary>
      public override void Normalise() {
        ArrayList toRemove = new ArrayList();

        foreach (AxTabPage tabPage in this) 
          if (! TabControl.TabPages.Contains(tabPage)) 
            toRemove.Add(tabPage);

        foreach (AxTabPage tabPage in toRemove)
          Remove(tabPage);
      }
    }

    /// <summary>
    /// Keeps each page's parent pointer in step with membership; the parent is set before base.Add,
    /// so the flap Selected change made there already reaches this control.
    /// </summary>
    public class AxOwnedTabPageCollection : AxTabPageCollection {
      public AxOwnedTabPageCollection(AxTabControl tabControl) : base(tabControl) {}

      public override int Add(AxTabPage tabPage) {
        tabPage.i_ParentTabControl = TabControl;
        return base.Add(tabPage);
      }

      public override void Remove(AxTabPage tabPage) {
        tabPage.i_ParentTabControl = null;
        base.Remove(tabPage);
      }

      public override void Clear() {
        // Parents are cleared before the list is emptied, because the loop needs the entries.
        foreach (AxTabPage tabPage in this) 
          tabPage.i_ParentTabControl = null;

        base.Clear();
      }
    }

    /// <summary>
    /// Called by the collections and by flaps to resync the displayed page with the selection.
    /// </summary>
    public void TabControlInvalidateSelection() {
      UpdateContentPanel();
    }

    public void TabControlInvalidateDrawing() {
      _tabPanel.Invalidate();
    }
  }
 
  /// <summary>
  /// An ArrayList-backed page list tied to one tab control; each typed change invalidates that
  /// control. Duplicates are accepted: Add appends a page even if it is already present, and Remove
  /// drops only the first occurrence.
  /// </summary>
  public class AxTabPageCollection : System.Collections.IList {
    private AxTabControl _tabControl;
    private ArrayList _collection = new ArrayList();

    public AxTabPageCollection(AxTabControl tabControl) { _tabControl = tabControl; }

    public bool Contains(AxTabPage tabPage) { return _collection.Contains(tabPage); }
    public virtual
    int Add(AxTabPage tabPageToAdd) {
      // Sets only the flap's Selected flag; it does not put the page into SelectedTabPages.
      if (! _tabControl.AllowNoSelect && _collection.Count == 0)
        tabPageToAdd.TabFlap.Selected = true;

      int position = _collection.Add(tabPageToAdd); 
      _tabControl.Invalidate();
      return position;
    }
    public int Count { get { return _collection.Count; } }
    public AxTabPage this[int index] { get { return (AxTabPage) _collection[index]; } }
    public int IndexOf(AxTabPage tabPage) { return _collection.IndexOf(tabPage);	}
    public virtual
    void Remove(AxTabPage tabPage) { 
      _collection.Remove(tabPage);
      _tabControl.Invalidate();
    }
    public virtual
    void Clear() { 
      _collection.Clear();
      _tabControl.Invalidate();
    }

    // Interface methods
    int System.Collections.IList.Add(object @object) { return Add((AxTabPage) @object); }
    /// <summary>
    /// Apart from IList.Add, the explicit IList members act on the backing list directly, which
    /// bypasses the virtual overrides, their invalidation and the owned collection's parent
    /// bookkeeping.
    /// </summary>
    void System.Collections.IList.Clear() { _collection.Clear(); }
    bool System.Collections.IList.Contains(object @object) { return _collection.Contains(@object); }
    int System.Collections.IList.IndexOf(object @object) { return _collection.IndexOf(@object); }
    void System.Collections.IList.Insert(int index, object @object) { _collection.Insert(index, @object); }
    void System.Collections.IList.Remove(object @object) { _collection.Remove(@object); }
    void System.Collections.IList.RemoveAt(int index) { _collection.RemoveAt(index); }
    object System.Collections.IList.this[int index] {
      get { return _collection[index]; }
      set { _collection[index] = value; }
    }
    bool System.Collections.IList.IsFixedSize { get { return _collection.IsFixedSize; } }
    bool System.Collections.IList.IsReadOnly { get { return _collection.IsReadOnly; } }
    void System.Collections.ICollection.CopyTo(Array array, int arrayIndex) { _collection.CopyTo(array, arrayIndex); }
    int System.Collections.ICollection.Count { get { return _collection.Count; } }
    object System.Collections.ICollection.SyncRoot { get { return _collection.SyncRoot; } }
    bool System.Collections.ICollection.IsSynchronized { get { return _collection.IsSynchronized; } }
    IEnumerator System.Collections.IEnumerable.GetEnumerator() { return _collection.GetEnumerator(); }

    public AxTabControl TabControl {
      get { return _tabControl; }
    }

    /// <summary>
    /// The base version does nothing; only the selected collection prunes entries.
    /// </summary>
    public virtual void Normalise() {
      return;
    }
  }

  /// <summary>
  /// A plain field bundle shared by the control and its renderer; the constructor assigns nothing,
  /// and AxTabControl fills the fields right after creating it.
  /// </summary>
  public class AxTabControlObjects {
    public AxTabControl TabControl;
    public AxTabControlPanel TabPanel;
    public object DrawInformation;
    public AxTabPage TabSummary;

    public AxTabControlObjects(AxTabControl tabControl) {}

    public object Lock {
      get { return TabControl; }
    }
  }
}
