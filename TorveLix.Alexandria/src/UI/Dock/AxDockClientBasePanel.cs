/*
 * A type whose only member is a parameterless constructor.
 */
using System.Windows.Forms;

namespace TorveLix.Alexandria.UI.Dock {
	public class AxDockClientBasePanel {
		public AxDockClientBasePanel() {
		}
	}
}
