/*
 * Wraps the base text editor's control in a tab control whose tabs sit at the bottom, for .cs
 * files and the C# language. Both create methods run the base call, put its control on a "Source"
 * tab, add an empty "MyOtherView" tab and return the binding itself as window content. Control
 * exposes that tab control.
 */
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
			// The comparison is case-sensitive, so "Main.CS" gives ".CS" and is rejected.
			return Path.GetExtension(fileName) == ".cs";
		}

		public bool CanCreateContentForLanguage(string language) {
			return language == "C#";
		}

		public IWindowContent CreateContentForFile(string fileName) {
			// Each content has its own tab control, so a binding that holds one already hands on
			// to a new binding.
			if (tabControl.TabPages.Count > 0) return new TabbedControlExample().CreateContentForFile(fileName);
			base.CreateContentForFile(fileName);

			var sourceTabPage = new TabPage("Source");
			sourceTabPage.Controls.Add(base.Control);
			tabControl.TabPages.Add(sourceTabPage);

			var otherViewTabPage = new TabPage("MyOtherView");
			tabControl.TabPages.Add(otherViewTabPage);
			
			tabControl.Alignment = TabAlignment.Bottom;
			return this;
		}

		public IWindowContent CreateContentForLanguage(string language, string content) {
			// Same hand-off as for files, keeping one set of tabs per content.
			if (tabControl.TabPages.Count > 0) return new TabbedControlExample().CreateContentForLanguage(language, content);
			base.CreateContentForLanguage(language, content);

			var sourceTabPage = new TabPage("Source");
			sourceTabPage.Controls.Add(base.Control);
			tabControl.TabPages.Add(sourceTabPage);

			var otherViewTabPage = new TabPage("MyOtherView");
			tabControl.TabPages.Add(otherViewTabPage);
			
			tabControl.Alignment = TabAlignment.Bottom;
			// The returned content's Control is the tab control, not the bare editor.
			return this;
		}
	}
}
