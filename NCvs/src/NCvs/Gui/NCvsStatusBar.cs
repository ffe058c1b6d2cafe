using System.Windows.Forms;

namespace NCvs.Gui
{
	/// <summary>
	/// The status bar at the foot of a view.
	/// </summary>
	public class NCvsStatusBar : StatusBar
	{
	}
}
