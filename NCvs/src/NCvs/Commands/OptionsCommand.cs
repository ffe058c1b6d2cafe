using Core.AddIns;
using Core.Gui.Creators;

using NCvs.Gui.Dialogs;

namespace NCvs.Commands
{
	/// <summary>
	/// Shows the option panels that the add-in tree lists; OK stores their settings.
	/// </summary>
	public class OptionsCommand : AbstractMenuCommand
	{
		public override void Run()
		{
			new WizardDialog("Options", null, AddInTreeSingleton.AddInTree.GetTreeNode("/NCvs/Dialogs/Options")).ShowDialog();
		}
	}
}
