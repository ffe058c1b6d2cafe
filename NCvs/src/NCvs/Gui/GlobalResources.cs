using System.Drawing;

namespace NCvs.Gui
{
	public class GlobalResources
	{
		/// <summary>
		/// The image that the program embeds as name.png.
		/// </summary>
		public static Bitmap GetBitmap(string name)
		{
			return new Bitmap(typeof(GlobalResources).Assembly.GetManifestResourceStream(name + ".png"));
		}
	}
}
