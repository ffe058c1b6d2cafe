/*
 * Defines a tab page: a panel that holds an optional content control docked to fill, paired with a
 * flap that carries its strip text, image and visibility. The parent tab control field is written
 * only by the owned page collection through i_ParentTabControl, and the public ParentTabControl
 * setter goes through that collection.
 */
namespace TorveLix.Alexandria.UI.Tab {
  using System;
  using System.Drawing;
  using System.Windows.Forms;

  public class AxTabPage : Panel {
    private Image _image;
    private AxTabControl _parentTabControl;
    private AxTabFlap _flap;

    public AxTabPage(Control control, Image image, string text) {
      // The flap is created first because Text, Image and Visible are all set through it.
      _flap = new AxTabFlap(this);
      control.Dock = DockStyle.Fill;
      this.Controls.Add(control);
      TabFlap.Text = text;
      TabFlap.Image = image;
      TabFlap.Visible = true;
    }

    public AxTabPage(Control control, Image image) {
      _flap = new AxTabFlap(this);
      control.Dock = DockStyle.Fill;
      this.Controls.Add(control);
      TabFlap.Image = image;
      TabFlap.Visible = true;
    }

    public AxTabPage(Control control, string text) {
      _flap = new AxTabFlap(this);
      control.Dock = DockStyle.Fill;
      this.Controls.Add(control);
      TabFlap.Text = text;
      TabFlap.Visible = true;
    }

    public AxTabPage(Image image, string text) {
      _flap = new AxTabFlap(this);
      TabFlap.Image = image;
      TabFlap.Text = text;
      TabFlap.Visible = true;
    }

    public AxTabPage(string text) {
      _flap = new AxTabFlap(this);
      TabFlap.Text = text;
      TabFlap.Visible = true;
    }

    #region Properties
    /// <summary>
    /// This is separate from TabFlap.Image; the constructors set only the flap's image.
    /// </summary>
    public virtual Image Image {
      get { return _image; }
      set { _image = value; }
    }

    /// <summary>
    /// Written by AxOwnedTabPageCollection when the page is added, removed or cleared.
    /// </summary>
    internal AxTabControl i_ParentTabControl {
      set { _parentTabControl = value; }
    }

    /// <summary>
    /// Setting null removes the page from its current parent's TabPages, which clears the field;
    /// setting a control adds the page to that control's TabPages, which sets the field.
    /// </summary>
    public AxTabControl ParentTabControl {
      get { return _parentTabControl; }
      set { 
        if (value == null) {
          if (_parentTabControl != null) _parentTabControl.TabPages.Remove(this);
        } else
          value.TabPages.Add(this);
      }
    }

    public Rectangle TabRect {
      get {
        AxTabAlignment alignment = this.ParentTabControl.Alignment;
        if (alignment == AxTabAlignment.Bottom)
          throw new NotImplementedException();

        return new Rectangle(0, 0, 0, 0);
      }
    }
    #endregion Properties

    public AxTabFlap TabFlap {
      get { return _flap; }
    }
  }

  public class ExceptionTabControlCancel : Exception {
    public ExceptionTabControlCancel() {}
  }
}
