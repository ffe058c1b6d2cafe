/*
 * A filler panel. AddDockClient passes the request to its parent, which must implement
 * IAxDockParent, so that the clients are docked on the given side of this panel.
 */
using System.Drawing;
using System.Windows.Forms;

namespace TorveLix.Alexandria.UI.Dock {
	public class AxDockVoid : Panel, IAxDockChild {
		public AxDockVoid() {
			BackColor = Color.Chocolate;
		}
		
		public void AddDockClient(AxDockClient[] dockClients, DockStyle dockStyle) {
			IAxDockParent parent = (IAxDockParent) Parent;
			
			parent.addDockClientFromClient(this, dockClients, dockStyle);
		}
	}
}
