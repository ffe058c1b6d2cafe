/*
 * The root of the dock layout. It starts with a single child: an AxDockVoid docked to fill. When
 * that child asks to dock clients beside it, the server replaces it with an AxDockSplitter that
 * pairs the old child with a new AxDockSpace on the requested side. Deeper splits happen inside
 * the nested splitters.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TorveLix.Alexandria.UI.Dock {
	public class AxDockServer : Panel, IAxDockParent {
		private AxDockVoid		_dockVoid;
		
		public AxDockServer() : this(new AxDockVoid()) {
		}

		public AxDockServer(AxDockVoid dockVoid) {
			if (dockVoid == null)
				throw new NullReferenceException("argument \"dockVoid\" may not be null");
			
			_dockVoid = dockVoid;
			_dockVoid.Dock = DockStyle.Fill;
			BackColor = Color.Brown;
			
			Controls.Add(dockVoid);
		}

		public void addDockClientFromClient(IAxDockChild dockChild, AxDockClient[] dockClients, DockStyle direction) {
			// This assumes the server has exactly one child, which is the control being split.
			Control child = Controls[0];
			
			if (dockChild != child)
				throw new NullReferenceException("Not a child of this object");
			
			// The child is removed here first and then added inside the new splitter.
			Controls.Remove(child);
			
			switch (direction) {
				case DockStyle.Top:
				case DockStyle.Left:
				case DockStyle.Right:
				case DockStyle.Bottom:
					AxDockSplitter splitter = 
						new AxDockSplitter( 
						child,
						new AxDockSpace(dockClients),
						direction);
						
					splitter.Dock = DockStyle.Fill;
					Controls.Add(splitter);
					break;
			}
		}
		
  		public AxDockVoid getDockVoid() {
  			return _dockVoid;
  		}
  	}
}
