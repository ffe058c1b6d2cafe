/*
 * Opens a new local view in the shared workspace each time the command runs.
 */
using System.Windows.Forms;
using NCvs.Logic;
using Core.Gui.Creators;

using NCvs.Gui;


namespace NCvsLocalView.Commands
{
	public class AutoInsertViewCommand : AbstractCommand
	{
		public override void Run()
		{
			NCvs.Gui.WorkspaceSingleton.Workspace.ShowContent(new NCvsLocalView.View.LocalView());
		}	
			
	}
}
