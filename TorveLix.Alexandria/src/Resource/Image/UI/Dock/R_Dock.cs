/*
 * Loads the pin image from resources embedded under this type's namespace when constructed.
 */
using System.Drawing;

namespace TorveLix.Alexandria.Resource.Image.UI.Dock {
	public class R_Dock {
		public readonly System.Drawing.Image Img_12_pin	= AxResources.Instance.GetImage(typeof(R_Dock),     "_12_pin.png");
	}
}
