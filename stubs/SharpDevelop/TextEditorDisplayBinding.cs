// Stand-in for the text editor display binding of the IDE host that TabbedControlExample plugs
// into: the content it makes is itself, and its Control is an editor holding the text.
using System.IO;
using System.Windows.Forms;

using Core.Gui;

namespace SharpDevelop.DefaultEditor.Gui.Editor
{
	public class TextEditorDisplayBinding : IWindowContent
	{
		TextBox editor;
		IWorkbenchWindow workbenchWindow;

		public Control Control {
			get { return editor; }
		}

		public IWorkbenchWindow WorkbenchWindow {
			get { return workbenchWindow; }
			set { workbenchWindow = value; }
		}

		public IWindowContent CreateContentForFile(string fileName)
		{
			return CreateContentForLanguage(null, File.ReadAllText(fileName));
		}

		public IWindowContent CreateContentForLanguage(string language, string content)
		{
			editor = new TextBox();
			editor.Multiline = true;
			editor.ScrollBars = ScrollBars.Both;
			editor.Dock = DockStyle.Fill;
			editor.Text = content;
			return this;
		}
	}
}
