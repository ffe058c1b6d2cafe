/*
 * Creates the R_UI node on first access and caches it for reuse.
 */
using TorveLix.Alexandria.Resource.Image.UI;

namespace TorveLix.Alexandria.Resource.Image {
	public class R_Image {
		private R_UI _ui;
		
		public R_UI UI {
			get { 
				if (_ui == null) _ui = new R_UI();
				return _ui;
			}
		}
	}
}
