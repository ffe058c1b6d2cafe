// Stand-in for the workbench interfaces of the Core framework that NCvs is built on.
using System.Windows.Forms;

namespace Core.Gui
{
	public interface IWorkbench
	{
		void ShowContent(IWindowContent content);
	}

	/// <summary>
	/// The window that shows one content.
	/// </summary>
	public interface IWorkbenchWindow
	{
		string Title { get; set; }
	}

	/// <summary>
	/// What a workbench shows: its Control, in the window it is handed.
	/// </summary>
	public interface IWindowContent
	{
		Control Control { get; }
		IWorkbenchWindow WorkbenchWindow { get; set; }
	}
}
