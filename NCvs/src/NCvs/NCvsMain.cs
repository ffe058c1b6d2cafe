using System;
using System.Windows.Forms;

using NCvs.Gui;
using NCvsLocalView.Commands;

namespace NCvs
{
	/// <summary>
	/// Starts NCvs: the main window becomes the workspace and opens with one Local View in it.
	/// </summary>
	public class NCvsMain
	{
		[STAThread]
		public static void Main()
		{
			MainWindow mainWindow = new MainWindow();
			WorkspaceSingleton.Workspace = mainWindow;
			new AutoInsertViewCommand().Run();
			Application.Run(mainWindow);
		}
	}
}
