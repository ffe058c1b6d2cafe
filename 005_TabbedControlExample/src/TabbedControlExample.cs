using System.Windows.Forms;
using System.IO;

using Core.Gui;

using SharpDevelop.DefaultEditor.Gui.Editor;

namespace TabbedControlExample
{
	public class TabbedControlExample : TextEditorDisplayBinding, IWindowContent {
		TabControl tabControl = new TabControl();

		public Control Control {
			get { return tabControl; }
		}

		public bool CanCreateContentForFile(string fileName) {
			// The comparison is case-sensitive, so a file ending in ".CS" is not taken.
			return Path.GetExtension(fileName) == ".cs";
		}

		public bool CanCreateContentForLanguage(string language) {
			return language == "C#";
		}

		public IWindowContent CreateContentForFile(string fileName) {
			// The base call must run first so that base.Control holds the editor before it is
			// moved into the Source tab.
			base.CreateContentForFile(fileName);

			var sourceTabPage = new TabPage("Source");
			sourceTabPage.Controls.Add(base.Control);
			tabControl.TabPages.Add(sourceTabPage);

			var otherViewTabPage = new TabPage("MyOtherView");
			tabControl.TabPages.Add(otherViewTabPage);
			
			tabControl.Alignment = TabAlignment.Bottom;
			// This instance is the window content, and its Control is the tab control rather than
			// the bare editor.
			return this;
		}

		public IWindowContent CreateContentForLanguage(string language, string content) {
			base.CreateContentForLanguage(language, content);

			var sourceTabPage = new TabPage("Source");
			sourceTabPage.Controls.Add(base.Control);
			tabControl.TabPages.Add(sourceTabPage);

			var otherViewTabPage = new TabPage("MyOtherView");
			// Each call adds two more pages to the same tab control.
			tabControl.TabPages.Add(otherViewTabPage);
			
			tabControl.Alignment = TabAlignment.Bottom;
			return this;
		}
	}
}
