using System.Drawing;
using System.Windows.Forms;

using Core.AddIns;
using Core.Gui;

namespace NCvs.Gui
{
	/// <summary>
	/// The NCvs main window: the main menu comes from the add-in tree, and each content shows in a
	/// window of its own inside it.
	/// </summary>
	public class MainWindow : Form, IWorkbench
	{
		static readonly string mainMenu = "/NCvs/Workbench/MainMenu";

		public MainWindow()
		{
			Text = "NCvs";
			ClientSize = new Size(1000, 700);
			IsMdiContainer = true;
			Menu = new MainMenu((MenuItem[])AddInTreeSingleton.AddInTree.GetTreeNode(mainMenu).BuildChildItems(this).ToArray(typeof(MenuItem)));
		}

		public void ShowContent(IWindowContent content)
		{
			WorkbenchWindow window = new WorkbenchWindow();
			window.MdiParent = this;
			window.ClientSize = content.Control.Size;
			content.Control.Dock = DockStyle.Fill;
			window.Controls.Add(content.Control);
			content.WorkbenchWindow = window;
			window.Show();
		}
	}

	/// <summary>
	/// The window of one content; the content sets its title.
	/// </summary>
	public class WorkbenchWindow : Form, IWorkbenchWindow
	{
		public string Title {
			get { return Text; }
			set { Text = value; }
		}
	}
}
