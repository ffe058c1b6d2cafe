/*
 * Creates the R_Dock node on first access, so its image loads only when Dock is first read.
 */
using TorveLix.Alexandria.Resource.Image.UI.Dock;

namespace TorveLix.Alexandria.Resource.Image.UI {
	public class R_UI {
		private R_Dock _dock;
		
		public R_Dock Dock {
			get { 
				if (_dock == null) _dock = new R_Dock();
				return _dock; 
			}
		}
	}
}
