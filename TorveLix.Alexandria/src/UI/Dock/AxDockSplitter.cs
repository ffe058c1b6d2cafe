/*
 * A panel that splits its area between two controls. The first control fills, while the second and
 * a draggable Splitter dock to the given side. Splitters nest to form the dock tree. When one of
 * its children asks to dock clients beside it, the splitter swaps that child in place for a new
 * splitter holding the child and a new AxDockSpace. The new splitter keeps the child's old dock
 * style and collection index.
 */
using System;
using System.Drawing;
using System.Timers;
using System.Windows.Forms;

namespace TorveLix.Alexandria.UI.Dock {
	public class AxDockSplitter : Panel, IAxDockChild, IAxDockParent {
		private Control			_control1;
		private Control			_control2;
		private Splitter		_splitter = new Splitter();
		
		public AxDockSplitter(Control control1, Control control2, DockStyle dockStyle) {
			_control1 = control1;
			_control2 = control2;
			
			_control2.Dock = dockStyle;
			_splitter.Dock = dockStyle;
			
			_control1.Dock = DockStyle.Fill;
			BackColor = Color.DarkMagenta;
			
			// Because docking runs from the last-added control backward, _control2 takes the edge
			// first, _splitter sits next to it, and _control1 fills the remainder.
			Controls.Add(_control1);
			Controls.Add(_splitter);
			Controls.Add(_control2);
		}
		
		public void addDockClientFromClient(IAxDockChild dockChild, AxDockClient[] dockClients, DockStyle dockStyle) {
			int j = -1;
			
			// The loop returns right after the removal, so caching Count in l stays valid.
			for (int i = 0, l = Controls.Count; i < l; i++) {
				if (Controls[i] == (Control) dockChild) {
					j = i;
					Control child = Controls[i];
					Controls.Remove(child);
					
					switch (dockStyle) {
						case DockStyle.Top:
						case DockStyle.Left:
						case DockStyle.Right:
						case DockStyle.Bottom:
							// The new splitter docks the child to Fill, so the child's own dock is read first.
							DockStyle childDock = child.Dock;
							AxDockSplitter splitter = 
								new AxDockSplitter( 
								child,
								new AxDockSpace(dockClients),
								dockStyle);
							
							Controls.Add(splitter);
							splitter.Dock = childDock;
							// Restoring index j keeps the docking order unchanged. For example, a
							// replacement at index 2 still takes the edge before the splitter next
							// to it.
							Controls.SetChildIndex(splitter, j);
							return;
						default:
							throw new NullReferenceException("Invalid direction");
					}
				}
			}
			
			throw new NullReferenceException("Not a child of this object");
		}
  	}
}
