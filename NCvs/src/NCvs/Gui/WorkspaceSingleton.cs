using Core.Gui;

namespace NCvs.Gui
{
	/// <summary>
	/// The workbench that commands show their contents in; the start sets it.
	/// </summary>
	public class WorkspaceSingleton
	{
		public static IWorkbench Workspace;
	}
}
