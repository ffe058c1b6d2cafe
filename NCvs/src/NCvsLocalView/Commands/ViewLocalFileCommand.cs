using System.Windows.Forms;
using System.Diagnostics;

using NCvs.Logic;
using Core.Gui.Creators;

using NCvsLocalView.View;

using NCvs.Gui;

namespace NCvsLocalView.Commands
{
	#region PUBLIC COMMANDS
	public class ViewLocalFileCommand : AbstractMenuCommand
	{
				
		public override void Run()
		{
			// The owner must be the file list; any other owner throws an invalid cast.
			FileList lv = (FileList)this.Owner;
			// With a multiple selection only the first selected file is opened; with none nothing
			// happens. The path is quoted so that it reaches notepad as one argument.
			if (lv.SelectedItems.Count > 0)
				Process.Start("notepad.exe", "\"" + ((FileList.FileListItem)lv.SelectedItems[0]).FullName + "\"");
		}	
			
	}

	#endregion
}
