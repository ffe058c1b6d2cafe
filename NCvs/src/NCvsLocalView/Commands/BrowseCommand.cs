/*
 * A menu command that creates a fresh local view and shows it in the workspace on every run,
 * rather than reusing an open one.
 */
using System.Windows.Forms;

using Core.Gui;
using Core.Gui.Creators;

using NCvsLocalView.View;
using NCvs.Gui;

namespace NCvsLocalView.Commands
{
	#region PUBLIC COMMANDS
	public class BrowseCommand : AbstractMenuCommand
	{					
		public override void Run()
		{
			IWorkbench w = WorkspaceSingleton.Workspace;
			w.ShowContent(new NCvsLocalView.View.LocalView());
		}

	}


	#endregion

}
