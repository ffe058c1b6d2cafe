/*
 * Suspends and resumes redrawing of one control using a nesting counter.
 */
namespace TorveLix.Alexandria.UI.Utils {
  using System;
  using System.Windows.Forms;
  using System.Runtime.InteropServices;

  public class AxControlExtra {
    private const int WM_SETREDRAW = 11; 
    private int paintFrozen;
    private Control _control;

    [DllImport("User32", EntryPoint="SendMessage")] private static extern bool SendMessage(IntPtr hWnd, int msg, int wParam, int lParam);

    public AxControlExtra(Control control) {
      _control = control;
    }

    /// <summary>
    /// The first true sends WM_SETREDRAW with 0, and the matching last false sends it with 1, then
    /// invalidates the control and its children so that suppressed updates get painted. A true is
    /// ignored while the control has no handle or is hidden, and a false at count zero is ignored.
    /// </summary>
    public bool FreezePainting {
      get { return paintFrozen > 0; }
      set { 
        if (value) {
          if (_control.IsHandleCreated && _control.Visible)
            if (paintFrozen++ == 0)
              SendMessage(_control.Handle, WM_SETREDRAW, 0, 0);

        } else {
          if (paintFrozen == 0) return;
          if (--paintFrozen == 0) {
            SendMessage(_control.Handle, WM_SETREDRAW, 1, 0);
            _control.Invalidate(true);
          }
        }
      } 
    }
  }
}
