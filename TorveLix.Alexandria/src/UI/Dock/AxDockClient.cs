/*
 * A white panel placed as a dock client. AxDockSpace reads its TabImage and Name to build the tab
 * that shows it.
 */
using System.Drawing;
using System.Windows.Forms;

namespace TorveLix.Alexandria.UI.Dock {
	public class AxDockClient : Panel {
		private Image 	_image;
		private Label   _label = new Label();
		
		public AxDockClient() {
			_label.Text = "World";
			BackColor = Color.White;
		}
		
		public virtual Image TabImage {
			get { return _image; }
			set { _image = value; }
		}
	}
}
